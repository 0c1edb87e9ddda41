/*
 * Drives the in-game pause menu, the final credits pages and the subtitle texts, and exposes them
 * through a static instance. Start picks Spanish or English through MenuLocalizationManager based
 * on buildEspaniol, hides the title, menu and credits canvases, and then resumes time and music.
 * Update opens the pause menu on the configured key or the Start button, pausing time, testimonies
 * and music and handing the page to MenuButtons; the same input calls CloseMenu. While the final
 * credits are showing, it keeps keyboard or gamepad focus on a button and pages between the first
 * two sheets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CanvasMenuController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so the most recently awoken instance is the one
    /// other scripts reach.
    /// </summary>
    public static CanvasMenuController instance;

    [Header("KeyCodes CanvasMenu")]
    public KeyCode canvasMenuButtonKeyboard;
    public KeyCode resetGameKeyboard;

    [Header("Build Mode")]
    public bool buildEspaniol;

    [Header("Canvas-Idioma")]
    public GameObject canvasIdioma;

    [Header("Canvas-Menu")]
    public GameObject canvasMenu;

    [HideInInspector]
    public bool canvasMenuIsOn;

    [Header("Canvas-Idioma Inicial")]
    public GameObject canvasIdiomaInicial;

    [Header("creditosFinal")]
    public GameObject creditosFinal;

    /// <summary>
    /// While true, the pause input no longer toggles the pause menu and instead shows the final
    /// credits.
    /// </summary>
    [HideInInspector]
    public bool canvasMenuFinalIsOn;

    [Header("Hojas Creditos Finales")]
    public List<GameObject> creditsFianls;

    [Header("Buttons Focus")]
    public GameObject btn_BackPagFinal;
    public GameObject btn_NextPagFinal;

    [Header("Canvas-Título-ResetGame")]
    public GameObject canvasTítuloFinal;
    public GameObject btnFinalCredits;
    public GameObject controlerInicio;
    public GameObject disclaimer;

    [Header("Canvas-Loading")]
    public GameObject canvasLoading;

    [Header("Subtitulo")]
    public Animator subtitulosAnim;
    public Text subtitulosEspaniolText;
    public Text subtitulosEnglishText;

    [Header("Otros")]
    public bool dontJump;

    /// <summary>
    /// The last UI object that had focus in the final credits; it is restored when the selection
    /// becomes empty.
    /// </summary>
    public GameObject lastSelected;
    /// <summary>
    /// 0 while the first credits sheet is shown and 1 on the second, so the click sound plays only
    /// when the page actually changes.
    /// </summary>
    int noSound;

    void Awake()
    {
        instance = this;
        // Hides the final-credits button during Awake, before any Start runs.
        OnOffTextResetGame(false);
    }

    void Start()
    {
        // Time stops here and restarts at the end of Start through
        // StartGameAfterFirstLanguageSelection.
        Time.timeScale = 0;
        canvasTítuloFinal.SetActive(false);
        canvasMenu.SetActive(false);
        OpenCloseCreditosFinal(false);
        controlerInicio.SetActive(false);
        disclaimer.SetActive(false);
        subtitulosEspaniolText.text = "";
        subtitulosEnglishText.text = "";

        if (buildEspaniol)
        {
            MenuLocalizationManager.instance.ChangeLanguage_Espaniol();
            MenuLocalizationManager.instance.SelectDesactivados();
        }
        else
        {
            MenuLocalizationManager.instance.ChangeLanguage_Ingles();
            MenuLocalizationManager.instance.SelectActivados();
        }

        StartGameAfterFirstLanguageSelection();
    }

    void Update()
    {
        // The pause menu can't be toggled while final-credits mode is on or while the language
        // canvas is showing.
        if (!canvasMenuFinalIsOn && !canvasIdioma.activeInHierarchy)
        {
            if (Input.GetKeyDown(canvasMenuButtonKeyboard) || Input.GetButtonDown("Start"))
            {
                if (!canvasMenuIsOn)
                {
                    canvasMenu.SetActive(true);
                    canvasMenuIsOn = true;
                    MenuButtons.instance.SetInitialValues();
                    Time.timeScale = 0;
                    TestimoniosController.instance.PauseAllTestimonios();
                    MusicSoundController.instance.PauseAllMusic();
                    MenuButtons.instance.MenuMusicPlay();
                    // Stays true while the menu is open; CloseMenu clears it 0.1 s after closing
                    // through DontJump.
                    dontJump = true;
                }
                else
                {
                    CloseMenu();
                }
            }
        }

        if (canvasMenuFinalIsOn)
        {
            // Because && binds tighter than ||, the credits-hidden check applies only to the mouse
            // click, so the key and the Start button call OpenCloseCreditosFinal(true) on every
            // press.
            if (Input.GetKeyDown(canvasMenuButtonKeyboard) || Input.GetButtonDown("Start") || Input.GetMouseButtonDown(0) && !creditosFinal.activeSelf)
            {
                OpenCloseCreditosFinal(true);
            }
        }

        if (creditosFinal.activeSelf)
        {
            // Remembers the focused object and, if the selection becomes empty, gives focus back
            // to the remembered one.
            EventSystem es = EventSystem.current;
            if (es.currentSelectedGameObject != null)
            {
                lastSelected = es.currentSelectedGameObject;
            }
            else if (lastSelected != null)
            {
                ForceFocus(lastSelected);
            }
            // The Horizontal axis is read every frame, so holding a direction calls the page
            // method each frame; noSound limits the sound to the first call.
            if (Input.GetAxis("Horizontal") > 0 || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                Btn_NextPag();
            }

            if (Input.GetAxis("Horizontal") < 0 || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Btn_BackPag();
            }
        }
    }

    public void ForceFocus(GameObject target)
    {
        StartCoroutine(ForceFocusRoutine(target));
    }

    /// <summary>
    /// Clears the selection, waits one frame, then selects the target, so the target is selected
    /// afresh even if it already had focus.
    /// </summary>
    IEnumerator ForceFocusRoutine(GameObject target)
    {
        EventSystem eventSystem = EventSystem.current;

        eventSystem.SetSelectedGameObject(null);
        yield return null;

        eventSystem.SetSelectedGameObject(target);
        lastSelected = target;
    }

    public void StartGameAfterFirstLanguageSelection()
    {
        Time.timeScale = 1;
        canvasIdiomaInicial.SetActive(false);
        canvasTítuloFinal.SetActive(true);
        MusicSoundController.instance.PlayAllMusic();
    }

    public void OnOffTextResetGame(bool state)
    {
        btnFinalCredits.SetActive(state);
        ForceFocus(btnFinalCredits);
    }

    public void CloseMenu()
    {
        canvasMenu.SetActive(false);
        canvasMenuIsOn = false;
        Time.timeScale = 1;
        MenuButtons.instance.MenuMusicStop();
        MusicSoundController.instance.PlayAllMusic();
        TestimoniosController.instance.PlayAllTestimonios();
        MusicSoundController.instance.btnSound.Play();

        StartCoroutine(DontJump());
    }

    /// <summary>
    /// Showing the credits hides every sheet and then shows sheet 0, so creditsFianls needs at
    /// least one entry; hiding only turns off the credits object.
    /// </summary>
    public void OpenCloseCreditosFinal(bool state)
    {
        creditosFinal.SetActive(state);

        if (state)
        {
            for (int i = 0; i < creditsFianls.Count; i++)
            {
                creditsFianls[i].SetActive(false);
            }

            creditsFianls[0].SetActive(true);
            ForceFocus(btn_BackPagFinal);
            MusicSoundController.instance.btnSound.Play();
        }
    }

    /// <summary>
    /// Uses sheets 0 and 1 only. E.g. pressing right twice: the first call plays the sound and sets
    /// noSound to 1, and the second swaps the sheets silently.
    /// </summary>
    public void Btn_NextPag()
    {
        creditsFianls[0].SetActive(false);
        creditsFianls[1].SetActive(true);
        ForceFocus(btn_BackPagFinal);
        if (noSound == 0) { MusicSoundController.instance.btnSound.Play(); }
        noSound = 1;
    }

    /// <summary>
    /// Mirror of Btn_NextPag: back on sheet 0, with focus on the next-page button and sound only if
    /// noSound was 1.
    /// </summary>
    public void Btn_BackPag()
    {
        creditsFianls[0].SetActive(true);
        creditsFianls[1].SetActive(false);
        ForceFocus(btn_NextPagFinal);
        if (noSound == 1) { MusicSoundController.instance.btnSound.Play(); }
        noSound = 0;
    }

    public void ReiniciarJuego()
    {
        MusicSoundController.instance.btnSound.Play();
        // Time is restored first because LoadingScreen waits in scaled time, and with timeScale at
        // 0 that wait would not end.
        Time.timeScale = 1f;
        canvasLoading.SetActive(true);
        StartCoroutine(LoadingScreenGameplay.instance.LoadingScreen());
    }

    public void SalirDelJuego()
    {
        MusicSoundController.instance.btnSound.Play();
        Application.Quit();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, and CloseMenu has already set timeScale to 1, so dontJump
    /// clears about 0.1 s later.
    /// </summary>
    public IEnumerator DontJump()
    {
        yield return new WaitForSeconds(0.1f);

        dontJump = false;
    }

    public void SetSubtitulosEspaniolText(string mySubtitulo)
    {
        subtitulosEspaniolText.text = mySubtitulo;
    }

    public void SetSubtitulosEnglishText(string mySubtitulo)
    {
        subtitulosEnglishText.text = mySubtitulo;
    }

    public void SetSubtitulosEspaniolEnableDisble(bool setShow)
    {
        subtitulosEspaniolText.enabled = setShow;
    }

    public void SetSubtitulosEnglishTextEnableDisble(bool setShow)
    {
        subtitulosEnglishText.enabled = setShow;
    }

    /// <summary>
    /// Sets the animator's "Mostrar" bool, which switches the subtitle animation state.
    /// </summary>
    public void SetSubtitulosAnim(bool setAnim)
    {
        subtitulosAnim.SetBool("Mostrar", setAnim);
    }
}

/*
 * Runs the pause menu's sub-pages: it shows one entry of subMenus at a time, moves keyboard or
 * gamepad focus to a button on each page, pages through the two credits sheets, and starts or
 * stops the menu music. CanvasMenuController calls SetInitialValues and MenuMusicPlay when the
 * menu opens and MenuMusicStop when it closes. Update keeps something selected and, while
 * subMenus[4] is visible, reads left and right input to turn the credits pages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuButtons : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check; the most recently awoken instance is the one other
    /// scripts reach.
    /// </summary>
    public static MenuButtons instance;

    [Header("Menus")]
    public List<GameObject> subMenus;
    public GameObject spinner;

    [Header("Hojas Creditos")]
    public List<GameObject> credits;

    [Header("Buttons Focus")]
    public GameObject btn_Controles;
    public GameObject buttonControles;
    public GameObject buttonCreditos;
    public GameObject btn_NextPag;
    public GameObject btn_BackPag;
    public GameObject btn_Idioma;
    public GameObject btn_Subtitulos;

    [Header("Menu Music")]
    public AudioSource pruebaTemaParaFinalEdit;

    [Header("Canvas-Loading")]
    public GameObject canvasLoading;

    [HideInInspector]
    public GameObject lastSelected;
    /// <summary>
    /// 0 on the first credits sheet and 1 on the second, so the click sound plays only on an actual
    /// page change.
    /// </summary>
    int noSound;
    void Awake()
    {
        instance = this;
        // Stops the menu track at wake, so it stays silent until MenuMusicPlay.
        MenuMusicStop();
    }

    // Update is called once per frame
    void Update()
    {
        EventSystem es = EventSystem.current;

        // Remembers the current selection and, whenever nothing is selected, puts the remembered
        // object back, so keyboard and gamepad navigation always has a target.
        if (es.currentSelectedGameObject)
        {
            lastSelected = es.currentSelectedGameObject;
        }

        if (!es.currentSelectedGameObject)
        {
            es.SetSelectedGameObject(lastSelected, new BaseEventData(es));
        }

        // Index 4 is the page opened by mostrarMenuDeCreditos; the axis is polled every frame, so
        // holding a direction repeats the call.
        if (subMenus[4].activeSelf)
        {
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

    /// <summary>
    /// Hides every sub-menu and then shows the one at id; 99 leaves them all hidden, as
    /// ReiniciarJuego uses, and any other id must be a valid index.
    /// </summary>
    public void SetSubMenuToUse(int id)
    {
        foreach (GameObject go in subMenus)
        {
            go.SetActive(false);
        }

        if (id != 99)
        {
            subMenus[id].SetActive(true);
        }
    }

    /// <summary>
    /// Returns to page 0, hides the spinner, shows only credits[0] and focuses btn_Controles; it
    /// needs at least one sub-menu and one credits sheet.
    /// </summary>
    public void SetInitialValues()
    {
        SetSubMenuToUse(0);
        spinner.SetActive(false);

        for (int i = 0; i < credits.Count; i++)
        {
            credits[i].SetActive(false);
        }

        credits[0].SetActive(true);

        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(btn_Controles, new BaseEventData(myEventSystem));
    }

    /// <summary>
    /// E.g. from sheet 0: hides 0, shows 1, focuses the back button, plays the sound and sets
    /// noSound to 1; a second call repeats the swap silently.
    /// </summary>
    public void Btn_NextPag()
    {
        credits[0].SetActive(false);
        credits[1].SetActive(true);
        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(btn_BackPag, new BaseEventData(myEventSystem));
        if (noSound == 0){ MusicSoundController.instance.btnSound.Play();}
        noSound = 1;
    }

    public void Btn_BackPag()
    {
        credits[0].SetActive(true);
        credits[1].SetActive(false);
        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(btn_NextPag, new BaseEventData(myEventSystem));
        if (noSound == 1) { MusicSoundController.instance.btnSound.Play(); }
        noSound = 0;
    }

    public void salirDelJuego()
    {
        MusicSoundController.instance.btnSound.Play();
        Application.Quit();
    }

    /// <summary>
    /// Always opens the credits on the first sheet, with focus on the next-page button.
    /// </summary>
    public void mostrarMenuDeCreditos()
    {
        SetSubMenuToUse(4);
        credits[0].SetActive(true);
        credits[1].SetActive(false);
        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(btn_NextPag, new BaseEventData(myEventSystem));
        MusicSoundController.instance.btnSound.Play();
    }

    public void mostrarMenuDeControles()
    {
        SetSubMenuToUse(1);
        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(buttonControles, new BaseEventData(myEventSystem));
        MusicSoundController.instance.btnSound.Play();
    }

    public void mostrarMenuDeIdioma()
    {
        SetSubMenuToUse(2);
        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(btn_Idioma, new BaseEventData(myEventSystem));
        MusicSoundController.instance.btnSound.Play();
    }

    public void mostrarMenuDeSubtitulos()
    {
        SetSubMenuToUse(3);
        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(btn_Subtitulos, new BaseEventData(myEventSystem));
        MusicSoundController.instance.btnSound.Play();
    }

    public void volverMenuPrincipal()
    {
        SetSubMenuToUse(0);
        var myEventSystem = EventSystem.current;
        myEventSystem.SetSelectedGameObject(btn_Controles, new BaseEventData(myEventSystem));
        MusicSoundController.instance.btnSound.Play();
    }

    /// <summary>
    /// Hides every page and shows the spinner. timeScale goes back to 1 before the loader starts
    /// because its two-second wait runs in scaled time, and the open menu had paused time.
    /// </summary>
    public void ReiniciarJuego()
    {
        SetSubMenuToUse(99);
        MusicSoundController.instance.btnSound.Play();
        spinner.SetActive(true);
        Time.timeScale = 1f;
        canvasLoading.SetActive(true);
        StartCoroutine(LoadingScreenGameplay.instance.LoadingScreen());
    }

    public void MenuMusicPlay()
    {
        pruebaTemaParaFinalEdit.Play();
    }

    public void MenuMusicStop()
    {
        pruebaTemaParaFinalEdit.Stop();
    }
}

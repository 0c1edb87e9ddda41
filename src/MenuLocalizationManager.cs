/*
 * Loads menu strings from a semicolon-separated CSV in StreamingAssets into a key-to-text
 * dictionary, keeping only the column whose header equals the chosen language code.
 * MenuLocalizationText components read that dictionary by MenuKey and refresh on
 * OnLanguageChanged. The class also wires the language and subtitle buttons: each click plays the
 * button sound, moves UI focus to that button, recolours the button groups, and records the choice
 * in LanguageSelectionChecker and the MenuButtons targets. Awake loads Spanish before any Start
 * runs, so lookups never see a null dictionary; Start then applies the language already held by
 * LanguageSelectionChecker.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuLocalizationManager : MonoBehaviour
{
    public delegate void OnLanguageChangedDelegate();

    /// <summary>
    /// Set in Awake, so other components may use it from their Start; if several managers exist,
    /// the last one to wake wins.
    /// </summary>
    public static MenuLocalizationManager instance;
    /// <summary>
    /// Rebuilt on every load; keys are the trimmed first CSV column, and a failed load leaves it
    /// empty rather than null.
    /// </summary>
    private Dictionary<string, string> localizedText;   

    // Botones del menu de inicio 
    public List<Button> buttons_Spanish;
    /// <summary>
    /// This list and buttons_Spanish each need at least two buttons, since element 1 becomes the
    /// MenuButtons language target and element 0 gets focus in Start.
    /// </summary>
    public List<Button> buttons_English;
    /// <summary>
    /// Each subtitle list needs at least one button; element 0 is the MenuButtons subtitle target,
    /// and element 0 of the disabled list also stands for that whole list's interactable state.
    /// </summary>
    public List<Button> buttons_subtitlesEnable;
    public List<Button> buttons_subtitlesDisabled;

    [Header("MenuButtons")]
    public MenuButtons myMenuButtons;
    //colores para los textos del canvas
    [Header("Canvas Language Selection")]
    public Color selectedColor = Color.green;
    public Color normalColor = Color.white;
    /// <summary>
    /// Raised after the dictionary has been reloaded, so handlers calling GetLocalizedValue get the
    /// new language.
    /// </summary>
    public event OnLanguageChangedDelegate OnLanguageChanged;

    /// <summary>
    /// File name without extension, looked up under StreamingAssets/CSVs/Menu_Languages.
    /// </summary>
    string csvName = "Menu_Languages";
    void Awake()
    {
        instance = this;
        // The enum value is passed by its name, so the CSV header must contain the exact text "es"
        // or "en".
        LoadLocalizedText(EnumsManager.Language.es.ToString());
    }

    private void Start()
    {

        //agregar listeners para cuando hace clic en los botones
        foreach (var btn in buttons_Spanish)
        {

            // Each iteration gets its own btn variable, so each listener focuses the button that
            // was clicked.
            btn.onClick.AddListener(() =>
            {                
                MusicSoundController.instance.btnSound.Play();
                EventSystem.current.SetSelectedGameObject(btn.gameObject, new BaseEventData(EventSystem.current));
                SelectCastellano();
            });
        }

        foreach (var btn in buttons_English)
        {
            btn.onClick.AddListener(() =>
            {                
                MusicSoundController.instance.btnSound.Play();
                EventSystem.current.SetSelectedGameObject(btn.gameObject, new BaseEventData(EventSystem.current));
                SelectEnglish();
            });
        }

        foreach (var btn in buttons_subtitlesEnable)
        {
            btn.onClick.AddListener(() =>
            {                
                MusicSoundController.instance.btnSound.Play();
                EventSystem.current.SetSelectedGameObject(btn.gameObject, new BaseEventData(EventSystem.current));
                SelectActivados();
            });
        }

        foreach (var btn in buttons_subtitlesDisabled)
        {
            btn.onClick.AddListener(() =>
            {
                MusicSoundController.instance.btnSound.Play();
                EventSystem.current.SetSelectedGameObject(btn.gameObject, new BaseEventData(EventSystem.current));
                SelectDesactivados();
            });
        }

        //Estado inicial, si no hay ninguno seleccionado mediante "PlayerPrefs" por esta seleccion
        if (LanguageSelectionChecker.instance.currentLanguageEnum == EnumsManager.Language.es)
        {
            SelectCastellano();
            if (LanguageSelectionChecker.instance.subtitles)
            {
                SelectActivados();
            }
            else
            {
                SelectDesactivados();
            }            
            EventSystem.current.SetSelectedGameObject(buttons_Spanish[0].gameObject, new BaseEventData(EventSystem.current));
        }

        // English forces subtitles on and locks the "disabled" buttons, so no subtitle state is
        // applied here.
        if (LanguageSelectionChecker.instance.currentLanguageEnum == EnumsManager.Language.en)
        {
            SelectEnglish();
            EventSystem.current.SetSelectedGameObject(buttons_English[0].gameObject, new BaseEventData(EventSystem.current));
        }
    }

    /// <summary>
    /// Example: header "key;es;en" with language "en" gives column 2, so the row "Play;Jugar;Play"
    /// maps "Play" to "Play". Header cells are not trimmed, so the language must match a cell
    /// exactly.
    /// </summary>
    public void LoadLocalizedText(string language)
    {
        // Replaced before any check, so a missing file, an empty file or an unknown language
        // leaves an empty dictionary, and every lookup then returns a MISSING marker.
        localizedText = new Dictionary<string, string>();
        //-- ruta a StreamingAssets
        string filePath = Path.Combine(Application.streamingAssetsPath, "CSVs/Menu_Languages/" + csvName + ".csv");

        if (!File.Exists(filePath))
        {
            Debug.LogError("Archivo de idiomas no encontrado en: " + filePath);
            return;
        }

        string[] allLines = File.ReadAllLines(filePath);

        if (allLines.Length == 0)
        {
            Debug.LogError("El archivo de idiomas está vacío.");
            return;
        }

        //COLUMMNA DE IDIOMA SELECCIONADO
        string[] headerColumns = allLines[0].Split(';');
        int languageIndex = System.Array.IndexOf(headerColumns, language);

        if (languageIndex == -1)
        {
            Debug.LogError("Idioma no encontrado en encabezado: " + language);
            return;
        }

        // Llenar el diccionario
        for (int i = 1; i < allLines.Length; i++)
        {
            // Blank rows are skipped; rows with too few columns for the chosen language are
            // skipped below.
            if (string.IsNullOrWhiteSpace(allLines[i])) continue;

            string[] columns = allLines[i].Split(';');
            if (columns.Length > languageIndex)
            {
                string key = columns[0].Trim();
                string value = columns[languageIndex].Trim();
                // The indexer overwrites, so a repeated key keeps the value from its last row.
                localizedText[key] = value;
            }
        }


    }

    /// <summary>
    /// The enum name is the key; an absent key yields "[MISSING: name]" instead of throwing, so the
    /// label still shows on screen.
    /// </summary>
    public string GetLocalizedValue(EnumsManager.MenuKey key)
    {
        string keyString = key.ToString();
        if (localizedText.ContainsKey(keyString))
        {
            return localizedText[keyString];
        }
        return "[MISSING: " + keyString + "]";
    }

    /// <summary>
    /// The order matters: the shared language is stored, the dictionary is reloaded, and only then
    /// are subscribers notified, so they read the new text.
    /// </summary>
    public void ChangeLanguage(EnumsManager.Language newLanguage)
    {
        LanguageSelectionChecker.instance.currentLanguageEnum = newLanguage;
        LoadLocalizedText(LanguageSelectionChecker.instance.currentLanguageEnum.ToString()); 

        OnLanguageChanged?.Invoke(); 
    }

    /// <summary>
    /// Also shows only the Spanish subtitle text object and hides the English one;
    /// ChangeLanguage_Ingles does the reverse.
    /// </summary>
    public void ChangeLanguage_Espaniol()
    {
        ChangeLanguage(EnumsManager.Language.es);
        CanvasMenuController.instance.SetSubtitulosEspaniolEnableDisble(true);
        CanvasMenuController.instance.SetSubtitulosEnglishTextEnableDisble(false);
    }

    public void ChangeLanguage_Ingles()
    {
        ChangeLanguage(EnumsManager.Language.en);
        CanvasMenuController.instance.SetSubtitulosEspaniolEnableDisble(false);
        CanvasMenuController.instance.SetSubtitulosEnglishTextEnableDisble(true);
    }

    private void SelectCastellano()
    {        
        myMenuButtons.btn_Idioma = buttons_Spanish[1].gameObject;

        SetButtonState(buttons_Spanish, true);
        SetButtonState(buttons_English, false);       

        // Re-enabling the subtitle buttons must come before SelectDesactivados, whose guard
        // returns early while the disabled buttons are non-interactable, as SelectEnglish leaves
        // them.
        SetInteractable(buttons_subtitlesEnable, true);
        SetInteractable(buttons_subtitlesDisabled, true);
        // Choosing Spanish therefore always switches subtitles off.
        SelectDesactivados();
        ChangeLanguage_Espaniol();
    }

    private void SelectEnglish()
    {        
        myMenuButtons.btn_Idioma = buttons_English[1].gameObject;

        SetButtonState(buttons_Spanish, false);
        SetButtonState(buttons_English, true);
        //No hay subtitulos en ingles, igualmente dejo habilitado lo que estaba antes
        SelectActivados();
        SetInteractable(buttons_subtitlesDisabled, false);
        ChangeLanguage_Ingles();
    }

    public void SelectActivados()
    {        
        myMenuButtons.btn_Subtitulos = buttons_subtitlesEnable[0].gameObject;

        SetButtonState(buttons_subtitlesEnable, true);
        SetButtonState(buttons_subtitlesDisabled, false);

        // Stored on the shared LanguageSelectionChecker, which SubtitlesPlayer reads every frame.
        LanguageSelectionChecker.instance.subtitles = true;
    }

    public void SelectDesactivados()
    {        
        // The first disabled button's interactable flag stands for the whole list.
        if (!buttons_subtitlesDisabled[0].interactable) return;

        myMenuButtons.btn_Subtitulos = buttons_subtitlesDisabled[0].gameObject;

        SetButtonState(buttons_subtitlesEnable, false);
        SetButtonState(buttons_subtitlesDisabled, true);

        LanguageSelectionChecker.instance.subtitles = false;
    }

    private void SetButtonState(List<Button> buttons, bool selected)
    {
        foreach (var btn in buttons)
        {
            // Inactive children are included; a button without any Text child makes this throw a
            // NullReferenceException.
            btn.GetComponentInChildren<Text>(true).color = selected ? selectedColor : normalColor;
        }
    }

    private void SetInteractable(List<Button> buttons, bool value)
    {
        foreach (var btn in buttons)
        {
            btn.interactable = value;
        }
    }
}

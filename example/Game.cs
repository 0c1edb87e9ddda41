// The start: does Unity's part for this game on the engine stand-in. It registers what the
// project's settings hold, builds the Loading and Gameplay scenes in code from the game's scripts,
// runs frames from typed commands and prints what a player would notice.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Key = EnumsManager.MenuKey;

/// <summary>
/// Runs the game from typed commands: Begin resets the host, registers the tags, the Ground layer
/// and the two scene builders, loads Loading and returns the usage with a first report. Run turns
/// one command into keys, buttons, axis values or a button click, advances frames through
/// Host.Frame and returns Report's text. Report describes every object and component, compares the
/// result with the previous snapshot kept in noticed, and prints only what changed. The builders
/// set built so that the next report names the new scene and lists less. Host.Load wakes the built
/// objects only after the builder returns, so all fields wired here are in place before Awake.
/// </summary>
public static class Game
{
    const string Usage = "commands: wait S | press NAME | hold AXIS VALUE S | click NAME\n";
    /// <summary>
    /// Keys are setting names (strings), GameObjects and Components, each mapped to its last
    /// printed description. Report replaces the whole dictionary, so anything missing from the
    /// newer snapshot is forgotten.
    /// </summary>
    static Dictionary<object, string> noticed = new Dictionary<object, string>();
    /// <summary>
    /// Read and cleared by the next Report, so the scene line appears once per build, including
    /// builds started at the end of a frame by a pending load.
    /// </summary>
    static bool built;

    public static void Main()
    {
        Console.Write(Begin());
        string line;
        // The loop stops at end of input or once Application.Quit has set Host.quit, after the
        // report that says so.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    public static string Begin()
    {
        // Reset leaves the tag set, the layer names and the scene registry in place. The adds and
        // assignments that follow only repeat values, so Begin can run again.
        Host.Reset();
        Host.tags.Add("Player");
        Host.tags.Add("EnvironmentSound");
        // LayerMask.NameToLayer("Ground") then returns 8, and the player's ground mask becomes 1
        // << 8 = 256.
        Host.layers[8] = "Ground";
        Host.RegisterScene("Loading", BuildLoading);
        Host.RegisterScene("Gameplay", BuildGameplay);
        // With an empty snapshot, every key in the first report is new and goes through the filter
        // for unknown keys.
        noticed.Clear();
        Host.Load("Loading");
        return Usage + Report();
    }

    public static string Run(string command)
    {
        // An empty or blank line leaves no words, so word[0] throws IndexOutOfRangeException and
        // the usage text is returned.
        string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word[0])
            {
                case "wait":
                    Wait(Number(word[1]));
                    break;
                case "press":
                    // A name that parses as a KeyCode, such as Escape, becomes a key. Any other
                    // name is treated as an input button for GetButtonDown.
                    if (Enum.TryParse(word[1], out KeyCode key)) Host.keys.Add(key);
                    else Host.buttons.Add(word[1]);
                    // Frame clears keys and buttons at its end, so a press is seen by exactly one
                    // frame of Update calls.
                    Host.Frame();
                    break;
                case "hold":
                    // The axis name may hold a space, as in Mouse X.
                    string axis = string.Join(" ", word[1..^2]);
                    Host.axes[axis] = Number(word[^2]);
                    Wait(Number(word[^1]));
                    // The axis goes back to 0 after the wait, so a hold never lasts past its own
                    // command.
                    Host.axes[axis] = 0;
                    break;
                case "click":
                    Button button = GameObject.Find(word[1])?.GetComponent<Button>();
                    // No frame runs and no report is made, so noticed stays as it was.
                    if (button == null) return "no button " + word[1] + " is shown\n";
                    // A button that is not interactable still costs a frame, but its listeners do
                    // not run.
                    if (button.interactable) button.onClick.Invoke();
                    Host.Frame();
                    break;
                default:
                    return Usage;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is FormatException)
        {
            return Usage;
        }
        return Report();
    }

    /// <summary>
    /// Parsed with the invariant culture, so "0.5" reads the same under any system locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Wait(float seconds)
    {
        // Counts unscaled time, so waiting still advances a paused game with timeScale 0. At 60
        // frames a second each step adds 1/60. "wait 1" runs 60 frames: the 0.001 margin keeps
        // rounding in the sum from adding a 61st. A wait of 0 or less runs no frame.
        for (float passed = 0; passed < seconds - 0.001f && !Host.quit; passed += Time.unscaledDeltaTime) Host.Frame();
    }

    // Prints what changed since the last report. After a scene load, only its shown texts and
    // playing sounds are listed.
    static string Report()
    {
        var now = new Dictionary<object, string>();
        var text = new StringBuilder();
        // Only the first report after a build is shortened. Clearing the flag here keeps later
        // reports complete.
        bool loaded = built;
        built = false;
        if (loaded) text.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        // Setting keys are strings, so they are printed even right after a load.
        now["time scale"] = Time.timeScale.ToString(CultureInfo.InvariantCulture);
        now["cursor"] = Cursor.lockState.ToString();
        now["focus"] = EventSystem.current && EventSystem.current.currentSelectedGameObject ? EventSystem.current.currentSelectedGameObject.name : "none";
        // Host.objects includes inactive objects too, so an object that is turned off is reported
        // as hidden rather than vanishing.
        foreach (GameObject go in Host.objects)
        {
            now[go] = go.activeInHierarchy ? "shown" : "hidden";
            foreach (Component component in go.GetComponents<Component>()) now[component] = Describe(component);
        }
        foreach (var pair in now)
        {
            bool known = noticed.TryGetValue(pair.Key, out string old);
            // An empty description is never printed. Describe uses it for anything that is not
            // worth showing.
            if (pair.Value == "" || pair.Value == old) continue;
            // A key seen for the first time is skipped when it starts hidden or stopped. Right
            // after a load, anything other than settings, Texts and AudioSources is also skipped.
            // For example, a new Light's "range 10.00" stays silent but is still stored, so a
            // later change to its range will print.
            if (!known && (pair.Value == "hidden" || pair.Value == "stopped" || loaded && !(pair.Key is string || pair.Key is Text || pair.Key is AudioSource))) continue;
            // An object shown or hidden with its parent is told once, by the parent.
            if (pair.Key is GameObject go && go.transform.parent != null && Changed(go.transform.parent.gameObject, now)) continue;
            // The label is the owning object's name for a component, the object's name for an
            // object, and the string itself for a setting, as in "Musica: playing".
            text.Append(pair.Key is Component c ? c.gameObject.name : pair.Key is GameObject o ? o.name : pair.Key).Append(": ").AppendLine(pair.Value);
        }
        // The next report compares against this snapshot, including the entries that were not
        // printed.
        noticed = now;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // The player's position is printed in every report, whether or not it changed.
        if (player) text.AppendLine("player at " + player.transform.position);
        if (Host.quit) text.AppendLine("the game quit");
        return text.ToString();
    }

    /// <summary>
    /// A parent that is missing from the previous snapshot counts as changed, so children of a
    /// newly listed parent are not printed either.
    /// </summary>
    static bool Changed(GameObject go, Dictionary<object, string> now) => !noticed.TryGetValue(go, out string old) || old != now[go];

    /// <summary>
    /// Returns "" for whatever should not be printed. Texts that are hidden or empty give "", line
    /// breaks in text become " / ", and a colour is named only when it is not white.
    /// </summary>
    static string Describe(Component component)
    {
        switch (component)
        {
            case Text label:
                if (!label.isActiveAndEnabled || label.text == "") return "";
                return "\"" + label.text.Replace("\n", " / ") + "\"" + (label.color.Equals(Color.white) ? "" : " in " + label.color);
            case AudioSource source:
                // With the stub's AudioSource, Pause keeps time and Stop rewinds it to 0. A source
                // that is not playing therefore reads as paused when its time is above 0 and as
                // stopped when it is 0.
                string state = source.isPlaying ? "playing" : source.time > 0 ? "paused" : "stopped";
                // A volume below 1 is shown with two decimals, so 0.5 gives "playing at volume
                // 0.50".
                return source.volume < 1 ? state + " at volume " + source.volume.ToString("F2", CultureInfo.InvariantCulture) : state;
            case Animator animator:
                // Before Play is called, the Mostrar flag is shown; it reads False while unset.
                // After Play, the state and its normalized time are shown, as in "X at 0.00".
                return animator.playedState == null ? "Mostrar " + animator.GetBool("Mostrar")
                    : animator.playedState + " at " + animator.playedTime.ToString("F2", CultureInfo.InvariantCulture);
            case Button button:
                // Only the loss of interactivity is reported; an interactable button describes as
                // "".
                return button.interactable ? "" : "not interactable";
            case Light light:
                return "range " + light.range.ToString("F2", CultureInfo.InvariantCulture);
            default:
                return "";
        }
    }

    /// <summary>
    /// Holds only script objects and a root spinner. Their Awake runs once this method returns.
    /// </summary>
    static void BuildLoading()
    {
        built = true;
        Make("QualitySettings").AddComponent<QualitySettingsController>();
        Make("LanguageSelectionChecker").AddComponent<LanguageSelectionChecker>();
        Make("LoadingScreenGameplay").AddComponent<LoadingScreenGameplay>();
        Make("LoadingScreenGameplayCheck").AddComponent<LoadingScreenGameplayCheck>();
        Spinner("Spinner", null);
    }

    static void BuildGameplay()
    {
        built = true;
        Make("EventSystem").AddComponent<EventSystem>();

        // The player stands on a Ground box above y 7740; beyond z 220 a pit falls to y 5600.
        GameObject player = Make("Player", null, 0, 7801, 0);
        player.tag = "Player";
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.controller = player.AddComponent<CharacterController>();
        movement.groundCheck = Make("GroundCheck", player, 0, -1, 0).transform;
        // Layer 8 was named Ground in Begin, so the mask is 256.
        movement.gorundMask = 1 << LayerMask.NameToLayer("Ground");
        player.AddComponent<PlayerController>().jumpHeight = 2;
        Make("Camera", player, 0, 0.8f, 0).AddComponent<CameraMovController>().playerBody = player.transform;
        Ground("Suelo", 7750, 100, 240);
        Ground("FondoDelAbismo", 5550, 300, 200);

        GameObject audio = Make("Audio");
        MusicSoundController music = audio.AddComponent<MusicSoundController>();
        // Clip lengths are in seconds at 8000 samples a second, so the 120-second music is 960000
        // samples.
        music.allMusic = new List<AudioSource> { Sound(Make("Musica", audio), 120, true) };
        music.allSounds = new List<AudioSource> { Sound(Make("Sonidos", audio), 60, true) };
        music.btnSound = Sound(Make("BtnSound", audio), 0.2f, false);
        // The menu theme stays out of allMusic and goes only to
        // MenuButtons.pruebaTemaParaFinalEdit.
        AudioSource menuMusic = Sound(Make("MusicaMenu", audio), 120, true);
        for (int i = 1; i <= 2; i++)
        {
            // Two ambience sources at x 10 and x 20, z 60, tagged EnvironmentSound and already
            // playing when the scene wakes.
            GameObject ambience = Make("Ambiente" + i, null, i * 10, 7801, 60);
            ambience.tag = "EnvironmentSound";
            Sound(ambience, 30, true).Play();
        }

        GameObject testimony = Make("Testimonio01", null, 0, 7801, 40);
        AudioSource voice = Sound(testimony, 20, false);
        testimony.AddComponent<SubtitlesPlayer>().csvFileName = "Entrevista01";
        testimony.AddComponent<TriggerSound>();
        testimony.AddComponent<DetectarColisionConPlayer>();
        // The 20 by 10 by 20 trigger spans z 30 to 50 around the testimony. Its voice is the only
        // entry handed to TestimoniosController.
        Box(testimony, 20, 10, 20).isTrigger = true;
        TestimoniosController testimonies = Make("Testimonios").AddComponent<TestimoniosController>();
        testimonies.distanceForEsfera = 20;
        testimonies.allTestimonios = new List<AudioSource> { voice };

        // Prefabs are active objects under an inactive holder: they never run, their clones do.
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        GameObject broken = Make("RocaRota", prefabs);
        GameObject fragment = Make("Fragmento", broken);
        fragment.AddComponent<MeshCollider>();
        fragment.AddComponent<Rigidbody>();
        fragment.AddComponent<PiedraFragmentadaColliderOff>();
        GameObject sphere = Make("Esfera", prefabs);
        sphere.AddComponent<Light>();
        sphere.AddComponent<LightAccordingAudio>().imSphere = true;

        GameObject rocks = Make("Rocas");
        // The rock loops a 10-second sound from the start. Its broken version and sphere are the
        // inactive prefabs, and its pieces go under Rocas.
        GameObject rock = Make("Roca", rocks, -8, 7800.5f, 30);
        Sound(rock, 10, true).Play();
        Destruir destruir = rock.AddComponent<Destruir>();
        destruir.myBlockColor = DestructionType.LuzSegunTiempoDeDestruccion;
        destruir.destroyedVersion = broken;
        destruir.esfera = sphere;
        destruir.lugarDeIntancia = rocks;
        // The Animator sits on the rock itself, while the LightAccordingAudio is on the child
        // LuzRoca.
        destruir.roca_lightIndication = rock.AddComponent<Animator>();
        GameObject rockLight = Make("LuzRoca", rock);
        rockLight.AddComponent<Light>();
        destruir.myLightAccordingAudio = rockLight.AddComponent<LightAccordingAudio>();

        GameObject map = Make("Mapa", null, 0, 0, 100);
        MapPartsController parts = map.AddComponent<MapPartsController>();
        parts.distanceForCheck = 20;
        parts.part1 = Make("Parte1", map);
        parts.partIntermedio = Make("ParteIntermedia", map);
        parts.part2 = Make("Parte2", map);
        // The two foot markers are children of the player, so they move with it.
        parts.pies1 = Make("Pies1", player);
        parts.pies2 = Make("Pies2", player);

        GameObject well = Make("Pozo", null, 60, 0, 0);
        PiedrasPozoActivation stones = well.AddComponent<PiedrasPozoActivation>();
        stones.cantidadActivar = 2;
        stones.time = 3;
        stones.allStones = new List<GameObject>();
        // Six stones at local x 0, 3, ... 15 inside the well at x 60. All start inactive and are
        // listed in order in allStones.
        for (int i = 0; i < 6; i++)
        {
            GameObject stone = Make("Piedra" + (i + 1), well, i * 3, 0, 0);
            stone.AddComponent<BoxCollider>();
            stone.AddComponent<Rigidbody>();
            stone.AddComponent<NuevasPiedrasConFisica>().stone = stone;
            stone.AddComponent<PiedraDePozo>();
            stone.SetActive(false);
            stones.allStones.Add(stone);
        }

        GameObject restart = Make("ReinicioNivel", null, 15, 7801, 0);
        // The 6 by 10 by 6 trigger spans x 12 to 18 and z -3 to 3, so the player, starting at x 0,
        // is outside it.
        Box(restart, 6, 10, 6).isTrigger = true;
        restart.AddComponent<RestartLevel>();

        // The canvases. CanvasMenuController starts before MenuLocalizationManager.
        CanvasMenuController canvas = Make("CanvasMenuController").AddComponent<CanvasMenuController>();
        GameObject canvasMenu = Make("CanvasMenu");
        MenuButtons menu = canvasMenu.AddComponent<MenuButtons>();
        MenuLocalizationManager localization = Make("MenuLocalizationManager").AddComponent<MenuLocalizationManager>();
        localization.myMenuButtons = menu;
        menu.pruebaTemaParaFinalEdit = menuMusic;

        GameObject main = Make("MenuPrincipal", canvasMenu);
        Btn(main, "Continue", () => canvas.CloseMenu(), Key.menu_button_continue);
        Btn(main, "Language", () => menu.mostrarMenuDeIdioma(), Key.menu_button_language);
        menu.btn_Controles = Btn(main, "Controls", () => menu.mostrarMenuDeControles(), Key.menu_button_controls).gameObject;
        menu.buttonCreditos = Btn(main, "Credits", () => menu.mostrarMenuDeCreditos(), Key.menu_button_credits).gameObject;
        Btn(main, "Restart", () => menu.ReiniciarJuego(), Key.menu_button_reset);
        Btn(main, "Exit", () => menu.salirDelJuego(), Key.menu_button_exitTheInteractive);

        GameObject controls = Make("MenuControles", canvasMenu);
        Labels(controls, Key.menu_controls_text_joystick_walking, Key.menu_controls_text_keyboard_walkingArrows);
        menu.buttonControles = Btn(controls, "ControlsReturn", () => menu.volverMenuPrincipal(), Key.menu_controls_button_return).gameObject;

        GameObject language = Make("MenuIdioma", canvasMenu);
        Label(language, Key.menu_language_text_language);
        // These language buttons get no listener here. They reach MenuLocalizationManager only
        // through buttons_Spanish and buttons_English below.
        Button spanish = Btn(language, "Spanish", null, Key.menu_language_button_spanish);
        Button english = Btn(language, "English", null, Key.menu_language_button_english);
        Btn(language, "LanguageContinue", () => menu.mostrarMenuDeSubtitulos(), Key.menu_language_button_continue);

        GameObject subtitles = Make("MenuSubtitulos", canvasMenu);
        Label(subtitles, Key.menu_language_text_subtitles);
        localization.buttons_subtitlesEnable = new List<Button> { Btn(subtitles, "SubtitlesOn", null, Key.menu_language_button_subtitlesEnable) };
        localization.buttons_subtitlesDisabled = new List<Button> { Btn(subtitles, "SubtitlesOff", null, Key.menu_language_button_subtitlesDisabled) };
        Btn(subtitles, "SubtitlesReturn", () => menu.volverMenuPrincipal(), Key.menu_controls_button_return);

        GameObject credits = Make("MenuCreditos", canvasMenu);
        menu.credits = CreditPages(credits);
        // The paging buttons have no key, so they carry no label.
        menu.btn_NextPag = Btn(credits, "CreditsNext", () => menu.Btn_NextPag(), null).gameObject;
        menu.btn_BackPag = Btn(credits, "CreditsBack", () => menu.Btn_BackPag(), null).gameObject;
        Btn(credits, "CreditsReturn", () => menu.volverMenuPrincipal(), Key.menu_credits_button_return);
        menu.subMenus = new List<GameObject> { main, controls, language, subtitles, credits };
        menu.spinner = Spinner("SpinnerMenu", canvasMenu);

        GameObject loading = Make("CanvasLoading");
        Label(loading, Key.menu_loading_text);
        loading.SetActive(false);
        // One loading canvas is shared by the menu and the canvas controller.
        menu.canvasLoading = canvas.canvasLoading = loading;

        GameObject firstLanguage = Make("CanvasIdiomaInicial");
        localization.buttons_Spanish = new List<Button> { Btn(firstLanguage, "StartSpanish", null, Key.menu_language_button_spanish), spanish };
        localization.buttons_English = new List<Button> { Btn(firstLanguage, "StartEnglish", null, Key.menu_language_button_english), english };
        // canvasIdioma and canvasIdiomaInicial refer to the same object.
        canvas.canvasIdioma = canvas.canvasIdiomaInicial = firstLanguage;

        GameObject title = Make("CanvasTitulo");
        GameObject heading = Make("Titulo", title);
        Labels(heading, Key.gameStart_title_text, Key.gameStart_body_text);
        OnOffGameObject onOff = title.AddComponent<OnOffGameObject>();
        // TitleContinue calls DesactiveGm on the title's OnOffGameObject, whose gm is the heading
        // and whose gmToActive is the disclaimer.
        Btn(heading, "TitleContinue", () => onOff.DesactiveGm(), null);
        canvas.disclaimer = Make("Disclaimer", title);
        Labels(canvas.disclaimer, Key.gameStart_disclaimer_warning_text, Key.gameStart_disclaimer_menu_text);
        onOff.gm = heading;
        onOff.gmToActive = canvas.disclaimer;
        onOff.activeOtherGM = true;
        canvas.controlerInicio = Make("ControlesInicio", title);
        canvas.btnFinalCredits = Btn(title, "FinalCredits", () => canvas.OpenCloseCreditosFinal(true), Key.gameEnd_button_credits).gameObject;
        canvas.canvasTítuloFinal = title;

        GameObject finalCredits = Make("CreditosFinal");
        canvas.creditsFianls = CreditPages(finalCredits);
        canvas.btn_NextPagFinal = Btn(finalCredits, "FinalNext", () => canvas.Btn_NextPag(), null).gameObject;
        canvas.btn_BackPagFinal = Btn(finalCredits, "FinalBack", () => canvas.Btn_BackPag(), null).gameObject;
        Btn(finalCredits, "FinalReturn", () => canvas.OpenCloseCreditosFinal(false), Key.menu_credits_button_return);
        Btn(finalCredits, "FinalRestart", () => canvas.ReiniciarJuego(), Key.menu_credits_button_reset);
        Btn(finalCredits, "FinalExit", () => canvas.SalirDelJuego(), Key.menu_credits_button_exit);
        canvas.creditosFinal = finalCredits;
        canvas.canvasMenu = canvasMenu;
        // "press Escape" and "press R" reach these two keys.
        canvas.canvasMenuButtonKeyboard = KeyCode.Escape;
        canvas.resetGameKeyboard = KeyCode.R;

        GameObject panel = Make("Subtitulos");
        canvas.subtitulosAnim = panel.AddComponent<Animator>();
        canvas.subtitulosEspaniolText = Make("SubtituloEspaniol", panel).AddComponent<Text>();
        canvas.subtitulosEnglishText = Make("SubtituloEnglish", panel).AddComponent<Text>();

        OnTriggerEnterWithSound ending = Make("Final").AddComponent<OnTriggerEnterWithSound>();
        ending.player_Nico = player;
        ending.golpeContraSsuelo = Sound(Make("GolpeContraSuelo", ending.gameObject), 2, false);
        GameObject plates = Make("CanvasFinal");
        ending.placa1 = Label(plates, Key.gameEnd_endPlate1_text).gameObject;
        ending.placa2 = Label(plates, Key.gameEnd_endPlate2_text).gameObject;
        ending.placa3 = Label(plates, Key.gameEnd_endPlate3_text).gameObject;
        ending.placa4 = Label(plates, Key.gameEnd_endPlate4_text).gameObject;
    }

    /// <summary>
    /// SetParent with false keeps the local values, so x, y and z are relative to the parent, or
    /// world values for a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Ground(string name, float y, float z, float depth)
    {
        GameObject ground = Make(name, null, 0, y, z);
        ground.layer = LayerMask.NameToLayer("Ground");
        Box(ground, 200, 100, depth);
    }

    static BoxCollider Box(GameObject go, float x, float y, float z)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    static AudioSource Sound(GameObject go, float seconds, bool loop)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // A mono clip of seconds × 8000 samples at 8000 Hz, so the stub's length gives the seconds
        // back. For example, 0.2 gives 1600 samples, which is 0.2 s.
        source.clip = AudioClip.Create(go.name, (int)(seconds * 8000), 1, 8000, false);
        source.loop = loop;
        return source;
    }

    static GameObject Spinner(string name, GameObject parent)
    {
        // Made as a root, given a RectTransform, and only then parented.
        GameObject spinner = Make(name);
        spinner.AddComponent<RectTransform>();
        if (parent) spinner.transform.SetParent(parent.transform, false);
        spinner.AddComponent<ScriptCargaAnimacion>();
        return spinner;
    }

    static Text Label(GameObject parent, Key key)
    {
        GameObject go = Make(key.ToString(), parent);
        Text text = go.AddComponent<Text>();
        // The Text starts empty, so Describe gives "" for it until its text is set.
        go.AddComponent<MenuLocalizationText>().key = key;
        return text;
    }

    static void Labels(GameObject parent, Key first, Key last)
    {
        // Covers the enum values from first to last inclusive, in MenuKey's declared order. Equal
        // keys give one label; a last below first gives none.
        for (Key key = first; key <= last; key++) Label(parent, key);
    }

    static Button Btn(GameObject parent, string name, UnityAction action, Key? key)
    {
        GameObject go = Make(name, parent);
        Button button = go.AddComponent<Button>();
        // A null action adds no listener, and a null key adds no label.
        if (action != null) button.onClick.AddListener(action);
        if (key != null) Label(go, key.Value);
        return button;
    }

    static List<GameObject> CreditPages(GameObject parent)
    {
        GameObject first = Make("Pagina1", parent), second = Make("Pagina2", parent);
        Labels(first, Key.menu_credits_step1_text_title_ideaDesignAndRealization, Key.menu_credits_step1_text_body_testimonials);
        Labels(second, Key.menu_credits_step2_text_title_acknowledgments, Key.menu_credits_step2_text_title_inMemory);
        return new List<GameObject> { first, second };
    }
}

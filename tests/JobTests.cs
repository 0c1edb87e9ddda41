using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, driving the start's scenes with its own commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Each command's output is appended in order with no separator, so callers search the result
    /// with Contains or a regex.
    /// </summary>
    internal static string Play(params string[] commands)
    {
        string output = Game.Begin();
        foreach (string command in commands) output += Game.Run(command);
        return output;
    }

    /// <summary>
    /// Matches the exact name whatever the active state, and First throws InvalidOperationException
    /// when no object has that name.
    /// </summary>
    internal static GameObject Named(string name) => Host.objects.First(o => o.name == name);

    [Fact]
    public void StartRunsAt30FramesSpinsTheSpinnerAndLoadsGameplayAfterTwoSeconds()
    {
        Play("wait 1");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(30, Application.targetFrameRate);
        // A 200 degree turn about z maps (1, 0, 0) to (cos 200°, sin 200°, 0) ≈ (-0.940, -0.342,
        // 0); precision 3 compares after rounding to three decimals.
        Vector3 right = Named("Spinner").transform.right;
        Assert.Equal(Math.Cos(200 * Math.PI / 180), right.x, 3);
        Assert.Equal(Math.Sin(200 * Math.PI / 180), right.y, 3);
        // Both singletons are taken before the load so the later checks can show that the very
        // same instances outlive the scene change.
        LanguageSelectionChecker checker = LanguageSelectionChecker.instance;
        LoadingScreenGameplay loader = LoadingScreenGameplay.instance;
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);

        // 1 + 1.5 = 2.5 s passes the two-second mark, so Gameplay must be active by now.
        Game.Run("wait 1.5");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Spinner"));
        // checker && … uses Object's bool operator, which turns false once an object is destroyed.
        Assert.True(checker && checker == LanguageSelectionChecker.instance);
        Assert.True(loader && loader == LoadingScreenGameplay.instance);
    }

    [Fact]
    public void OpeningShowsTheTitleInEnglishWithMusicAndTheCursorLocked()
    {
        // By 3 s the game is past the loading scene, which the first test shows is gone at 2.5 s,
        // so most tests open with wait 3.
        Play("wait 3");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Named("CanvasTitulo").activeSelf);
        Assert.Equal("[title]", Named("gameStart_title_text").GetComponent<Text>().text);
        Assert.True(MusicSoundController.instance.allMusic[0].isPlaying);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(CanvasMenuController.instance.btnFinalCredits.activeSelf);
        Assert.False(CanvasMenuController.instance.canvasMenu.activeSelf);
    }

    [Fact]
    public void PlayerWalksJumpsAboutJumpHeightAndFallsBack()
    {
        // Precision 0 rounds to a whole number, so after half a second of full forward input z
        // must lie between 14.5 and 15.5.
        Play("wait 3", "hold Vertical 1 0.5");
        Transform player = Named("Player").transform;
        Assert.Equal(15, player.position.z, 0);

        Game.Run("press Jump");
        // peak is the highest height above 7801, the y the player is later asserted to rest at;
        // each reading comes before Host.Frame, so the first is taken right after the press and 15
        // frames are sampled.
        float peak = 0;
        for (int i = 0; i < 15; i++, Host.Frame()) peak = Math.Max(peak, player.position.y - 7801);
        Assert.InRange(peak, 1.5f, 2f);
        Game.Run("wait 1");
        Assert.Equal(7801, player.position.y, 2);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraNoFurtherThan90Degrees()
    {
        // 0.1 s of full Mouse X turns the body 50 degrees about y: forward = (sin 50°, 0, cos 50°)
        // ≈ (0.766, 0, 0.643).
        Play("wait 3", "hold Mouse X 1 0.1");
        Vector3 body = Named("Player").transform.forward;
        Assert.Equal(Math.Sin(50 * Math.PI / 180), body.x, 2);
        Assert.Equal(Math.Cos(50 * Math.PI / 180), body.z, 2);

        // A whole second up, then two seconds down, would overshoot either way, so landing on
        // exactly +1 and then -1 shows that the pitch stops at straight up and straight down.
        Game.Run("hold Mouse Y 1 1");
        Assert.Equal(1, Named("Camera").transform.forward.y, 3);
        Game.Run("hold Mouse Y -1 2");
        Assert.Equal(-1, Named("Camera").transform.forward.y, 3);
    }

    [Fact]
    public void EscapeOrStartPausesEverythingAndContinueResumes()
    {
        Play("wait 3", "press Escape");
        CanvasMenuController canvas = CanvasMenuController.instance;
        // The audio sources are captured once, so the same objects can be checked paused in the
        // menu and playing again after Continue.
        AudioSource music = MusicSoundController.instance.allMusic[0];
        AudioSource voice = TestimoniosController.instance.allTestimonios[0];
        AudioSource menuMusic = MenuButtons.instance.pruebaTemaParaFinalEdit;
        Assert.True(canvas.canvasMenuIsOn && canvas.canvasMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying || voice.isPlaying);
        Assert.True(menuMusic.isPlaying);

        Game.Run("click Continue");
        Assert.False(canvas.canvasMenuIsOn || canvas.canvasMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying && voice.isPlaying);
        Assert.False(menuMusic.isPlaying);

        // Start toggles the same menu as Escape: one press opens it and the next one closes it.
        Game.Run("press Start");
        Assert.True(canvas.canvasMenuIsOn);
        Game.Run("press Start");
        Assert.False(canvas.canvasMenuIsOn);
    }

    [Fact]
    public void SubmenusShowAndMoveTheFocusAndCreditPagesClickOnlyOnChange()
    {
        Play("wait 3", "press Escape", "click Controls");
        // Judging by the clicks, subMenus holds the main page at 0, controls at 1, language at 2
        // and subtitles at 3, and the language page's Continue leads on to the subtitles page.
        var menus = MenuButtons.instance.subMenus;
        Assert.True(menus[1].activeSelf && !menus[0].activeSelf);
        Assert.Equal("ControlsReturn", EventSystem.current.currentSelectedGameObject.name);
        Game.Run("click ControlsReturn");
        Game.Run("click Language");
        Assert.True(menus[2].activeSelf && !menus[1].activeSelf);
        Game.Run("click LanguageContinue");
        Assert.True(menus[3].activeSelf);
        Game.Run("click SubtitlesReturn");
        Assert.True(menus[0].activeSelf && !menus[3].activeSelf);
        Assert.Equal("Controls", EventSystem.current.currentSelectedGameObject.name);

        Game.Run("click Credits");
        var pages = MenuButtons.instance.credits;
        AudioSource click = MusicSoundController.instance.btnSound;
        Game.Run("wait 0.5");
        Game.Run("press D");
        Assert.True(pages[1].activeSelf && !pages[0].activeSelf);
        Assert.True(click.isPlaying);
        Game.Run("wait 0.5");
        // RightArrow brings no click here, in line with the rule that only a page change clicks,
        // while holding Horizontal at -1 moves back a page and clicks.
        Game.Run("press RightArrow");
        Assert.False(click.isPlaying);
        Game.Run("hold Horizontal -1 0.1");
        Assert.True(pages[0].activeSelf && !pages[1].activeSelf);
        Assert.True(click.isPlaying);
    }

    [Fact]
    public void LanguageChoiceColoursItsButtonsAndSetsTheSubtitleRules()
    {
        Play("wait 3", "press Escape", "click Language", "click Spanish");
        MenuLocalizationManager localization = MenuLocalizationManager.instance;
        CanvasMenuController canvas = CanvasMenuController.instance;
        // Colour reads the colour of a button's child Text, inactive ones included; index 1 of
        // each language array is the button that turns green for the chosen language.
        Color Colour(Button button) => button.GetComponentInChildren<Text>(true).color;
        Assert.Equal(Color.green, Colour(localization.buttons_Spanish[1]));
        Assert.Equal(Color.white, Colour(localization.buttons_English[1]));
        Assert.Equal("Idioma", Named("menu_language_text_language").GetComponent<Text>().text);
        Assert.True(canvas.subtitulosEspaniolText.enabled && !canvas.subtitulosEnglishText.enabled);
        // With Spanish, subtitles start off and the Disabled button is interactable, so
        // SubtitlesOn and SubtitlesOff switch the flag both ways.
        Assert.False(LanguageSelectionChecker.instance.subtitles);
        Assert.True(localization.buttons_subtitlesDisabled[0].interactable);
        Game.Run("click LanguageContinue");
        Game.Run("click SubtitlesOn");
        Assert.True(LanguageSelectionChecker.instance.subtitles);
        Assert.Equal(Color.green, Colour(localization.buttons_subtitlesEnable[0]));
        Game.Run("click SubtitlesOff");
        Assert.False(LanguageSelectionChecker.instance.subtitles);

        Game.Run("click SubtitlesReturn");
        Game.Run("click Language");
        Game.Run("click English");
        Assert.Equal(Color.green, Colour(localization.buttons_English[1]));
        Assert.Equal(Color.white, Colour(localization.buttons_Spanish[1]));
        Assert.True(canvas.subtitulosEnglishText.enabled && !canvas.subtitulosEspaniolText.enabled);
        // With English the Disabled button is not interactable, so clicking SubtitlesOff leaves
        // subtitles on and the Enable button green.
        Assert.False(localization.buttons_subtitlesDisabled[0].interactable);
        Game.Run("click LanguageContinue");
        Game.Run("click SubtitlesOff");
        Assert.True(LanguageSelectionChecker.instance.subtitles);
        Assert.Equal(Color.green, Colour(localization.buttons_subtitlesEnable[0]));
    }

    [Fact]
    public void InTheTestimonyZoneTheSoundsFadeAndTheCurrentLineShows()
    {
        Play("wait 3", "hold Vertical 1 1.2", "wait 0.6");
        // Only objects that are tagged EnvironmentSound and active are gathered, since
        // FindGameObjectsWithTag skips inactive ones.
        var ambience = GameObject.FindGameObjectsWithTag("EnvironmentSound").Select(o => o.GetComponent<AudioSource>()).ToList();
        CanvasMenuController canvas = CanvasMenuController.instance;
        Assert.All(ambience, sound => Assert.InRange(sound.volume, 0.3f, 0.35f));
        Assert.True(canvas.subtitulosAnim.GetBool("Mostrar"));
        Assert.Equal("[testimony 1, line 1]", canvas.subtitulosEnglishText.text);

        // Back in before the fade-in ends: the fade-out takes over.
        Game.Run("hold Vertical -1 0.3");
        Game.Run("hold Vertical 1 0.3");
        Game.Run("wait 1");
        Assert.All(ambience, sound => Assert.InRange(sound.volume, 0f, 0.35f));

        Game.Run("hold Vertical -1 1");
        Game.Run("wait 1");
        // The bounds 1 to 1.05 accept full volume after the fade back, with a little to spare
        // above it.
        Assert.All(ambience, sound => Assert.InRange(sound.volume, 1f, 1.05f));
        Assert.False(canvas.subtitulosAnim.GetBool("Mostrar"));
    }

    [Fact]
    public void RockNearThePlayerBreaks30To44SecondsLaterIntoASphereLitByItsSound()
    {
        // At 1 + 5 + 23 = 29 s after the walk began the rock still exists, and by 45 s (16 more)
        // it has been destroyed, which its bool operator reports as false.
        Play("wait 3", "hold Vertical 1 1", "wait 5");
        GameObject rock = GameObject.Find("Roca");
        AudioSource sound = rock.GetComponent<AudioSource>();
        Assert.InRange(rock.GetComponent<Animator>().playedTime, 0.5f, 0.9f);
        Game.Run("wait 23");
        Assert.True(rock);

        Game.Run("wait 16");
        Assert.False(rock);
        // Instantiate's "(Clone)" suffix names the sphere, and Assert.Same requires the rock's own
        // AudioSource instance, not a copy, on its LightAccordingAudio.
        GameObject sphere = GameObject.Find("Esfera(Clone)");
        Assert.Same(sound, sphere.GetComponent<LightAccordingAudio>().myAudioSource);
        Assert.Equal("Rocas", sphere.transform.parent.gameObject.name);
        Assert.True(GameObject.Find("Fragmento").GetComponent<MeshCollider>().isTrigger);
    }

    [Fact]
    public void LightRangeIsTheMeanSampleAtThePlayingPositionTimes150()
    {
        Play("wait 3");
        AudioClip clip = GameObject.Find("Roca").GetComponent<AudioSource>().clip;
        // Every sample becomes -0.02, so the playing position does not matter; the expected range
        // 3 is 0.02 × 150, with the sign dropped.
        clip.SetData(Enumerable.Repeat(-0.02f, clip.samples).ToArray(), 0);
        Game.Run("wait 0.1");
        Assert.Equal(3, GameObject.Find("LuzRoca").GetComponent<Light>().range, 3);
    }

    [Fact]
    public void WellStonesSwitchOnInGrowingRoundsAndLoseTheirColliderDeepDown()
    {
        Play("wait 2.5");
        PiedrasPozoActivation well = Named("Pozo").GetComponent<PiedrasPozoActivation>();
        // On counts the stones that are active by themselves, whatever their parents' state.
        int On() => well.allStones.Count(stone => stone.activeSelf);
        Assert.Equal(0, On());
        // The checks fall at 5.5, 8.5, 11.5 and 14.5 s, one for each further 3 s after the 2.5 s
        // start.
        foreach (int expected in new[] { 2, 3, 5, 6 })
        {
            Game.Run("wait 3");
            Assert.Equal(expected, On());
        }
        GameObject first = well.allStones[0];
        Assert.True(first.transform.position.y < -210);
        Assert.False(first.GetComponent<BoxCollider>().enabled);
        Assert.Null(first.GetComponent<NuevasPiedrasConFisica>());
        Assert.True(well.allStones[5].GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void MapSectionsSwitchOnEitherSideOfTheControllersLine()
    {
        Play("wait 3");
        MapPartsController map = MapPartsController.instance;
        Assert.True(map.part1.activeSelf && map.partIntermedio.activeSelf && map.part2.activeSelf && map.pies1.activeSelf);
        // 4.2 s forward crosses the controllers' line, leaving only part1 on, and 1 s back
        // switches the rest on again, now with pies2 on.
        Game.Run("hold Vertical 1 4.2");
        Assert.True(map.part1.activeSelf);
        Assert.False(map.partIntermedio.activeSelf || map.part2.activeSelf || map.pies1.activeSelf || map.pies2.activeSelf);
        Game.Run("hold Vertical -1 1");
        Assert.True(map.part1.activeSelf && map.partIntermedio.activeSelf && map.part2.activeSelf && map.pies2.activeSelf);
    }

    [Fact]
    public void FallingIntoThePitShowsThePlatesThenTheFinalCreditsWhichRestart()
    {
        // 8 s forward reaches the pit and 8 s more let the fall finish before the plates and map
        // sections are checked.
        string output = Play("wait 3", "hold Vertical 1 8", "wait 8");
        MapPartsController map = MapPartsController.instance;
        CanvasMenuController canvas = CanvasMenuController.instance;
        OnTriggerEnterWithSound ending = OnTriggerEnterWithSound.instance;
        Assert.All(new[] { ending.placa1, ending.placa2, ending.placa3, ending.placa4 }, plate => Assert.True(plate.activeSelf));
        Assert.False(map.part1.activeSelf || map.partIntermedio.activeSelf);
        Assert.True(map.part2.activeSelf);
        Assert.False(canvas.btnFinalCredits.activeSelf);

        // output holds the text of every command so far, so Assert.Single requires
        // GolpeContraSuelo to be reported playing exactly once over the whole run.
        output += Game.Run("wait 30");
        Assert.Single(Regex.Matches(output, "GolpeContraSuelo: playing"));
        Assert.True(canvas.btnFinalCredits.activeSelf && canvas.canvasMenuFinalIsOn);
        // Mouse0 opens the final credits at their first page, and D then turns to the second.
        Game.Run("press Mouse0");
        Assert.True(canvas.creditosFinal.activeSelf && canvas.creditsFianls[0].activeSelf && !canvas.creditsFianls[1].activeSelf);
        Game.Run("press D");
        Assert.True(canvas.creditsFianls[1].activeSelf && !canvas.creditsFianls[0].activeSelf);

        Game.Run("click FinalRestart");
        Assert.True(canvas.canvasLoading.activeSelf);
        Game.Run("wait 2.5");
        Assert.False(canvas);
        Assert.True(CanvasMenuController.instance);
    }

    [Fact]
    public void RestartFromThePauseMenuReloadsGameplayAndExitQuits()
    {
        Play("wait 3", "press Escape", "click Restart");
        // The controller is still there after 1.5 s and gone after 2.5 s, which brackets when the
        // reload happens; timeScale is back at 1 although the pause had set it to 0.
        CanvasMenuController before = CanvasMenuController.instance;
        Assert.True(before.canvasLoading.activeSelf && MenuButtons.instance.spinner.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Game.Run("wait 1.5");
        Assert.True(before);
        Game.Run("wait 1");
        Assert.False(before);
        Assert.True(CanvasMenuController.instance);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);

        Game.Run("press Escape");
        // Exit prints a line containing "the game quit" and sets Host.quit.
        Assert.Contains("the game quit", Game.Run("click Exit"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void HelpersShowAndHideObjectsAndPlayOrPauseSoundsByIndex()
    {
        Play("wait 3", "click TitleContinue");
        // TitleContinue has hidden Titulo and shown Disclaimer; with activeOtherGM cleared,
        // DesactiveGm hides the heading and leaves the disclaimer, hidden by hand just before,
        // off.
        GameObject heading = Named("Titulo"), disclaimer = Named("Disclaimer");
        Assert.False(heading.activeSelf);
        Assert.True(disclaimer.activeSelf);
        OnOffGameObject onOff = Named("CanvasTitulo").GetComponent<OnOffGameObject>();
        onOff.ActiveGm();
        Assert.True(heading.activeSelf);
        disclaimer.SetActive(false);
        onOff.activeOtherGM = false;
        onOff.DesactiveGm();
        Assert.False(heading.activeSelf || disclaimer.activeSelf);

        // The sound helpers take an index into allMusic or allSounds, and only index 0 is checked
        // here.
        MusicSoundController sounds = MusicSoundController.instance;
        sounds.PauseMusicID(0);
        Assert.False(sounds.allMusic[0].isPlaying);
        sounds.PlayMusicID(0);
        Assert.True(sounds.allMusic[0].isPlaying);
        sounds.PlaySoundsID(0);
        Assert.True(sounds.allSounds[0].isPlaying);
        sounds.PauseAllSounds();
        Assert.False(sounds.allSounds[0].isPlaying);
        sounds.PlayAllSounds();
        Assert.True(sounds.allSounds[0].isPlaying);
    }
}

/*
 * Drives the game through the shared JobTests helpers (Play, Named, Game.Run) and checks the rules
 * the jobs rely on. These are subtitle CSV parsing, the subtitle line following the voice clip's
 * playback time, missing-text markers for localization, jump refusal around the pause menu, light
 * range clamping and the restart trigger. Each test first runs "wait 3" before touching the scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static JobTests;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    static SubtitlesPlayer Testimony() => Named("Testimonio01").GetComponent<SubtitlesPlayer>();

    [Fact]
    public void SubtitleCsvSkipsHeaderBlankAndShortRowsAndReadsBothTimeFormats()
    {
        Play("wait 3");
        string file = Path.Combine(Application.streamingAssetsPath, "CSVs/Entrevistas/Prueba.csv");
        // Covers a leading blank line, a header, two time formats (00:01:02,500 is 62.5 s and
        // 01:30 is 90 s) and an escaped newline in the text. It also has a blank row, a
        // three-field row and a row with an unreadable start time. The short row is dropped with a
        // warning, while the "bad" row is kept with start 0, so two entries remain.
        File.WriteAllText(file, "\nstart;end;es;dvo;en\n00:01:02,500;01:30;uno\\ndos;d;one\n\n1;2;short\nbad;00:00:03,000;tres;d;three\n");
        // Warnings go to Console.Error, so it is redirected to a buffer. The finally block
        // restores it and deletes the temporary CSV even when Play throws.
        TextWriter standardError = Console.Error;
        var warnings = new StringWriter();
        SubtitlesPlayer player = Testimony();
        try
        {
            Console.SetError(warnings);
            player.csvFileName = "Prueba";
            player.Play();
        }
        finally
        {
            Console.SetError(standardError);
            File.Delete(file);
        }
        Assert.Equal(2, player.subtitlesEs.Count);
        Assert.Equal(62.5f, player.subtitlesEs[0].startTime);
        Assert.Equal(90f, player.subtitlesEs[0].endTime);
        Assert.Equal("uno\ndos", player.subtitlesEs[0].text);
        Assert.Equal("one", player.subtitlesEn[0].text);
        Assert.Equal(0f, player.subtitlesEsDvo[1].startTime);
        Assert.Equal(3f, player.subtitlesEsDvo[1].endTime);
        Assert.Contains("1;2;short", warnings.ToString());
        Assert.Contains(": bad", warnings.ToString());

        // A file name with no CSV must leave the lists empty rather than keep the previous rows.
        player.csvFileName = "NoExiste";
        player.Play();
        Assert.Empty(player.subtitlesEs);
    }

    [Fact]
    public void SubtitleIndexFollowsTheAudioAndSubtitlesOffBlankTheText()
    {
        Play("wait 3", "hold Vertical 1 1.2");
        SubtitlesPlayer player = Testimony();
        AudioSource voice = player.GetComponent<AudioSource>();
        Text english = CanvasMenuController.instance.subtitulosEnglishText;
        voice.time = 7;
        // A short wait lets the player's update read the new audio time.
        Game.Run("wait 0.1");
        Assert.Equal(1, player.currentIndex);
        Assert.Equal("[testimony 1, line 2]", english.text);
        voice.time = 17;
        Game.Run("wait 0.1");
        Assert.Equal(3, player.currentIndex);
        Assert.Equal("", english.text);
        voice.time = 2;
        Game.Run("wait 0.1");
        Assert.Equal(0, player.currentIndex);
        Assert.Equal("[testimony 1, line 1]", english.text);

        // With subtitles off, the index stays at 0 despite the 7 s seek and the text stays blank.
        LanguageSelectionChecker.instance.subtitles = false;
        voice.time = 7;
        Game.Run("wait 0.1");
        Assert.Equal(0, player.currentIndex);
        Assert.Equal("", english.text);
    }

    [Fact]
    public void UnknownLanguageMissingFileOrKeyShowMissingMarkers()
    {
        Play("wait 3");
        MenuLocalizationManager localization = MenuLocalizationManager.instance;
        Assert.Equal("Continue", localization.GetLocalizedValue(EnumsManager.MenuKey.menu_button_continue));
        // An unknown language code leaves every key unresolved, shown as "[MISSING: key]".
        localization.LoadLocalizedText("fr");
        Assert.Equal("[MISSING: menu_button_continue]", localization.GetLocalizedValue(EnumsManager.MenuKey.menu_button_continue));

        string file = Path.Combine(Application.streamingAssetsPath, "CSVs/Menu_Languages/Menu_Languages.csv");
        // Moving the menu CSV aside makes loading fail. The finally block puts it back so later
        // tests can still load menu text.
        File.Move(file, file + ".bak");
        try
        {
            localization.ChangeLanguage_Ingles();
        }
        finally
        {
            File.Move(file + ".bak", file);
        }
        Assert.Equal("[MISSING: gameStart_title_text]", Named("gameStart_title_text").GetComponent<Text>().text);
    }

    [Fact]
    public void JumpIsRefusedWhileTheMenuIsOpenAndJustAfterItCloses()
    {
        // One jump is pressed while the menu is open and one right after Continue. Both are
        // refused, so the height stays at 7801.
        Play("wait 3", "press Escape", "press Jump", "click Continue", "press Jump", "wait 1");
        Assert.Equal(7801, Named("Player").transform.position.y, 2);
    }

    [Fact]
    public void LightRangeIsClampedToItsMinimumAndMaximumSize()
    {
        Play("wait 3");
        AudioClip clip = GameObject.Find("Roca").GetComponent<AudioSource>().clip;
        Light light = GameObject.Find("LuzRoca").GetComponent<Light>();
        // A clip of constant 0.5 samples drives the range up to its cap of 6, and silence drives
        // it down to its floor of 1.
        clip.SetData(Enumerable.Repeat(0.5f, clip.samples).ToArray(), 0);
        Game.Run("wait 0.1");
        Assert.Equal(6, light.range);
        clip.SetData(new float[clip.samples], 0);
        Game.Run("wait 0.1");
        Assert.Equal(1, light.range);
    }

    [Fact]
    public void WalkingIntoTheRestartTriggerLoadsTheLevelAgain()
    {
        Play("wait 3");
        PlayerController before = PlayerController.instance;
        Game.Run("hold Horizontal 1 0.5");
        // Unity's overloaded bool is false for the destroyed old instance, so a new level load
        // replaced the player.
        Assert.False(before);
        Assert.True(PlayerController.instance);
        Assert.Equal("Gameplay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}

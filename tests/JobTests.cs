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
    internal static string Play(params string[] commands)
    {
        string output = Game.Begin();
        foreach (string command in commands) output += Game.Run(command);
        return output;
    }

    internal static GameObject Named(string name) => Host.objects.First(o => o.name == name);

    [Fact]
    public void StartRunsAt30FramesSpinsTheSpinnerAndLoadsGameplayAfterTwoSeconds()
    {
        Play("wait 1");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(30, Application.targetFrameRate);
        Vector3 right = Named("Spinner").transform.right;
        Assert.Equal(Math.Cos(200 * Math.PI / 180), right.x, 3);
        Assert.Equal(Math.Sin(200 * Math.PI / 180), right.y, 3);
        LanguageSelectionChecker checker = LanguageSelectionChecker.instance;
        LoadingScreenGameplay loader = LoadingScreenGameplay.instance;
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);

        Game.Run("wait 1.5");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Spinner"));
        Assert.True(checker && checker == LanguageSelectionChecker.instance);
        Assert.True(loader && loader == LoadingScreenGameplay.instance);
    }

    [Fact]
    public void LanguageChoiceColoursItsButtonsAndSetsTheSubtitleRules()
    {
        Play("wait 3", "press Escape", "click Language", "click Spanish");
        MenuLocalizationManager localization = MenuLocalizationManager.instance;
        CanvasMenuController canvas = CanvasMenuController.instance;
        Color Colour(Button button) => button.GetComponentInChildren<Text>(true).color;
        Assert.Equal(Color.green, Colour(localization.buttons_Spanish[1]));
        Assert.Equal(Color.white, Colour(localization.buttons_English[1]));
        Assert.Equal("Idioma", Named("menu_language_text_language").GetComponent<Text>().text);
        Assert.True(canvas.subtitulosEspaniolText.enabled && !canvas.subtitulosEnglishText.enabled);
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
        Assert.False(localization.buttons_subtitlesDisabled[0].interactable);
        Game.Run("click LanguageContinue");
        Game.Run("click SubtitlesOff");
        Assert.True(LanguageSelectionChecker.instance.subtitles);
        Assert.Equal(Color.green, Colour(localization.buttons_subtitlesEnable[0]));
    }
}

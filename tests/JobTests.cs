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
}

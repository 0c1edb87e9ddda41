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
    [Fact]
    public void WalkingIntoTheRestartTriggerLoadsTheLevelAgain()
    {
        Play("wait 3");
        PlayerController before = PlayerController.instance;
        Game.Run("hold Horizontal 1 0.5");
        Assert.False(before);
        Assert.True(PlayerController.instance);
        Assert.Equal("Gameplay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}

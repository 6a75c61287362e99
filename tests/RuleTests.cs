/*
 * Pins down edge cases of scoring, jumps, lane moves, game over and obstacle growth, each test
 * starting through Play's Mode.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules of Player and Player1 that the runs rest on.</summary>
public class HorseRuleTests
{
    [Fact]
    public void GrassPickedUpWithAMarkerCountsFromTheNextMarkerOn()
    {
        // The marker 20 ahead scores 25 at multiplier 1; the grass 30 ahead raises it to 2 only
        // afterwards.
        Mode("playGameSingle");
        Hurdle(8, "Horse", 10, 20);
        Ahead(Gui.grassGenerator.GetComponent<GrassGeneratorScript>().grass[0], "Horse", -5, 30);
        Do("wait 0.5");
        Assert.Equal(25, Gui.score);
        Assert.Equal(2, Gui.grass);
    }

    [Fact]
    public void JumpAndLaneMoveAreRefusedInTheAirAndJumpWithinTheCooldown()
    {
        Mode("playGameSingle");
        // A jump at once is refused; one 1.3 seconds in is still airborne 1.5 later, when a jump
        // and swipe are both refused.
        Do("Horse JumpButton", "wait 0.3");
        Assert.Equal(0, At("Horse").y);
        Do("wait 1", "Horse JumpButton", "wait 1.5");
        Assert.True(At("Horse").y > 0);
        Do("Horse JumpButton", "Horse SwipeLeft", "wait 0.6");
        Assert.Equal(1, Count("sound Jump0"));
        Assert.Equal(-5, At("Horse").x);
    }

    [Fact]
    public void LaneMoveIsRefusedDuringAMoveAndPastLanes1And4()
    {
        Mode("playGameSingle");
        // The SwipeRight during the move is dropped and a further SwipeLeft is refused at -15; of
        // four SwipeRights the fourth is refused at 15.
        Do("Horse SwipeLeft", "Horse SwipeRight", "wait 0.6", "Horse SwipeLeft", "wait 0.6");
        Assert.Equal(-15, At("Horse").x);
        Do("Horse SwipeRight", "wait 0.6", "Horse SwipeRight", "wait 0.6", "Horse SwipeRight", "wait 0.6", "Horse SwipeRight", "wait 0.6");
        Assert.Equal(15, At("Horse").x);
    }

    [Fact]
    public void BridgeHurdlesEndTheRunOnce()
    {
        Mode("playGameSingle");
        Do("Horse SwipeLeft", "wait 0.6");
        // Two overlapping bridges give one death and one ad, counted by Count.
        Ahead(SegmentGeneratorScript.Instance.segmentArray[2], "Horse", 0, -100);
        Ahead(SegmentGeneratorScript.Instance.segmentArray[2], "Horse", 0, -100);
        Do("wait 3.5");
        Assert.True(Gui.gameOver.activeSelf);
        Assert.Equal(1, Count("sound Die0"));
        Assert.Equal(1, Count("ad: Unity Ads interstitial"));
    }
}

/// <summary>The rules of GUIManager that pause and game over rest on.</summary>
public class GUIManagerRuleTests
{
    [Fact]
    public void PauseIsRefusedOnceTheGameOverPanelShows()
    {
        Mode("playGame");
        Hurdle(0, "LeftHorse", -5, 10);
        Do("wait 2.1", "key Escape");
        Assert.True(Gui.gameOver.activeSelf);
        Assert.False(Gui.pauseMenu.activeSelf);
    }

    [Fact]
    public void BestScoreIsKeptWhenTheNewScoreIsLower()
    {
        Mode("playGameSingle");
        // Stored above the coming crash score, so 500 stays.
        PlayerPrefs.SetInt("BestScore", 500);
        Hurdle(0, "Horse", -5, 10);
        Do("wait 2.1");
        Assert.Equal("500", Gui.BestScoreText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("BestScore"));
    }
}

/// <summary>The rules of ObstaclesGenerator, with the horses away so that the run never ends.</summary>
public class ObstaclesGeneratorRuleTests
{
    static int[] Kinds()
    {
        // The kind is the number after "Hurdle" in each name.
        return GameObject.FindGameObjectsWithTag("hurdle").Select(hurdle => int.Parse(hurdle.name.Substring("Hurdle".Length))).ToArray();
    }

    [Fact]
    public void IntervalShrinksTo2SecondsAndKindsGrowWithTheCount()
    {
        Mode("playGameSingle");
        // Deactivating the horse lets the generator run unhindered for 113 seconds.
        Gui.SingleHorse.SetActive(false);
        Do("wait 13");
        ObstaclesGenerator generator = Gui.obstaclesGeneration.GetComponent<ObstaclesGenerator>();
        Assert.InRange(generator.timeStep, 3.7f, 3.8f);
        Assert.Equal(3, Kinds().Length);
        Assert.All(Kinds(), kind => Assert.True(kind <= 11));
        Do("wait 100");
        Assert.InRange(generator.timeStep, 1.99f, 2);
        Assert.Contains(Kinds(), kind => kind >= 16);
    }
}

/*
 * Each test restarts the game through Play's Start or Mode, drives it with timed commands, and
 * checks positions, panels, stored settings and printed lines. Start clears PlayerPrefs, seeds
 * Random with 7 and captures the console afresh, so no test sees another's best score, toggles or
 * output, and spawns repeat from run to run. Positions are compared through Vector3.ToString,
 * which rounds to one decimal, so small float drift does not fail a check.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each job the game offers.</summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheMainMenuAndWakesTheSoundAfterOneSecond()
    {
        Start();
        Assert.True(Gui.mainMenu.activeSelf);
        Assert.False(Gui.quit.activeSelf || Gui.gamePanel.activeSelf || Gui.gamePanelSingle.activeSelf || Gui.gameOver.activeSelf);
        // The sound manager is still off at 0.9 seconds and on by 1.1, which is why Mode waits 1.1
        // before pressing a button.
        Do("wait 0.9");
        Assert.False(Gui.audioManager.activeSelf);
        Do("wait 0.2");
        Assert.True(Gui.audioManager.activeSelf);
        // The stub's AudioSource keeps isPlaying true only for a looping source, so the music must
        // loop.
        Assert.True(AudioManagerScript.AudioInstence.backGroundMusic.isPlaying);
    }

    [Fact]
    public void TwoHorseRunRunsBothHorsesInTheirLanes()
    {
        Mode("playGame");
        Do("wait 1");
        // One second after the button each horse is at z 81.6 in its own lane; the camera trails
        // 40 behind (81.6 - 41.6), checked to one decimal.
        Assert.Equal(new Vector3(-5, 0, 81.6f).ToString(), At("LeftHorse").ToString());
        Assert.Equal(new Vector3(5, 0, 81.6f).ToString(), At("RightHorse").ToString());
        Assert.Equal(41.6, At("MainCamera").z, 1);
        Assert.True(Gui.gamePanel.activeSelf && Gui.dUALHtP.activeSelf);
        Assert.Equal("0", Gui.DoubleScoretxt.text);
        Assert.Equal("1 x", Gui.doubleGrasstxt.text);
        // Console.WriteLine ends lines with the platform newline, so carriage returns are dropped
        // before matching the three sounds in order.
        Assert.Contains("sound Gallop\nsound Whinny0\nsound Whinny1", Printed.Replace("\r", ""));
        Do("wait 5");
        Assert.False(Gui.dUALHtP.activeSelf);
    }

    [Fact]
    public void SingleHorseRunRunsOneHorse()
    {
        Mode("playGameSingle");
        Do("wait 1");
        Assert.Equal(new Vector3(-5, 0, 81.6f).ToString(), At("Horse").ToString());
        Assert.Null(GameObject.Find("LeftHorse"));
        Assert.Equal(41.6, At("MainCamera").z, 1);
        Assert.True(Gui.gamePanelSingle.activeSelf && Gui.singleHtP.activeSelf);
        Assert.Same(Gui.SingleScoretxt, Gui.txt);
        Assert.Contains("sound Gallop\nsound Whinny0", Printed.Replace("\r", ""));
        Do("wait 5");
        Assert.False(Gui.singleHtP.activeSelf);
    }

    [Fact]
    public void LaneChangeSlidesOneLaneInHalfASecond()
    {
        Mode("playGame");
        // A swipe 0.1 seconds in moves LeftHorse from -5 toward -15: 0.22 seconds later it is
        // between lanes, tilted 15 degrees, and by 0.52 exactly on -15 and upright.
        Do("wait 0.1", "LeftHorse Swipe", "wait 0.22");
        Assert.InRange(At("LeftHorse").x, -11, -9);
        Assert.Equal(15, GameObject.Find("LeftHorse").transform.localEulerAngles.y);
        Do("wait 0.3");
        Assert.Equal(-15, At("LeftHorse").x);
        Assert.Equal(0, GameObject.Find("LeftHorse").transform.localEulerAngles.y);

        // Mode rebuilds the scene, so the single horse starts again at -5 and SwipeRight takes it
        // to 5.
        Mode("playGameSingle");
        Do("Horse SwipeRight", "wait 0.6");
        Assert.Equal(5, At("Horse").x);
    }

    [Fact]
    public void JumpClearsAHurdleAndLands()
    {
        Mode("playGameSingle");
        // Hurdle 13 sits 60 ahead; the horse is 3 to 10 up after 0.5 seconds, and no Die0 shows it
        // cleared. The landing is exactly 0 because CharacterController.Move clamps below-ground
        // moves to y = 0.
        Do("wait 1.3", "Horse JumpButton");
        Hurdle(13, "Horse", 0, 60);
        Do("wait 0.5");
        Assert.InRange(At("Horse").y, 3, 10);
        Assert.Contains("sound Jump0", Printed);
        Do("wait 1.6");
        Assert.Equal(0, At("Horse").y);
        Assert.DoesNotContain("sound Die0", Printed);
    }

    [Fact]
    public void MarkersScoreTimesTheGrassCountAndGrassresetSetsItBack()
    {
        Mode("playGameSingle");
        // The grass, 20 ahead, comes before the markers of kinds 0, 8, 11 and 13, worth 10, 25, 50
        // and 100, so all score at multiplier 2: (10 + 25 + 50 + 100) * 2 = 370.
        Ahead(Gui.grassGenerator.GetComponent<GrassGeneratorScript>().grass[0], "Horse", -5, 20);
        Hurdle(0, "Horse", 15, 30);
        Hurdle(8, "Horse", 20, 50);
        Hurdle(11, "Horse", 25, 70);
        Hurdle(13, "Horse", 40, 90);
        Do("wait 1.5");
        Assert.Equal((10 + 25 + 50 + 100) * 2, Gui.score);
        Assert.Equal("370", Gui.SingleScoretxt.text);
        Assert.Equal("2 x", Gui.singleGrasstxt.text);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Grass"));
        Assert.Contains("sound Collect0", Printed);
        // Segment 3 placed 190 behind the horse sets the multiplier back to 1.
        Ahead(SegmentGeneratorScript.Instance.segmentArray[3], "Horse", 0, -190);
        Do("wait 0.1");
        Assert.Equal(1, Gui.grass);
    }

    [Fact]
    public void CrashEndsTheRunWithGameOverBestScoreAndAnAd()
    {
        Mode("playGame");
        // Hurdle 0, 10 ahead in LeftHorse's lane, is hit within 0.2 seconds.
        Hurdle(0, "LeftHorse", -5, 10);
        Do("wait 0.2");
        GameObject left = GameObject.Find("LeftHorse");
        Assert.True(left.GetComponent<Player>().horsesaddleregdoll.activeSelf);
        Assert.False(left.GetComponent<Player>().horseRun.activeSelf);
        Assert.Contains("sound Die0", Printed);
        // By 1.6 seconds the other horse is disabled, but the panel waits until 2.1; the ad
        // follows by 2.8.
        Do("wait 1.4");
        Assert.False(GameObject.Find("RightHorse").GetComponent<Player>().enabled);
        Assert.False(Gui.gameOver.activeSelf);
        Do("wait 0.5");
        Assert.True(Gui.gameOver.activeSelf);
        Assert.Equal("10", Gui.BestScoreText.text);
        Assert.Equal(10, PlayerPrefs.GetInt("BestScore"));
        Assert.DoesNotContain("ad:", Printed);
        Do("wait 0.7");
        Assert.Contains("ad: Heyzap interstitial", Printed);
    }

    [Fact]
    public void PauseFreezesTheRunAndResumeUndoesIt()
    {
        Mode("playGame");
        // The key command holds Escape down for one frame.
        Do("wait 0.5", "key Escape");
        float z = At("LeftHorse").z;
        Assert.True(Gui.pauseMenu.activeSelf);
        Assert.True(AudioManagerScript.AudioInstence.backGroundMusic.mute);
        Assert.False(AudioManagerScript.AudioInstence.runSounds[0].isPlaying);
        Assert.False(GameObject.FindGameObjectWithTag("animator").GetComponent<Animator>().enabled);
        // Over 0.7 paused seconds the horse's z does not change.
        Do("wait 0.7");
        Assert.Equal(z, At("LeftHorse").z);
        Assert.Equal("0", Gui.pauseScoretxt.text);
        Assert.Equal("1 x", Gui.pauseGrasstxt.text);
        Assert.Contains("ad: Unity Ads interstitial", Printed);
        Do("key Escape", "wait 0.1");
        Assert.True(Gui.gamePanel.activeSelf);
        Assert.False(AudioManagerScript.AudioInstence.backGroundMusic.mute);
        Assert.True(AudioManagerScript.AudioInstence.runSounds[0].isPlaying);
        Assert.True(At("LeftHorse").z > z);
    }

    [Fact]
    public void RestartReloadsIntoTheSameMode()
    {
        Mode("playGameSingle");
        GUIManager before = Gui;
        // A new GUIManager instance shows the scene was rebuilt, already in single mode with the
        // horse back near the start.
        Do("wait 1", "GUIManager restart", "wait 0.1");
        Assert.NotSame(before, Gui);
        Assert.True(Gui.gamePanelSingle.activeSelf);
        Assert.False(Gui.mainMenu.activeSelf);
        Assert.InRange(At("Horse").z, 1, 10);
    }

    [Fact]
    public void MainMenuButtonsReloadToTheMainMenu()
    {
        // Each button gets a fresh Mode, so the second pass does not begin at the first's main
        // menu.
        foreach (string button in new[] { "MainMenu", "MainMenuGameOver" })
        {
            Mode("playGame");
            GUIManager before = Gui;
            Do("wait 0.5", "GUIManager " + button, "wait 0.1");
            Assert.NotSame(before, Gui);
            Assert.True(Gui.mainMenu.activeSelf);
            Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        }
    }

    [Fact]
    public void MusicAndSoundTogglesAreStoredAndApplied()
    {
        Start();
        Do("wait 1.1", "GUIManager musicBtnTap", "GUIManager SoundBtnTap");
        Assert.True(AudioManagerScript.AudioInstence.backGroundMusic.mute);
        Assert.True(Gui.musicoffbutton.activeSelf && Gui.soundoffbutton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("musicstate"));
        // Unlike Start, Program.Load alone keeps PlayerPrefs, so the reloaded game reads the
        // stored toggles and every run source starts muted.
        Program.Load();
        Do("wait 1.1", "GUIManager playGame");
        Assert.True(AudioManagerScript.AudioInstence.backGroundMusic.mute);
        Assert.All(AudioManagerScript.AudioInstence.audioSources, source => Assert.True(source.mute));
        Do("GUIManager musicBtnTap");
        Assert.False(AudioManagerScript.AudioInstence.backGroundMusic.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("musicstate"));
    }

    [Fact]
    public void CameraViewsCycleAndBlend()
    {
        Mode("playGame");
        Transform view = Gui.TwoHorseCame.transform;
        // Each tap steps the yaw through 30, -30 and 0; the position blends toward (-20, -5, 0),
        // reached within 2.2 seconds.
        Do("GUIManager InGameCamChange");
        Assert.Equal(30, view.localEulerAngles.y);
        Assert.InRange(view.localPosition.x, -1, 0);
        Do("wait 0.2");
        Assert.InRange(view.localPosition.x, -15, -3);
        Do("wait 2");
        Assert.Equal(new Vector3(-20, -5, 0).ToString(), view.localPosition.ToString());
        Do("GUIManager InGameCamChange");
        Assert.Equal(-30, view.localEulerAngles.y);
        Do("GUIManager InGameCamChange");
        Assert.Equal(0, view.localEulerAngles.y);
    }

    [Fact]
    public void InstructionsReplaceTheMainMenuAndEscapeClosesThemFirst()
    {
        Start();
        Do("GUIManager instructionsPanel");
        Assert.True(Gui.InstructionPanel.activeSelf);
        Assert.False(Gui.mainMenu.activeSelf);
        // Escape closes the instructions first, without opening the quit dialog.
        Do("key Escape");
        Assert.False(Gui.InstructionPanel.activeSelf);
        Assert.True(Gui.mainMenu.activeSelf);
        Assert.False(Gui.quit.activeSelf);
        Do("GUIManager instructionsPanel", "GUIManager instructionsPanelBack");
        Assert.True(Gui.mainMenu.activeSelf);
    }

    [Fact]
    public void QuitDialogOpensClosesAndQuits()
    {
        // Start resets Engine.quit, so only YesQuit in this test can set it.
        Start();
        Do("key Escape");
        Assert.True(Gui.quit.activeSelf);
        Do("GUIManager NoQuit");
        Assert.False(Gui.quit.activeSelf);
        Assert.False(Engine.quit);
        Do("key Escape", "GUIManager YesQuit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ShareHandsOnTheStoreLinkAndMoreAppsOpensTheDeveloperPage()
    {
        Start();
        // moreapps goes through Application.OpenURL, which prints the address after "open".
        Do("GUIManager share", "GUIManager moreapps");
        Assert.Contains("share: Temple Horse Racing Adventure 3D https://play.google.com/store/apps/details?id=", Printed);
        Assert.Contains("open https://play.google.com/store/apps/developer?id=", Printed);
    }

    [Fact]
    public void EnteringASegmentPlacesOneNewSegmentAtItsEnd()
    {
        Mode("playGame");
        // The leaf stays at 350 through 4.2 seconds and is 750 by 4.4: one new segment, 400
        // further on.
        Assert.Equal(350, SegmentGeneratorScript.Instance.leafGameObject.transform.position.z);
        Do("wait 4.2");
        Assert.Equal(350, SegmentGeneratorScript.Instance.leafGameObject.transform.position.z);
        Do("wait 0.2");
        Assert.Equal(750, SegmentGeneratorScript.Instance.leafGameObject.transform.position.z);
    }

    [Fact]
    public void ObstaclesAppear500AheadAndGrassAtTheGeneratorIsDestroyed()
    {
        Mode("playGameSingle");
        // The first hurdle appears between 3.9 and 4.1 seconds, on one of seven x positions five
        // apart.
        Do("wait 3.9");
        Assert.Empty(GameObject.FindGameObjectsWithTag("hurdle"));
        Do("wait 0.2");
        GameObject hurdle = GameObject.FindGameObjectWithTag("hurdle");
        Assert.InRange(hurdle.transform.position.z - At("Horse").z, 490, 501);
        Assert.Contains(hurdle.transform.position.x, new float[] { -15, -10, -5, 0, 5, 10, 15 });
        // Grass placed at x 15, 40 behind the horse, is gone within 0.04 seconds.
        GameObject grass = Ahead(Gui.grassGenerator.GetComponent<GrassGeneratorScript>().grass[0], "Horse", 15, -40);
        Do("wait 0.04");
        Assert.DoesNotContain(grass, GameObject.FindGameObjectsWithTag("Grass"));
    }

    [Fact]
    public void GrassAppears1000AheadOnAGrassLane()
    {
        Mode("playGame");
        Do("wait 3.1");
        GameObject grass = GameObject.FindGameObjectWithTag("Grass");
        Assert.InRange(grass.transform.position.z - At("LeftHorse").z, 990, 1001);
        // Grass keeps to four lanes 10 apart, unlike hurdles.
        Assert.Contains(grass.transform.position.x, new float[] { -15, -5, 5, 15 });
    }

    [Fact]
    public void SnowShowsItsOverlayAndABridgeRaisesTheCameraAndStopsLaneMoves()
    {
        Mode("playGame");
        Ahead(SegmentGeneratorScript.Instance.segmentArray[1], "LeftHorse", 0, -100);
        Do("wait 0.1");
        Assert.True(Gui.snow.activeSelf);
        Do("wait 2.5");
        Assert.False(Gui.snow.activeSelf);
        // On segment 2 the swipe is refused and the camera rises to 50; 2.5 seconds later it is
        // back at 35 and swipes work again.
        Ahead(SegmentGeneratorScript.Instance.segmentArray[2], "LeftHorse", 0, -100);
        Do("wait 0.1", "LeftHorse Swipe", "wait 0.6");
        Assert.Equal(-5, At("LeftHorse").x);
        Assert.Equal(50, At("MainCamera").y);
        Do("wait 2.5");
        Assert.Equal(35, At("MainCamera").y);
        Do("LeftHorse Swipe", "wait 0.6");
        Assert.Equal(-15, At("LeftHorse").x);
        // A lane move under way as the horse reaches the bridge is cancelled back into its lane.
        Mode("playGame");
        // At 92 behind, the swipe starts before the horse reaches the bridge.
        Ahead(SegmentGeneratorScript.Instance.segmentArray[2], "LeftHorse", 0, -92);
        Do("LeftHorse Swipe", "wait 0.6");
        Assert.Equal(-5, At("LeftHorse").x);
        Mode("playGameSingle");
        Ahead(SegmentGeneratorScript.Instance.segmentArray[2], "Horse", 0, -92);
        Do("Horse SwipeLeft", "wait 0.6", "Horse SwipeLeft", "wait 0.6");
        Assert.Equal(-5, At("Horse").x);
    }
}

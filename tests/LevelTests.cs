/*
 * Drives whole levels through scripted input and checks how level conditions decide between
 * winning and failing, how the timer, tiers and save file follow a finished level, and how help
 * panels, cursors and input devices react to the player. Each test opens a `Play` session in a
 * `using` so it is disposed when the test ends. The session loads a level, a menu or a custom
 * scene, then runs steps such as click, hover, hold, key and wait. The asserts read singleton
 * managers, shown objects, sprite names and the save file. `Sources` and `EndsOnlyOnAHold` let
 * condition tests light chosen LEDs without a built level.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 9 to 12: level conditions, playing a level, in-level help, player input.</summary>
public class LevelTests
{
    [Fact]
    public void SwitchingOneSwitchFirstFailsLevelTwoAndCuttingTheJumperFirstWinsIt()
    {
        // In level two, switching Switch1 before cutting the jumper fails the level, and cutting
        // the jumper first wins it.
        using var play = new Play().Level(2);
        play.Run("click Switch1", "wait 0.2");
        Assert.True(GameManager.instance.levelFailed);
        Assert.False(GameManager.instance.levelEnded);
        Assert.True(play.Shown("LevelFailedPanel"));

        // The 3.2 second wait covers the restart and the start delay, which the level-one test
        // shows is over two seconds before `canPlay` turns true. After that the jumper is cut
        // before either switch is used.
        play.Run("click FailedRestartButton", "wait 3.2", "click JumperCollider", "click Switch1", "click Switch2", "wait 0.2");
        // Restarting reloads the same level rather than moving on, so the build index is still 2.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameManager.instance.levelEnded);
        Assert.False(GameManager.instance.levelFailed);
    }

    /// <summary>LEDs driven by sources that the test sets, watched by a level's condition.</summary>
    static OutputPiece[] Sources(Play play, System.Action<LED[]> condition, int count)
    {
        // The callback fills this array, and the caller reads the same array instance, so it sees
        // the sources the custom level created.
        var sources = new OutputPiece[count];
        play.CustomLevel(() =>
        {
            for (int i = 0; i < count; i++)
            {
                sources[i] = Scenes.Out(Scenes.Make("Source" + i));
            }
            // LED i is driven by source i, so setting `sources[i]._outputState` in a test is how
            // LED i gets lit.
            condition(sources.Select((s, i) => Scenes.Led("Led" + i, i, s)).ToArray());
        });
        return sources;
    }

    [Fact]
    public void ABlueLedWinsOverLitRedsButOnlyAfterTheGraceSecond()
    {
        using var play = new Play();
        // Red LEDs are at indexes 0 and 1 and the blue LED at index 2, and all three are lit
        // below.
        OutputPiece[] sources = Sources(play, leds => Scenes.Add<Condition_Level_20>(Scenes.Make("Condition"),
            "_ledRed_1", leds[0], "_ledRed_2", leds[1], "_ledBlue_1", leds[2]), 3);
        foreach (OutputPiece source in sources)
        {
            source._outputState = true;
        }
        // At 0.9 seconds nothing has been decided even though every LED is lit. By 1.1 seconds the
        // level has failed rather than ended, so the lit blue LED outweighs the lit reds, but only
        // after the first second.
        play.Wait(0.9f);
        Assert.False(GameManager.instance.levelFailed || GameManager.instance.levelEnded);
        play.Wait(0.2f);
        Assert.True(GameManager.instance.levelFailed);
        Assert.False(GameManager.instance.levelEnded);
    }

    [Fact]
    public void DelayedAndDoubleChecksIgnoreAFlickerAndEndOnAHold()
    {
        // Condition 24 re-checks after 0.1 seconds and condition 47 after 0.25 seconds. The same
        // flicker-then-hold script is run against each.
        EndsOnlyOnAHold(leds => Scenes.Add<Condition_Level_24>(Scenes.Make("Delayed"),
            "_ledRed_1", leds[0], "_ledRed_2", leds[1], "_ledBlue_1", leds[2], "_ledBlue_2", leds[3]), 0.1f);
        EndsOnlyOnAHold(leds => Scenes.Add<Condition_Level_47>(Scenes.Make("Double"), "_ledRed_1", leds[0], "_ledRed_2", leds[1]), 0.25f);
    }

    /// <summary>Two reds that flicker do not end the level; two reds held for the re-check delay do.</summary>
    static void EndsOnlyOnAHold(System.Action<LED[]> condition, float delay)
    {
        using var play = new Play();
        // Four sources are made so that condition 24 gets its two blues. Condition 47 uses only
        // the first two LEDs.
        OutputPiece[] sources = Sources(play, condition, 4);
        // Waits past the one-second grace shown in the previous test, so a lit pair can count.
        play.Wait(1.1f);
        sources[0]._outputState = sources[1]._outputState = true;
        // Both reds are lit for only three frames before one drops, which is a flicker shorter
        // than either delay.
        play.Frames(3);
        sources[1]._outputState = false;
        // With delay 0.25, the level stays open through 0.35 seconds after the flicker, so the
        // short pair never ended it.
        play.Wait(delay + 0.1f);
        Assert.False(GameManager.instance.levelEnded);
        sources[1]._outputState = true;
        // With delay 0.25, the held pair has not ended the level at 0.2 seconds, has ended it at
        // 0.3 seconds, and logs "Level Ended" exactly once even after waiting longer.
        play.Wait(delay - 0.05f);
        Assert.False(GameManager.instance.levelEnded);
        play.Wait(0.1f);
        Assert.True(GameManager.instance.levelEnded);
        play.Wait(delay + 0.1f);
        Assert.Single(play.Logs, log => log == "Level Ended");
    }

    [Fact]
    public void DoubleCheckedFailuresFailOnceAndNotAfterAWin()
    {
        using (var play = new Play())
        {
            // A lit blue LED fails the level within 0.5 seconds, and the failure is logged once
            // despite the double check.
            OutputPiece[] sources = Sources(play, leds => Scenes.Add<Condition_Level_49>(Scenes.Make("Condition"), "_ledRed_1", leds[0], "_ledBlue_1", leds[1]), 2);
            play.Wait(1.1f);
            sources[1]._outputState = true;
            play.Wait(0.5f);
            Assert.True(GameManager.instance.levelFailed);
            Assert.Single(play.Logs, log => log == "Level Failed");
        }
        using (var play = new Play())
        {
            OutputPiece[] sources = Sources(play, leds => Scenes.Add<Condition_Level_50>(Scenes.Make("Condition"),
                "_ledRed_1", leds[0], "_ledRed_2", leds[1], "_ledBlue_1", leds[2]), 3);
            play.Wait(1.1f);
            // All three lit for two frames, then the blue is turned off. The level has ended two
            // frames later.
            sources[0]._outputState = sources[1]._outputState = sources[2]._outputState = true;
            play.Frames(2);
            sources[2]._outputState = false;
            play.Frames(2);
            Assert.True(GameManager.instance.levelEnded);
            // Relighting the blue after the win must not turn the ended level into a failure.
            sources[2]._outputState = true;
            play.Wait(0.2f);
            Assert.False(GameManager.instance.levelFailed);
        }
    }

    [Fact]
    public void PlayingLevelOneRunsTheTimerPausesEndsSavesAndMovesOn()
    {
        using var play = new Play();
        // Loads build index 1 directly instead of using `Level`, so the intro camera sequence can
        // be watched from the start.
        Scenes.RegisterAll();
        SceneManager.LoadScene(1);
        play.Wait(0.5f);
        Assert.True(play.Shown("MainMenuCamera"));
        // At 0.5 seconds the menu camera is still shown and the transition panel is fading out. By
        // 1.1 seconds the gameplay camera has taken over, and input is allowed only by 2.1
        // seconds.
        Assert.True(play.Get<CanvasGroup>("TransitionPanel").alpha < 0.5f);
        play.Wait(0.6f);
        Assert.False(play.Shown("MainMenuCamera"));
        Assert.True(play.Shown("GameplayCamera"));
        Assert.False(GameManager.instance.canPlay);
        play.Wait(1f);
        Assert.True(GameManager.instance.canPlay);
        Assert.True(play.Shown("StartNotification"));

        // Pausing freezes the timer: the text read right after escape is unchanged two seconds
        // later.
        play.Run("wait 1", "key <Keyboard>/escape");
        string paused = play.Text("GameTimerText");
        Assert.True(play.Shown("PauseGameCamera") && play.Shown("PausePanel"));
        Assert.False(play.Shown("GameplayCamera"));
        play.Run("wait 2");
        Assert.Equal(paused, play.Text("GameTimerText"));
        Assert.False(play.Shown("GameplayPanel"));
        play.Run("click ResumeButton", "wait 0.6");
        Assert.True(play.Shown("GameplayCamera") && play.Shown("GameplayPanel"));
        Assert.False(play.Shown("PausePanel"));

        play.Run("key <Keyboard>/z", "wait 0.6");
        // The z key zooms the gameplay camera to a 55 field of view. Ending the level changes it
        // to 65.
        Assert.Equal(55f, play.Get<CinemachineVirtualCamera>("GameplayCamera").m_Lens.FieldOfView);
        play.Run("click Switch1", "wait 1.2");
        Assert.True(GameManager.instance.levelEnded);
        Assert.Equal(65f, play.Get<CinemachineVirtualCamera>("GameplayCamera").m_Lens.FieldOfView);
        // Counted time is about 1 second before the pause, then 0.6 after resume and 0.6 after
        // zoom, which gives about 2.2 seconds. The two paused seconds are left out, so the result
        // lands in the 2 to 3 range.
        Assert.InRange(GameManager.instance.CompletionTime, 2f, 3f);
        Assert.Equal(play.Text("CompletionTimeText"), play.Text("LevelBestTimeText"));
        Assert.Equal("_tierThreeSprite", play.Sprite("TierImage"));
        Assert.True(play.Shown("EndLevelPanel") && play.Shown("StatusPanel"));
        // Finishing level one records level two as the last level index, both in memory and in the
        // save file read after moving on.
        Assert.Equal(2, DataPersistenceManager.instance.gameData.lastLevelIndex);

        play.Run("click NextLevelButton", "wait 0.5");
        Assert.True(play.Get<CanvasGroup>("TransitionPanel").alpha > 0.9f);
        play.Run("wait 0.6");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        GameData saved = JsonUtility.FromJson<GameData>(File.ReadAllText(play.SaveFile));
        Assert.Equal(2, saved.lastLevelIndex);
        Assert.Equal(3, saved.levelTiers[1]);
        // In level two, Switch1 used first fails the level (as in the first test). The extra click
        // after failing and the restart still leave the player in level two with the failure
        // cleared.
        play.Run("click Switch1", "wait 4", "click Switch1", "wait 0.2", "click FailedRestartButton", "wait 1.1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(GameManager.instance.levelFailed);
    }

    [Fact]
    public void TimerCountsOnlyUnpausedPlayAndTheBestTimeIsKeptOrReplaced()
    {
        using var play = new Play();
        // Five seconds paused and fourteen unpaused give a completion time of about 14 seconds,
        // which earns tier 2.
        play.Level(1).Run("key <Keyboard>/escape", "wait 5", "key <Keyboard>/escape", "wait 14");
        play.Run("click Switch1", "wait 1");
        Assert.InRange(GameManager.instance.CompletionTime, 14f, 14.3f);
        Assert.Equal(2, GameManager.instance.PlayerLevelTier);

        // A slower run of over 24 seconds keeps the 14-second best time and its tier 2.
        play.Run("click RestartButton", "wait 3.2", "wait 24", "click Switch1", "wait 1");
        Assert.True(GameManager.instance.CompletionTime > 24f);
        Assert.InRange(GameManager.instance.BestTime, 14f, 14.3f);
        Assert.Equal(2, GameManager.instance.PlayerLevelTier);

        // An immediate click beats the best time, so the best time becomes this completion time
        // and the tier rises to 3.
        play.Run("click RestartButton", "wait 3.2", "click Switch1", "wait 1");
        Assert.Equal(GameManager.instance.CompletionTime, GameManager.instance.BestTime);
        Assert.Equal(3, GameManager.instance.PlayerLevelTier);

        // A slower 33-second run afterwards leaves the saved best under one second and the saved
        // tier at 3, so a worse run never overwrites either.
        play.Run("click RestartButton", "wait 3.2", "wait 33", "click Switch1", "wait 1", "click MenuButton", "wait 1.1");
        GameData saved = JsonUtility.FromJson<GameData>(File.ReadAllText(play.SaveFile));
        Assert.True(saved.levelBestTimes[1] < 1f);
        Assert.Equal(3, saved.levelTiers[1]);
    }

    [Fact]
    public void HelpPanelsNotificationsCursorsAndInstructionsFollowThePlayer()
    {
        using var play = new Play().Level(1);
        Assert.True(play.Shown("StartNotification"));
        Assert.False(play.Shown("HintNotification"));
        // At 2.1 seconds the start notification's animator is told to go out. By 3.1 seconds the
        // start notification is hidden and the hint notification is shown.
        play.Wait(2.1f);
        Assert.True(play.Get<Animator>("StartNotification").GetBool("Out"));
        play.Wait(1f);
        Assert.False(play.Shown("StartNotification"));
        Assert.True(play.Shown("HintNotification"));

        play.Run("key <Keyboard>/escape", "wait 0.6", "click InformationButton", "wait 0.9");
        Assert.True(play.Shown("InformationsPanel"));
        Assert.False(play.Shown("PausePanel"));
        play.Run("click InformationsBackButton", "wait 0.9");
        Assert.False(play.Shown("InformationsPanel"));
        Assert.True(play.Shown("PausePanel"));
        play.Run("click ComponentButton", "wait 0.9");
        Assert.True(play.Shown("ComponentPanel"));
        // Reaches the private `componentPanels` list to add a second panel, then checks that
        // disabling index 0 and enabling index 1 swaps which panel is shown.
        Play.Field<List<ComponentPanels>>(UIManager.instance, "componentPanels").Add(new ComponentPanels { componentPanel = Scenes.Make("SecondPanel") });
        UIManager.instance.DisableComponentPanel(0);
        UIManager.instance.EnableComponentPanel(1);
        play.Wait(0.9f);
        Assert.True(play.Shown("SecondPanel"));
        Assert.False(play.Shown("ComponentPanel"));
        UIManager.instance.DisableComponentPanel(1);
        UIManager.instance.EnableComponentPanel(0);
        play.Run("wait 0.9", "click ComponentBackButton", "wait 0.9", "click TruthTableButton", "wait 0.9");
        Assert.False(play.Shown("ComponentPanel"));
        Assert.True(play.Shown("TruthTablePanel"));
        play.Run("click TruthTableBackButton", "wait 0.9");
        Assert.False(play.Shown("TruthTablePanel"));
        // Pausing again gives access to the screenshot button, whose animator flag is set by the
        // click.
        play.Run("key <Keyboard>/escape", "wait 0.6", "click ScreenshotButton");
        Assert.True(play.Get<Animator>("ScreenshotButton").GetBool("Screenshot"));

        Assert.Equal("_interactInstructionMouse", play.Sprite("InteractInstructionImage"));
        play.Run("hover Switch1");
        Assert.Equal("_selectCursor", Cursor.current.name);
        // One gamepad button press switches the instruction images and the gamepad cursor image to
        // their gamepad sprites.
        play.Run("key <Gamepad>/buttonNorth", "hover TwoStatesSwitch", "key <Gamepad>/buttonNorth");
        Assert.Equal("_zoomInstructionGamepad", play.Sprite("ZoomInstructionImage"));
        Assert.Equal("_interactInstructionGamepad", play.Sprite("InteractInstructionImage"));
        Assert.Equal("_interactGamepadCursor", play.Sprite("GamepadCursorImage"));
    }

    [Fact]
    public void SetCursorSkipsARepeatedIndexAndIgnoresUnknownOnes()
    {
        using var play = new Play().Level(1);
        UIManager ui = UIManager.instance;
        ui.Set_Cursor(2);
        Assert.Equal("_selectCursor", Cursor.current.name);
        // Clearing the cursor outside `UIManager` shows that calling `Set_Cursor` again with the
        // index it last set changes nothing.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        ui.Set_Cursor(2);
        Assert.Null(Cursor.current);
        // Index 7 leaves the cursor untouched. Index 4 sets the cut cursor, and gamepad index 9
        // leaves the normal gamepad cursor.
        ui.Set_Cursor(7);
        Assert.Null(Cursor.current);
        ui.Set_Cursor(4);
        Assert.Equal("_cutCursor", Cursor.current.name);
        ui.Set_Gamepad_Cursor(9);
        Assert.Equal("_normalGamepadCursor", play.Sprite("GamepadCursorImage"));
    }

    [Fact]
    public void PointingAndPressingReachesThePartsOnlyInPlayModeAndTheDeviceIsCarried()
    {
        using var play = new Play();
        Scenes.RegisterAll();
        SceneManager.LoadScene(1);
        // At 1.5 seconds input is not yet allowed (it starts at 2.1), so this click leaves LedRed1
        // off.
        play.Run("wait 1.5", "click Switch1", "wait 0.1");
        Assert.False(play.Get<LED>("LedRed1")._ledState);

        play.Run("wait 1", "key <Keyboard>/escape");
        Assert.True(GameManager.instance.levelPaused);
        // A click while paused is ignored too. The second escape resumes play.
        play.Run("click Switch1", "key <Keyboard>/escape", "wait 1");
        Assert.False(GameManager.instance.levelPaused || play.Get<LED>("LedRed1")._ledState);
        play.Run("key <Keyboard>/z");
        Assert.True(GameManager.instance.cameraZoomed);
        play.Run("key <Keyboard>/z");
        Assert.False(GameManager.instance.cameraZoomed);

        // A gamepad press over a switch acts like a click and marks the gamepad in use, both in
        // `InputManager` and in the object that carries the device across scenes.
        play.Run("hover Switch1", "key <Gamepad>/buttonSouth", "wait 0.1");
        Assert.True(play.Get<LED>("LedRed1")._ledState);
        Assert.True(InputManager.instance.isUsingGamepad);
        Assert.True(InputTypeBetweenScenes.instance.isUsingGamepad);
        play.Run("wait 1", "click MenuButton", "wait 1.1", "click PlayButton", "wait 0.4", "click LevelsGroupButton", "wait 0.4");
        GameObject selected = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        // Back in the menu with the gamepad in use, hovering with the mouse does not change the
        // selected button.
        play.Run("hover LevelButton1");
        Assert.Equal(selected, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
        Assert.NotEqual(play.Find("LevelButton1"), selected);
    }

    [Fact]
    public void CursorShowsSelectCutAndClickOverTheParts()
    {
        using var play = new Play().Level(2);
        play.Run("hover LedRed1");
        Assert.Equal("_normalCursor", Cursor.current.name);
        play.Run("hover Switch1");
        Assert.Equal("_selectCursor", Cursor.current.name);
        play.Run("hover JumperCollider");
        Assert.Equal("_cutCursor", Cursor.current.name);
        // Holding the jumper shows the click cursor. Releasing it, with the pointer still over the
        // jumper, shows the select cursor.
        play.Run("hold JumperCollider");
        Assert.Equal("_clickCursor", Cursor.current.name);
        play.Run("release");
        Assert.Equal("_selectCursor", Cursor.current.name);

        // A step naming an object that does not exist is reported in the session output instead of
        // stopping the script.
        play.Run("hold PushButton");
        Assert.Contains("No object named PushButton", play.Output.ToString());
    }

    [Fact]
    public void CallFunctionIsCountedWhileTheActionsAreEnabled()
    {
        using var play = new Play();
        // The f key increments `deathCount` only while the object is active. After
        // `SetActive(false)` a third press leaves the count at 2.
        play.Scene(() => Scenes.Make("Counter").AddComponent<testdata>());
        play.Run("key <Keyboard>/f", "key <Keyboard>/f");
        Assert.Equal(2, Play.Field<int>(play.Get<testdata>("Counter"), "deathCount"));
        play.Find("Counter").SetActive(false);
        play.Run("key <Keyboard>/f");
        Assert.Equal(2, Play.Field<int>(play.Get<testdata>("Counter"), "deathCount"));
    }
}

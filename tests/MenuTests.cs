/*
 * Drives the main menu, settings, saving and loading, audio, the end-game summary and Steam calls
 * through the same `Play` sessions as the level tests. Several tests call `Restart` between
 * phases, so a value that survives the restart shows it was written to the save file or to
 * settings and read back on the next start. `Play.Data` builds a `GameData` whose first argument
 * is the last level index and whose remaining values are best times for levels 1, 2 and so on.
 * `Save` writes that data before the menu or a scene is loaded.
 */
using System.IO;
using System.Linq;
using Lean.Localization;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 13 to 18: menu, settings, save and load, audio, end-game summary, Steam.</summary>
public class MenuTests
{
    [Fact]
    public void MenuOpensPanelsLocksLevelsAndLoadsALevelBehindAFade()
    {
        using var play = new Play().Menu();
        play.Run("click PlayButton", "wait 0.4");
        Assert.True(play.Shown("SelectLevelPanel"));
        // While the level selection panel is open, the settings button cannot be used.
        Assert.False(play.Get<UnityEngine.UI.Button>("SettingsButton").interactable);
        play.Run("click SelectLevelBackButton", "wait 0.4");
        Assert.False(play.Shown("SelectLevelPanel"));
        Assert.True(play.Get<UnityEngine.UI.Button>("SettingsButton").interactable);

        play.Run("click PlayButton", "wait 0.4", "click LevelsGroupButton", "wait 0.4");
        Assert.True(play.Shown("LevelsGroupPanel"));
        Assert.True(play.Get<UnityEngine.UI.Button>("LevelButton1").interactable);
        Assert.False(play.Get<UnityEngine.UI.Button>("LevelButton2").interactable);
        Assert.Equal("lockedSprite", play.Sprite("LevelButton2"));
        Assert.Equal("_noTierSprite", play.Sprite("TierEmblem1"));

        // A locked level button cannot be selected by hovering or loaded by clicking. The scene is
        // still index 0 after 1.1 seconds.
        play.Run("hover LevelButton2");
        Assert.NotEqual(play.Find("LevelButton2"), EventSystem.current.currentSelectedGameObject);
        play.Run("hover LevelButton1");
        Assert.Equal(play.Find("LevelButton1"), EventSystem.current.currentSelectedGameObject);

        play.Run("click LevelButton2", "wait 1.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Loading level one goes through a fade: at 0.5 seconds the panel is nearly opaque and the
        // menu scene is still active, and by 1.1 seconds level one is active.
        play.Run("click LevelButton1", "wait 0.5");
        Assert.True(play.Get<CanvasGroup>("TransitionPanel").alpha > 0.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        play.Run("wait 0.6");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LevelButtonsShowTheTierOfTheirBestTimeAndNoneWhileLocked()
    {
        using var play = new Play();
        // With 9.9, 15 and 25 seconds saved for levels 1 to 3, the emblems show tiers three, two
        // and one.
        play.Save(Play.Data(3, 9.9f, 15f, 25f));
        play.Menu().Run("click PlayButton", "wait 0.4", "click LevelsGroupButton", "wait 0.4");
        Assert.Equal("_tierThreeSprite", play.Sprite("TierEmblem1"));
        Assert.Equal("_tierTwoSprite", play.Sprite("TierEmblem2"));
        Assert.Equal("_tierOneSprite", play.Sprite("TierEmblem3"));

        play.Restart();
        // With last level 2, 45 seconds gives level 1 tier zero. Level 3 shows no tier even though
        // 5 seconds is saved, because it is locked.
        play.Save(Play.Data(2, 45f, 10f, 5f));
        play.Menu().Run("click PlayButton", "wait 0.4", "click LevelsGroupButton", "wait 0.4");
        Assert.Equal("_tierZeroSprite", play.Sprite("TierEmblem1"));
        Assert.Equal("_tierTwoSprite", play.Sprite("TierEmblem2"));
        Assert.Equal("_noTierSprite", play.Sprite("TierEmblem3"));
    }

    [Fact]
    public void SettingsChangeLanguageVolumesAndFullScreenAndComeBack()
    {
        using var play = new Play().Menu();
        play.Run("click SettingsButton", "wait 0.7");
        Assert.Equal("English", play.Text("LanguageText"));
        // One step back from English lands on French, and three steps forward from French land on
        // Spanish. The displayed name and the `LeanLocalization` language change together.
        play.Run("click PreviousLanguageButton");
        Assert.Equal("Français", play.Text("LanguageText"));
        Assert.Equal("French", LeanLocalization.GetFirstCurrentLanguage());
        play.Run("click NextLanguageButton", "click NextLanguageButton", "click NextLanguageButton");
        Assert.Equal("Español", play.Text("LanguageText"));
        Assert.Equal("Spanish", LeanLocalization.GetFirstCurrentLanguage());

        play.Run("set MusicSlider -20", "set SoundSlider -35.5", "set FullScreenToggle false");
        SettingsManager settings = play.Get<SettingsManager>("SettingsManager");
        // The mixer parameters take the slider values unchanged, for example -35.5 for the sound
        // slider.
        settings.musicAudioMixer.audioMixer.GetFloat("musicVolume", out float music);
        settings.soundAudioMixer.audioMixer.GetFloat("soundVolume", out float sound);
        Assert.Equal(-20f, music);
        Assert.Equal(-35.5f, sound);
        Assert.False(Screen.fullScreen);
        play.Run("click SettingsBackButton", "wait 0.4", "click ExitButton");
        Assert.True(Application.hasQuit);

        // After a restart the sliders, the full screen toggle, the screen itself and the language
        // all come back as they were set.
        play.Restart();
        play.Menu();
        Assert.Equal(-20f, play.Get<UnityEngine.UI.Slider>("MusicSlider").value);
        Assert.Equal(-35.5f, play.Get<UnityEngine.UI.Slider>("SoundSlider").value);
        Assert.False(play.Get<UnityEngine.UI.Toggle>("FullScreenToggle").isOn);
        Assert.False(Screen.fullScreen);
        Assert.Equal("Español", play.Text("LanguageText"));
    }

    [Fact]
    public void FinishingLevelOneIsSavedOnQuitAndReadBackOnTheNextStart()
    {
        using var play = new Play().Menu();
        // A fresh start has level 1 as the last level and full screen on.
        Assert.Equal(1, DataPersistenceManager.instance.gameData.lastLevelIndex);
        Assert.True(play.Get<UnityEngine.UI.Toggle>("FullScreenToggle").isOn);
        // The "quit" step is what writes the save file here. After the restart, level 2 is
        // unlocked, level 3 stays locked, and the level-one emblem shows tier three.
        play.Run("click PlayButton", "wait 0.4", "click LevelsGroupButton", "wait 0.4", "click LevelButton1", "wait 3.2",
            "click Switch1", "wait 1", "click MenuButton", "wait 1.1", "quit");
        Assert.True(File.Exists(play.SaveFile));

        play.Restart();
        play.Menu().Run("click PlayButton", "wait 0.4", "click LevelsGroupButton", "wait 0.4");
        Assert.True(play.Get<UnityEngine.UI.Button>("LevelButton2").interactable);
        Assert.False(play.Get<UnityEngine.UI.Button>("LevelButton3").interactable);
        Assert.Equal("_tierThreeSprite", play.Sprite("TierEmblem1"));
    }

    [Fact]
    public void SavedDictionariesAreWrittenAndReadBack()
    {
        using var play = new Play();
        GameData data = Play.Data(3, 12.5f, 31f);
        // `Play.Data` fills only best times, so the tiers are added by hand to check both
        // dictionaries in the round trip.
        data.levelTiers.Add(1, 2);
        data.levelTiers.Add(2, 0);
        data.musicVolume = -12f;
        play.Save(data);
        play.Menu();
        GameData loaded = DataPersistenceManager.instance.gameData;
        // Pairs are sorted by key before comparing because dictionary order is not relied on.
        Assert.Equal(new[] { (1, 12.5f), (2, 31f) }, loaded.levelBestTimes.Select(p => (p.Key, p.Value)).OrderBy(p => p.Key));
        Assert.Equal(new[] { (1, 2), (2, 0) }, loaded.levelTiers.Select(p => (p.Key, p.Value)).OrderBy(p => p.Key));
        Assert.Equal(-12f, play.Get<UnityEngine.UI.Slider>("MusicSlider").value);

        // Quitting writes the loaded data back out, so the dictionaries and the last level index
        // survive a second save.
        play.Run("quit");
        GameData again = JsonUtility.FromJson<GameData>(File.ReadAllText(play.SaveFile));
        Assert.Equal(31f, again.levelBestTimes[2]);
        Assert.Equal(2, again.levelTiers[1]);
        Assert.Equal(3, again.lastLevelIndex);
    }

    [Fact]
    public void ALevelWithoutAnAudioManagerGetsOneThatCarriesOnToTheMenu()
    {
        using var play = new Play().Level(1);
        AudioManager manager = AudioManager.instance;
        // The clone name shows the manager was created at run time because the level had none.
        Assert.Equal("AudioManager(Clone)", manager.name);
        play.Run("click TwoStatesSwitch");
        Assert.True(play.Playing("Two States Switch"));

        // An unknown sound name is logged as not found rather than thrown.
        AudioManager.instance.Play("No Such Sound");
        Assert.Contains("Sound: No Such Sound not found!", play.Logs);

        play.Run("click TwoStatesSwitch", "click Switch1", "wait 1", "click MenuButton", "wait 1.2");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // After returning to the menu, the same instance is still the manager and no second one
        // exists.
        Assert.Same(manager, AudioManager.instance);
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
    }

    [Fact]
    public void EndGameSummaryTalliesTheSavedBestTimes()
    {
        using var play = new Play();
        // The best is 8 seconds and the worst 45. The two levels at 8 and 9 seconds count as tier
        // three (2.22%), and each of 15, 25 and 45 adds one level's 1.11% to tiers two, one and
        // zero.
        play.Save(Play.Data(4, 8f, 15f, 45f, 25f, 9f));
        Scenes.RegisterAll();
        SceneManager.LoadScene(Scenes.EndGame);
        play.Frames(2);
        Assert.Equal("00:08:00", play.Text("AllGameBestTimeText"));
        Assert.Equal("00:45:00", play.Text("AllGameWorstTimeText"));
        Assert.Equal("2.22%", play.Text("TierThreePercentageText"));
        Assert.Equal("1.11%", play.Text("TierTwoPercentageText"));
        Assert.Equal("1.11%", play.Text("TierOnePercentageText"));
        Assert.Equal("1.11%", play.Text("TierZeroPercentageText"));

        play.Run("click EndGameMenuButton", "wait 1.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        play.Restart();
        var gaps = new GameData();
        // Only levels 2 and 3 have times. The summary still finds 12 as the best and 31 as the
        // worst, and the single 31-second level gives tier zero its 1.11%.
        gaps.levelBestTimes.Add(2, 12f);
        gaps.levelBestTimes.Add(3, 31f);
        play.Save(gaps);
        Scenes.RegisterAll();
        SceneManager.LoadScene(Scenes.EndGame);
        play.Frames(2);
        Assert.Equal("00:12:00", play.Text("AllGameBestTimeText"));
        Assert.Equal("00:31:00", play.Text("AllGameWorstTimeText"));
        Assert.Equal("1.11%", play.Text("TierZeroPercentageText"));
    }

    [Fact]
    public void LevelStartSetsAndStoresItsSteamAchievementAndLogsTheOverlay()
    {
        using var play = new Play().Level(2);
        // Starting level 2 sets the LEVEL_2 achievement only, and LEVEL_1 stays unset.
        SteamUserStats.GetAchievement("LEVEL_2", out bool achieved);
        Assert.True(achieved);
        SteamUserStats.GetAchievement("LEVEL_1", out achieved);
        Assert.False(achieved);

        // Two overlay steps open and then close the Steam overlay, and each change is logged.
        play.Run("overlay", "overlay");
        Assert.Contains("Steam Overlay has been activated", play.Logs);
        Assert.Contains("Steam Overlay has been closed", play.Logs);
    }
}

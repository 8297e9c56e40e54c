/*
 * Holds the serializable save state: progress, language, audio volumes, screen mode, and per-level
 * best times and tiers keyed by level index.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    public int lastLevelIndex;
    public int languageIndex;

    public float musicVolume;
    public float soundVolume;

    public SerializableDictionary<int, float> levelBestTimes;

    public bool isFullScreen;

    public int tierThreeAmount;
    public SerializableDictionary<int, int> levelTiers;

    /// <summary>
    /// Defaults for a new save are level 1, language 0, both volumes at zero, full screen, and
    /// empty per-level tables.
    /// </summary>
    public GameData()
    {
        this.lastLevelIndex = 1;
        this.languageIndex = 0;

        this.musicVolume = 0f;
        this.soundVolume = 0f;

        this.levelBestTimes = new SerializableDictionary<int, float>();

        this.isFullScreen = true;

        this.tierThreeAmount = 0;
        this.levelTiers = new SerializableDictionary<int, int>();


    }

}

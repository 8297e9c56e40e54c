/*
 * Builds whole-game statistics from the saved per-level best times: LoadData scans every entry
 * once, tracking the fastest and slowest time and counting levels per time tier, and the read-only
 * properties expose the results. SaveData writes nothing, so these values only flow in from
 * GameData.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EndGameManager : MonoBehaviour, IDataPersistence
{
    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        
    }

    public void SaveData(ref GameData data){}

    [SerializeField]
    private int tierZeroAmount = 0;
    [SerializeField]
    private int tierOneAmount = 0;
    [SerializeField]
    private int tierTwoAmount = 0;
    [SerializeField]
    private int tierThreeAmount = 0;

    [SerializeField]
    private float allGameBestTime;
    [SerializeField]
    private float allGameWorstTime;
    public void LoadData(GameData data)
    {
        //Load in all data, apply game statistics, set end game manangement variables
        allGameBestTime = data.levelBestTimes.Values.FirstOrDefault();
        allGameWorstTime = data.levelBestTimes.Values.FirstOrDefault();

        Debug.Log("Level Best Times List Size: " + data.levelBestTimes.Count);
        foreach(int i in data.levelBestTimes.Keys)
        {
            if(data.levelBestTimes[i] < allGameBestTime)
            {
                allGameBestTime = data.levelBestTimes[i];
            }

            if(data.levelBestTimes[i] > allGameWorstTime)
            {
                allGameWorstTime = data.levelBestTimes[i];
            }

            // Tiers use the same bands as GameManager's player tier: under 10 is tier three, 10 up
            // to 20 tier two, 20 up to 30 tier one, anything else tier zero; e.g. 15.2 adds one to
            // tierTwoAmount.
            if(data.levelBestTimes[i] < 10)
            {
                tierThreeAmount += 1;
            } else if(data.levelBestTimes[i] >= 10 && data.levelBestTimes[i] < 20)
            {
                tierTwoAmount += 1;
            } else if(data.levelBestTimes[i] >= 20 && data.levelBestTimes[i] < 30)
            {
                tierOneAmount += 1;
            }else
            {
                tierZeroAmount += 1;
            }
        }
    }

    /// <summary>
    /// Setters are private, so other scripts can only read the values LoadData computed.
    /// </summary>
    public float AllGameBestTime
    {
        get { return allGameBestTime; }
        private set {allGameBestTime = value; }
    }

    public float AllGameWorstTime
    {
        get { return allGameWorstTime; }
        private set {allGameWorstTime = value; }
    }

    public int TierZeroAmount
    {
        get { return tierZeroAmount; }
        private set { tierZeroAmount = value; }
    }

    public int TierOneAmount
    {
        get { return tierOneAmount; }
        private set { tierOneAmount = value; }
    }

    public int TierTwoAmount
    {
        get { return tierTwoAmount; }
        private set { tierTwoAmount = value; }
    }

    public int TierThreeAmount
    {
        get { return tierThreeAmount; }
        private set { tierThreeAmount = value; }
    }
}

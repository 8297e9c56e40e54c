/*
 * Unlocks a Steam achievement named after the current level when the scene starts, and logs when
 * the Steam overlay opens or closes. The overlay callback is registered only if Steam was already
 * initialized at OnEnable. Start builds the achievement name from GameManager's level index,
 * replacing any serialized value. It then sets and stores the achievement only if a SteamManager
 * is in the scene, Steam is initialized and _setAchievement is on.
 */
using UnityEngine;
using Steamworks;

public class SteamLevelManager : MonoBehaviour
{
    [SerializeField] private bool _setAchievement = false;
    [SerializeField] private string _achievementToSet;

    private SteamManager _steamManager;

    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;

    private void OnEnable() 
    {
        if(SteamManager.Initialized)
        {
            m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
    }
    private void Start()
    {
        // Level index 3 yields LEVEL_3.
        _achievementToSet = "LEVEL_" + GameManager.instance.LevelIndex;
        _steamManager = FindObjectOfType<SteamManager>();
        if(_steamManager == null)
        {
            Debug.Log("Steam Manager doesn't exist in this scene...");
            return;
        }

        if(!SteamManager.Initialized)
        {
            return;
        }

        if(_setAchievement == true)
        {
            SteamUserStats.SetAchievement(_achievementToSet);
            SteamUserStats.StoreStats();
        }
    }
    private void OnGameOverlayActivated(GameOverlayActivated_t pCallback) 
    {
        if (pCallback.m_bActive != 0) 
        {
            Debug.Log("Steam Overlay has been activated");
        }
        else 
        {
            Debug.Log("Steam Overlay has been closed");
        }
    }
}

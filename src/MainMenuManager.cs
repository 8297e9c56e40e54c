using UnityEngine;

/// <summary>
/// Holds the last level reached, filled from saved data; it writes nothing back when saving.
/// </summary>
public class MainMenuManager : MonoBehaviour, IDataPersistence
{
    public static MainMenuManager instance;

    [Header("Game Management Variables")]
    public int lastLevelIndex;

    public void Awake() {
        // Each Awake overwrites the static reference, so the most recently awakened menu manager
        // wins.
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SaveData(ref GameData data)
    {
        
    }

    public void LoadData(GameData data)
    {
        lastLevelIndex = data.lastLevelIndex;
    }
}

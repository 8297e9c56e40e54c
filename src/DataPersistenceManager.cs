using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the saved GameData across scenes: loads it from a JSON file when a scene has loaded and hands
/// it to every IDataPersistence, then collects their parts and writes the file when a scene unloads
/// or the game quits.
/// </summary>
public class DataPersistenceManager : MonoBehaviour
{
    public static DataPersistenceManager instance;

    [Header("File Storage Config")]
    [SerializeField] private string fileName = "data.game";

    public GameData gameData;

    private void Awake()
    {
        // The first manager is kept across scenes; the copy that each scene holds removes itself.
        if (instance != null)
        {
            Debug.Log("Found more than one Data Persistence Manager in the scene. Destroying the newest one.");
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        LoadGame();
    }

    private void OnSceneUnloaded(Scene scene)
    {
        SaveGame();
    }

    private void OnApplicationQuit()
    {
        SaveGame();
    }

    public void LoadGame()
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        if (File.Exists(path))
        {
            gameData = JsonUtility.FromJson<GameData>(File.ReadAllText(path));
        }
        else
        {
            Debug.Log("No data was found. Initializing data to defaults.");
            gameData = new GameData();
        }

        foreach (IDataPersistence dataPersistenceObj in FindAllDataPersistenceObjects())
        {
            dataPersistenceObj.LoadData(gameData);
        }
    }

    public void SaveGame()
    {
        foreach (IDataPersistence dataPersistenceObj in FindAllDataPersistenceObjects())
        {
            dataPersistenceObj.SaveData(ref gameData);
        }

        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), JsonUtility.ToJson(gameData, true));
    }

    private List<IDataPersistence> FindAllDataPersistenceObjects()
    {
        return FindObjectsOfType<MonoBehaviour>(true).OfType<IDataPersistence>().ToList();
    }
}

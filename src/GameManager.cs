/*
 * Runs one level: it tracks pause and play state, swaps between menu, gameplay and pause cameras,
 * and times the run with a GameTimer. On completion it records the best time, derives a 0 to 3
 * tier and raises LevelCompleted for listeners. LoadData fills bestTime before a run, and SaveData
 * writes the best time and tier back into GameData, keyed by levelIndex.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Cinemachine;

public class GameManager : MonoBehaviour, IDataPersistence
{
    public static GameManager instance;
    public bool canPause = true;

    /// <summary>
    /// Key for this level's save entries; separate from currentLevelIndex, which comes from the
    /// scene's build index.
    /// </summary>
    [SerializeField]
    private int levelIndex;
    public int LevelIndex
    {
        get { return levelIndex;}
        private set {levelIndex = value;}
    }
    [Space]
    [Header("Level Variables")]
    public bool levelEnded = false;
    public bool levelPaused = false;
    public int currentLevelIndex;
    public int lastLevelIndex;
    public bool levelFailed = false;
    public bool canPlay = false;

    [Space]
    [Header("Camera Variables")]
    [SerializeField]
    private GameObject mainMenuCamera;
    [SerializeField]
    private GameObject pauseGameCamera;
    [SerializeField]
    private GameObject gameplayCamera;
    [SerializeField]
    private CinemachineVirtualCamera gameplay_CMVCam;
    public bool cameraZoomed = false;

    //Audio & Controllers
    public GameObject audioManagerPrefab;

    [Header("Game Timer Variables")]
    [SerializeField]
    private GameTimer gameTimer;

    private float completionTime;
    public float CompletionTime
    {
        get { return completionTime; }
        private set {completionTime = value; }
    }

    private float bestTime;
    public float BestTime
    {
        get { return bestTime; }
        private set { bestTime = value; }
    }
    private int playerLevelTier = 0;
    public int PlayerLevelTier
    {
        get {return playerLevelTier; }
        private set {playerLevelTier = value; }
    }

    public delegate void LevelCompleteHandler();
    public event LevelCompleteHandler LevelCompleted;

    private void Awake() {
        // Each new GameManager replaces the static reference, so the most recently awakened one is
        // what instance returns.
        instance = this;

        CheckForAudioManager();
    }

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Init_Level_CameraChange", 1);

        currentLevelIndex = SceneManager.GetActiveScene().buildIndex;

        // A fresh GameTimer is added here, replacing any timer assigned in the Inspector.
        gameTimer = gameObject.AddComponent<GameTimer>();
        UIManager.instance.SetBestTimeText(gameTimer.FormatTime(bestTime));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PauseGame()
    {
        if(!canPause)
        {
            return;
        }else
        {
            Invoke("EnablePause", 1f);
        }

        // The pause flag toggles on every allowed call; the pause camera only takes over if it is
        // not already active, and unpausing resumes the timer only once play mode has started.
        levelPaused = !levelPaused;
        UIManager.instance.PauseGame();

        if(levelPaused == true && pauseGameCamera.activeInHierarchy == false)
        {
            gameTimer.PauseTimer();

            gameplayCamera.SetActive(false);
            pauseGameCamera.SetActive(true);
        } else if(levelPaused == false)
        {
            if(canPlay == true)
            {
                gameTimer.StartTimer();
            }
            pauseGameCamera.SetActive(false);
            gameplayCamera.SetActive(true);
        }
    }

    public void Init_Level_CameraChange()
    {
        mainMenuCamera.SetActive(false);
        gameplayCamera.SetActive(true);
    }
    public void LevelEnded()
    {
        levelEnded = true;

        gameTimer.StopTimer();
        // A bestTime of 0 means no record yet, since LoadData's TryGetValue leaves it at 0 for a
        // level with no entry; e.g. with bestTime 0 and a run of 12.5, the first test fails and
        // the second sets bestTime to 12.5, which SetPlayerTier turns into tier 2.
        completionTime = gameTimer.LevelCompletionTime;

        //save this score
        if(completionTime < bestTime)
        {
            bestTime = completionTime;
        }else if(bestTime == 0)
        {
            bestTime = completionTime;
        }
        SetPlayerTier();
        // The tier is set before listeners run, so LevelCompleted handlers read the updated
        // BestTime and PlayerLevelTier.
        LevelCompleted?.Invoke();
        AudioManager.instance.Play("Level End");



        if(cameraZoomed == true)
        {
            DOTween.To(() => gameplay_CMVCam.m_Lens.FieldOfView, x => gameplay_CMVCam.m_Lens.FieldOfView = x, 65, 1f).SetEase(Ease.InOutExpo);
            cameraZoomed = false;
        }

        // Raises the saved lastLevelIndex only upward; e.g. finishing build index 3 with a saved 2
        // stores 4, while a saved 6 stays 6.
        if(currentLevelIndex + 1 > DataPersistenceManager.instance.gameData.lastLevelIndex)
        {
            DataPersistenceManager.instance.gameData.lastLevelIndex = currentLevelIndex + 1;
        }

    }
    public void LevelFailed()
    {
        AudioManager.instance.Play("Level Failed");
        levelFailed = true;
        UIManager.instance.LevelFailed();

    }

    public void Zoom_Camera()
    {
        AudioManager.instance.Play("Zoom");
        if(cameraZoomed == false)
        {
            // Zoomed in is a field of view of 55 and normal is 65; each call flips between them
            // over half a second.
            DOTween.To(()=> gameplay_CMVCam.m_Lens.FieldOfView, x=> gameplay_CMVCam.m_Lens.FieldOfView = x, 55, 0.5f).SetEase(Ease.InOutExpo);
            cameraZoomed = true;

        } else if(cameraZoomed == true)
        {
            DOTween.To(()=> gameplay_CMVCam.m_Lens.FieldOfView, x=> gameplay_CMVCam.m_Lens.FieldOfView = x, 65, 0.5f).SetEase(Ease.InOutExpo);
            cameraZoomed = false;
        }

        UIManager.instance.Zoom_Instruction();
    }

    private void EnablePause()
    {
        canPause = true;
    }

    private void CheckForAudioManager()
    {
        if(AudioManager.instance == null)
        {
            if(audioManagerPrefab != null)
            {
                Instantiate(audioManagerPrefab);
            } else
            {
                Debug.LogWarning("audioManagePrefab is empty on GameManager script.");
            }
        }
    }

    public void SaveData(ref GameData data)
    {
        if(data.levelBestTimes.ContainsKey(levelIndex))
        {
            data.levelBestTimes[levelIndex] = bestTime;
        } else{
            // A level with no saved entry gets this run's completionTime, while an existing entry
            // takes bestTime.
            data.levelBestTimes.Add(levelIndex, completionTime);
        }

        //Save tier levels
        if(data.levelTiers.ContainsKey(levelIndex))
        {
            data.levelTiers[levelIndex] = playerLevelTier;
        }else
        {
            data.levelTiers.Add(levelIndex, playerLevelTier);
        }
    }
    public void LoadData(GameData data)
    {
        lastLevelIndex = data.lastLevelIndex;
        data.levelBestTimes.TryGetValue(levelIndex, out bestTime);

    }

    public void ActivatePlayMode()
    {
        canPlay = true;
        gameTimer.StartTimer();
    }

    public void DeactivatePlayMode()
    {
        canPlay = false;
    }

    private void SetPlayerTier()
    {
        // Bands: under 10 is tier 3, 10 up to 20 tier 2, 20 up to 30 tier 1, 30 or more tier 0;
        // e.g. 25.3 gives tier 1.
        if(bestTime < 10)
        {
            playerLevelTier = 3;
        }else if(bestTime >= 10 && bestTime < 20)
        {
            playerLevelTier = 2;
        }else if(bestTime >= 20 && bestTime < 30)
        {
            playerLevelTier = 1;
        }else
        {
            playerLevelTier = 0;
        }
        Debug.Log("Level Tier: " + playerLevelTier);
    }
    }

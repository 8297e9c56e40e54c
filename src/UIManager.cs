/*
 * Drives the in-level UI: gameplay HUD, pause, level-complete and level-failed panels,
 * information, component and truth-table popups, cursors, on-screen instructions, timed
 * notifications and the scene transitions. It reads GameManager flags (levelPaused, levelEnded,
 * levelFailed, cameraZoomed) and InputManager.isUsingGamepad, and in turn acts only on the UI
 * objects assigned in the Inspector. Popups open after a 0.5 s delay and close with a 0.5 s
 * Y-scale tween, and flags such as isOnInformationMenu decide which panel PauseGame closes on
 * unpause. Scene changes fade the transition panel in and then load a scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Pairs a label with a component popup; EnableComponentPanel and DisableComponentPanel find
/// entries by list position, not by name.
/// </summary>
[System.Serializable]
public class ComponentPanels
{
    public string componentName;
    public GameObject componentPanel;
}

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and overwritten by whichever UIManager wakes last.
    /// </summary>
    public static UIManager instance;

    [Header("> UI Variables")]
    [SerializeField] private GameObject pausePanel;
    [SerializeField] private GameObject endLevelPanel;
    [SerializeField] private GameObject gameplayPanel;
    [SerializeField] private GameObject levelFailedPanel;
    [SerializeField] private Button buttonToSelectOnPause;
    [SerializeField] private Button buttonToSelectOnLevelCompleted;
    [SerializeField] private Button buttonToSelectOnFailed;

    [Header("> Level Variables")]
    [SerializeField] private float loadLevelTime = 1f;

    [Header("> Instructions Variables")]
    [SerializeField] private Image _zoomInstructionImg;
    [SerializeField] private Sprite zoomIn_Img, zoomOut_Img;

    [Header("> Prevent Mouse Click Variables")]
    [SerializeField] private GameObject selectedObj;

    [Space]
    [Header("> Informations Menu Variables")]
    [SerializeField] private GameObject informationsPanel;
    [SerializeField] private List<ComponentPanels> componentPanels = new List<ComponentPanels>();
    /// <summary>
    /// Set at the moment the informations panel is requested, before its delayed open, so PauseGame
    /// treats unpause as "close this menu".
    /// </summary>
    private bool isOnInformationMenu = false;
    private bool isOnCompMenu = false;
    /// <summary>
    /// Remembers which component panel is open so PauseGame can close that same panel.
    /// </summary>
    int compPanel_index = 0;

    [Space]
    [Header("> Truth Table Panels")]
    [SerializeField] private List<GameObject> truthTablesPanels = new List<GameObject>();
    private int truthTabelPanel_index = 0;

    [Space]
    [Header("> Cursor Variables")]
    [SerializeField] private Texture2D _normalCursor;
    [SerializeField] private Texture2D _selectCursor;
    [SerializeField] private Texture2D _clickCursor;
    [SerializeField] private Texture2D _cutCursor;
    private int _currentCursorIndex = 0;

    [Header("> 3D Objects Variables")]
    [SerializeField] private Texture _laptopScreenTexture;
    [SerializeField] private Material _laptopMaterial;
    [SerializeField] private Material _postItMaterial;
    [SerializeField] private Texture _postItTexture;

    [Space]
    [Header("> Notification Variables")]
    [SerializeField] private List<MyNotification> _notificationsToShow = new List<MyNotification>();
    [SerializeField] private List<MyNotification> _otherNotifications = new List<MyNotification>();
    [SerializeField] private float _showTimeNotification = 5f;
    [SerializeField] private float _timeBetweenNotifications = 1f;
    [SerializeField] private float _timeToStartNotificating = 2f;

    [Header("> Transition Variables")]
    [SerializeField] private GameObject _transitionPanelObj;
    [SerializeField] private float _transitionTime = 0.5f;

    [Header("Screenshot Button")]
    [SerializeField] private Animator _screenshotButtonAnim;

    [Header("> Instructions UI")]
    [SerializeField] private Image _zoomInstructionImage;
    [SerializeField] private Sprite _zoomInstructionKeyboard, _zoomInstructionGamepad;
    [SerializeField] private Image _interactInstructionImage;
    [SerializeField] private Sprite _interactInstructionMouse, _interactInstructionGamepad;
    private bool isShowingGamepadInstructions = false;

    [Header("> Gamepad Cursor Variables")]
    [SerializeField] private Image _gamepadCursorImage;
    [SerializeField] private Sprite _normalGamepadCursor, _interactGamepadCursor, _clickGamepadCursor, _cutGamepadCursor;
    int _currentGamepadCursorIndex = 0;

    [Header("> Timer Variables")]
    [SerializeField] private Text gameTimerText;
    [SerializeField] private Text bestTimeText;

    [Header("> Level Status Variables")]
    [SerializeField] private GameObject _statusPanelObject;
    [SerializeField] private Text _levelCompletionTimeText;
    [SerializeField] private Text _levelBestTimeText;
    [SerializeField] private Image _playerTierImage;
    [SerializeField] private Sprite _tierZeroSprite, _tierOneSprite, _tierTwoSprite, _tierThreeSprite;


    /// <summary>
    /// Runs before any Start, so other scripts can use instance from their own Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Fades the transition panel out, hides the HUD for one second then fades it in through
    /// GameplayPanel_Enable, starts the notification queue and applies the laptop and optional
    /// post-it textures to their materials.
    /// </summary>
    void Start()
    {
        if(_transitionPanelObj != null)
        {
            _transitionPanelObj.SetActive(true);
            _transitionPanelObj.GetComponent<CanvasGroup>().alpha = 255;
            _transitionPanelObj.GetComponent<CanvasGroup>().DOFade(0f, _transitionTime);
        }

        // Works on the first call because _currentCursorIndex starts at 0, so the early return in
        // Set_Cursor is not taken.
        Set_Cursor(1);

        gameplayPanel.SetActive(false);
        Invoke("GameplayPanel_Enable", 1f);

        PlayNotifications();

        _laptopMaterial.SetTexture("_EmissionMap", _laptopScreenTexture);

        if(_postItTexture != null)
        {
            _postItMaterial.mainTexture = _postItTexture;
        }
    }

    void Update()
    {
        // While any menu state is active, reselect the remembered object when nothing is selected,
        // then remember the current selection.
        if(GameManager.instance.levelPaused || GameManager.instance.levelEnded || GameManager.instance.levelFailed)
        {
            if (EventSystem.current.currentSelectedGameObject == null)
            {
                EventSystem.current.SetSelectedGameObject(selectedObj);
            }
            selectedObj = EventSystem.current.currentSelectedGameObject;
        }

        // The level-complete state is not in this check, so the mouse cursor is reset only on
        // pause or failure and only when the mouse is in use.
        if (GameManager.instance.levelPaused || GameManager.instance.levelFailed)
        {
            if (!InputManager.instance.isUsingGamepad)
            {
                Set_Cursor(1);
            }
        }

        CheckInputForInstructions();
    }

    public void ActivePlayMode()
    {
        GameManager.instance.ActivatePlayMode();
    }

    public void DeactivePlayMode()
    {
        GameManager.instance.DeactivatePlayMode();
    }

    // Panels

    public void PauseGame()
    {
        if (GameManager.instance.levelPaused)
        {
            pausePanel.SetActive(true);
            // Starting at Y scale 0 makes the panel unfold vertically to full size.
            pausePanel.transform.localScale = new Vector3(1f, 0f, 1f);
            pausePanel.transform.DOScaleY(1f, .5f).SetEase(Ease.InOutBack);
            buttonToSelectOnPause.Select();

            // The HUD is deactivated only after its 0.3 s fade has finished.
            gameplayPanel.GetComponent<CanvasGroup>().DOFade(0f, .3f).OnComplete(() =>
            {
                gameplayPanel.SetActive(false);
            });
        }
        else
        {
            // Only one thing is closed per unpause: an open informations panel, else an open
            // component panel, else the pause panel itself.
            if(isOnInformationMenu)
            {
                DisableInformationsPanel();

                gameplayPanel.SetActive(true);
                gameplayPanel.GetComponent<CanvasGroup>().DOFade(1f, .3f);
            }
            else if(isOnCompMenu)
            {
                DisableComponentPanel(compPanel_index);

                gameplayPanel.SetActive(true);
                gameplayPanel.GetComponent<CanvasGroup>().DOFade(1f, .3f);
            }
            else
            {
                // The pause panel is deactivated in LevelPauseUIChecker, not directly, so pausing
                // again during the 0.5 s close tween leaves it visible.
                pausePanel.transform.DOScaleY(0f, .5f).SetEase(Ease.InOutBack).OnComplete(LevelPauseUIChecker);

                gameplayPanel.SetActive(true);
                gameplayPanel.GetComponent<CanvasGroup>().DOFade(1f, .3f);
            }
        }
    }

    /// <summary>
    /// Runs when the close tween ends and rechecks the flag at that moment.
    /// </summary>
    public void LevelPauseUIChecker()
    {
        if (!GameManager.instance.levelPaused)
        {
            pausePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing if no end-level panel is assigned; the HUD fades to transparent but stays
    /// active.
    /// </summary>
    public void OnLevelCompleted()
    {
        if (endLevelPanel != null)
        {
            endLevelPanel.SetActive(true);
            endLevelPanel.transform.localScale = new Vector3(1f, 0f, 1f);
            endLevelPanel.transform.DOScaleY(1f, .5f).SetEase(Ease.InOutBack);
            buttonToSelectOnLevelCompleted.Select();

            gameplayPanel.GetComponent<CanvasGroup>().DOFade(0f, .3f);

            ShowStatusPanel();
        }
    }

    public void MainMenu()
    {
        LoadLevel(0);
        Debug.Log("Main Menu loading");
    }

    public void NextLevel()
    {
        LoadLevel(GameManager.instance.currentLevelIndex + 1);
    }

    public void RestartLevel()
    {
        LoadLevel(GameManager.instance.currentLevelIndex);
    }

    public void LevelFailed()
    {
        levelFailedPanel.SetActive(true);
        buttonToSelectOnFailed.Select();

        levelFailedPanel.transform.localScale = new Vector3(1f, 0f, 1f);
        levelFailedPanel.transform.DOScaleY(1f, .3f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Runs as a coroutine so the transition fade can play before the scene is replaced.
    /// </summary>
    public void LoadLevel(int levelIndex)
    {
        StartCoroutine(Load_Level(levelIndex));
    }

    /// <summary>
    /// The fade lasts _transitionTime while the wait uses loadLevelTime; with the defaults 0.5 s
    /// and 1 s the screen stays fully covered for half a second before loading.
    /// </summary>
    private IEnumerator Load_Level(int levelIndex)
    {
        if(_transitionPanelObj != null)
        {
            _transitionPanelObj.GetComponent<CanvasGroup>().DOFade(1f, _transitionTime);
        }

        yield return new WaitForSeconds(loadLevelTime);

        SceneManager.LoadScene(levelIndex);
    }

    /// <summary>
    /// Alpha is zeroed before activation so the panel does not flash at full opacity before the
    /// fade.
    /// </summary>
    private void GameplayPanel_Enable()
    {
        gameplayPanel.GetComponent<CanvasGroup>().alpha = 0;
        gameplayPanel.SetActive(true);
        gameplayPanel.GetComponent<CanvasGroup>().DOFade(1f, .3f);
    }

    /// <summary>
    /// Writes to _zoomInstructionImg, which is a different field from the _zoomInstructionImage
    /// that CheckInputForInstructions swaps.
    /// </summary>
    public void Zoom_Instruction()
    {
        if (GameManager.instance.cameraZoomed == false)
        {
            _zoomInstructionImg.sprite = zoomIn_Img;
        }
        else
        {
            _zoomInstructionImg.sprite = zoomOut_Img;
        }
    }

    public void EnablePausePanel()
    {
        StartCoroutine(Enable_Pause_Panel());
    }

    /// <summary>
    /// The 0.5 s wait matches the 0.5 s close tweens of the other panels, so this panel grows only
    /// after the previous one has shrunk.
    /// </summary>
    IEnumerator Enable_Pause_Panel()
    {
        yield return new WaitForSeconds(0.5f);
        pausePanel.SetActive(true);
        pausePanel.transform.DOScaleY(1f, .3f).SetEase(Ease.InOutBack);
    }

    public void DisablePausePanel()
    {
        pausePanel.transform.DOScaleY(0f, .5f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            pausePanel.SetActive(false);
        });
    }

    public void EnableInformationsPanel()
    {
        StartCoroutine(Enable_Info_Panel());
        isOnInformationMenu = true;
    }

    /// <summary>
    /// Same delayed Y-scale open as the pause panel; an out-of-date flag does not stop it, so
    /// requesting then closing within 0.5 s still opens it.
    /// </summary>
    IEnumerator Enable_Info_Panel()
    {
        yield return new WaitForSeconds(0.5f);
        informationsPanel.SetActive(true);
        informationsPanel.transform.localScale = new Vector3(1f, 0f, 1f);
        informationsPanel.transform.DOScaleY(1f, .3f).SetEase(Ease.OutBack);
    }

    public void DisableInformationsPanel()
    {
        informationsPanel.transform.DOScaleY(0f, .5f).SetEase(Ease.InOutBack).OnComplete(InforPanelChecker);
        isOnInformationMenu = false;
    }

    /// <summary>
    /// Skips deactivation if the panel was requested again while its close tween was running.
    /// </summary>
    void InforPanelChecker()
    {
        if(isOnInformationMenu == false)
        {
            informationsPanel.SetActive(false);
        }
    }

    /// <summary>
    /// id must be a valid index into componentPanels; the lookup happens in the coroutine after the
    /// delay.
    /// </summary>
    public void EnableComponentPanel(int id)
    {
        StartCoroutine(Enable_Comp_Panel(id));
        isOnCompMenu = true;
        compPanel_index = id;
    }

    IEnumerator Enable_Comp_Panel(int index)
    {
        yield return new WaitForSeconds(0.5f);
        componentPanels[index].componentPanel.SetActive(true);
        componentPanels[index].componentPanel.transform.localScale = new Vector3(1f, 0f, 1f);
        componentPanels[index].componentPanel.transform.DOScaleY(1f, .3f).SetEase(Ease.OutBack);
    }

    public void DisableComponentPanel(int id)
    {
        // The id is captured in the lambda so the panel that finished closing is the one
        // deactivated.
        componentPanels[id].componentPanel.transform.DOScaleY(0f, .5f).SetEase(Ease.InOutBack).OnComplete(() => CompPanelChecker(id));
        isOnCompMenu = false;
    }

    /// <summary>
    /// Deactivates the panel whose close tween ended, even if another panel was opened meanwhile.
    /// </summary>
    void CompPanelChecker(int id)
    {
        componentPanels[id].componentPanel.SetActive(false);
    }

    /// <summary>
    /// id must be a valid index into truthTablesPanels; unlike the other popups no open flag is
    /// kept, so PauseGame never closes these.
    /// </summary>
    public void EnableTruthTabelPanel(int id)
    {
        StartCoroutine(Enable_TruthTabel_Panel(id));
        truthTabelPanel_index = id;
    }

    IEnumerator Enable_TruthTabel_Panel(int index)
    {
        yield return new WaitForSeconds(0.5f);
        truthTablesPanels[index].SetActive(true);
        truthTablesPanels[index].transform.localScale = new Vector3(1f, 0f, 1f);
        truthTablesPanels[index].transform.DOScaleY(1f, .3f).SetEase(Ease.OutBack);
    }

    public void DisableTruthTabelPanel(int id)
    {
        truthTablesPanels[id].transform.DOScaleY(0f, .5f).SetEase(Ease.InOutBack).OnComplete(() => TruthTabelPanelChecker(id));
    }

    /// <summary>
    /// Likewise deactivates the truth table whose close tween ended.
    /// </summary>
    void TruthTabelPanelChecker(int id)
    {
        truthTablesPanels[id].SetActive(false);
    }

    public void ButtonSelect()
    {
        Debug.Log("Button Select");
    }   

    public void PlayButtonSelectSound()
    {
        AudioManager.instance.Play("Select Button");
    }

    public void PlayButtonClickSound()
    {
        AudioManager.instance.Play("Click Button");
    }

    /// <summary>
    /// Uses _showTimeNotification, which PlayNotificationController overwrites with each queued
    /// notification's ShowTime, so the duration given here is whichever value was set last.
    /// </summary>
    public void ShowNotification(int index)
    {
        _otherNotifications[index].ShowTime = _showTimeNotification;
        _otherNotifications[index].ShowNotification();
        
    }

    public void PlayNotifications()
    {
        if(_notificationsToShow.Count > 0)
            StartCoroutine(PlayNotificationController());
    }

    /// <summary>
    /// Waits _timeToStartNotificating, then shows each queued notification in turn; with ShowTime 5
    /// and a 1 s gap the next one starts 6 s after the previous, and null entries are skipped with
    /// no wait.
    /// </summary>
    IEnumerator PlayNotificationController()
    {
        yield return new WaitForSeconds(_timeToStartNotificating);

        foreach (var notification in _notificationsToShow)
        {
            if (notification != null)
            {
                _showTimeNotification = notification.ShowTime;

                notification.ShowNotification();

                yield return new WaitForSeconds(_timeBetweenNotifications + _showTimeNotification);
            } 
        }
    }

    /// <summary>
    /// Index 1 normal, 2 select, 3 click, 4 cut; repeated calls with the current index return
    /// early, and any other index is stored but leaves the cursor unchanged.
    /// </summary>
    public void Set_Cursor(int index)
    {
        if (index == _currentCursorIndex)
            return;
        else
        {
            _currentCursorIndex = index;
        }

        if (index == 1)
        {
            Cursor.SetCursor(_normalCursor, Vector2.zero, CursorMode.Auto);
        }
        else if (index == 2)
        {
            Cursor.SetCursor(_selectCursor, Vector2.zero, CursorMode.Auto);
        }
        else if (index == 3)
        {
            Cursor.SetCursor(_clickCursor, Vector2.zero, CursorMode.Auto);
        }
        else if (index == 4)
        {
            Cursor.SetCursor(_cutCursor, Vector2.zero, CursorMode.Auto);
        }
    }

    /// <summary>
    /// Same index scheme as Set_Cursor for the on-screen gamepad cursor image, except that an
    /// unknown index falls back to the normal sprite.
    /// </summary>
    public void Set_Gamepad_Cursor(int index)
    {
        if (index == _currentGamepadCursorIndex)
            return;
        else
        {
            _currentGamepadCursorIndex = index;
        }

        if(index == 1)
        {
            _gamepadCursorImage.sprite = _normalGamepadCursor;
        }
        else if(index == 2)
        {
            _gamepadCursorImage.sprite = _interactGamepadCursor;
        }
        else if(index == 3)
        {
            _gamepadCursorImage.sprite = _clickGamepadCursor;
        }
        else if(index == 4)
        {
            _gamepadCursorImage.sprite = _cutGamepadCursor;
        }
        else
        {
            _gamepadCursorImage.sprite = _normalGamepadCursor;
        }
    }

    public void ScreenshotButton()
    {
        _screenshotButtonAnim.SetTrigger("Screenshot");
    }

    /// <summary>
    /// Swaps the zoom and interact instruction sprites only when the input device changes; the flag
    /// starts false, so keyboard and mouse sprites are assumed until a gamepad is detected.
    /// </summary>
    public void CheckInputForInstructions()
    {
        if (isShowingGamepadInstructions != InputManager.instance.isUsingGamepad)
        {
            if(InputManager.instance.isUsingGamepad)
            {
                isShowingGamepadInstructions = true;

                _zoomInstructionImage.sprite = _zoomInstructionGamepad;
                _interactInstructionImage.sprite = _interactInstructionGamepad;
            }
            else
            {
                isShowingGamepadInstructions = false;

                _zoomInstructionImage.sprite = _zoomInstructionKeyboard;
                _interactInstructionImage.sprite = _interactInstructionMouse;
            }
        }
    }

    public void SetGameTimerText(string textToShow)
    {
        gameTimerText.text = textToShow;
    }

    public void SetBestTimeText(string textToShow)
    {
        bestTimeText.text = textToShow;
    }

    /// <summary>
    /// The panel is made transparent before activation, filled with the times and tier, then faded
    /// in over 0.5 s.
    /// </summary>
    void ShowStatusPanel()
    {
        _statusPanelObject.GetComponent<CanvasGroup>().alpha = 0;
        _statusPanelObject.SetActive(true);

        _levelCompletionTimeText.text = FormatTime(GameManager.instance.CompletionTime);
        _levelBestTimeText.text = FormatTime(GameManager.instance.BestTime);

        // A tier outside 0 to 3 leaves whatever sprite the image already had.
        switch (GameManager.instance.PlayerLevelTier)
        {
            case 0:
                _playerTierImage.sprite = _tierZeroSprite;
                break;
            case 1:
                _playerTierImage.sprite = _tierOneSprite;
                break;
            case 2:
                _playerTierImage.sprite = _tierTwoSprite;
                break;
            case 3:
                _playerTierImage.sprite = _tierThreeSprite;
                break;
        }

        _statusPanelObject.GetComponent<CanvasGroup>().DOFade(1f, .5f);
    }

    /// <summary>
    /// The third field is hundredths of a second: 125.5 gives minutes 2, seconds 5 and (12550 %
    /// 100) = 50, shown as "02:05:50".
    /// </summary>
    public string FormatTime(float timeToFormat)
    {
        int minutes = (int)(timeToFormat / 60F);
        int seconds = (int)(timeToFormat - minutes * 60);
        int milliseconds = (int)((timeToFormat * 100) % 100);
        return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, milliseconds);
    }
}

/*
 * Runs the main menu UI: cursor textures, button sounds, the animated settings, level select,
 * credits and level group panels, the fade-in at start, the fade-out before a level loads, and
 * quitting. Panels open by scaling Y from 0 to 1 and close by scaling back to 0. A closing panel
 * is deactivated only when its tween completes. The static instance set in Awake lets level
 * buttons call LoadLevel and read the tier sprites. Update keeps an EventSystem selection alive,
 * so gamepad navigation continues after a mouse click clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UIManagerMenu : MonoBehaviour
{
    /// <summary>
    /// Set to the last UIManagerMenu to run Awake. LevelButton reads the tier sprites through it.
    /// </summary>
    public static UIManagerMenu instance;

    [Header("Prevent Mouse Click Variables")]
    [SerializeField]
    private GameObject selectedObj;

    [Space]
    [Header("Cursor Variables")]
    [SerializeField] private Texture2D _normalCursor;
    [SerializeField] private Texture2D _selectCursor;
    [SerializeField] private Texture2D _clickCursor;
    /// <summary>
    /// Starts at 0, so the Set_Cursor(1) call in Start is not skipped by the same-index check.
    /// </summary>
    private int _currentCursorIndex = 0; //( 0 - NULL ) , ( 1 - Normal ) , ( 2 - Select ) , ( 3 - Click ) .

    [Header("Main Buttons List")]
    [SerializeField] private List<Button> _mainButtons;

    [Space]
    [Header("Panels")]
    [SerializeField] private GameObject _settingsPanel;
    [SerializeField] private GameObject _selectLevelPanel;
    [SerializeField] private GameObject _creditsPanel;
    [SerializeField] private List<GameObject> levelGroupsPanels;
    [SerializeField] private GameObject _firstStepsLevelPanel;

    [Space]
    [Header("Transition Variables")]
    [SerializeField] private GameObject _transitionPanelObj;
    [SerializeField] private float _transitionTime = .5f;
    /// <summary>
    /// Delay before the scene switch. At the defaults, the 0.5 s fade finishes 0.5 s before the
    /// load.
    /// </summary>
    [SerializeField] private float loadLevelTime = 1f;

    [Header("Warning Text")]
    [SerializeField] private GameObject _warningTextObject;

    [Header("Tier Emblems")]
    [SerializeField] private Sprite _tierZeroSprite;
    [SerializeField] private Sprite _tierOneSprite;
    [SerializeField] private Sprite _tierTwoSprite;
    [SerializeField] private Sprite _tierThreeSprite;
    [SerializeField] private Sprite _noTierSprite;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        Set_Cursor(1);

        // Fades the transition cover out over _transitionTime to reveal the menu.
        if (_transitionPanelObj != null)
        {
            _transitionPanelObj.SetActive(true);
            _transitionPanelObj.GetComponent<CanvasGroup>().alpha = 255f;
            _transitionPanelObj.GetComponent<CanvasGroup>().DOFade(0f, _transitionTime);
        }
    }
    private void Update()
    {
        // #for navigating using the gamepad
        if(EventSystem.current.currentSelectedGameObject == null)
        {
            // When nothing is selected, for instance after a click on empty space, the remembered
            // object is selected again so the gamepad still has a target.
            EventSystem.current.SetSelectedGameObject(selectedObj);
        }
        selectedObj = EventSystem.current.currentSelectedGameObject;
    }

    public void Set_Cursor(int index)
    {
        // A repeated index does nothing, so the cursor texture changes only on a real change.
        // Indexes other than 1 to 3 are cached without changing the cursor.
        if (index == _currentCursorIndex)
        {
            return;
        }

        _currentCursorIndex = index;

        if (index == 1)
        {
            Cursor.SetCursor(_normalCursor, Vector2.zero, CursorMode.Auto);
        }
        if (index == 2)
        {
            Cursor.SetCursor(_selectCursor, Vector2.zero, CursorMode.Auto);
        }
        if (index == 3)
        {
            Cursor.SetCursor(_clickCursor, Vector2.zero, CursorMode.Auto);
        }
    }

    public void PlayButtonSelectSound()
    {
        AudioManager.instance.Play("Select Button");
    }
    public void PlayButtonClickSound()
    {
        AudioManager.instance.Play("Click Button");
    }
    public void EnableSettingsPanel(bool state)
    {
        if (state)
        {
            // The 0.3 s wait equals the 0.3 s close tween, so a panel closed in the same click
            // shrinks fully before this one grows.
            StartCoroutine(EnableSettingsPanelTimer());
        }
        else
        {
            // The panel stays active until the shrink finishes, and only then is hidden.
            _settingsPanel.transform.DOScaleY(0f, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                _settingsPanel.SetActive(false);
            });
        }
    }
    IEnumerator EnableSettingsPanelTimer()
    {
        yield return new WaitForSeconds(0.3f);

        _settingsPanel.SetActive(true);
        // Y scale is set to 0 first so the grow tween always plays from flat.
        _settingsPanel.transform.localScale = new Vector3(1, 0, 1);
        _settingsPanel.transform.DOScaleY(1, 0.3f).SetEase(Ease.InOutBack);
    }

    /// <summary>
    /// Enabling the main buttons fades the warning text in, and disabling them fades it out, both
    /// over 0.5 s.
    /// </summary>
    public void ActivateMainButtons(bool state)
    {
        foreach (Button _button in _mainButtons)
        {
            _button.interactable = state;
        }

        if (state)
        {
            _warningTextObject.GetComponent<CanvasGroup>().DOFade(1f, .5f).SetEase(Ease.InBack);
        }
        else
        {
            _warningTextObject.GetComponent<CanvasGroup>().DOFade(0f, .5f).SetEase(Ease.InBack);
        }
    }
    public void EnableSelectLevelPanel(bool state)
    {
        if (state)
        {
            StartCoroutine(EnableSelectLevelPanelTimer());
        }
        else
        {
            _selectLevelPanel.transform.DOScaleY(0f, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                _selectLevelPanel.SetActive(false);
            });
        }
    }
    IEnumerator EnableSelectLevelPanelTimer()
    {
        yield return new WaitForSeconds(0.3f);

        _selectLevelPanel.SetActive(true);
        _selectLevelPanel.transform.localScale = new Vector3(1, 0, 1);
        _selectLevelPanel.transform.DOScaleY(1, 0.3f).SetEase(Ease.InOutBack);
    }
    /// <summary>
    /// Credits open at once, without the 0.3 s wait the other panels use.
    /// </summary>
    public void EnableCreditsPanel(bool state)
    {
        if (state)
        {
            _creditsPanel.SetActive(true);
            _creditsPanel.transform.localScale = new Vector3(1, 0, 1);
            _creditsPanel.transform.DOScaleY(1, 0.3f).SetEase(Ease.InOutBack);
        }
        else
        {
            _creditsPanel.transform.DOScaleY(0f, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                _creditsPanel.SetActive(false);
            });
        }
    }
    public void LoadLevel(int levelIndex)
    {
        StartCoroutine(Load_Level(levelIndex));
    }
    /// <summary>
    /// Fades the cover in over _transitionTime, waits loadLevelTime, then loads the scene whose
    /// build index is levelIndex. LevelButton passes its level number as that index.
    /// </summary>
    IEnumerator Load_Level(int levelIndex)
    {
        if (_transitionPanelObj != null)
        {
            _transitionPanelObj.GetComponent<CanvasGroup>().DOFade(1f, _transitionTime);
        }

        yield return new WaitForSeconds(loadLevelTime);

        SceneManager.LoadScene(levelIndex);
    }
    public void EnableLevelsGroupPanel(int index)
    {
        StartCoroutine(Enable_LevelsGroup_Panel(index));
    }
    /// <summary>
    /// index picks from levelGroupsPanels. A value outside the list throws only after the wait
    /// ends.
    /// </summary>
    IEnumerator Enable_LevelsGroup_Panel(int index)
    {
        yield return new WaitForSeconds(0.3f);

        levelGroupsPanels[index].SetActive(true);
        levelGroupsPanels[index].transform.localScale = new Vector3(1, 0, 1);
        levelGroupsPanels[index].transform.DOScaleY(1, 0.3f).SetEase(Ease.InOutBack);
    }
    public void DisableLevelsGroupPanel(int index)
    {
        // Closing a level group takes 0.5 s, longer than the 0.3 s used by the other panels.
        levelGroupsPanels[index].transform.DOScaleY(0f, 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            levelGroupsPanels[index].SetActive(false);
        });
    }
    /// <summary>
    /// Uses the same open and close steps on the same panel as EnableSelectLevelPanel.
    /// </summary>
    public void Enable_SelectLevel_Panel(bool state)
    {
        if (state)
        {
            StartCoroutine(Enable_SelectLevel_Panel_Timer());
        }
        else
        {
            _selectLevelPanel.transform.DOScaleY(0f, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                _selectLevelPanel.SetActive(false);
            });
        }
    }
    IEnumerator Enable_SelectLevel_Panel_Timer()
    {
        yield return new WaitForSeconds(0.3f);

        _selectLevelPanel.SetActive(true);
        _selectLevelPanel.transform.localScale = new Vector3(1, 0, 1);
        _selectLevelPanel.transform.DOScaleY(1, 0.3f).SetEase(Ease.InOutBack);
    }
    public void ExitGame()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }

    #region Getters - Setters
    /// <summary>
    /// Read-only outside this class. LevelButton uses these to pick the tier emblem.
    /// </summary>
    public Sprite TierZeroSprite {
        get 
        {
            return _tierZeroSprite;
        }
        private set 
        {
            _tierZeroSprite = value;
        }
    }
    public Sprite TierOneSprite {
        get 
        {
            return _tierOneSprite;
        }
        private set 
        {
            _tierOneSprite = value;
        }
    }
    public Sprite TierTwoSprite {
        get 
        {
            return _tierTwoSprite;
        }
        private set 
        {
            _tierTwoSprite = value;
        }
    }
    public Sprite TierThreeSprite {
        get 
        {
            return _tierThreeSprite;
        }
        private set 
        {
            _tierThreeSprite = value;
        }
    }
    public Sprite NoTierSprite{
        get 
        {
            return _noTierSprite;
        }
        private set 
        {
            _noTierSprite = value;
        }
    }
    #endregion
}

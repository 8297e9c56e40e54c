/*
 * Drives one button in the level select menu. It locks the button when its level is past the last
 * level reached, picks a normal or disabled sprite to match, and loads the level on click. It also
 * shows a tier emblem based on the saved best time. Best times come from saved game data keyed by
 * level number, and the emblem sprites come from the UIManagerMenu singleton, so both singletons
 * must exist by Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour, IDataPersistence
{
    [SerializeField] private UIManagerMenu _uiManagerScript;

    [Header("Level Button Variables")]
    [SerializeField] private int _levelToLoad;

    [SerializeField] private Image buttonImage;
    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite disabledSprite;

    private Button _button;

    [SerializeField] private Image _levelPlayerTierImage;

    private float _levelBestTime;

    private void Start()
    {
        _button = gameObject.GetComponent<Button>();
        _button.onClick.AddListener(LoadLevel);

        // Example: with lastLevelIndex 3, buttons for level 4 and up are locked. A button already
        // non-interactable in the scene stays locked.
        if(MainMenuManager.instance.lastLevelIndex < _levelToLoad)
        {
            _button.interactable = false;
        }

        if(!_button.interactable)
        {
            buttonImage.sprite = disabledSprite;
        }
        else
        {
            buttonImage.sprite = normalSprite;
        }

        // If the level has no entry, the best time stays at 0, which the tier check reads as not
        // played.
        DataPersistenceManager.instance.gameData.levelBestTimes.TryGetValue(_levelToLoad, out _levelBestTime);

        CheckLevelPlayerTier();
    }

    public void LoadLevel()
    {
        _uiManagerScript.LoadLevel(_levelToLoad);
    }
    /// <summary>
    /// Tier bands by best time: 9.5 s gives tier three, 15 s tier two, 25 s tier one, and 30 s or
    /// more tier zero.
    /// </summary>
    private void CheckLevelPlayerTier()
    {
        //not played yet or locked...
        if(_levelBestTime == 0 || !_button.interactable)
        {
            _levelPlayerTierImage.sprite = UIManagerMenu.instance.NoTierSprite;
            return;
        }

        //archived tier three - time is less than 10 seconds 
        if(_levelBestTime < 10f)
        {
            _levelPlayerTierImage.sprite = UIManagerMenu.instance.TierThreeSprite;
        }
        //archived tier two - times between 10 seconds and 20 seconds
        else if(_levelBestTime >= 10f && _levelBestTime < 20f)
        {
            _levelPlayerTierImage.sprite = UIManagerMenu.instance.TierTwoSprite;
        }
        //archived tier one - times between 20 seconds and 30 seconds
        else if(_levelBestTime >= 20f && _levelBestTime < 30f)
        {
            _levelPlayerTierImage.sprite = UIManagerMenu.instance.TierOneSprite;
        }
        //archived tier zero - times bigger than 30 seconds
        else
        {
            _levelPlayerTierImage.sprite = UIManagerMenu.instance.TierZeroSprite;
        }
    }
    public void SaveData(ref GameData data)
    {

    }
    public void LoadData(GameData data)
    {
        // This only refreshes the stored time. The emblem is drawn in Start, so it is not redrawn
        // here.
        data.levelBestTimes.TryGetValue(_levelToLoad, out _levelBestTime);
    }
}

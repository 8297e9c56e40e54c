/*
 * Runs the end-game results screen: on Start it sets the mouse cursor and fills the best and worst
 * total times and the four tier percentages from EndGameManager. Update keeps an EventSystem
 * selection alive for gamepad or keyboard navigation, and LoadLevel fades the transition panel in
 * for one second before loading a scene by build index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIManagerEndGame : MonoBehaviour
{
    [SerializeField] private EndGameManager endGameManager;

    [Header("Prevent Mouse Click Variables")]
    [SerializeField] private GameObject selectedObj;

    [Space]
    [Header("Cursor Variables")]
    [SerializeField] private Texture2D _normalCursor;

    [Space]
    [Header("End Game Panel Variables")]
    [SerializeField] private Text allGameBestTimeText;
    [SerializeField] private Text allGameWorsTimeText;
    [SerializeField] private Text tierZeroPercentageText;
    [SerializeField] private Text tierOnePercentageText;
    [SerializeField] private Text tierTwoPercentageText;
    [SerializeField] private Text tierThreePercentageText;
    [SerializeField] private GameObject _transitionPanelObj;

    void Start()
    {
        Cursor.SetCursor(_normalCursor, Vector2.zero, CursorMode.Auto);

        allGameBestTimeText.text = FormatTime(endGameManager.AllGameBestTime);
        allGameWorsTimeText.text = FormatTime(endGameManager.AllGameWorstTime);
        tierZeroPercentageText.text = CalculatePercentageOfNinety(endGameManager.TierZeroAmount);
        tierOnePercentageText.text = CalculatePercentageOfNinety(endGameManager.TierOneAmount);
        tierTwoPercentageText.text = CalculatePercentageOfNinety(endGameManager.TierTwoAmount);
        tierThreePercentageText.text = CalculatePercentageOfNinety(endGameManager.TierThreeAmount);
    }

    /// <summary>
    /// Restores the last remembered selection whenever a click clears it, then remembers the
    /// current one.
    /// </summary>
    void Update()
    {
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            EventSystem.current.SetSelectedGameObject(selectedObj);
        }
        selectedObj = EventSystem.current.currentSelectedGameObject;
    }

    /// <summary>
    /// Same formatting as UIManager.FormatTime; for example 125.5 becomes "02:05:50", the last
    /// field being hundredths.
    /// </summary>
    public string FormatTime(float timeToFormat)
    {
        int minutes = (int)(timeToFormat / 60F);
        int seconds = (int)(timeToFormat - minutes * 60);
        int milliseconds = (int)((timeToFormat * 100) % 100);
        return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, milliseconds);
    }

    /// <summary>
    /// Treats 90 as the whole; 9 becomes 9 / 90 * 100 = 10, shown as "10.00%" with two decimals.
    /// </summary>
    public string CalculatePercentageOfNinety(int value)
    {
        float numberCalculated = value / 90f * 100f;
        return numberCalculated.ToString("F2") + "%";
    }

    public void LoadLevel(int levelIndex)
    {
        StartCoroutine(Load_Level(levelIndex));
    }

    /// <summary>
    /// Fade and wait both last one second, so the scene loads just as the panel turns opaque.
    /// </summary>
    private IEnumerator Load_Level(int levelIndex)
    {
        if (_transitionPanelObj != null)
        {
            _transitionPanelObj.GetComponent<CanvasGroup>().DOFade(1f, 1f);
        }

        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(levelIndex);
    }
}

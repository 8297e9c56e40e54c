/*
 * Each frame checks one blue LED and two red LEDs and tells GameManager the outcome: a lit blue
 * fails the level, while both reds lit and the blue dark ends it. Nothing is checked until a timer
 * started in Start has run for one second.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_21 : MonoBehaviour
{
    // -=-=-=- Variables -=-=-=-
    #region -=- Variables -=-

    // LEDs
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;

    [Header("> Level Failed Variables")]
    [SerializeField] private LED _ledBlue_1;

    // Booleans
    private bool canLevelEnd;

    #endregion

    // -=- Methods: Unity -=-
    #region -=- Methods: Unity -=-

    private void Start()
    {
        StartCoroutine(EnableLevelEnd());
    }

    private void Update()
    {
        CheckLevelEnd();
    }

    #endregion

    // -=- Methods: Custom -=-
    #region -=- Methods: Custom -=-

    // Checks if it the level is complete.
    void CheckLevelEnd()
    {
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
            return;

        if (_ledBlue_1._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if ((_ledRed_1._ledState) && (_ledRed_2._ledState) && !_ledBlue_1._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    // Timer coroutine, used to stop player from ending level by missing down shots.
    IEnumerator EnableLevelEnd()
    {
        yield return new WaitForSeconds(1.0f);
        // Until this line runs, about 1.0 s after Start, CheckLevelEnd returns before reading any
        // LED, so LED states in that first second are ignored.
        canLevelEnd = true;
    }
    #endregion
}

/*
 * Watches four LEDs and reports to GameManager once per frame after a one-second start delay: a
 * lit blue LED fails the level immediately, while both red LEDs lit and both blue dark trigger
 * CheckEndLevelLater, which confirms the same state 0.1 s later before ending the level.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_26 : MonoBehaviour
{
    // -=-=-=- Variables -=-=-=-
    #region -=- Variables -=-

    // LEDs
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;

    [Header("> Level Failed Variables")]
    [SerializeField] private LED _ledBlue_1;
    [SerializeField] private LED _ledBlue_2;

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

        // Failure needs only one blue, checked before the reds, so a blue lighting while a
        // confirmation is pending is reported as failure on that frame.
        if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if ((_ledRed_1._ledState) && (_ledRed_2._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            StartCoroutine(CheckEndLevelLater());
        }
    }

    IEnumerator CheckEndLevelLater()
    {
        yield return new WaitForSeconds(0.1f);
        // canLevelEnd is not reread here, as it only ever goes from false to true and was already
        // true when this was started.
        if (!GameManager.instance.levelEnded && !GameManager.instance.levelFailed && (_ledRed_1._ledState) && (_ledRed_2._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    // Timer coroutine, used to stop player from ending level by missing down shots.
    IEnumerator EnableLevelEnd()
    {
        yield return new WaitForSeconds(1.0f);
        canLevelEnd = true;
    }
    #endregion
}

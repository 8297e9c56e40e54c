/*
 * Checks three red and two blue LEDs each frame and reports to GameManager. Either blue lit fails
 * the level at once; all three reds lit with both blues dark start CheckEndLevelDelay, which ends
 * the level only if the same state still holds 0.1 s later. Nothing is checked until a one-second
 * timer from Start has run.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_28 : MonoBehaviour
{
    // -=-=-=- Variables -=-=-=-
    #region -=- Variables -=-

    // LEDs
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;
    [SerializeField] private LED _ledRed_3;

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

        if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if ((_ledRed_1._ledState) && (_ledRed_2._ledState) && (_ledRed_3._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            // This runs again on each frame the state holds, so several delayed checks can
            // overlap; each tests the flags itself before ending the level.
            StartCoroutine(CheckEndLevelDelay());
        }
    }

    IEnumerator CheckEndLevelDelay()
    {
        yield return new WaitForSeconds(0.1f);

        if (!GameManager.instance.levelEnded && !GameManager.instance.levelFailed && (_ledRed_1._ledState) && (_ledRed_2._ledState) && (_ledRed_3._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    // Timer coroutine, used to stop player from ending level by missing down shots.
    IEnumerator EnableLevelEnd()
    {
        // Until this wait is over, CheckLevelEnd returns before any LED is read.
        yield return new WaitForSeconds(1.0f);
        canLevelEnd = true;
    }
    #endregion
}

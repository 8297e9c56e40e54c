/*
 * Reads two red and two blue LEDs each frame once a one-second timer from Start has run, and
 * reports to GameManager: either blue lit fails the level immediately, while both reds lit with
 * both blues dark start CheckEndLevelDelay, which ends the level only if that state still holds
 * 0.1 s later.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_36New : MonoBehaviour
{
    // -=-=-=- Variables -=-=-=-
    #region -=- Variables -=-

    // LEDs
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;

    // LEDs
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
        else if ((_ledRed_1._ledState) && (_ledRed_2._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            // This starts again each frame the state holds, so several delayed checks may be
            // pending; each rereads the flags itself.
            StartCoroutine(CheckEndLevelDelay());
        }
    }

    IEnumerator CheckEndLevelDelay()
    {
        yield return new WaitForSeconds(0.1f);

        // Example: reds lit at 5.00 s schedule this for about 5.10 s; if a blue is lit then, the
        // level does not end here.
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

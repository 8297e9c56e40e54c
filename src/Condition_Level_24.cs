/*
 * Polls two red and two blue LEDs each frame and reports to GameManager: either blue lit fails the
 * level at once, while both reds lit with both blues dark only schedules a confirmation 0.1 s
 * later. Checking starts one second after Start.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_24 : MonoBehaviour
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

        if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if ((_ledRed_1._ledState) && (_ledRed_2._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            // This starts again on every frame the condition holds, so several confirmations can
            // be pending, about six over 0.1 s at 60 frames per second.
            StartCoroutine(CheckEndLevelLater());
        }
    }

    IEnumerator CheckEndLevelLater()
    {
        yield return new WaitForSeconds(0.1f);

        // After the wait, all four LEDs and both flags are read again, so a blue lit or a red gone
        // dark in that 0.1 s cancels the end.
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

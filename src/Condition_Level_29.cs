/*
 * Decides each frame, after a one-second start delay, whether the level has failed or ended from
 * four red and two blue LEDs: either blue lit reports failure to GameManager at once, while all
 * four reds lit with both blues dark start CheckEndLevelLater, which ends the level only if that
 * state holds 0.1 s later.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_29 : MonoBehaviour
{
    // -=-=-=- Variables -=-=-=-
    #region -=- Variables -=-

    // LEDs
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;
    [SerializeField] private LED _ledRed_3;
    [SerializeField] private LED _ledRed_4;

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

        // This test comes first, so one lit blue fails the level even with all reds lit.
        if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if ((_ledRed_1._ledState) && (_ledRed_2._ledState) && (_ledRed_3._ledState) && (_ledRed_4._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            StartCoroutine(CheckEndLevelLater());
        }
    }

    IEnumerator CheckEndLevelLater()
    {
        yield return new WaitForSeconds(0.1f);

        // Example: all four reds lit at 5.00 s start this wait; if one red is dark again at about
        // 5.10 s, this check does not end the level.
        if (!GameManager.instance.levelEnded && !GameManager.instance.levelFailed && (_ledRed_1._ledState) && (_ledRed_2._ledState) && (_ledRed_3._ledState) && (_ledRed_4._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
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

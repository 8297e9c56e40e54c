/*
 * Polls two red LEDs and one blue LED every frame and reports the result to GameManager: the blue
 * lit fails the level, and both reds lit with the blue dark ends it. Start runs a one-second timer
 * that opens the check, and the manager's levelEnded and levelFailed flags close it again.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_20 : MonoBehaviour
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

        // Blue is tested first, so if the blue and both reds are lit in the same frame, the level
        // fails rather than ends.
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
        canLevelEnd = true;
    }
    #endregion
}

/*
 * Checks three red and two blue LEDs each frame and reports the result to GameManager: either blue
 * lit fails the level, and all three reds lit with both blues dark ends it in that same frame.
 * Checking begins one second after Start.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_27 : MonoBehaviour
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

        // The blues are tested first, so with all three reds lit a single lit blue still fails the
        // level; the blue tests in the else branch then always hold.
        if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if ((_ledRed_1._ledState) && (_ledRed_2._ledState) && (_ledRed_3._ledState) && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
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

/*
 * Decides each frame whether the level has failed or ended from three LEDs: the blue one lit means
 * failure, and both red ones lit with the blue dark means completion. A one-second timer started
 * in Start must finish before any result is reported.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_22 : MonoBehaviour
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
        // The flags are read from the shared GameManager, so a result reported by any other code
        // also stops this check, and it stays stopped while either flag is true.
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
        canLevelEnd = true;
    }
    #endregion
}

using System.Collections;
using UnityEngine;

/// <summary>
/// Ends the level once its single red LED is lit. Polled every frame, with no fail condition.
/// </summary>
public class Condition_Level_16 : MonoBehaviour
{
    // -=-=-=- Variables -=-=-=-
    #region -=- Variables -=-

    // LEDs
    [SerializeField] private LED _ledRed_1;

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
        if (GameManager.instance.levelEnded || !canLevelEnd)
            return;

        // If all LEDs are hit and not missed, display level complete.
        if ((_ledRed_1._ledState))
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    // Timer coroutine, used to stop player from ending level by missing down shots.
    IEnumerator EnableLevelEnd()
    {
        // WaitForSeconds uses scaled time, so the one-second delay stretches if the time scale is
        // lowered.
        yield return new WaitForSeconds(1.0f);
        canLevelEnd = true;
    }
    #endregion
}

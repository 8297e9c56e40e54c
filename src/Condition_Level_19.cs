using System.Collections;
using UnityEngine;

/// <summary>
/// Ends the level when both red LEDs are lit. No fail condition is checked.
/// </summary>
public class Condition_Level_19 : MonoBehaviour
{
    // -=-=-=- Variables -=-=-=-
    #region -=- Variables -=-

    // LEDs
    [SerializeField] private LED _ledRed_1, _ledRed_2;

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
        // Returns early for the first second and after the level has ended.
        if (GameManager.instance.levelEnded || !canLevelEnd)
            return;

        // If all LEDs are hit and not missed, display level complete.
        if ((_ledRed_1._ledState) && (_ledRed_2._ledState))
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    // Timer coroutine, used to stop player from ending level by missing down shots.
    IEnumerator EnableLevelEnd()
    {
        // Scaled time: a time scale of 0 holds this off indefinitely.
        yield return new WaitForSeconds(1.0f);
        canLevelEnd = true;
    }
    #endregion
}

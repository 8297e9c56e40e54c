using System.Collections;
using UnityEngine;

/// <summary>
/// Ends the level once both red LEDs are lit. Polled every frame; no fail condition is checked
/// here.
/// </summary>
public class Condition_Level_15 : MonoBehaviour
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
        // Nothing happens during the first second, or after the game manager reports the level
        // ended.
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
        yield return new WaitForSeconds(1.0f);
        canLevelEnd = true;
    }
    #endregion
}

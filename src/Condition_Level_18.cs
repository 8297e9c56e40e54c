using System.Collections;
using UnityEngine;

/// <summary>
/// Ends the level once both red LEDs are lit. There is no fail condition.
/// </summary>
public class Condition_Level_18 : MonoBehaviour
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
        // An LED already lit during the delay counts on the next frame after this, since its state
        // is polled rather than received as an event.
        canLevelEnd = true;
    }
    #endregion
}

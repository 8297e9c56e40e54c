/*
 * Reads two red and two blue LEDs every frame and sets the level result on GameManager. Either
 * blue lit fails the level straight away; both reds lit with both blues dark starts
 * CheckEndLevelLater, which ends the level only if the same holds 0.1 s on. The whole check waits
 * for a one-second timer begun in Start.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_25 : MonoBehaviour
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
            StartCoroutine(CheckEndLevelLater());
        }
    }

    IEnumerator CheckEndLevelLater()
    {
        yield return new WaitForSeconds(0.1f);

        // Example: reds lit and blues dark at 5.00 s schedule this check for about 5.10 s; it ends
        // the level only if the blues are still dark then and neither flag is set.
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

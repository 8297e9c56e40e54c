/*
 * Turns the state of two red LEDs and one blue LED into a level result on GameManager, checking
 * once per frame: the blue lit fails the level, and both reds lit with the blue dark ends it.
 * Checks begin one second after Start.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_23 : MonoBehaviour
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

        // Reaching the else branch already means the blue is dark, so completion in practice needs
        // just both reds lit; the blue wins whenever both conditions hold.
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

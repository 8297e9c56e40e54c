/*
 * Decides one level's outcome by polling LED states every frame after a one-second start delay. A
 * lit blue LED reports failure to GameManager, and three lit red LEDs with both blues off report
 * completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Condition_Level_85 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;
    [SerializeField] private LED _ledRed_3;

    [Header("> Level Failed Variables")]
    [SerializeField] private LED _ledBlue_1;
    [SerializeField] private LED _ledBlue_2;

    private bool canLevelEnd;

    private void Start()
    {
        StartCoroutine(EnableLevelEnd());
    }
    private void Update()
    {
        CheckLevelEnd();
    }
    private void CheckLevelEnd()
    {
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
            return;

        // Failure is tested first, so a frame with a blue LED and all reds lit fails the level.
        if(_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            return;
        }

        if (_ledRed_1._ledState && _ledRed_2._ledState && _ledRed_3._ledState && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }
    private IEnumerator EnableLevelEnd()
    {
        // CheckLevelEnd returns at once until this flag is set.
        yield return new WaitForSeconds(1); canLevelEnd = true;
    }
}

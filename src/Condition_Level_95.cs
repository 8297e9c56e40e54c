/*
 * Judges a level with two red target LEDs and three blue LEDs, polled every frame once a
 * one-second start delay ends. Any lit blue LED reports failure to GameManager, and both reds lit
 * with every blue off reports completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Condition_Level_95 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;

    [Header("> Level Failed Variables")]
    [SerializeField] private LED _ledBlue_1;
    [SerializeField] private LED _ledBlue_2;
    [SerializeField] private LED _ledBlue_3;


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

        // Failure takes priority: if a blue LED and both reds light in the same frame, the level
        // fails.
        if (_ledBlue_1._ledState || _ledBlue_2._ledState || _ledBlue_3._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
            return;
        }

        if (_ledRed_1._ledState && _ledRed_2._ledState && !_ledBlue_1._ledState && !_ledBlue_2._ledState && !_ledBlue_3._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }
    private IEnumerator EnableLevelEnd()
    {
        // Until this runs, CheckLevelEnd ignores all LED states.
        yield return new WaitForSeconds(1); canLevelEnd = true;
    }
}

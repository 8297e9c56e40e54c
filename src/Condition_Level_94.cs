/*
 * Judges a level with three red target LEDs and one blue LED, polled every frame after a
 * one-second delay. A lit blue LED fails the level through GameManager, and lighting all the reds
 * completes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Condition_Level_94 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledRed_1;
    [SerializeField] private LED _ledRed_2;
    [SerializeField] private LED _ledRed_3;

    [Header("> Level Failed Variables")]
    [SerializeField] private LED _ledBlue_1;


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

        // This runs before the win test, so lighting the blue LED together with every red still
        // counts as failure.
        if (_ledBlue_1._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
            return;
        }

        if (_ledRed_1._ledState && _ledRed_2._ledState && _ledRed_3._ledState && !_ledBlue_1._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }
    private IEnumerator EnableLevelEnd()
    {
        // canLevelEnd stays false for the first second, so no outcome is reported during it.
        yield return new WaitForSeconds(1); canLevelEnd = true;
    }
}

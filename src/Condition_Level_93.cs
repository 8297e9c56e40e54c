/*
 * Completes the level once both referenced LEDs are lit at the same time, polled each frame; the
 * check stays off for the first second after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Condition_Level_93 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] private LED _ledScript_1;
    [SerializeField] private LED _ledScript_2;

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
        // Returning here once either GameManager flag is set stops the win from being reported on
        // later frames.
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
            return;

        if (_ledScript_1._ledState && _ledScript_2._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }
    private IEnumerator EnableLevelEnd()
    {
        yield return new WaitForSeconds(1); canLevelEnd = true;
    }
}

/*
 * Each frame after a one-second startup delay, this component checks one red and one blue LED. A
 * lit red LED ends the level at once. A lit blue LED fails it only if it is still lit 0.25 s
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Condition_Level_49 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;

    [Header("> Level Failed Variables")]
    [SerializeField] LED _ledBlue_1;

    private bool canLevelEnd;

    void Start()
    {
        StartCoroutine(EnableLevelEnd());
    }


    void Update()
    {
        CheckLevelEnd();
    }

    private void CheckLevelEnd()
    {
        // Does nothing once GameManager reports an outcome, or during the first second after
        // Start.
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
        {
            return;
        }


        // Returns after starting the recheck, so completion is not tested while blue is lit. A new
        // recheck starts each frame that blue stays lit.
        if (_ledBlue_1._ledState)
        {
            StartCoroutine(LevelFailedDoubleCheck());
            return;
        }


        if (_ledRed_1._ledState && !_ledBlue_1._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    IEnumerator LevelFailedDoubleCheck()
    {
        yield return new WaitForSeconds(0.25f);
        // Fails only if blue is still lit and no outcome was recorded during the wait. A blink
        // shorter than 0.25 s is ignored.
        if (!GameManager.instance.levelEnded && !GameManager.instance.levelFailed && _ledBlue_1._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
    }

    private IEnumerator EnableLevelEnd()
    {
        // canLevelEnd turns true one second after Start.
        yield return new WaitForSeconds(1f);
        canLevelEnd = true;
    }
}

/*
 * Each frame after a one-second startup delay, this component watches two red LEDs. When both are
 * lit, it waits 0.25 s and checks again. It calls GameManager.LevelEnded only if they are still
 * lit then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Condition_Level_48 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;
    [SerializeField] LED _ledRed_2;

    bool _ledTurnedOn;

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
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
        {
            return;
        }


        // A new recheck starts every frame that both LEDs are lit. Several rechecks can therefore
        // be pending at once.
        if (_ledRed_1._ledState && _ledRed_2._ledState)
        {
            StartCoroutine(EndLevelDoubleCheck());
        }
    }

    IEnumerator EndLevelDoubleCheck()
    {
        // The delay filters out brief flickers. An LED pair lit for less than 0.25 s does not end
        // the level.
        yield return new WaitForSeconds(0.25f);
        // The flags and both LEDs are read again after the wait, so an outcome recorded meanwhile
        // stops this call.
        if(!GameManager.instance.levelEnded && !GameManager.instance.levelFailed && _ledRed_1._ledState && _ledRed_2._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    private IEnumerator EnableLevelEnd()
    {
        yield return new WaitForSeconds(1f);
        canLevelEnd = true;
    }
}

/*
 * Each frame after a one-second startup delay, this component checks two red LEDs and three blue
 * LEDs. Both red lit with every blue dark ends the level at once. Any blue LED lit triggers a 0.1
 * s recheck, which fails the level if some blue LED is still lit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Condition_Level_51 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;
    [SerializeField] LED _ledRed_2;

    [Header("> Level Failed Variables")]
    [SerializeField] LED _ledBlue_1;
    [SerializeField] LED _ledBlue_2;
    [SerializeField] LED _ledBlue_3;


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


        // There is no return, so the completion test still runs. It requires all three blue LEDs
        // to be dark, so it cannot fire in this frame.
        if (_ledBlue_1._ledState || _ledBlue_2._ledState || _ledBlue_3._ledState)
        {
            StartCoroutine(LevelFailedDoubleCheck());
        }

        // For example, both red lit with blue_3 lit does not complete. It only starts a recheck.
        if (_ledRed_1._ledState && _ledRed_2._ledState && !_ledBlue_1._ledState && !_ledBlue_2._ledState && !_ledBlue_3._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    IEnumerator LevelFailedDoubleCheck()
    {
        yield return new WaitForSeconds(0.1f);
        // Any one blue LED lit at recheck time is enough to fail. It need not be the one that
        // triggered the recheck.
        if (!GameManager.instance.levelEnded && !GameManager.instance.levelFailed && (_ledBlue_1._ledState || _ledBlue_2._ledState || _ledBlue_3._ledState))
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

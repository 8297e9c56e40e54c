/*
 * Each frame after a one-second startup delay, this component checks four LEDs. If either blue LED
 * is lit, it calls GameManager.LevelFailed. If both red LEDs are lit and neither blue one is, it
 * calls GameManager.LevelEnded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Condition_Level_40 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;
    [SerializeField] LED _ledRed_2;

    [Header("> Level Failed Variables")]
    [SerializeField] LED _ledBlue_1;
    [SerializeField] LED _ledBlue_2;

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
        // Stops once GameManager reports an outcome, and during the first second, so LED states at
        // load are ignored.
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
        {
            return;
        }


        // Failure is tested first and returns, so a red-and-blue frame counts as a failure.
        if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
            return;
        }


        if (_ledRed_1._ledState && _ledRed_2._ledState && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    private IEnumerator EnableLevelEnd()
    {
        // Start runs this, so canLevelEnd turns true about one second after the component starts.
        yield return new WaitForSeconds(1f);
        canLevelEnd = true;
    }
}

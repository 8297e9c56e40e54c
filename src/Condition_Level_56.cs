/*
 * Each frame after a one-second startup delay, this component calls GameManager.LevelEnded as soon
 * as the single red LED is lit. There is no failure condition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Condition_Level_56 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;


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
        // Does nothing once GameManager reports an outcome, or before canLevelEnd is set.
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
        {
            return;
        }

        // A lit red LED ends the level the first frame the guard allows it.
        if (_ledRed_1._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    private IEnumerator EnableLevelEnd()
    {
        // canLevelEnd turns true one second after Start.
        yield return new WaitForSeconds(1f);
        canLevelEnd = true;
    }
}

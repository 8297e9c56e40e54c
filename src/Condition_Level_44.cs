/*
 * Each frame after a one-second startup delay, this component calls GameManager.LevelEnded when
 * both red LEDs are lit at once. No LED can fail this level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Condition_Level_44 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;
    [SerializeField] LED _ledRed_2;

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
        // Does nothing once GameManager reports an outcome, or before the one-second delay ends.
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
        {
            return;
        }


        // Both red LEDs must be lit in the same frame. One alone has no effect.
        if (_ledRed_1._ledState && _ledRed_2._ledState)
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

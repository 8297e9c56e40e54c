using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ends the level through GameManager when the referenced LED is lit, but only after a coroutine
/// sets canLevelEnd one second after Start.
/// </summary>
public class Condition_Level_11 : MonoBehaviour
{
    [SerializeField]
    LED _ledRed_1;

    bool canLevelEnd;

    void Start()
    {
        StartCoroutine(EnableLevelEnd());
    }

    void Update()
    {
        CheckLevelEnd();
    }

    void CheckLevelEnd()
    {
        // Returning once levelEnded is set stops LevelEnded from repeating; the delay means an LED
        // lit only during the first second does not count.
        if(GameManager.instance.levelEnded || !canLevelEnd)
        {
            return;
        };

        if (_ledRed_1._ledState == true)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    IEnumerator EnableLevelEnd()
    {
        yield return new WaitForSeconds(1f);
        canLevelEnd = true;
    }
}

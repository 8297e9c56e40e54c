/*
 * Ends the level once both red LEDs are lit. It polls every frame after a one-second start delay
 * and checks the state again 0.1 seconds later before calling the game manager.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_82 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;
    [SerializeField] LED _ledRed_2;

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
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
        {
            return;
        }
        else if (_ledRed_1._ledState && _ledRed_2._ledState)
        {
            StartCoroutine(CheckEndLevelLater());
        }
    }

    private IEnumerator CheckEndLevelLater()
    {
        yield return new WaitForSeconds(0.1f);
        // Repeats every check after the delay, so an LED that goes dark within 0.1 seconds, or a
        // level that ended or failed meanwhile, cancels this attempt.
        if (!GameManager.instance.levelEnded && !GameManager.instance.levelFailed && _ledRed_1._ledState && _ledRed_2._ledState)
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

/*
 * Completes the level when both referenced LEDs are lit, checking every frame once one second has
 * passed since Start; this level has no fail condition.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_92 : MonoBehaviour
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
        // Skipping once GameManager has ended or failed the level keeps LevelEnded from being
        // called again on later frames.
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

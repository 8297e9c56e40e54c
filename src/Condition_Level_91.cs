/*
 * Ends the level as complete once the referenced buzzer is on. It polls each frame after a
 * one-second delay and stops once GameManager reports the level ended or failed.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_91 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] private Buzzer _buzzerScript;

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
        if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
            return;

        if (_buzzerScript._buzzerState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }
    private IEnumerator EnableLevelEnd()
    {
        // Gives the scene one second before any buzzer state can count as a win.
        yield return new WaitForSeconds(1); canLevelEnd = true;
    }
}

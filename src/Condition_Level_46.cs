/*
 * Completion here takes two steps. First the red LED must light, which shows notification 0 and
 * sets a latch. Then GameManager.LevelEnded is called once the capacitor output reads off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Condition_Level_46 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;

    [SerializeField] OutputPiece _capacitorOutput;

    /// <summary>
    /// Once set, this stays true, so the red LED may go dark again afterwards.
    /// </summary>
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


        // Only the first lit frame shows the notification, because the latch blocks repeats.
        if (_ledRed_1._ledState && !_ledTurnedOn)
        {
            UIManager.instance.ShowNotification(0);
            _ledTurnedOn = true;
            Debug.Log("Level Ended");
        }

        // This runs in the same frame as the latch, so an output that is already off ends the
        // level at once.
        if (!_capacitorOutput._outputState && _ledTurnedOn)
        {
            GameManager.instance.LevelEnded();
        }

    }

    private IEnumerator EnableLevelEnd()
    {
        yield return new WaitForSeconds(1f);
        canLevelEnd = true;
    }
}

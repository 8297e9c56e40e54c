/*
 * Decides level failure or completion from four LEDs each frame, starting one second after Start.
 * A lit blue LED fails the level at once; otherwise both red LEDs lit end it.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_84 : MonoBehaviour
{
    [Header("> Level Complete Variables")]
    [SerializeField] LED _ledRed_1;
    [SerializeField] LED _ledRed_2;

    [Header("> Level Failed Variables")]
    [SerializeField] LED _ledBlue_1;
    [SerializeField] LED _ledBlue_2;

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
        else if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            return;
        }
        else if (_ledRed_1._ledState && _ledRed_2._ledState && !_ledBlue_1._ledState && !_ledBlue_2._ledState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

    IEnumerator EnableLevelEnd()
    {
        // Until this one-second wait finishes, canLevelEnd stays false and every frame returns
        // early, so LED states at load time are ignored.
        yield return new WaitForSeconds(1f);
        canLevelEnd = true;
    }
}

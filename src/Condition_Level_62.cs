/*
 * Reads two red and three blue LEDs each frame and reports to GameManager. Any of the three blue
 * LEDs lit fails the level, and both reds lit with every blue dark completes it. Start begins a
 * one-second coroutine that enables canLevelEnd, and the check is skipped until it runs.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_62 : MonoBehaviour
{
   [Header("> Level Complete Variables")]
   [SerializeField] private LED _ledRed_1;
   [SerializeField] private LED _ledRed_2;

   [Header("> Level Failed Variables")]
   [SerializeField] private LED _ledBlue_1;
   [SerializeField] private LED _ledBlue_2;
   [SerializeField] private LED _ledBlue_3;

   private bool canLevelEnd = false;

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

        if (_ledBlue_1._ledState || _ledBlue_2._ledState || _ledBlue_3._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if (_ledRed_1._ledState && _ledRed_2._ledState && !_ledBlue_1._ledState && !_ledBlue_2._ledState && !_ledBlue_3._ledState) 
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

   IEnumerator EnableLevelEnd()
    {
        yield return new WaitForSeconds(1);
        canLevelEnd = true;
    }

}

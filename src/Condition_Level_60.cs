/*
 * Watches four LEDs every frame and reports the level outcome to GameManager. Either blue LED lit
 * fails the level, and both red LEDs lit with both blues dark completes it. Start launches a
 * coroutine that opens the canLevelEnd gate after one second, and CheckLevelEnd does nothing until
 * then.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_60 : MonoBehaviour
{
   [Header("> Level Complete Variables")]
   [SerializeField] private LED _ledRed_1;
   [SerializeField] private LED _ledRed_2;

   [Header("> Level Failed Variables")]
   [SerializeField] private LED _ledBlue_1;
   [SerializeField] private LED _ledBlue_2;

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

        // Failure is tested first, so red 1, red 2 and blue 1 all lit gives LevelFailed, not
        // LevelEnded.
        if (_ledBlue_1._ledState || _ledBlue_2._ledState)
        {
            GameManager.instance.LevelFailed();
            Debug.Log("Level Failed");
        }
        else if (_ledRed_1._ledState == true && _ledRed_2._ledState == true && _ledBlue_1._ledState == false && _ledBlue_2._ledState == false) 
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

/*
 * Polls five LEDs each frame and reports a result to GameManager. Either blue LED lit fails the
 * level, while all three red LEDs lit with both blues dark completes it. A one-second coroutine
 * started in Start sets canLevelEnd, and the per-frame check returns early before then.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_61 : MonoBehaviour
{
   [Header("> Level Complete Variables")]
   [SerializeField] private LED _ledRed_1;
   [SerializeField] private LED _ledRed_2;
   [SerializeField] private LED _ledRed_3;

   [Header("> Level Failed Variables")]
   [SerializeField] private LED _ledBlue_1;
   [SerializeField] private LED _ledBlue_2;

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
    // Also returns while GameManager's levelEnded or levelFailed flag is set, so nothing further
    // is reported from here.
    if (GameManager.instance.levelEnded || !canLevelEnd || GameManager.instance.levelFailed)
    {
      return;  
    }

    if (_ledBlue_1._ledState || _ledBlue_2._ledState)
    {
        GameManager.instance.LevelFailed();
        Debug.Log("Level Failed");
    }
    else if (_ledRed_1._ledState == true && _ledRed_2._ledState == true && _ledRed_3._ledState == true && _ledBlue_1._ledState == false 
    && _ledBlue_2._ledState == false) 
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

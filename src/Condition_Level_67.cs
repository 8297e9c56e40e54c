/*
 * Completes the level through GameManager as soon as the single red LED's _ledState is true,
 * checked every frame. No failure outcome is raised here. The check waits for canLevelEnd, which
 * is set one second after Start.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_67 : MonoBehaviour
{
   [Header("> Level Complete Variables")]
   [SerializeField] private LED _ledRed_1;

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

    if (_ledRed_1._ledState == true)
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

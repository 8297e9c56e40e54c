/*
 * Completes the level through GameManager once the assigned Buzzer's _buzzerState is true, polling
 * it each frame. No failure is raised here. Polling starts one second after Start, when the
 * coroutine sets canLevelEnd.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_66 : MonoBehaviour
{
   [Header("> Level Complete Variables")]
   [SerializeField] private Buzzer _buzzerScript;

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

    if (_buzzerScript._buzzerState)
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

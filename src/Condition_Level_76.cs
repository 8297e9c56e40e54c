/*
 * Completes the level through GameManager when the segments show one required on/off pattern,
 * checked every frame. A, B, C, D and G must be on, and E and F must be off. The Dot segment's
 * state does not affect the result. There is no failure branch, and checks begin one second after
 * Start.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_76 : MonoBehaviour
{
   [Header("> Level Complete Variables")]
   [SerializeField] private SegmentManager _segmentA;
   [SerializeField] private SegmentManager _segmentB;
   [SerializeField] private SegmentManager _segmentC;
   [SerializeField] private SegmentManager _segmentD;
   [SerializeField] private SegmentManager _segmentE;
   [SerializeField] private SegmentManager _segmentF;
   [SerializeField] private SegmentManager _segmentG;
   [SerializeField] private SegmentManager _segmentDot;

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

        // All seven conditions must hold; for example, A to D and G on with F also on gives no
        // completion.
        if (_segmentA._segmentState && _segmentB._segmentState && _segmentC._segmentState

        && _segmentD._segmentState && !_segmentE._segmentState && !_segmentF._segmentState && _segmentG._segmentState) 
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

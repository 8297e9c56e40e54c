/*
 * Decides the level from seven segments plus one blue LED each frame. The blue LED lit calls
 * GameManager.LevelFailed. Otherwise, completion needs A, B, D, E and G on and C and F off, with
 * the Dot segment ignored. Both checks wait for canLevelEnd, set by a coroutine one second after
 * Start.
 */
using System.Collections;
using UnityEngine;

public class Condition_Level_80 : MonoBehaviour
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

    [SerializeField] private LED _ledBlue_1;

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
       
        // Checked before the segments, so a lit blue LED fails the level even when the segment
        // pattern is correct.
        if (_ledBlue_1._ledState)
        {
            GameManager.instance.LevelFailed();
            return;
        }
        
       else if (_segmentA._segmentState && _segmentB._segmentState && !_segmentC._segmentState

        && _segmentD._segmentState && _segmentE._segmentState && !_segmentF._segmentState && _segmentG._segmentState) 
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

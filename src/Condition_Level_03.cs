/*
 * Every frame, once both referenced red LEDs are lit, tells GameManager the level has ended; the
 * early return on levelEnded keeps that call from repeating.
 */
using UnityEngine;

public class Condition_Level_03 : MonoBehaviour
{
    [SerializeField]
    LED _ledRed_1;
    [SerializeField]
    LED _ledRed_2;

    void Start()
    {

    }

    void Update()
    {
        CheckLevelEnd();
    }


    void CheckLevelEnd()
    {
        if (GameManager.instance.levelEnded)
        {
            return;
        }

        if (_ledRed_1._ledState == true && _ledRed_2._ledState == true)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }

}

/*
 * Ends the level through GameManager on the first frame when both the buzzer and the red LED are
 * on; once levelEnded is set, further checks return early.
 */
using UnityEngine;

public class Condition_Level_10 : MonoBehaviour
{
    [SerializeField]
    Buzzer _buzzer;

    [SerializeField]
    LED _ledRed_1;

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

        if (_buzzer._buzzerState == true && _ledRed_1._ledState == true)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }
}

/*
 * Ends the level through GameManager on the first frame the referenced buzzer reports it is on,
 * and stops checking once the level has ended.
 */
using UnityEngine;

public class Condition_Level_09 : MonoBehaviour
{
    [SerializeField]
    Buzzer _buzzer;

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

        if (_buzzer._buzzerState)
        {
            GameManager.instance.LevelEnded();
            Debug.Log("Level Ended");
        }
    }
}

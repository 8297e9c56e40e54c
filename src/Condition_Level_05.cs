/*
 * Ends the level through GameManager on the first frame when both referenced LEDs are lit; after
 * levelEnded is set, the check returns at once.
 */
using UnityEngine;

public class Condition_Level_05 : MonoBehaviour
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

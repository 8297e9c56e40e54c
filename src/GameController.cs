using UnityEngine;

/// <summary>
/// Holds no behaviour, since its Start and Update are empty.
/// </summary>
public class GameController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// Carries the input device in use from one scene to the next; the first one is kept and any later
/// one removes itself.
/// </summary>
public class InputTypeBetweenScenes : MonoBehaviour
{
    public static InputTypeBetweenScenes instance;

    [Header("Input Type Variables")]
    public bool isUsingGamepad;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}

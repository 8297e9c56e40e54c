using UnityEngine;

/// <summary>
/// Wires GameManager's level-complete event to UIManager once both exist in the scene.
/// </summary>
public class EventManager : MonoBehaviour
{
    private GameManager _gameManager;
    private UIManager _uiManager;

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        _gameManager = FindObjectOfType<GameManager>();
        _uiManager = FindObjectOfType<UIManager>();

        // Subscribing in Start lets both managers finish their Awake first.
        _gameManager.LevelCompleted += _uiManager.OnLevelCompleted;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        
    }
}

/*
 * Counts deaths from an input action. Awake creates the input actions, OnEnable and OnDisable turn
 * them on and off, and Start subscribes AddDeath to CallFunction's performed event.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class testdata : MonoBehaviour , IDataPersistence
{
    [SerializeField] private int deathCount;

    private MyInputActions _myInputActions;

    public void Awake()
    {
        // This is created in Awake so the object exists before OnEnable calls Enable on it.
        _myInputActions = new MyInputActions();

    }
    private void Start()
    {
        _myInputActions.Player.CallFunction.performed += _ => AddDeath();
    }
    private void Update()
    {
    }

    private void OnEnable()
    {
        _myInputActions.Enable();
    }

    private void OnDisable()
    {
        _myInputActions.Disable();
    }

    public void LoadData(GameData data)
    {
    }

    public void SaveData(ref GameData data)
    {
      
    }

    public void AddDeath()
    {
        deathCount++;
        Debug.Log("One more death");
    }
}

/*
 * Feeds the player's pointer, press, pause and zoom actions to the level. Each frame it raycasts
 * from the main camera through the last pointer position to pick the cursor. A press calls
 * Interact on the IInteractible hit at that spot, and the release goes back to that same part,
 * while pause and zoom pass straight to GameManager. Every callback records whether a gamepad
 * fired it and copies that to InputTypeBetweenScenes, whose value the next scene's manager reads
 * in Awake. GameManager.instance and UIManager.instance must exist whenever Update or a callback
 * runs.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Turns the player's input into clicks on the circuit parts under the pointer, cursor changes,
/// pause and zoom, and tracks whether a gamepad is in use.
/// </summary>
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Set by each Awake with no duplicate check, so the most recently awoken manager is the one
    /// reached.
    /// </summary>
    public static InputManager instance;

    [Header("Input Variables")]
    public bool isUsingGamepad;

    /// <summary>
    /// Created in Awake, which Unity runs before OnEnable, so the subscriptions there find it
    /// already built.
    /// </summary>
    private MyInputActions _myInputActions;
    private Vector2 _pointerPosition;
    private IInteractible _pressedInteractible;
    /// <summary>
    /// Set on every press, even one that is blocked or hits nothing, and cleared on every release.
    /// </summary>
    private bool _isPressing;

    private void Awake()
    {
        instance = this;
        _myInputActions = new MyInputActions();

        if (InputTypeBetweenScenes.instance != null)
        {
            isUsingGamepad = InputTypeBetweenScenes.instance.isUsingGamepad;
        }
    }

    private void OnEnable()
    {
        _myInputActions.Player.Point.performed += OnPoint;
        _myInputActions.Player.Interact.performed += OnInteract;
        _myInputActions.Player.Interact.canceled += OnReleaseInteract;
        _myInputActions.Player.Pause.performed += OnPause;
        _myInputActions.Player.Zoom.performed += OnZoom;
        _myInputActions.Enable();
    }

    private void OnDisable()
    {
        _myInputActions.Player.Point.performed -= OnPoint;
        _myInputActions.Player.Interact.performed -= OnInteract;
        _myInputActions.Player.Interact.canceled -= OnReleaseInteract;
        _myInputActions.Player.Pause.performed -= OnPause;
        _myInputActions.Player.Zoom.performed -= OnZoom;
        _myInputActions.Disable();
    }

    private void Update()
    {
        // While blocked, the cursor is left as it was.
        if (!CanInteract())
        {
            return;
        }

        // Click while pressing, cut over a jumper that can still be cut, select over any other part.
        RaycastHit hit;
        if (_isPressing)
        {
            // Pressing wins over what lies under the pointer, so the press cursor stays while the
            // pointer is dragged off a part.
            SetCursor(3);
        }
        else if (!RaycastPointer(out hit))
        {
            SetCursor(1);
        }
        else if (hit.collider.GetComponent<JumperCollider>() is JumperCollider jumper && jumper._canCut && jumper._jumperState)
        {
            // Needs both _canCut and _jumperState; a jumper missing either falls through to the
            // IInteractible check below.
            SetCursor(4);
        }
        else if (hit.collider.GetComponent<IInteractible>() != null)
        {
            SetCursor(2);
        }
        else
        {
            SetCursor(1);
        }
    }

    /// <summary>
    /// Parts answer only in play mode, while the level is neither paused, ended nor failed.
    /// </summary>
    private bool CanInteract()
    {
        return GameManager.instance.canPlay && !GameManager.instance.levelPaused
            && !GameManager.instance.levelEnded && !GameManager.instance.levelFailed;
    }

    private bool RaycastPointer(out RaycastHit hit)
    {
        // Must be assigned before the short-circuit, since a missing main camera returns false
        // without raycasting.
        hit = new RaycastHit();
        return Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(_pointerPosition), out hit);
    }

    private void SetCursor(int index)
    {
        if (isUsingGamepad)
        {
            UIManager.instance.Set_Gamepad_Cursor(index);
        }
        else
        {
            UIManager.instance.Set_Cursor(index);
        }
    }

    private void OnPoint(InputAction.CallbackContext context)
    {
        SetDevice(context);
        _pointerPosition = context.ReadValue<Vector2>();
    }

    private void OnInteract(InputAction.CallbackContext context)
    {
        SetDevice(context);
        _isPressing = true;

        RaycastHit hit;
        if (!CanInteract() || !RaycastPointer(out hit))
        {
            return;
        }

        // Overwrites any earlier part, so a press on a collider without an IInteractible leaves
        // null and its release does nothing.
        _pressedInteractible = hit.collider.GetComponent<IInteractible>();
        if (_pressedInteractible != null)
        {
            _pressedInteractible.Interact();
        }
    }

    /// <summary>
    /// The release always goes to the part that got the press, so press and release stay paired.
    /// </summary>
    private void OnReleaseInteract(InputAction.CallbackContext context)
    {
        SetDevice(context);
        _isPressing = false;

        if (_pressedInteractible != null)
        {
            _pressedInteractible.ReleaseInteract();
            _pressedInteractible = null;
        }
    }

    private void OnPause(InputAction.CallbackContext context)
    {
        SetDevice(context);
        GameManager.instance.PauseGame();
    }

    private void OnZoom(InputAction.CallbackContext context)
    {
        SetDevice(context);
        GameManager.instance.Zoom_Camera();
    }

    private void SetDevice(InputAction.CallbackContext context)
    {
        // Keyboard and mouse both give false; only a Gamepad device gives true.
        isUsingGamepad = context.control.device is Gamepad;

        if (InputTypeBetweenScenes.instance != null)
        {
            InputTypeBetweenScenes.instance.isUsingGamepad = isUsingGamepad;
        }
    }
}

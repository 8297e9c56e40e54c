/*
 * Builds the player's five input actions in code, each with its bindings, and switches them on or
 * off together through Player.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions in the shape of Unity's generated wrapper, with the bindings written here
/// instead of in a JSON asset.
/// </summary>
public class MyInputActions
{
    public MyInputActions()
    {
        Player = new PlayerActions();
    }

    public PlayerActions Player { get; }

    public void Enable()
    {
        Player.Enable();
    }

    public void Disable()
    {
        Player.Disable();
    }

    public class PlayerActions
    {
        public InputAction CallFunction { get; } = new InputAction("CallFunction", InputActionType.Button, "<Keyboard>/f");
        public InputAction Point { get; } = new InputAction("Point", InputActionType.Value, "<Mouse>/position");
        /// <summary>
        /// A Button action fires performed on press and canceled on release, which gives
        /// InputManager its press and release pair.
        /// </summary>
        public InputAction Interact { get; } = new InputAction("Interact", InputActionType.Button, "<Mouse>/leftButton").AddBinding("<Gamepad>/buttonSouth");
        public InputAction Pause { get; } = new InputAction("Pause", InputActionType.Button, "<Keyboard>/escape").AddBinding("<Gamepad>/start");
        public InputAction Zoom { get; } = new InputAction("Zoom", InputActionType.Button, "<Keyboard>/z").AddBinding("<Gamepad>/buttonNorth");

        /// <summary>
        /// An action raises no callbacks until it is enabled; Point, for one, reports the mouse
        /// position only from here on.
        /// </summary>
        public void Enable()
        {
            CallFunction.Enable();
            Point.Enable();
            Interact.Enable();
            Pause.Enable();
            Zoom.Enable();
        }

        public void Disable()
        {
            CallFunction.Disable();
            Point.Disable();
            Interact.Disable();
            Pause.Disable();
            Zoom.Disable();
        }
    }
}

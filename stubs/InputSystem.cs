// Stand-in for Unity's Input System (UnityEngine.InputSystem): InputAction with bindings by control path,
// its started, performed and canceled callbacks, and the Mouse, Keyboard and Gamepad devices.
// InputSystem.Set is the host's one call: it presses, releases or moves a control by its path, and the
// enabled actions bound to that control fire.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputDevice
    {
    }

    public class Mouse : InputDevice
    {
    }

    public class Keyboard : InputDevice
    {
    }

    public class Gamepad : InputDevice
    {
    }

    public class InputControl
    {
        public InputDevice device { get; internal set; }
        public string path { get; internal set; }
        internal object value;
    }

    public enum InputActionType
    {
        Value,
        Button,
        PassThrough
    }

    public class InputAction
    {
        private readonly List<string> _bindings = new List<string>();
        private InputControl _lastControl;
        private bool _inProgress;

        public struct CallbackContext
        {
            public InputAction action { get; internal set; }
            public InputControl control { get; internal set; }

            public TValue ReadValue<TValue>() where TValue : struct
            {
                return action.ReadValue<TValue>();
            }
        }

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled { get; private set; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null)
            {
                AddBinding(binding);
            }
            InputSystem.actions.Add(this);
        }

        public InputAction AddBinding(string path)
        {
            _bindings.Add(path);
            return this;
        }

        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            enabled = false;
            // Only clears the in-progress flag, so an action disabled while its button is held
            // fires no canceled callback here, whereas Unity cancels an in-progress action as part
            // of disabling it.
            _inProgress = false;
        }

        /// <summary>The value of the control that last moved this action; a button reads 1 or 0.</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            object value = _lastControl?.value;
            if (value is TValue typed)
            {
                return typed;
            }
            if (value is bool pressed && typeof(TValue) == typeof(float))
            {
                return (TValue)(object)(pressed ? 1f : 0f);
            }
            // A value of another type reads as default here, such as Vector2.zero asked of a
            // button, whereas Unity throws when the requested type does not match the control's
            // value type.
            return default;
        }

        internal void Change(InputControl control)
        {
            if (!enabled || !_bindings.Contains(control.path))
            {
                return;
            }
            _lastControl = control;
            var context = new CallbackContext { action = this, control = control };
            if (type == InputActionType.Button && control.value is bool pressed)
            {
                if (pressed && !_inProgress)
                {
                    _inProgress = true;
                    started?.Invoke(context);
                    performed?.Invoke(context);
                }
                else if (!pressed && _inProgress)
                {
                    _inProgress = false;
                    canceled?.Invoke(context);
                }
                return;
            }
            // A Value action never returns to canceled here: after the first change it stays in
            // progress and each later change fires only performed, whereas Unity cancels a Value
            // action once its control is back at its default.
            if (!_inProgress && type == InputActionType.Value)
            {
                _inProgress = true;
                started?.Invoke(context);
            }
            performed?.Invoke(context);
        }
    }

    public static class InputSystem
    {
        internal static readonly List<InputAction> actions = new List<InputAction>();
        private static readonly Dictionary<string, InputControl> controls = new Dictionary<string, InputControl>();
        private static readonly Dictionary<string, InputDevice> devices = new Dictionary<string, InputDevice>
        {
            { "<Mouse>", new Mouse() },
            { "<Keyboard>", new Keyboard() },
            { "<Gamepad>", new Gamepad() },
        };

        /// <summary>Host side: sets a control, such as "&lt;Mouse&gt;/leftButton" to true (pressed) or
        /// false (released), or "&lt;Mouse&gt;/position" to a Vector2. False when the device is unknown.</summary>
        public static bool Set(string path, object value)
        {
            string deviceName = path.Split('/')[0];
            if (!devices.TryGetValue(deviceName, out InputDevice device))
            {
                return false;
            }
            if (!controls.TryGetValue(path, out InputControl control))
            {
                control = new InputControl { device = device, path = path };
                controls[path] = control;
            }
            control.value = value;
            foreach (InputAction action in actions.ToList())
            {
                action.Change(control);
            }
            return true;
        }

        internal static void Reset()
        {
            actions.Clear();
            controls.Clear();
        }
    }
}

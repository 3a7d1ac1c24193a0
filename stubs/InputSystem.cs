// Stands in for Unity's Input System: the connected gamepads and the callback context that the
// start hands to the scripts, as Unity's PlayerInput would.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class Gamepad
    {
        public static readonly List<Gamepad> all = new List<Gamepad>();
    }

    public class InputAction
    {
        // True while the button is down.
        public bool triggered;

        public struct CallbackContext
        {
            public InputAction action;
            public object value;

            public T ReadValue<T>() where T : struct => (T)value;
        }
    }
}

// Stand-in for the Unity Input System: named actions that raise performed and canceled while
// enabled. The host, in place of a device, performs an action with a value and cancels it.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            internal object value;
            public TValue ReadValue<TValue>() => (TValue)value;
        }

        public string name { get; }
        public bool enabled { get; private set; }

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null) { this.name = name; }

        public void Enable()
        {
            enabled = true;
            if (!InputSystem.enabledActions.Contains(this)) InputSystem.enabledActions.Add(this);
        }

        public void Disable()
        {
            enabled = false;
            InputSystem.enabledActions.Remove(this);
        }

        /// <summary>The control moved to this value: a float or a Vector2.</summary>
        public void Perform(object value) { if (enabled) performed?.Invoke(new CallbackContext { value = value }); }

        /// <summary>The control went back to rest.</summary>
        public void Cancel() { if (enabled) canceled?.Invoke(new CallbackContext()); }
    }

    public static class InputSystem
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        public static List<InputAction> ListEnabledActions() => new List<InputAction>(enabledActions);
    }

    /// <summary>The value handed to a PlayerInput message such as OnMove.</summary>
    public class InputValue
    {
        internal object value;
        public TValue Get<TValue>() => (TValue)value;
    }
}

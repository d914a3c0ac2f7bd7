// Stand-in for Unity's Input System package, not the package: actions bound to keys of one keyboard
// that the start holds keys on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        internal readonly HashSet<string> held_keys = new HashSet<string>();
        internal readonly HashSet<string> pressed_keys = new HashSet<string>();

        public static Keyboard current { get; } = new Keyboard();

        /// <summary>
        /// Holds each key named by a letter; one not held before goes down on the next frame.
        /// </summary>
        public void Hold(string keys)
        {
            foreach (string key in keys.Select(letter => letter.ToString()).Where(held_keys.Add))
            {
                pressed_keys.Add(key);
            }
        }

        public void Release() => held_keys.Clear();
    }

    public class InputAction
    {
        public struct CallbackContext
        {
        }

        internal static readonly List<InputAction> enabled_actions = new List<InputAction>();
        private readonly string[] keys;

        /// <summary>
        /// One key makes a button; four (up, down, left, right) make a 2D vector composite.
        /// </summary>
        public InputAction(string name, params string[] keys)
        {
            this.name = name;
            this.keys = keys;
        }

        public string name { get; }
        public event Action<CallbackContext> performed;

        public void Enable()
        {
            if (!enabled_actions.Contains(this))
            {
                enabled_actions.Add(this);
            }
        }

        public void Disable() => enabled_actions.Remove(this);

        public TValue ReadValue<TValue>() where TValue : struct
        {
            Func<int, float> held = index => Keyboard.current.held_keys.Contains(keys[index]) ? 1 : 0;
            object value = keys.Length == 4 ? new Vector2(held(3) - held(2), held(0) - held(1)) : held(0);
            return (TValue)value;
        }

        /// <summary>
        /// Fires each enabled button whose key went down since the last frame.
        /// </summary>
        internal static void Poll()
        {
            foreach (InputAction action in enabled_actions.Where(action => action.keys.Length == 1 && Keyboard.current.pressed_keys.Contains(action.keys[0])).ToList())
            {
                action.performed?.Invoke(new CallbackContext());
            }
            Keyboard.current.pressed_keys.Clear();
        }
    }
}

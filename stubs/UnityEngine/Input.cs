// A stand-in for the Unity engine and its Input System package, not Unity's code: keys that the
// host presses and releases, read by the old Input class and by Input System actions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Return,
        Space,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        A,
        D,
        F,
        I,
        S,
        T,
        W,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>The host presses a key; GetKeyDown holds for the frame after.</summary>
        public static void Press(KeyCode key) => held.Add(key);

        /// <summary>The host releases a key; GetKeyUp holds for the frame after.</summary>
        public static void Release(KeyCode key) => held.Remove(key);

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            down.UnionWith(held);
            down.ExceptWith(before);
            up.UnionWith(before);
            up.ExceptWith(held);
            before.Clear();
            before.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear();
            NextFrame();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        static int Key(KeyCode a, KeyCode b) => held.Contains(a) || held.Contains(b) ? 1 : 0;

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Key(KeyCode.D, KeyCode.RightArrow) - Key(KeyCode.A, KeyCode.LeftArrow)
            : Key(KeyCode.W, KeyCode.UpArrow) - Key(KeyCode.S, KeyCode.DownArrow);
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// A button bound to one key ("&lt;Keyboard&gt;/space"), or a 2D vector from four keys; enabled
    /// actions are read from the key state before Update.
    /// </summary>
    public class InputAction
    {
        static readonly List<InputAction> enabled = new List<InputAction>();
        readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>();
        object value;

        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            if (binding != null)
            {
                keys["Button"] = Key(binding);
            }
            value = Read();
        }

        public string name { get; }

        static KeyCode Key(string path) => Enum.Parse<KeyCode>(path.Substring(path.LastIndexOf('/') + 1), true);

        float Held(string part) => keys.TryGetValue(part, out KeyCode k) && Input.GetKey(k) ? 1 : 0;

        object Read() => keys.ContainsKey("Button") ? Held("Button") : new Vector2(Held("Right") - Held("Left"), Held("Up") - Held("Down"));

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public void Enable()
        {
            if (!enabled.Contains(this))
            {
                enabled.Add(this);
            }
        }

        public void Disable() => enabled.Remove(this);

        internal static void Reset() => enabled.Clear();

        internal static void Poll()
        {
            foreach (InputAction a in enabled.ToArray())
            {
                object was = a.value;
                a.value = a.Read();
                bool wasZero = was.Equals(0f) || was.Equals(Vector2.zero), isZero = a.value.Equals(0f) || a.value.Equals(Vector2.zero);
                if (a.value.Equals(was))
                {
                    continue;
                }
                CallbackContext ctx = new CallbackContext(a.value);
                if (wasZero)
                {
                    a.started?.Invoke(ctx);
                }
                if (isZero)
                {
                    a.canceled?.Invoke(ctx);
                }
                else
                {
                    a.performed?.Invoke(ctx);
                }
            }
        }

        public struct CompositeSyntax
        {
            readonly InputAction action;

            internal CompositeSyntax(InputAction action)
            {
                this.action = action;
            }

            public CompositeSyntax With(string name, string binding)
            {
                action.keys[name] = Key(binding);
                return this;
            }
        }

        public struct CallbackContext
        {
            readonly object value;

            internal CallbackContext(object value)
            {
                this.value = value;
            }

            public TValue ReadValue<TValue>() where TValue : struct => (TValue)value;
        }
    }
}

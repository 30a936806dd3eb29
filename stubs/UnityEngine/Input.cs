// Stand-in for Unity's Input: not Unity itself. The host sets the keys held and the pointer for each
// frame; Down and Up compare this frame with the one before.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void SetFrame(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            foreach (KeyCode key in held)
            {
                // A mouse button makes a mouse event, not a key event.
                if (!before.Contains(key) && key < KeyCode.Mouse0)
                {
                    Event.current = new Event { isKey = true, keyCode = key };
                }
            }
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
    }
}

// Stand-in for Unity's Input: the mouse buttons and keys the Host sets for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();
        internal static readonly HashSet<int> buttonsUp = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int _button)
        {
            return buttonsDown.Contains(_button);
        }

        public static bool GetMouseButtonUp(int _button)
        {
            return buttonsUp.Contains(_button);
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            return keysDown.Contains(_key);
        }
    }
}

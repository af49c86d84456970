// Stand-in for Unity's engine (UnityEngine.Input, Touch, KeyCode): plain; the host sets the mouse, keys and
// touches (EngineHost.MousePosition, SetMouseButton, PressKey, SetTouches). "Down" flags last until the end of
// the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public struct Touch
    {
        public int fingerId { get; set; }
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static readonly bool[] buttonHeld = new bool[3];
        internal static readonly bool[] buttonDown = new bool[3];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>Key by name, as "escape" for KeyCode.Escape.</summary>
        public static bool GetKeyDown(string name)
        {
            // Names are matched against the KeyCode enum names, ignoring case, and an unknown name
            // gives false in this stub, unlike Unity, which throws an ArgumentException for a key
            // name it does not know.
            foreach (KeyCode key in keysDown)
            {
                if (string.Equals(key.ToString(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < buttonHeld.Length && buttonHeld[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < buttonDown.Length && buttonDown[button];
        }

        internal static void SetButton(int button, bool down)
        {
            if (button < 0 || button >= buttonHeld.Length)
            {
                return;
            }
            if (down && !buttonHeld[button])
            {
                buttonDown[button] = true;
            }
            buttonHeld[button] = down;
        }

        internal static void EndFrame()
        {
            Array.Clear(buttonDown, 0, buttonDown.Length);
            keysDown.Clear();
        }

        internal static void ResetAll()
        {
            EndFrame();
            Array.Clear(buttonHeld, 0, buttonHeld.Length);
            mouse = new Vector3(0f, 0f, 0f);
            touches = new Touch[0];
        }
    }
}

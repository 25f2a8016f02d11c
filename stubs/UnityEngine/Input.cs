// Stand-in for UnityEngine.Input (Unity 4): virtual buttons fed by the host; no joystick, no gyroscope motion.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        const int Pending = int.MinValue;
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        static readonly Dictionary<string, int> changedFrame = new Dictionary<string, int>();
        static readonly Gyroscope gyroscope = new Gyroscope();

        public static Gyroscope gyro { get { return gyroscope; } }

        public static string[] GetJoystickNames() { return new string[0]; }

        /// <summary>
        /// A button the host never set reads false in this stub, where Unity throws for a button
        /// not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            bool d;
            return buttons.TryGetValue(buttonName, out d) && d;
        }

        public static bool GetButtonUp(string buttonName) { return !GetButton(buttonName) && ChangedThisFrame(buttonName); }

        public static void SetButton(string name, bool down)
        {
            if (GetButton(name) == down) return;
            buttons[name] = down;
            changedFrame[name] = Pending;
        }

        static bool ChangedThisFrame(string name)
        {
            int f;
            if (!changedFrame.TryGetValue(name, out f)) return false;
            if (f == Pending) changedFrame[name] = f = Time.frameCount;
            return f == Time.frameCount;
        }
    }
}

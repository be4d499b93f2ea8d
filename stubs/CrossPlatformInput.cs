// Stand-in for the standard assets' touch input (UnityStandardAssets.CrossPlatformInput): the start
// presses and releases virtual buttons and holds the joystick's axes.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public class VirtualAxis
        {
            internal float value;
            public float GetValue { get { return value; } }
        }

        internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetButtonUp(string name) { return up.Contains(name); }

        //Presses last one frame
        internal static void Clear()
        {
            down.Clear();
            up.Clear();
        }
    }

    public class Joystick : MonoBehaviour
    {
        public CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis();
        public CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis();
    }
}

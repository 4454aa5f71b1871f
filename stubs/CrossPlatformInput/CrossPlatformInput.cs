// Small working replacement for the cross-platform input of Unity's Standard Assets: virtual axes
// that the mobile buttons set and the scripts read.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
    }

    /// <summary>A mobile button on the axis Name: pressed it sets 1 or -1, released 0.</summary>
    public class ButtonHandler : MonoBehaviour
    {
        public string Name;

        public void SetAxisPositiveState() => CrossPlatformInputManager.axes[Name] = 1;

        public void SetAxisNegativeState() => CrossPlatformInputManager.axes[Name] = -1;

        public void SetAxisNeutralState() => CrossPlatformInputManager.axes[Name] = 0;
    }
}

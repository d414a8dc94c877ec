// Stand-in for Standard Assets' cross-platform input: virtual axes, set by the on-screen controls or
// the host, 0 until set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    static Dictionary<string, float> axes = new();
    public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
    public static void SetAxis(string name, float value) => axes[name] = value;
}

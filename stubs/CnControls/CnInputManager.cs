// Stand-in for CnControls' CnInputManager: the touch axes, which the host sets.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}

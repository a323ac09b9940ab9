// Stand-in for Standard Assets' cross-platform input: the on-screen joystick sets its axes.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {

	public static class CrossPlatformInputManager {
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
	}
}

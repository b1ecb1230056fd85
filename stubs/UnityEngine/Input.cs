// Stand-in for UnityEngine's Input and KeyCode: state set by the Host (engine stand-in).
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Escape = 27 }

	public static class Input {
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static readonly bool[] mouse = new bool[3];
		internal static int touches;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static int touchCount { get { return touches; } }
	}
}

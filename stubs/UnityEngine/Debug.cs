// Stand-in for UnityEngine's Debug: Log prints to standard output (engine stand-in; nothing is drawn).
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}

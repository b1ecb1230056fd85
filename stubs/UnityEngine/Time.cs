// Stand-in for UnityEngine's Time: frame and fixed-step times, set by the Host each frame (engine stand-in).
using System.Diagnostics;

namespace UnityEngine {
	public static class Time {
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static float _deltaTime, _unscaledDeltaTime;
		internal static float fixedAccum;
		internal static double now, sinceLoad; // summed in double: a float sum drifts over a long run
		internal static bool inFixed;
		internal static bool loaded; // the first frame after a load starts at the load: timeSinceLevelLoad reads 0
		internal static int frameCount;

		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : _deltaTime; } }
		public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)sinceLoad; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		internal static void Advance(float dt) {
			frameCount++;
			_unscaledDeltaTime = dt;
			_deltaTime = dt * timeScale;
			now += _deltaTime;
			if (loaded) loaded = false;
			else sinceLoad += _deltaTime;
			fixedAccum += _deltaTime;
		}

		internal static void Reset() {
			_deltaTime = _unscaledDeltaTime = fixedAccum = 0;
			now = sinceLoad = 0;
			timeScale = 1;
		}
	}
}

// Stand-in for UnityEngine's QualitySettings (engine stand-in; nothing is drawn).
namespace UnityEngine {
	public static class QualitySettings {
		public static int vSyncCount { get; set; }
	}
}

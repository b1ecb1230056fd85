// Stand-in for UnityEngine's Social API: a local player signed in at once; achievement reports are accepted
// (engine stand-in; no platform service).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine {
	public static class Social {
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(true); }

		sealed class LocalUser : ILocalUser {
			public void Authenticate(Action<bool> callback) { callback(true); }
		}
	}
}

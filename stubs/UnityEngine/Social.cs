// Stand-in for UnityEngine's Social API: a local player signed in at once, achievement progress kept in memory
// (engine stand-in; no platform service).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
	}
}

namespace UnityEngine {
	public static class Social {
		static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Social.progress[achievementID] = progress;
			callback(true);
		}

		sealed class LocalUser : ILocalUser {
			public bool authenticated { get; private set; }
			public string userName { get { return Environment.GetEnvironmentVariable("GAME_PLAYER_NAME") ?? "LocalPlayer"; } }
			public string id { get { return userName; } }
			public void Authenticate(Action<bool> callback) {
				authenticated = true;
				callback(true);
			}
		}
	}
}

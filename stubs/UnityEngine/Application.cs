// Stand-in for UnityEngine's Application: settings from the environment, OpenURL/Quit printed, LoadLevel
// through the Host's registered scene builders (engine stand-in).
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate { get; set; } = -1;

		public static RuntimePlatform platform {
			get { return Enum.Parse<RuntimePlatform>(Environment.GetEnvironmentVariable("GAME_PLATFORM") ?? "Android"); }
		}

		public static SystemLanguage systemLanguage {
			get { return Enum.Parse<SystemLanguage>(Environment.GetEnvironmentVariable("GAME_LANGUAGE") ?? "English"); }
		}

		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameData");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		// Loads at the end of the current frame.
		public static void LoadLevel(string name) { Host.nextLevel = name; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit() {
			Console.WriteLine("Application.Quit");
			Host.QuitRequested = true;
		}
	}
}

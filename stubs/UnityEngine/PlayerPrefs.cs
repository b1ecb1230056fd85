// Stand-in for UnityEngine's PlayerPrefs and SystemInfo (engine stand-in; prefs are a JSON file
// "PlayerPrefs.json" in Application.persistentDataPath, written on every Set).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		class Store {
			public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static string storePath;

		// Reloads when persistentDataPath has changed (GAME_DATA_DIR is read each time).
		static Store Prefs {
			get {
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (path != storePath) {
					storePath = path;
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				}
				return store;
			}
		}
		/// <summary>
		/// Each Set rewrites the whole JSON file at once, so a value is kept even without
		/// PlayerPrefs.Save; Unity holds changes in memory until Save or a normal quit.
		/// </summary>
		static void Set<T>(Dictionary<string, T> into, string key, T value) {
			Store s = Prefs;
			s.Int.Remove(key); s.String.Remove(key);
			into[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(storePath));
			File.WriteAllText(storePath, JsonSerializer.Serialize(s));
		}

		public static int GetInt(string key, int defaultValue = 0) => Prefs.Int.TryGetValue(key, out int v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.String.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) { Store s = Prefs; return s.Int.ContainsKey(key) || s.String.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(Prefs.Int, key, value); }
		public static void SetString(string key, string value) { Set(Prefs.String, key, value); }
	}

	public static class SystemInfo {
		// GAME_DEVICE_ID, or a GUID made once and kept in persistentDataPath/device_id.
		public static string deviceUniqueIdentifier {
			get {
				string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
				if (!string.IsNullOrEmpty(id)) return id;
				string file = Path.Combine(Application.persistentDataPath, "device_id");
				if (File.Exists(file)) return File.ReadAllText(file).Trim();
				id = Guid.NewGuid().ToString("N");
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(file, id);
				return id;
			}
		}
	}
}

// Stand-in for NGUI's Localization (NGUI stand-in; no language table ships, so Get answers the key unless Set gave it a text).
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
	static readonly Dictionary<string, string> replacements = new Dictionary<string, string>();

	// Kept in PlayerPrefs "Language" like NGUI, so a chosen language survives a restart.
	public static string language { get => PlayerPrefs.GetString("Language", "English"); set => PlayerPrefs.SetString("Language", value); }
	public static string Get(string key) => replacements.TryGetValue(key, out string text) ? text : key;
	// NGUI's runtime entry for one key's text (the tests use it to see a formatted message).
	public static void Set(string key, string value) => replacements[key] = value;
}

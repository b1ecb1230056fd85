// Stand-in for NGUI's Localization (NGUI stand-in; no language table ships, so Get answers the key).
using UnityEngine;

public static class Localization {
	// Kept in PlayerPrefs "Language" like NGUI, so a chosen language survives a restart.
	public static string language { get => PlayerPrefs.GetString("Language", "English"); set => PlayerPrefs.SetString("Language", value); }
	public static string Get(string key) => key;
}

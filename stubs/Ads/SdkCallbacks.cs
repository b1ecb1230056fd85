// Stand-in for the SDKs' main-thread callback runner: answers that the SDKs give later run on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SdkCallbacks : MonoBehaviour {
	static SdkCallbacks runner;
	static List<Action> queue = new List<Action>();

	public static void Post(Action answer) {
		if (runner == null) {
			queue.Clear(); // answers for a world that was torn down (Host.Reset) are dropped
			var go = new GameObject("SdkCallbacks");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<SdkCallbacks>();
		}
		queue.Add(answer);
	}

	void Update() {
		List<Action> now = queue;
		queue = new List<Action>();
		foreach (Action answer in now) answer();
	}
}

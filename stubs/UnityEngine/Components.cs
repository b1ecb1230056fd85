// Stand-in for UnityEngine's Animator, AudioSource, ParticleSystem, Renderer and SpriteRenderer
// (engine stand-in; they keep their state, nothing is animated, heard or drawn).
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		// A trigger stays set (GetBool answers true) until ResetTrigger, as no state machine consumes it.
		public void SetTrigger(string name) { bools[name] = true; }
		public void ResetTrigger(string name) { bools[name] = false; }
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public float time { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		// Like Unity, Simulate advances the system by t seconds and leaves it paused.
		public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; isPlaying = false; }
	}

	public class Renderer : Component {
		Material mat;
		public bool enabled { get; set; } = true;
		// Like Unity, a renderer always has a material.
		public Material material { get => mat ??= new Material(); set => mat = value; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer {
		public Color color { get; set; } = Color.white;
	}
}

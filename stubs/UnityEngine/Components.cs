// Stand-in for UnityEngine's Animator, AudioSource, ParticleSystem, Renderer and SpriteRenderer
// (engine stand-in; they keep their state, nothing is animated, heard or drawn).

namespace UnityEngine {
	// No animation runs and nothing reads the parameters back, so they are not kept.
	public class Animator : Behaviour {
		public void SetBool(string name, bool value) { }
		public void SetFloat(string name, float value) { }
		public void SetTrigger(string name) { }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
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

// Stand-in for UnityEngine's assets: TextAsset, Texture, AudioClip, Material, AnimationCurve and Resources
// (engine stand-in; nothing is drawn or heard, assets keep their values).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; }
		public byte[] bytes { get; }
		public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(string text, byte[] bytes) { this.text = text; this.bytes = bytes; }
	}

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public int renderQueue { get; set; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : new Color(0f, 0f, 0f, 0f);
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Linear between keys, held beyond the ends; a curve without keys answers 1 (the scene sets no keys).
	public class AnimationCurve {
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time) {
			if (keys.Length == 0) return 1f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time < keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	// Text assets are files under Resources/ beside the program (copied there from src/Resources).
	public static class Resources {
		static readonly string[] extensions = { ".txt", ".json", ".bytes", ".csv" };
		public static Object Load(string path) {
			foreach (string ext in extensions) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static Object Load(string path, Type systemTypeInstance) => systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? Load(path) : null;
	}
}

// Stand-in for UnityEngine's assets: TextAsset, Texture, AudioClip, Material, AnimationCurve and Resources
// (engine stand-in; nothing is drawn or heard, assets keep their values).
using System;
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

	// Nothing is drawn and nothing reads a colour back, so colours are not kept.
	public class Material : Object {
		public int renderQueue { get; set; }
		public void SetColor(string name, Color value) { }
	}

	// No caller makes a key: a curve without keys answers 1.
	public class AnimationCurve {
		public float Evaluate(float time) => 1f;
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

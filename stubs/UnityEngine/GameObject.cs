// Stand-in for UnityEngine's GameObject and SendMessageOptions (engine stand-in; nothing is drawn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>(); // [0] is the Transform
		internal bool self = true, keep; // keep: DontDestroyOnLoad

		public GameObject(string name) {
			_name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (self == value) return;
			self = value;
			Host.Propagate(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) {
			Component c = Attach(componentType);
			c.Refresh();
			return c;
		}

		internal Component Attach(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.comps.Add(c);
			return c;
		}

		// Calls the method on every component of an active object: one taking the value, or one taking nothing.
		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }

		/// <summary>
		/// Only an exact name matches here, while Unity's Find also takes a path containing '/' and
		/// walks the hierarchy by it.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Host.objects) if (!g.destroyed && g._name == name && g.activeInHierarchy) return g;
			return null;
		}
	}
}

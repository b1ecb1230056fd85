// Not a Unity API: what a host needs to drive the engine stand-in (scenes, frames, input), and the engine's
// own bookkeeping (objects, message dispatch, coroutines, destruction).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>(); // all but Transforms, creation order
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>(); // Destroy: at the end of the frame
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool building;
		internal static string nextLevel;
		static bool dirty;

		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> AllObjects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

		public static void SetMouseButton(int button, bool down) { Input.mouse[button] = down; }
		public static void SetTouchCount(int count) { Input.touches = count; }
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Destroys every object but DontDestroyOnLoad ones, builds the scene, then Awake and OnEnable for each
		// active component in creation order.
		public static void LoadScene(string name) {
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent is null && !g.keep) Kill(g);
			Compact();
			Time.sinceLoad = 0;
			Time.loaded = true;
			building = true;
			try { scenes[name](); } finally { building = false; }
			foreach (Component c in comps.ToArray()) c.Refresh();
		}

		// One frame: fixed steps (with trigger checks), Start, Update, coroutines, LateUpdate, Destroy, LoadLevel.
		public static void Step(float deltaTime) {
			Time.Advance(deltaTime);
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
			Starts();
			while (Time.fixedAccum >= Time.fixedDeltaTime) {
				Time.fixedAccum -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Each(c => c.msgs.FixedUpdate);
				Triggers();
				Time.inFixed = false;
			}
			Starts();
			Each(c => c.msgs.Update);
			foreach (Coroutine co in routines.ToArray()) co.Tick();
			routines.RemoveAll(co => co.done);
			Each(c => c.msgs.LateUpdate);
			Object[] d = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in d) DestroyNow(o);
			Compact();
			Input.down.Clear();
			if (nextLevel != null) {
				string level = nextLevel;
				nextLevel = null;
				LoadScene(level);
			}
		}

		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear();
			comps.Clear();
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			nextLevel = null;
			QuitRequested = false;
			Time.Reset();
			Input.pressed.Clear();
			Input.down.Clear();
			Array.Clear(Input.mouse);
			Input.touches = 0;
		}

		static void Starts() {
			foreach (Component c in comps.ToArray())
				if (c.live && !c.started) {
					c.started = true;
					Call(c, c.msgs.Start);
				}
		}

		static void Each(Func<Component, MethodInfo> message) {
			foreach (Component c in comps.ToArray()) if (c.live && c.started) Call(c, message(c));
		}

		// Refreshes the components of an object and of its children whose own state is active.
		internal static void Propagate(GameObject g) {
			foreach (Component c in g.components.ToArray()) if (c is not Transform) c.Refresh();
			foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.self) Propagate(t.gameObject);
		}

		internal static void DestroyNow(Object o) {
			if (o is GameObject g) Kill(g);
			else if (o is Component c && !c.destroyed) {
				// A Transform given here is destroyed and removed like any other component, while
				// Unity refuses to destroy a Transform and logs an error saying to destroy the
				// GameObject instead.
				KillComponent(c);
				c.gameObject.components.Remove(c);
			}
		}

		static void Kill(GameObject g) {
			if (g.destroyed) return;
			foreach (Component c in g.components.ToArray()) KillComponent(c);
			foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
			g.destroyed = true;
			g.transform.Attach(null);
			dirty = true;
		}

		static void KillComponent(Component c) {
			if (c.destroyed) return;
			c.destroyed = true;
			c.epoch++;
			dirty = true;
			if (c.live) {
				c.live = false;
				Call(c, c.msgs.OnDisable);
			}
			if (c.awake) Call(c, c.msgs.OnDestroy);
		}

		static void Compact() {
			if (!dirty) return;
			dirty = false;
			objects.RemoveAll(o => o.destroyed);
			comps.RemoveAll(c => c.destroyed);
		}

		// OnTriggerEnter(Collider) to both objects when two enabled colliders, one at least a trigger, start to overlap.
		static void Triggers() {
			// Only OnTriggerEnter is sent, and no Rigidbody is needed. Unity also sends
			// OnTriggerStay and OnTriggerExit, needs a Rigidbody on at least one of the two
			// objects, and tests the colliders' shapes rather than these axis-aligned boxes.
			var cols = new List<Collider>();
			var box = new List<(Vector3 min, Vector3 max)>();
			foreach (Component c in comps)
				if (c is Collider col && col.Live) {
					col.Bounds(out Vector3 min, out Vector3 max);
					cols.Add(col);
					box.Add((min, max));
				}
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++) {
				if (!cols[i].isTrigger) continue;
				for (int j = 0; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if (j == i || (b.isTrigger && j < i) || ReferenceEquals(a.gameObject, b.gameObject) || !Overlap(box[i], box[j])) continue;
					var key = i < j ? (a, b) : (b, a);
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(key);
				}
			}
			touching = now;
			foreach ((Collider a, Collider b) in entered) {
				Send(a.gameObject, "OnTriggerEnter", b, true, SendMessageOptions.DontRequireReceiver);
				Send(b.gameObject, "OnTriggerEnter", a, true, SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) {
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y
				&& a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		// Messages: methods found by name on the script's class and its bases (private ones too).
		internal sealed class Messages {
			internal MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
		}
		static readonly Dictionary<Type, Messages> messages = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static Messages MessagesOf(Type t) {
			if (!messages.TryGetValue(t, out Messages m))
				messages[t] = m = new Messages {
					Awake = Pick(t, "Awake", null, false), OnEnable = Pick(t, "OnEnable", null, false),
					Start = Pick(t, "Start", null, false), FixedUpdate = Pick(t, "FixedUpdate", null, false),
					Update = Pick(t, "Update", null, false), LateUpdate = Pick(t, "LateUpdate", null, false),
					OnDisable = Pick(t, "OnDisable", null, false), OnDestroy = Pick(t, "OnDestroy", null, false),
				};
			return m;
		}

		// The most derived method of that name taking the value, else the one taking nothing.
		static MethodInfo Pick(Type type, string name, object value, bool hasValue) {
			if (!methods.TryGetValue((type, name), out MethodInfo[] found)) {
				var list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methods[(type, name)] = found = list.ToArray();
			}
			if (hasValue)
				foreach (MethodInfo m in found) {
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
				}
			return found.FirstOrDefault(m => m.GetParameters().Length == 0);
		}

		internal static void Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions options) {
			if (!g.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in g.components.ToArray()) {
				if (c is not MonoBehaviour) continue;
				MethodInfo m = Pick(c.GetType(), name, value, hasValue);
				if (m == null) continue;
				received = true;
				Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + name + " has no receiver!");
		}

		// A script's exception is logged and the frame goes on, as in Unity.
		internal static void Call(Component c, MethodInfo m, object[] args = null) {
			if (m == null) return;
			try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.Log(e); }
		}
	}
}

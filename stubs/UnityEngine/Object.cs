// Stand-in for UnityEngine's Object: Unity's null for destroyed objects, Destroy, Instantiate (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		internal string _name;

		public string name {
			get { return this is Component c ? c.gameObject._name : _name; }
			set { if (this is Component c) c.gameObject._name = value; else _name = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity's null: a destroyed object equals null and is false.
		public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Destroy acts at the end of the frame; DestroyImmediate at once.
		public static void Destroy(Object obj) { if (obj is not null) Host.doomed.Add(obj); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		// The object's root survives Host.LoadScene.
		public static void DontDestroyOnLoad(Object target) {
			Transform t = (target as GameObject ?? ((Component)target).gameObject).transform;
			while (t.parent is not null) t = t.parent;
			t.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return Clone(original, false, default, default); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return Clone(original, true, position, rotation);
		}

		// Clones the whole hierarchy of the GameObject (of the component) given, copies every component's fields
		// and points references into the original hierarchy at their clones; Awake/OnEnable run at once if active.
		static T Clone<T>(T original, bool place, Vector3 position, Quaternion rotation) where T : Object {
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root._name = src._name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component c && c is not Transform) CopyFields(c, (Component)p.Value, map);
			if (place) {
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			Host.Propagate(root);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			var n = new GameObject(g._name) { tag = g.tag, self = g.self };
			Transform t = n.transform, o = g.transform;
			t.localPosition = o.localPosition;
			t.localRotation = o.localRotation;
			t.localScale = o.localScale;
			t.Attach(parent);
			map[g] = n;
			map[o] = t;
			for (int i = 1; i < g.components.Count; i++) map[g.components[i]] = n.Attach(g.components[i].GetType());
			foreach (Transform child in o.children) CopyTree(child.gameObject, t, map);
			return n;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// References into the cloned hierarchy go to the clone; lists and arrays are copied into new ones.
		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a) {
				var b = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}

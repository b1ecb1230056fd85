// Stand-in for UnityEngine's Component and Behaviour: lifecycle state of a component (engine stand-in).
namespace UnityEngine {
	public class Component : Object {
		internal bool awake, live, started; // live: OnEnable called and OnDisable not yet
		internal int epoch; // changes when the object goes inactive or is destroyed: its coroutines stop
		Host.Messages _msgs;
		internal Host.Messages msgs { get { return _msgs ??= Host.MessagesOf(GetType()); } }

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

		internal virtual bool Enabled { get { return true; } }

		// Brings the component in line with its object's state: Awake the first time the object is active in
		// the hierarchy, then OnEnable/OnDisable as it becomes active and enabled or stops being so.
		internal void Refresh() {
			if (Host.building || destroyed) return;
			bool act = gameObject.activeInHierarchy;
			if (!act) epoch++;
			if (act && !awake) {
				awake = true;
				Host.Call(this, msgs.Awake);
				act = gameObject.activeInHierarchy;
			}
			bool want = act && Enabled && !destroyed;
			if (want == live) return;
			live = want;
			Host.Call(this, want ? msgs.OnEnable : msgs.OnDisable);
		}
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; Refresh(); }
		}
		internal override bool Enabled { get { return _enabled; } }
	}
}

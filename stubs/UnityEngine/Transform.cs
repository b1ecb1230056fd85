// Stand-in for UnityEngine's Transform: hierarchy, local and world position, rotation and scale (engine stand-in).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Unity's `parent =`: the world position, rotation and scale stay; the object may become (in)active.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				Attach(value);
				position = p;
				rotation = r;
				localScale = value is null ? s : Div(s, value.lossyScale);
				if (was != gameObject.activeInHierarchy) Host.Propagate(gameObject);
			}
		}

		internal void Attach(Transform parent) {
			_parent?.children.Remove(this);
			_parent = parent;
			parent?.children.Add(this);
		}

		/// <summary>
		/// Scales multiply axis by axis and parent rotations are ignored; Unity takes lossyScale
		/// from the world matrix, so the two differ under a rotated parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale { get { return _parent is null ? localScale : Mul(_parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return _parent is null ? localPosition : _parent.position + _parent.rotation * Mul(_parent.lossyScale, localPosition); }
			set { localPosition = _parent is null ? value : Div(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale); }
		}

		public Quaternion rotation {
			get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 up {
			get { return rotation * new Vector3(0, 1, 0); }
			set { rotation = Quaternion.FromToRotation(new Vector3(0, 1, 0), value); }
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}
}

// Stand-in for UnityEngine's Physics, Collider, BoxCollider and RaycastHit: axis-aligned boxes, no rotation
// (engine stand-in; nothing moves by physics).
using System;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		// The world box: from the transform's position and lossy scale.
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		internal override void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 s = transform.lossyScale, p = transform.position;
			var c = new Vector3(p.x + s.x * center.x, p.y + s.y * center.y, p.z + s.z * center.z);
			var h = new Vector3(Math.Abs(s.x * size.x) / 2, Math.Abs(s.y * size.y) / 2, Math.Abs(s.z * size.z) / 2);
			min = c - h;
			max = c + h;
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public static class Physics {
		// The nearest enabled collider of an active object the ray enters within maxDistance (a ray starting
		// inside a collider does not hit it, as in Unity).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			bool hit = false;
			foreach (Component c in Host.comps) {
				if (c is not Collider col || !col.Live) continue;
				col.Bounds(out Vector3 min, out Vector3 max);
				float d = Enter(ray.origin, ray.direction, min, max);
				if (d < 0 || d > maxDistance || (hit && d >= hitInfo.distance)) continue;
				hit = true;
				hitInfo = new RaycastHit { collider = col, distance = d, point = ray.origin + ray.direction * d };
			}
			return hit;
		}

		// Distance along the ray to where it enters the box; -1 when it misses or starts inside.
		static float Enter(Vector3 o, Vector3 dir, Vector3 min, Vector3 max) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float oi = At(o, i), di = At(dir, i), lo = At(min, i), hi = At(max, i);
				if (di == 0) {
					if (oi < lo || oi > hi) return -1;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}

		static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}
}

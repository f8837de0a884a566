// Stand-in for UnityEngine's physics: box and sphere colliders (axis-aligned, rotation ignored), 2D boxes, raycasts,
// sphere casts, OverlapSphere and trigger messages. Rigidbodies are kept but nothing is simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// the point of the collider nearest to p (p itself when inside)
		internal abstract Vector3 Closest(Vector3 p);
		// distance along the unit direction d at which a sphere of radius grow first touches it, from outside
		internal abstract bool Cast(Vector3 o, Vector3 d, float grow, out float t);
		internal abstract bool Overlaps(Collider other);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s), h = Physics.Abs(Vector3.Scale(size, s)) / 2;
			min = c - h; max = c + h;
		}
		internal override Vector3 Closest(Vector3 p)
		{
			Bounds(out Vector3 min, out Vector3 max);
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}
		internal override bool Cast(Vector3 o, Vector3 d, float grow, out float t)
		{
			Bounds(out Vector3 min, out Vector3 max);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			bool hit = Slab(o.x, d.x, min.x - grow, max.x + grow, ref near, ref far) && Slab(o.y, d.y, min.y - grow, max.y + grow, ref near, ref far)
				&& Slab(o.z, d.z, min.z - grow, max.z + grow, ref near, ref far);
			t = near;
			return hit && near >= 0;
		}
		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (d == 0) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Mathf.Max(near, Mathf.Min(t1, t2));
			far = Mathf.Min(far, Mathf.Max(t1, t2));
			return near <= far;
		}
		internal override bool Overlaps(Collider other)
		{
			var box = other as BoxCollider;
			if (box == null) return other.Overlaps(this);
			Bounds(out Vector3 a0, out Vector3 a1);
			box.Bounds(out Vector3 b0, out Vector3 b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		Vector3 WorldCenter { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }
		float WorldRadius { get { Vector3 s = Physics.Abs(transform.lossyScale); return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); } }

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 v = p - WorldCenter;
			return v.magnitude <= WorldRadius ? p : WorldCenter + v.normalized * WorldRadius;
		}
		internal override bool Cast(Vector3 o, Vector3 d, float grow, out float t)
		{
			Vector3 m = o - WorldCenter;
			float r = WorldRadius + grow, b = Vector3.Dot(m, d), disc = b * b - (m.sqrMagnitude - r * r);
			t = -b - (float)System.Math.Sqrt(Mathf.Max(disc, 0));
			return disc >= 0 && t >= 0;
		}
		internal override bool Overlaps(Collider other) { return (other.Closest(WorldCenter) - WorldCenter).magnitude <= WorldRadius; }
	}

	public abstract class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal abstract bool Overlaps(Collider2D other);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center, size = new Vector2(1, 1);

		void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s), h = Physics.Abs(Vector3.Scale(size, s)) / 2;
			min = c - h; max = c + h;
		}
		internal override bool Overlaps(Collider2D other)
		{
			Bounds(out Vector3 a0, out Vector3 a1);
			((BoxCollider2D)other).Bounds(out Vector3 b0, out Vector3 b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		// forces are taken and dropped: nothing is simulated
		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
	}

	public struct RaycastHit
	{
		// fields so the host can build one (UICamera.lastHit)
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		// the mask of layer 2, "Ignore Raycast", which the casts pass over
		public const int IgnoreRaycastLayer = 1 << 2;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider2D, Collider2D)> touching2D = new HashSet<(Collider2D, Collider2D)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		// every hit, nearest first
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return SphereCastAll(origin, 0, direction, maxDistance); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
		{
			Vector3 d = direction.normalized;
			var hits = new List<RaycastHit>();
			// A collider the sphere already overlaps at the origin is left out, because Cast fails
			// on a negative distance, while Unity's SphereCastAll reports it at distance zero.
			foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (1 << c.gameObject.layer & IgnoreRaycastLayer) == 0))
				if (c.Cast(origin, d, radius, out float t) && t <= maxDistance)
					hits.Add(new RaycastHit { collider = c, distance = t, point = c.Closest(origin + d * t) });
			// Sorted by distance here, while Unity leaves the order of RaycastAll and
			// SphereCastAll results undefined.
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (c.Closest(position) - position).magnitude <= radius).ToArray();
		}

		// once a frame (Engine.Frame): trigger enter and exit messages
		internal static void Step()
		{
			touching = Touch(touching, c => c.enabled, c => c.isTrigger, (a, b) => a.Overlaps(b), "OnTriggerEnter", "OnTriggerExit");
			touching2D = Touch(touching2D, c => c.enabled, c => c.isTrigger, (a, b) => a.Overlaps(b), "OnTriggerEnter2D", "OnTriggerExit2D");
		}
		static HashSet<(T, T)> Touch<T>(HashSet<(T, T)> was, System.Func<T, bool> enabled, System.Func<T, bool> isTrigger,
			System.Func<T, T, bool> overlaps, string enter, string exit) where T : Component
		{
			T[] live = Object.FindObjectsOfType<T>().Where(enabled).ToArray();
			var now = new HashSet<(T, T)>();
			// Any enabled trigger pairs with any other enabled collider, with no Rigidbody on
			// either, unlike Unity, which sends trigger messages only when one of the two has a
			// Rigidbody.
			foreach (T a in live.Where(isTrigger))
				foreach (T b in live)
					if (a.gameObject != b.gameObject && overlaps(a, b)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
			foreach (var p in now) if (!was.Contains(p)) Send(p.Item1, p.Item2, enter);
			// a destroyed or disabled collider just leaves, without a message
			System.Func<T, bool> on = c => !c.destroyed && enabled(c) && c.gameObject.activeInHierarchy;
			foreach (var p in was) if (!now.Contains(p) && on(p.Item1) && on(p.Item2)) Send(p.Item1, p.Item2, exit);
			return now;
		}
		static void Send(Component a, Component b, string message)
		{
			a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
	}
}

// Stand-in for the Unity engine (colliders, rigidbodies, Physics.Raycast): written from the game's callers, not from Unity's source. No simulation runs.
using System;

namespace UnityEngine
{

	/// <summary>Base of the 3D colliders.</summary>
	public class Collider : Component
	{
		public Collider() { enabled = true; }
		public bool enabled { get; set; }
		public bool isTrigger { get; set; }
		/// <summary>
		/// Bounds here are a zero-size box at the object's position, while Unity computes them from
		/// the collider's shape. So only box colliders, which override this, have any volume for
		/// ray casts.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>Ray against this collider's world bounds.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (!enabled || !Physics.Hit(bounds, ray, out d) || d > maxDistance) return false;
			hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
		internal override void CopyEngineState(Component source, Func<object, object> remap) { var s = (Collider)source; enabled = s.enabled; isTrigger = s.isTrigger; }
	}

	/// <summary>A box collider; bounds in world space from center and size.</summary>
	public sealed class BoxCollider : Collider
	{
		public BoxCollider() { size = Vector3.one; }
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public override Bounds bounds
		{
			get
			{
				var t = transform;
				var b = new Bounds(t.TransformPoint(center - size * 0.5f), Vector3.zero);
				b.Encapsulate(t.TransformPoint(center + size * 0.5f));
				return b;
			}
		}
		internal override void CopyEngineState(Component source, Func<object, object> remap) { base.CopyEngineState(source, remap); var s = (BoxCollider)source; center = s.center; size = s.size; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		internal override void CopyEngineState(Component source, Func<object, object> remap) { var s = (Collider2D)source; m_enabled = s.m_enabled; isTrigger = s.isTrigger; offset = s.offset; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public BoxCollider2D() { size = Vector2.one; }
		public Vector2 size { get; set; }
		internal override void CopyEngineState(Component source, Func<object, object> remap) { base.CopyEngineState(source, remap); size = ((BoxCollider2D)source).size; }
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		/// <summary>
		/// AddForce is ignored in this stub, while Unity's Rigidbody.AddForce changes the body's
		/// velocity.
		/// </summary>
		public void AddForce(Vector3 force) { }
		internal override void CopyEngineState(Component source, Func<object, object> remap) { var s = (Rigidbody)source; isKinematic = s.isKinematic; }
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool simulated { get; set; }
		public float gravityScale { get; set; }
		public float mass { get; set; }
		public Rigidbody2D() { simulated = true; gravityScale = 1f; mass = 1f; }
		internal Vector2 m_force;
		/// <summary>A force acting over the next step (the velocity changes by force / mass per second of it).</summary>
		public void AddForce(Vector2 force) { m_force += force; }
		internal override void CopyEngineState(Component source, Func<object, object> remap) { var s = (Rigidbody2D)source; isKinematic = s.isKinematic; simulated = s.simulated; gravityScale = s.gravityScale; mass = s.mass; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
	}

	/// <summary>Ray casts against the enabled box colliders of active objects.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance; bool any = false;
			foreach (var h in RaycastAll(ray)) if (h.distance <= best) { best = h.distance; any = true; hitInfo = h; }
			return any;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		/// <summary>Every collider that the ray meets.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new System.Collections.Generic.List<RaycastHit>();
			// Only BoxCollider objects are tested here, whereas Unity's RaycastAll tests colliders
			// of every shape.
			foreach (var c in Object.FindObjectsOfType<BoxCollider>())
			{
				float d;
				if (c.enabled && Hit(c.bounds, ray, out d)) hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
			}
			return hits.ToArray();
		}

		internal static bool Hit(Bounds b, Ray r, out float dist)
		{
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			var mn = b.min; var mx = b.max; var o = r.origin; var d = r.direction;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9) { if (o[i] < mn[i] || o[i] > mx[i]) { dist = 0; return false; } continue; }
				double t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
			}
			// a ray that starts inside a box does not hit it, as in Unity
			dist = (float)tmin;
			return tmin >= 0 && tmax >= tmin;
		}
	}
}

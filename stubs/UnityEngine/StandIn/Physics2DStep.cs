// Stand-in for the Unity engine (the 2D physics step the run minigame relies on): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
	/// <summary>
	/// One 2D step per frame: dynamic Rigidbody2D bodies fall by gravity and move by their velocity, are pushed out of
	/// solid BoxCollider2D boxes, and OnTriggerEnter2D/OnTriggerExit2D go to both objects of a pair that starts or stops
	/// overlapping (a trigger in it, a body on one side). Boxes are axis-aligned, from offset, size and scale. 3D box
	/// colliders get OnTriggerEnter/Stay/Exit the same way (no 3D motion).
	/// </summary>
	internal static class Physics2DStep
	{
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_touching3 = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		static Rigidbody BodyOf3(Component c)
		{
			for (var t = c.transform; t != null; t = t.m_parent) { var b = t.gameObject.GetComponent<Rigidbody>(); if (b != null) return b; }
			return null;
		}

		/// <summary>3D triggers: OnTriggerEnter/Stay/Exit for box colliders that overlap (world bounds), a trigger in the pair and a Rigidbody on one side.</summary>
		static void Triggers3D(List<BoxCollider> boxes)
		{
			var bodies = new Dictionary<BoxCollider, Rigidbody>();
			bool anyBody = false;
			foreach (var b in boxes) { var rb = BodyOf3(b); bodies[b] = rb; if (rb != null) anyBody = true; }
			var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			if (anyBody)
				for (int i = 0; i < boxes.Count; i++)
				{
					var a = boxes[i];
					if (bodies[a] == null) continue;
					// The overlap test uses world-space axis-aligned bounds in this stub, so a
					// rotated box counts as its enclosing box, whereas Unity tests the rotated
					// colliders themselves.
					var ba = a.bounds;
					for (int j = 0; j < boxes.Count; j++)
					{
						var b = boxes[j];
						if (i == j || (!a.isTrigger && !b.isTrigger) || bodies[b] == bodies[a]) continue;
						if (bodies[b] != null && j < i) continue;
						if (!ba.Intersects(b.bounds)) continue;
						int x = a.GetInstanceIdInternal(), y = b.GetInstanceIdInternal();
						long key = x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
						now[key] = new KeyValuePair<Collider, Collider>(a, b);
					}
				}
			var stay = new List<KeyValuePair<Collider, Collider>>();
			var entered = new List<KeyValuePair<Collider, Collider>>();
			var exited = new List<KeyValuePair<Collider, Collider>>();
			foreach (var kv in now) (s_touching3.ContainsKey(kv.Key) ? stay : entered).Add(kv.Value);
			foreach (var kv in s_touching3)
				if (!now.ContainsKey(kv.Key) && kv.Value.Key && kv.Value.Value && kv.Value.Key.gameObject.activeInHierarchy && kv.Value.Value.gameObject.activeInHierarchy) exited.Add(kv.Value);
			s_touching3.Clear();
			foreach (var kv in now) s_touching3[kv.Key] = kv.Value;
			Send(entered, "OnTriggerEnter"); Send(stay, "OnTriggerStay"); Send(exited, "OnTriggerExit");
		}
		static void Send(List<KeyValuePair<Collider, Collider>> pairs, string message)
		{
			foreach (var p in pairs)
			{
				if (p.Key) Messages.SendTo(p.Key.gameObject, message, p.Value, true);
				if (p.Value) Messages.SendTo(p.Value.gameObject, message, p.Key, true);
			}
		}

		static readonly Vector2 s_gravity = new Vector2(0f, -9.81f);
		static readonly Dictionary<long, KeyValuePair<BoxCollider2D, BoxCollider2D>> s_touching = new Dictionary<long, KeyValuePair<BoxCollider2D, BoxCollider2D>>();

		static Rigidbody2D BodyOf(Component c)
		{
			for (var t = c.transform; t != null; t = t.m_parent) { var b = t.gameObject.GetComponent<Rigidbody2D>(); if (b != null) return b; }
			return null;
		}
		/// <summary>
		/// The box ignores the transform's rotation in this stub, unlike Unity, whose BoxCollider2D
		/// turns with its object.
		/// </summary>
		static Rect Box(BoxCollider2D c)
		{
			var t = c.transform;
			var center = t.TransformPoint(new Vector3(c.offset.x, c.offset.y, 0f));
			var s = t.lossyScale;
			float w = Math.Abs(c.size.x * s.x), h = Math.Abs(c.size.y * s.y);
			return new Rect(center.x - w / 2f, center.y - h / 2f, w, h);
		}
		static bool Overlap(Rect a, Rect b) { return a.xMin < b.xMax && a.xMax > b.xMin && a.yMin < b.yMax && a.yMax > b.yMin; }

		internal static void Step(float dt)
		{
			var boxes = new List<BoxCollider2D>();
			var boxes3 = new List<BoxCollider>();
			foreach (var go in Player.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.m_components)
				{
					var bc = c as BoxCollider2D; if (bc != null && bc.enabled && !bc.m_destroyed) boxes.Add(bc);
					var b3 = c as BoxCollider; if (b3 != null && b3.enabled && !b3.m_destroyed) boxes3.Add(b3);
				}
			}
			Triggers3D(boxes3);
			if (boxes.Count == 0 && s_touching.Count == 0) return;
			var bodies = new Dictionary<BoxCollider2D, Rigidbody2D>();
			foreach (var b in boxes) bodies[b] = BodyOf(b);

			foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
			{
				// In this stub, kinematic bodies are skipped and never moved by their velocity,
				// unlike Unity, where a kinematic Rigidbody2D still moves by its velocity and
				// ignores only gravity and forces.
				if (!rb.simulated || rb.isKinematic) continue;
				rb.velocity = rb.velocity + s_gravity * rb.gravityScale * dt + rb.m_force / rb.mass * dt;
				rb.m_force = Vector2.zero;
				rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
				// Contacts here only push the body out along the shallower axis and zero the
				// velocity into the other box: there is no bounce or friction and no
				// OnCollisionEnter2D/Stay2D/Exit2D, all of which Unity's 2D physics has.
				foreach (var own in boxes)
				{
					if (own.isTrigger || bodies[own] != rb) continue;
					foreach (var other in boxes)
					{
						if (other.isTrigger || bodies[other] == rb) continue;
						Rect a = Box(own), o = Box(other);
						if (!Overlap(a, o)) continue;
						float px = Math.Min(a.xMax - o.xMin, o.xMax - a.xMin), py = Math.Min(a.yMax - o.yMin, o.yMax - a.yMin);
						var v = rb.velocity;
						if (py <= px)
						{
							float dy = a.center.y > o.center.y ? py : -py;
							rb.transform.position = rb.transform.position + new Vector3(0f, dy, 0f);
							if (dy * v.y < 0f) v.y = 0f;
						}
						else
						{
							float dx = a.center.x > o.center.x ? px : -px;
							rb.transform.position = rb.transform.position + new Vector3(dx, 0f, 0f);
							if (dx * v.x < 0f) v.x = 0f;
						}
						rb.velocity = v;
					}
				}
			}

			var now = new Dictionary<long, KeyValuePair<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i]; var b = boxes[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					var bodyA = bodies[a]; var bodyB = bodies[b];
					if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
					if (!Overlap(Box(a), Box(b))) continue;
					int x = a.GetInstanceIdInternal(), y = b.GetInstanceIdInternal();
					long key = x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
					now[key] = new KeyValuePair<BoxCollider2D, BoxCollider2D>(a, b);
				}
			// Only enter and exit are sent for 2D pairs in this stub, while Unity also sends
			// OnTriggerStay2D on every step that a pair keeps overlapping.
			var entered = new List<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
			var exited = new List<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
			foreach (var kv in now) if (!s_touching.ContainsKey(kv.Key)) entered.Add(kv.Value);
			foreach (var kv in s_touching)
				if (!now.ContainsKey(kv.Key) && kv.Value.Key && kv.Value.Value && kv.Value.Key.gameObject.activeInHierarchy && kv.Value.Value.gameObject.activeInHierarchy) exited.Add(kv.Value);
			s_touching.Clear();
			foreach (var kv in now) s_touching[kv.Key] = kv.Value;
			foreach (var p in entered) { Messages.SendTo(p.Key.gameObject, "OnTriggerEnter2D", p.Value, true); Messages.SendTo(p.Value.gameObject, "OnTriggerEnter2D", p.Key, true); }
			foreach (var p in exited) { Messages.SendTo(p.Key.gameObject, "OnTriggerExit2D", p.Value, true); Messages.SendTo(p.Value.gameObject, "OnTriggerExit2D", p.Key, true); }
		}
	}
}

// Stand-in for the Unity engine's 2D physics: rigid bodies moved each fixed step by their velocity
// and gravity and stopped on the axis where they would enter a solid collider, colliders with bounds
// from their transform, raycasts and overlaps against those bounds (nearest first), and the trigger
// and collision messages sent when bounds start, keep and stop overlapping. Joints, and the one 3D
// collider the game names, store what is set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
	}

	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyInterpolation2D { None, Interpolate }

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		public bool fixedAngle;
		public RigidbodyInterpolation2D interpolation;
		internal Vector2 force;
		internal float torque;
		internal Vector2? movePosition;
		internal float? moveRotation;

		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { var e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
		}
		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (isKinematic) return;
			if (mode == ForceMode2D.Impulse) velocity += f / mass;
			else force += f;
		}
		public void AddTorque(float t) { if (!isKinematic) torque += t; }
		public void AddTorque(float t, ForceMode2D mode)
		{
			if (isKinematic) return;
			// Torque is divided by mass here and in Step, unlike Unity, which divides it by the
			// body's rotational inertia.
			if (mode == ForceMode2D.Impulse) angularVelocity += t / mass * Mathf.Rad2Deg;
			else torque += t;
		}
		public void MovePosition(Vector2 p) { movePosition = p; }
		public void MoveRotation(float angle) { moveRotation = angle; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		public Bounds bounds
		{
			get
			{
				// Bounds are the axis-aligned box around the outline, and every query and contact
				// uses them. A rotated BoxCollider2D therefore acts as that larger upright box,
				// unlike Unity, which tests the turned shape.
				var b = new Bounds(transform.TransformPoint(offset), Vector3.zero);
				foreach (var p in LocalOutline()) b.Encapsulate(transform.TransformPoint(p + offset));
				return b;
			}
		}
		internal virtual IEnumerable<Vector2> LocalOutline() { yield break; }
		public bool OverlapPoint(Vector2 p)
		{
			var b = bounds;
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}
		internal bool Live { get { return isActiveAndEnabled; } }
	}

	/// <summary>A 3D box collider: it only stores its box.</summary>
	public sealed class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override IEnumerable<Vector2> LocalOutline()
		{
			var h = size * 0.5f;
			yield return new Vector2(-h.x, -h.y); yield return new Vector2(h.x, -h.y);
			yield return new Vector2(h.x, h.y); yield return new Vector2(-h.x, h.y);
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override IEnumerable<Vector2> LocalOutline()
		{
			// A circle is reduced to the two corners of its square, so raycasts, overlaps and
			// contacts treat it as a square, unlike Unity, which tests the round shape.
			yield return new Vector2(-radius, -radius); yield return new Vector2(radius, radius);
		}
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public bool enableCollision;
	}
	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor, connectedAnchor;
	}
	public sealed class HingeJoint2D : AnchoredJoint2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	/// <summary>
	/// Only the two colliders are carried, unlike Unity's Collision2D, which also gives contact
	/// points and relative velocity.
	/// </summary>
	public class Collision2D
	{
		public Collider2D collider;
		public Collider2D otherCollider;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		public const int AllLayers = ~0;
		const float skin = 0.01f;

		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static (int, int) Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}
		public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
		{
			if (a == null || b == null) return;
			if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b));
		}
		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return ignored.Contains(Key(a, b)); }

		static IEnumerable<Collider2D> Colliders(int layerMask)
		{
			return EngineHost.Components<Collider2D>().Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		// ---- queries ----
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
		}
		static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var dir = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (var c in Colliders(layerMask))
			{
				// Trigger colliders are always skipped, unlike Unity, whose raycasts hit triggers
				// while Physics2D.queriesHitTriggers is true, as it is by default.
				if (c.isTrigger) continue;
				if (RayBox(origin, dir, c.bounds, out var t) && t <= distance)
				{
					hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, distance = t });
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return Fill(RaycastAll(origin, direction, distance, layerMask), results);
		}
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask, float minDepth, float maxDepth)
		{
			return Colliders(layerMask).Where(c => c.OverlapPoint(point) && Depth(c, minDepth, maxDepth)).ToArray();
		}
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask) { return OverlapPointAll(point, layerMask, float.NegativeInfinity, float.PositiveInfinity); }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return OverlapPointAll(point, layerMask).FirstOrDefault(); }
		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask)
		{
			return Fill(OverlapPointAll(point, layerMask), results);
		}
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => DistanceToBox(point, c.bounds) <= radius)
				.OrderBy(c => DistanceToBox(point, c.bounds)).ToArray();
		}
		public static Collider2D[] OverlapAreaAll(Vector2 a, Vector2 b, int layerMask)
		{
			var area = new Bounds();
			area.SetMinMax(Vector3.Min(a, b), Vector3.Max(a, b));
			return Colliders(layerMask).Where(c => Overlap(area, c.bounds, 0)).ToArray();
		}

		static bool Depth(Collider2D c, float min, float max) { var z = c.transform.position.z; return z >= min && z <= max; }
		static int Fill<T>(T[] found, T[] results)
		{
			int n = Math.Min(found.Length, results.Length);
			Array.Copy(found, results, n);
			return n;
		}
		static float DistanceToBox(Vector2 p, Bounds b)
		{
			var dx = Math.Max(Math.Max(b.min.x - p.x, 0), p.x - b.max.x);
			var dy = Math.Max(Math.Max(b.min.y - p.y, 0), p.y - b.max.y);
			return Mathf.Sqrt(dx * dx + dy * dy);
		}
		static bool Overlap(Bounds a, Bounds b, float margin)
		{
			return a.min.x <= b.max.x + margin && a.max.x >= b.min.x - margin && a.min.y <= b.max.y + margin && a.max.y >= b.min.y - margin;
		}

		// Slab test of a ray against a box; t is the distance to the first point inside.
		static bool RayBox(Vector2 o, Vector2 d, Bounds b, out float t)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			for (int axis = 0; axis < 2; axis++)
			{
				float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
				float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
				if (Math.Abs(da) < 1e-8f)
				{
					if (oa < lo || oa > hi) { t = 0; return false; }
					continue;
				}
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { t = 0; return false; }
			}
			t = tmin;
			return true;
		}

		// ---- the fixed step ----
		internal static void Step(float dt)
		{
			var bodies = EngineHost.Components<Rigidbody2D>();
			var live = EngineHost.Components<Collider2D>().Where(c => c.Live).ToArray();
			var attached = live.Select(c => c.attachedRigidbody).ToArray();
			foreach (var rb in bodies)
			{
				if (rb.movePosition.HasValue) { rb.position = rb.movePosition.Value; rb.movePosition = null; }
				if (rb.moveRotation.HasValue) { rb.rotation = rb.moveRotation.Value; rb.moveRotation = null; }
				if (!rb.isKinematic)
				{
					rb.velocity += gravity * rb.gravityScale * dt + rb.force / rb.mass * dt;
					rb.velocity *= 1f / (1f + rb.drag * dt);
					if (!rb.fixedAngle)
					{
						rb.angularVelocity += rb.torque / rb.mass * Mathf.Rad2Deg * dt;
					}
				}
				rb.force = Vector2.zero;
				rb.torque = 0;
				if (rb.isKinematic) { rb.position += rb.velocity * dt; continue; }
				var own = live.Where((c, i) => !c.isTrigger && attached[i] == rb).ToArray();
				var others = live.Where((s, i) => !s.isTrigger && attached[i] != rb && own.All(o => !ignored.Contains(Key(o, s)))).ToArray();
				MoveAxis(rb, own, others, new Vector2(rb.velocity.x * dt, 0), 0);
				MoveAxis(rb, own, others, new Vector2(0, rb.velocity.y * dt), 1);
				if (!rb.fixedAngle && rb.angularVelocity != 0) rb.rotation += rb.angularVelocity * dt;
			}
			SendContacts(live, attached);
		}

		static void MoveAxis(Rigidbody2D rb, Collider2D[] own, Collider2D[] others, Vector2 delta, int axis)
		{
			float d = delta[axis];
			if (d == 0) return;
			float allowed = d;
			foreach (var o in own)
			{
				var b = o.bounds;
				foreach (var s in others)
				{
					var sb = s.bounds;
					// Only what lies across the other axis, and ahead, can stop the move.
					int other = 1 - axis;
					if (b.max[other] <= sb.min[other] + 1e-4f || b.min[other] >= sb.max[other] - 1e-4f) continue;
					// Only colliders lying wholly ahead can block a body. One it already overlaps
					// by more than 1e-4 lets it pass straight through, unlike Unity, which pushes
					// overlapping bodies apart.
					if (d > 0 && b.max[axis] <= sb.min[axis] + 1e-4f) allowed = Math.Min(allowed, Math.Max(0, sb.min[axis] - b.max[axis]));
					if (d < 0 && b.min[axis] >= sb.max[axis] - 1e-4f) allowed = Math.Max(allowed, Math.Min(0, sb.max[axis] - b.min[axis]));
				}
			}
			var step = Vector2.zero;
			step[axis] = allowed;
			rb.position += step;
			if (allowed != d)
			{
				var v = rb.velocity;
				v[axis] = 0;
				rb.velocity = v;
			}
		}

		static void SendContacts(Collider2D[] live, Rigidbody2D[] attached)
		{
			var bounds = live.Select(c => c.bounds).ToArray();
			var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
			var nowContacts = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider2D a = live[i], b = live[j];
					Rigidbody2D bodyA = attached[i], bodyB = attached[j];
					if (bodyA == null && bodyB == null || bodyA == bodyB) continue;
					if (a.isTrigger || b.isTrigger)
					{
						if (Overlap(bounds[i], bounds[j], 0)) nowTriggers.Add((a, b));
					}
					else if ((bodyA != null && !bodyA.isKinematic || bodyB != null && !bodyB.isKinematic) && !ignored.Contains(Key(a, b)) && Overlap(bounds[i], bounds[j], skin))
						nowContacts.Add((a, b));
				}
			foreach (var p in nowTriggers) Notify(p, triggers.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D", false);
			foreach (var p in triggers.Where(p => !nowTriggers.Contains(p)).ToArray()) Notify(p, "OnTriggerExit2D", false);
			foreach (var p in nowContacts) Notify(p, contacts.Contains(p) ? "OnCollisionStay2D" : "OnCollisionEnter2D", true);
			foreach (var p in contacts.Where(p => !nowContacts.Contains(p)).ToArray()) Notify(p, "OnCollisionExit2D", true);
			triggers = nowTriggers;
			contacts = nowContacts;
		}

		// Each side hears about the other, on the collider's object and on its body's object.
		static void Notify((Collider2D, Collider2D) pair, string message, bool collision)
		{
			Send(pair.Item1, pair.Item2, message, collision);
			Send(pair.Item2, pair.Item1, message, collision);
		}
		static void Send(Collider2D self, Collider2D other, string message, bool collision)
		{
			if (self.destroyed || other.destroyed) return;
			object arg = other;
			if (collision)
			{
				arg = new Collision2D { collider = other, otherCollider = self };
			}
			EngineHost.SendToObject(self.gameObject, message, arg);
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) EngineHost.SendToObject(body.gameObject, message, arg);
		}
	}
}

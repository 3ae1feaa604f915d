// Stand-in for Unity 2D physics (headless): Collider2D/BoxCollider2D, Ray2D, RaycastHit2D, Physics2D.Raycast, Rigidbody2D.
// Raycast with a zero direction is a point test: the first active+enabled Collider2D (FindObjectsOfType order) whose world
// bounds hold the point; with a direction it is an exact ray/box test (nearest hit). Box world bounds =
// transform.position + offset·lossyScale, size·|lossyScale| (rotation ignored). Rigidbody2D keeps velocity;
// Physics2D.Simulate(step) (Unity API; the engine's frame loop is to call it once a frame) applies gravity and moves
// dynamic bodies.
using System;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2
	}

	public struct Ray2D
	{
		private Vector2 m_Origin;
		private Vector2 m_Direction;

		public Ray2D(Vector2 origin, Vector2 direction)
		{
			m_Origin = origin;
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			m_Direction = len > 0f ? new Vector2(direction.x / len, direction.y / len) : new Vector2(0f, 0f);
		}

		public Vector2 origin
		{
			get { return m_Origin; }
			set { m_Origin = value; }
		}

		public Vector2 direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		public Vector2 GetPoint(float distance)
		{
			return new Vector2(m_Origin.x + m_Direction.x * distance, m_Origin.y + m_Direction.y * distance);
		}
	}

	public struct RaycastHit2D
	{
		private Collider2D m_Collider;
		private Vector2 m_Point;
		private Vector2 m_Normal;
		private float m_Distance;

		internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
		}

		public Collider2D collider
		{
			get { return m_Collider; }
		}

		public Transform transform
		{
			get { return m_Collider != null ? m_Collider.transform : null; }
		}

		public Vector2 point
		{
			get { return m_Point; }
		}

		public Vector2 normal
		{
			get { return m_Normal; }
		}

		public float distance
		{
			get { return m_Distance; }
		}

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.m_Collider != null;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public virtual Bounds bounds
		{
			get
			{
				Vector3 p = transform.position;
				Vector3 s = transform.lossyScale;
				return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z), new Vector3(0f, 0f, 0f));
			}
		}

		public virtual bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}

		// Distance along a unit direction at which the ray enters the bounds (0 when it starts inside), or -1.
		internal float RayEntry(Vector2 origin, Vector2 dir, out Vector2 normal)
		{
			Bounds b = bounds;
			float tMin = 0f;
			float tMax = float.PositiveInfinity;
			normal = new Vector2(0f, 0f);
			for (int axis = 0; axis < 2; axis++)
			{
				float o = axis == 0 ? origin.x : origin.y;
				float d = axis == 0 ? dir.x : dir.y;
				float lo = axis == 0 ? b.min.x : b.min.y;
				float hi = axis == 0 ? b.max.x : b.max.y;
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < lo || o > hi)
					{
						return -1f;
					}
					continue;
				}
				float t1 = (lo - o) / d;
				float t2 = (hi - o) / d;
				float sign = -1f;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
					sign = 1f;
				}
				if (t1 > tMin)
				{
					tMin = t1;
					normal = axis == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign);
				}
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax)
				{
					return -1f;
				}
			}
			return tMin;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		public override Bounds bounds
		{
			get
			{
				Vector3 p = transform.position;
				Vector3 s = transform.lossyScale;
				return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z),
					new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
			}
		}
	}

	public class Rigidbody2D : Component
	{
		// Runtime state (not copied by Instantiate, as in Unity).
		[NonSerialized]
		public Vector2 velocity;
		[NonSerialized]
		public float angularVelocity;
		public float mass = 1f;
		public float drag;
		public float gravityScale = 1f;
		public bool simulated = true;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;

		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		// Force acts for one physics step (Δv = F·fixedDeltaTime/mass); Impulse changes velocity at once (Δv = F/mass).
		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (bodyType != RigidbodyType2D.Dynamic)
			{
				return;
			}
			float k = (mode == ForceMode2D.Impulse ? 1f : Physics2D.fixedStep) / mass;
			velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
		}
	}

	public static class Physics2D
	{
		internal const float fixedStep = 0.02f;

		public static Vector2 gravity = new Vector2(0f, -9.81f);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return Raycast(origin, direction, float.PositiveInfinity);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			bool pointTest = len == 0f;
			Vector2 dir = pointTest ? direction : new Vector2(direction.x / len, direction.y / len);
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.PositiveInfinity;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (pointTest)
				{
					if (c.OverlapPoint(origin))
					{
						return new RaycastHit2D(c, origin, new Vector2(0f, 0f), 0f);
					}
					continue;
				}
				Vector2 normal;
				float t = c.RayEntry(origin, dir, out normal);
				if (t >= 0f && t <= distance && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D(c, new Vector2(origin.x + dir.x * t, origin.y + dir.y * t), normal, t);
				}
			}
			return best;
		}

		// Advances every active, simulated, dynamic Rigidbody2D by step seconds: gravity, drag, then the transform moves.
		public static bool Simulate(float step)
		{
			if (step <= 0f)
			{
				return false;
			}
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (!rb.simulated || rb.bodyType == RigidbodyType2D.Static || !rb.gameObject.activeInHierarchy)
				{
					continue;
				}
				Vector2 v = rb.velocity;
				if (rb.bodyType == RigidbodyType2D.Dynamic)
				{
					v = new Vector2(v.x + gravity.x * rb.gravityScale * step, v.y + gravity.y * rb.gravityScale * step);
					float damp = 1f / (1f + rb.drag * step);
					v = new Vector2(v.x * damp, v.y * damp);
					rb.velocity = v;
				}
				Vector3 p = rb.transform.position;
				rb.transform.position = new Vector3(p.x + v.x * step, p.y + v.y * step, p.z);
			}
			return true;
		}
	}
}

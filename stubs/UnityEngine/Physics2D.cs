// Stand-in for Unity 2D physics (headless): Collider2D/BoxCollider2D, Ray2D, RaycastHit2D, Physics2D.Raycast, Rigidbody2D.
// Raycast with a zero direction is a point test: the first active+enabled Collider2D (FindObjectsOfType order) whose world
// bounds hold the point; with a direction it is an exact ray/box test (nearest hit). Box world bounds =
// transform.position + offset·lossyScale, size·|lossyScale| (rotation ignored). Rigidbody2D keeps velocity (AddForce);
// nothing moves the bodies.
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
		Dynamic = 0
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
		}

		public Vector2 direction
		{
			get { return m_Direction; }
		}
	}

	public struct RaycastHit2D
	{
		private Collider2D m_Collider;

		internal RaycastHit2D(Collider2D collider)
		{
			m_Collider = collider;
		}

		public Collider2D collider
		{
			get { return m_Collider; }
		}
	}

	public class Collider2D : Behaviour
	{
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
		internal float RayEntry(Vector2 origin, Vector2 dir)
		{
			Bounds b = bounds;
			float tMin = 0f;
			float tMax = float.PositiveInfinity;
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
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				if (t1 > tMin)
				{
					tMin = t1;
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
		public float mass = 1f;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;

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
						return new RaycastHit2D(c);
					}
					continue;
				}
				float t = c.RayEntry(origin, dir);
				if (t >= 0f && t <= distance && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D(c);
				}
			}
			return best;
		}
	}
}

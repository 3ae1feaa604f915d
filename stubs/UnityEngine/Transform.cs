// Stand-in for the Unity engine (headless): Transform (hierarchy, sibling order, TRS composed over the parent chain) and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	/// <summary>
	/// Unlike Unity's Transform, this one is not IEnumerable, so foreach over a transform does not
	/// compile; walk the children with childCount and GetChild.
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		/// <summary>
		/// Unity exposes localRotation publicly; here only rotation, eulerAngles and Rotate reach
		/// this field.
		/// </summary>
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		/// <summary>
		/// Read-only here, unlike Unity's settable parent property; reparent through SetParent.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null)
				{
					t = t.m_Parent;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// The world scale, ignoring the skew that rotated non-uniform parents cause (as Unity's lossyScale).
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			for (Transform t = this; t != null; t = t.m_Parent)
			{
				point = t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, point) + t.m_LocalPosition;
			}
			return point;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (m_Parent != null)
			{
				point = m_Parent.InverseTransformPoint(point);
			}
			Vector3 p = Quaternion.Inverse(m_LocalRotation) * (point - m_LocalPosition);
			return new Vector3(Divide(p.x, m_LocalScale.x), Divide(p.y, m_LocalScale.y), Divide(p.z, m_LocalScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				m_LocalRotation = m_LocalRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (m_Destroyed || ReferenceEquals(p, m_Parent))
			{
				return;
			}
			if (p != null && (p == this || p.IsChildOf(this)))
			{
				Debug.LogError("Cannot set the parent of '" + name + "' to one of its own children.");
				return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasLive = m_GameObject.IsLive;
			World.SceneSlot slot = m_GameObject.Slot;
			Detach();
			m_Parent = p;
			if (p != null)
			{
				p.m_Children.Add(this);
			}
			else if (slot != null)
			{
				slot.roots.Add(this);
				m_GameObject.m_Slot = slot;
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				if (p != null)
				{
					Vector3 ps = p.lossyScale;
					m_LocalScale = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
				}
				else
				{
					m_LocalScale = worldScale;
				}
			}
			bool isLive = m_GameObject.IsLive;
			if (isLive && !wasLive)
			{
				Life.Activate(m_GameObject);
			}
			else if (wasLive && !isLive)
			{
				Life.Deactivate(m_GameObject);
			}
		}

		// Removes this transform from its parent's children or from its scene's root list.
		internal void Detach()
		{
			if (m_Parent != null)
			{
				World.RemoveRef(m_Parent.m_Children, this);
				m_Parent = null;
			}
			else if (m_GameObject.m_Slot != null)
			{
				World.RemoveRef(m_GameObject.m_Slot.roots, this);
			}
		}

		internal List<Transform> Siblings
		{
			get
			{
				if (m_Parent != null)
				{
					return m_Parent.m_Children;
				}
				return m_GameObject.m_Slot != null ? m_GameObject.m_Slot.roots : new List<Transform> { this };
			}
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.m_Parent)
			{
				if (t == p)
				{
					return true;
				}
			}
			return false;
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return m_Children[index];
		}

		public void SetSiblingIndex(int index)
		{
			List<Transform> siblings = Siblings;
			World.RemoveRef(siblings, this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		// A direct child by name, or a path "a/b" below this transform; inactive children are found too.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}
	}

	// anchoredPosition is the local x/y (anchors and pivot centred); sizeDelta is the size.
	public class RectTransform : Transform
	{
		internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
		internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}

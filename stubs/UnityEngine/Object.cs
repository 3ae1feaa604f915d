// Stand-in for the Unity engine (headless): Object (fake null, Destroy, Instantiate, Find) and the serialization attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceId;

		internal readonly int m_InstanceId;
		internal bool m_Destroyed;
		string m_Name;

		public Object()
		{
			m_InstanceId = ++s_NextInstanceId;
			m_Name = string.Empty;
		}

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value ?? string.Empty; }
		}

		// Unity's "fake null": a destroyed object compares equal to null and converts to false.
		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Destroys at the end of the current frame (after the delay, in game time).
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			World.QueueDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go == null)
			{
				return;
			}
			World.KeepOnLoad(go.transform.root.gameObject);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in World.LoadedObjects(false))
			{
				foreach (Component c in go.m_Components)
				{
					if (c is T && !c.m_Destroyed)
					{
						found.Add((T)(Object)c);
					}
				}
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Instantiate(original, null, true, position, rotation);
		}
	}

	// A private field that Instantiate copies like a public one.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// AddComponent adds the listed component types first when the GameObject lacks them (RectTransform replaces the Transform).
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}

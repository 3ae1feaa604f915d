// Stand-in for the Unity engine (headless): GameObject (components, activity, tags, Find, SendMessage).
//
// Notes for the other engine files:
// - A component class marked [RequireComponent(typeof(RectTransform))] (or any other type) gets that component first
//   when it is added; RectTransform replaces the Transform (same parent, children, sibling index and local pose).
//   `internal RectTransform GameObject.EnsureRectTransform()` does that replacement directly.
// - Lifecycle messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause) are sent to
//   every Behaviour, built-in ones included, found by reflection on the class and its bases below Behaviour.
// - Instantiate copies every instance field of a class declared in this assembly except fields marked [NonSerialized];
//   UnityEventBase fields are copied through UnityEventBase.CloneForInstantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_Transform;
		internal readonly List<Component> m_Components = new List<Component>();
		internal World.SceneSlot m_Slot;    // the scene of a root object (children use their root's)
		bool m_ActiveSelf = true;
		string m_Tag = "Untagged";

		public int layer;

		public GameObject(string name) : this(name, true, false)
		{
		}

		internal GameObject(string name, bool place, bool rect)
		{
			this.name = name;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (place)
			{
				m_Slot = World.CreationSlot;
				m_Slot.roots.Add(m_Transform);
			}
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value ?? "Untagged"; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		internal World.SceneSlot Slot
		{
			get { return m_Transform.root.m_GameObject.m_Slot; }
		}

		// Active in hierarchy, in a loaded scene (not a prefab) and not destroyed: the state in which behaviours run.
		internal bool IsLive
		{
			get
			{
				if (m_Destroyed || !activeInHierarchy)
				{
					return false;
				}
				World.SceneSlot slot = Slot;
				return slot != null && slot.loaded;
			}
		}

		internal void SetActiveSelfRaw(bool value)
		{
			m_ActiveSelf = value;
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
			{
				return;
			}
			bool wasLive = IsLive;
			m_ActiveSelf = value;
			if (value)
			{
				Life.Activate(this);
			}
			else if (wasLive)
			{
				Life.Deactivate(this);
			}
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		// Replaces the Transform by a RectTransform (keeping parent, children, sibling index and local pose).
		internal RectTransform EnsureRectTransform()
		{
			RectTransform rt = m_Transform as RectTransform;
			if (rt != null)
			{
				return rt;
			}
			Transform old = m_Transform;
			rt = new RectTransform();
			rt.m_GameObject = this;
			rt.m_LocalPosition = old.m_LocalPosition;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent;
			rt.m_Children = old.m_Children;
			foreach (Transform c in rt.m_Children)
			{
				c.m_Parent = rt;
			}
			if (old.m_Parent != null)
			{
				List<Transform> siblings = old.m_Parent.m_Children;
				siblings[World.IndexOfRef(siblings, old)] = rt;
			}
			else if (m_Slot != null)
			{
				int i = World.IndexOfRef(m_Slot.roots, old);
				if (i >= 0)
				{
					m_Slot.roots[i] = rt;
				}
			}
			m_Components[World.IndexOfRef(m_Components, (Component)old)] = rt;
			m_Transform = rt;
			old.m_Children = new List<Transform>();
			old.m_Parent = null;
			old.m_Destroyed = true;
			return rt;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			if (m_Destroyed)
			{
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return componentType == typeof(RectTransform) ? EnsureRectTransform() : m_Transform;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type t = req.m_Type0;
				if (t != null && GetComponent(t) == null)
				{
					AddComponent(t);
				}
			}
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(componentType, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			AttachRaw(c);
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				Life.AwakeAndEnable(b);
			}
			return c;
		}

		internal void AttachRaw(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			CollectOwn(list);
			return list.ToArray();
		}

		void CollectOwn<T>(List<T> list)
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					list.Add((T)(object)c);
				}
			}
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		// Self first, then the children depth-first; only active objects unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject go in Hierarchy(includeInactive))
			{
				T c = go.GetComponent<T>();
				if (c != null)
				{
					return c;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Hierarchy(includeInactive))
			{
				go.CollectOwn(list);
			}
			return list.ToArray();
		}

		// This object and its descendants in depth-first order (inactive branches skipped unless includeInactive).
		internal List<GameObject> Hierarchy(bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			if (includeInactive || activeInHierarchy)
			{
				World.Walk(m_Transform, list, includeInactive);
			}
			return list;
		}

		// Calls the method (any access level, 0 or 1 parameter) on every MonoBehaviour of this object; not sent to inactive objects.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (!m_Destroyed && activeInHierarchy)
			{
				foreach (Component c in m_Components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.m_Destroyed)
					{
						continue;
					}
					object[] args;
					MethodInfo m = Messages.FindForValue(c.GetType(), methodName, value, out args);
					if (m != null)
					{
						received = true;
						Life.Invoke(c, m, args);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Active objects of the loaded scenes only; "a/b/c" looks for c under b under a.
		public static GameObject Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			string[] path = name.Trim('/').Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in World.LoadedObjects(false))
			{
				if (go.name == path[path.Length - 1] && MatchesPath(go, path, fromRoot))
				{
					return go;
				}
			}
			return null;
		}

		static bool MatchesPath(GameObject go, string[] path, bool fromRoot)
		{
			Transform t = go.m_Transform;
			for (int i = path.Length - 2; i >= 0; i--)
			{
				t = t.m_Parent;
				if (t == null || t.m_GameObject.name != path[i])
				{
					return false;
				}
			}
			return !fromRoot || t.m_Parent == null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in World.LoadedObjects(false))
			{
				if (go.m_Tag == tag)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
	}
}

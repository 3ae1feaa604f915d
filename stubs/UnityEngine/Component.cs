// Stand-in for the Unity engine (headless): Component, Behaviour and MonoBehaviour (enabled, coroutines).
using System.Collections;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			// There is no check for a destroyed component here, so the GameObject is still
			// returned, unlike Unity, which throws MissingReferenceException.
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
		}

		public override string name
		{
			get { return ReferenceEquals(m_GameObject, null) ? base.name : m_GameObject.name; }
			set
			{
				if (ReferenceEquals(m_GameObject, null))
				{
					base.name = value;
				}
				else
				{
					m_GameObject.name = value;
				}
			}
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;         // Awake was called
		internal bool m_Live;           // OnEnable was called and OnDisable has not been since
		internal bool m_Started;        // Start was called
		internal bool m_StartQueued;
		internal bool m_DestroyCalled;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				if (ReferenceEquals(m_GameObject, null) || m_Destroyed)
				{
					return;
				}
				if (value)
				{
					Life.AwakeAndEnable(this);
				}
				else
				{
					Life.Disable(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (m_Destroyed || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			if (routine != null)
			{
				Coroutine.Stop(this, routine);
			}
		}

		public void StopAllCoroutines()
		{
			Coroutine.StopAll(this);
		}
	}
}

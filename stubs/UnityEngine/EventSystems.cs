// Stand-in for UnityEngine.EventSystems (headless): UIBehaviour, and EventSystem with current and pixelDragThreshold.
// EventSystem.current is the first enabled EventSystem (registered in OnEnable, removed in OnDisable; destroyed ones are dropped).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnDestroy()
		{
		}
	}

	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

		public int pixelDragThreshold = 10;

		public static EventSystem current
		{
			get
			{
				m_EventSystems.RemoveAll(e => e == null);
				return m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!m_EventSystems.Contains(this))
			{
				m_EventSystems.Add(this);
			}
		}

		protected override void OnDisable()
		{
			m_EventSystems.Remove(this);
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			m_EventSystems.Remove(this);
			base.OnDestroy();
		}
	}
}

// Stand-in for the Unity engine (headless): Coroutine, the yield instructions and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	// Resumes the coroutine on the first frame (after the one it yielded in) where keepWaiting is false.
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	// A running coroutine. Nested IEnumerators run on the same coroutine's stack, at once, like StartCoroutine would.
	public sealed class Coroutine
	{
		enum Wait
		{
			Frame,
			Seconds,
			EndOfFrame,
			Custom,
			Other
		}

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		readonly List<Coroutine> m_Waiters = new List<Coroutine>();
		Wait m_Wait;
		int m_WaitFrame;
		double m_ResumeAt;
		CustomYieldInstruction m_Custom;

		Coroutine()
		{
		}

		// Runs the routine to its first yield.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_Stack.Push(routine);
			World.coroutines.Add(co);
			co.Step();
			return co;
		}

		internal void Stop()
		{
			if (!m_Done)
			{
				m_Done = true;
				World.RemoveRef(World.coroutines, this);
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in World.coroutines.ToArray())
			{
				if (ReferenceEquals(co.m_Owner, owner) && ReferenceEquals(co.m_Routine, routine))
				{
					co.Stop();
				}
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			if (ReferenceEquals(owner, null))
			{
				return;
			}
			foreach (Coroutine co in World.coroutines.ToArray())
			{
				if (ReferenceEquals(co.m_Owner, owner))
				{
					co.Stop();
				}
			}
		}

		void Finish()
		{
			Stop();
			foreach (Coroutine waiter in m_Waiters.ToArray())
			{
				if (!waiter.m_Done && waiter.m_Wait == Wait.Other)
				{
					waiter.Step();
				}
			}
			m_Waiters.Clear();
		}

		// Advances to the next yield and records what it waits for; an exception is logged and ends the coroutine.
		void Step()
		{
			while (true)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, m_Owner);
					Finish();
					return;
				}
				if (m_Done)
				{
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Finish();
						return;
					}
					continue;
				}
				object y = top.Current;
				m_WaitFrame = Time.frameCount;
				if (y is WaitForSeconds)
				{
					m_Wait = Wait.Seconds;
					m_ResumeAt = Time.timeAsDouble + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					m_Wait = Wait.EndOfFrame;
				}
				else if (y is Coroutine)
				{
					Coroutine other = (Coroutine)y;
					if (other.m_Done)
					{
						m_Wait = Wait.Frame;
					}
					else
					{
						m_Wait = Wait.Other;
						other.m_Waiters.Add(this);
					}
				}
				else if (y is CustomYieldInstruction)
				{
					m_Wait = Wait.Custom;
					m_Custom = (CustomYieldInstruction)y;
				}
				else if (y is IEnumerator)
				{
					m_Stack.Push((IEnumerator)y);
					continue;
				}
				else
				{
					m_Wait = Wait.Frame;
				}
				return;
			}
		}

		// After Update: yield null, WaitForSeconds that are due, custom instructions (WWW) that are done.
		internal static void ResumeFrame()
		{
			int frame = Time.frameCount;
			double now = Time.timeAsDouble + 1e-5;
			foreach (Coroutine co in World.coroutines.ToArray())
			{
				if (co.m_Done || co.m_WaitFrame >= frame)
				{
					continue;
				}
				bool ready;
				switch (co.m_Wait)
				{
					case Wait.Frame:
						ready = true;
						break;
					case Wait.Seconds:
						ready = now >= co.m_ResumeAt;
						break;
					case Wait.Custom:
						try
						{
							ready = !co.m_Custom.keepWaiting;
						}
						catch (Exception e)
						{
							Debug.LogException(e, co.m_Owner);
							co.Finish();
							continue;
						}
						break;
					default:
						ready = false;
						break;
				}
				if (ready)
				{
					co.Step();
				}
			}
		}

		internal static void ResumeEndOfFrame()
		{
			List<Coroutine> waiting = World.coroutines.FindAll(co => co.m_Wait == Wait.EndOfFrame);
			foreach (Coroutine co in waiting)
			{
				if (!co.m_Done && co.m_Wait == Wait.EndOfFrame)
				{
					co.Step();
				}
			}
		}
	}
}

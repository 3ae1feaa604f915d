// Stand-in for UnityEngine.Events (UnityAction, UnityEvent) and the editor's scene wiring (UnityEditor.Events.UnityEventTools).
// A UnityEvent holds persistent ("scene-wired") calls (target Object, method name, optional argument) and runtime listeners.
// Invoke runs a snapshot: persistent calls first (by reflection, skipped when the target is destroyed), then runtime ones;
// exceptions propagate. RemoveAllListeners removes runtime listeners only. Instantiate copies persistent calls only
// (CloneForInstantiate, called by the core's clone code).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public enum PersistentListenerMode
	{
		EventDefined,
		Void,
		Int
	}

	internal sealed class PersistentCall
	{
		public Object target;
		public string methodName;
		public PersistentListenerMode mode;
		public object argument;

		public PersistentCall Clone(Object newTarget)
		{
			PersistentCall c = (PersistentCall)MemberwiseClone();
			c.target = newTarget;
			return c;
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		internal List<Delegate> m_RuntimeCalls = new List<Delegate>();

		public void RemoveAllListeners()
		{
			m_RuntimeCalls.Clear();
		}

		// For Object.Instantiate: a copy of the same event type holding only the persistent calls,
		// each target passed through remap (the clone of an object inside the copied hierarchy, or the same object).
		internal UnityEventBase CloneForInstantiate(Func<Object, Object> remap)
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy.m_PersistentCalls = new List<PersistentCall>();
			foreach (PersistentCall c in m_PersistentCalls)
			{
				copy.m_PersistentCalls.Add(c.Clone(remap != null && !ReferenceEquals(c.target, null) ? remap(c.target) : c.target));
			}
			copy.m_RuntimeCalls = new List<Delegate>();
			return copy;
		}

		internal void AddPersistent(Delegate call, PersistentListenerMode mode, object argument)
		{
			if (call == null)
			{
				throw new ArgumentNullException("call");
			}
			Object target = call.Target as Object;
			if (ReferenceEquals(target, null))
			{
				throw new ArgumentException("Could not register callback " + call.Method.Name + ". The class " + (call.Target == null ? "(static)" : call.Target.GetType().Name) + " does not derive from UnityEngine.Object");
			}
			PersistentCall p = new PersistentCall();
			p.target = target;
			p.methodName = call.Method.Name;
			p.mode = mode;
			p.argument = argument;
			m_PersistentCalls.Add(p);
		}

		// A runtime call whose target is a destroyed UnityEngine.Object is skipped, as Unity does.
		internal static bool AllowInvoke(object target)
		{
			Object uo = target as Object;
			if (!ReferenceEquals(uo, null))
			{
				return uo != null;
			}
			return true;
		}

		internal void InvokePersistent(object[] eventArgs)
		{
			foreach (PersistentCall p in m_PersistentCalls.ToArray())
			{
				if (p.target == null || string.IsNullOrEmpty(p.methodName))
				{
					continue;
				}
				object[] args;
				switch (p.mode)
				{
					case PersistentListenerMode.Void:
						args = new object[0];
						break;
					case PersistentListenerMode.EventDefined:
						args = eventArgs;
						break;
					default:
						args = new object[] { p.argument };
						break;
				}
				MethodInfo m = FindMethod(p.target.GetType(), p.methodName, p.mode, eventArgs, p.argument);
				if (m == null)
				{
					throw new MissingMethodException(p.target.GetType().Name, p.methodName);
				}
				m.Invoke(m.IsStatic ? null : p.target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		static MethodInfo FindMethod(Type type, string name, PersistentListenerMode mode, object[] eventArgs, object argument)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name != name)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (mode == PersistentListenerMode.Void && ps.Length == 0)
					{
						return m;
					}
					if (mode == PersistentListenerMode.EventDefined && ps.Length == eventArgs.Length)
					{
						return m;
					}
					if (mode != PersistentListenerMode.Void && mode != PersistentListenerMode.EventDefined && ps.Length == 1
						&& (argument == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(argument)))
					{
						return m;
					}
				}
			}
			return null;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			m_RuntimeCalls.Add(call);
		}

		public void Invoke()
		{
			Delegate[] runtime = m_RuntimeCalls.ToArray();
			InvokePersistent(new object[0]);
			foreach (Delegate d in runtime)
			{
				if (AllowInvoke(d.Target))
				{
					((UnityAction)d)();
				}
			}
		}
	}
}

namespace UnityEditor.Events
{
	using UnityEngine.Events;

	// The editor's scene wiring: what the Inspector stores when a Button's On Click () list is filled in.
	// The call's Target must be a UnityEngine.Object; the method is found again by name at Invoke time.
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Void, null);
		}

		public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
		{
			unityEvent.AddPersistent(call, PersistentListenerMode.Int, argument);
		}
	}
}

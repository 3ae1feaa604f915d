// Stand-in for UnityEngine.Animator (headless): parameters are kept in dictionaries and read back; no clips are played.
// A trigger is a bool that SetTrigger sets and ResetTrigger clears (GetBool reads it, as Unity's GetBool does on a trigger).
// Play(state) records the current state, read with GetCurrentAnimatorStateInfo(0).IsName(state).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private string m_Name;
		private float m_NormalizedTime;

		internal AnimatorStateInfo(string name, float normalizedTime)
		{
			m_Name = name;
			m_NormalizedTime = normalizedTime;
		}

		public bool IsName(string name)
		{
			return m_Name != null && (m_Name == name || m_Name.EndsWith("." + name));
		}

		public int shortNameHash
		{
			get { return Animator.StringToHash(m_Name); }
		}

		public float normalizedTime
		{
			get { return m_NormalizedTime; }
		}
	}

	public class Animator : Behaviour
	{
		// Runtime state: a copy made by Instantiate starts from the defaults, as in Unity.
		[NonSerialized]
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		[NonSerialized]
		private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		[NonSerialized]
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		[NonSerialized]
		private string m_State;
		[NonSerialized]
		private float m_StateTime;
		public float speed = 1f;

		public static int StringToHash(string name)
		{
			// Unity hashes with CRC32; any stable hash serves here.
			unchecked
			{
				int h = (int)2166136261;
				foreach (char ch in name ?? "")
				{
					h = (h ^ ch) * 16777619;
				}
				return h;
			}
		}

		public void SetBool(string name, bool value)
		{
			m_Bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool v;
			return m_Bools.TryGetValue(name, out v) && v;
		}

		public void SetTrigger(string name)
		{
			m_Bools[name] = true;
		}

		public void ResetTrigger(string name)
		{
			m_Bools[name] = false;
		}

		public void SetInteger(string name, int value)
		{
			m_Ints[name] = value;
		}

		public int GetInteger(string name)
		{
			int v;
			return m_Ints.TryGetValue(name, out v) ? v : 0;
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float v;
			return m_Floats.TryGetValue(name, out v) ? v : 0f;
		}

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer)
		{
			Play(stateName, layer, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_State = stateName;
			m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(m_State, m_StateTime);
		}
	}
}

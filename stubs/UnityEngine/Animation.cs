// Stand-in for UnityEngine.Animator (headless): bool parameters are kept in a dictionary and read back; no clips are played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Runtime state: a copy made by Instantiate starts from the defaults, as in Unity.
		[NonSerialized]
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			m_Bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool v;
			return m_Bools.TryGetValue(name, out v) && v;
		}
	}
}

// Stand-in for the Adbrix analytics and local-push SDK (IGAWorks) that AdbrixMgr calls: each event, scheduled push and cancelled push is logged with Debug.Log, one line each.
using UnityEngine;

namespace Igaworks
{
	public static class Adbrix
	{
		public static void Retention(string activity)
		{
			Debug.Log("Adbrix retention " + activity);
		}

		public static void FirstTimeExperience(string activity)
		{
			Debug.Log("Adbrix firstTimeExperience " + activity);
		}
	}

	public static class LocalPush
	{
		public static void Set(long seconds, int id)
		{
			Debug.Log("LocalPush set id=" + id + " in " + seconds + "s");
		}

		public static void Cancel(int id)
		{
			Debug.Log("LocalPush cancel id=" + id);
		}
	}
}

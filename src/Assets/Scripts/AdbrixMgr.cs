/*
 * Singleton that forwards activity events to Adbrix and sets or cancels LocalPush entries by id.
 */
using UnityEngine;
using Igaworks;

public class AdbrixMgr : MonoBehaviour
{
	public static AdbrixMgr instance = null;

	private void Awake()
	{
		instance = this;
	}

	public void Adbrix_retention(string activity)
	{
		Adbrix.Retention(activity);
	}

	public void Adbrix_firstTimeExperience(string activity)
	{
		Adbrix.FirstTimeExperience(activity);
	}

	public void SetLocalPush(long seconds, int id)
	{
		LocalPush.Set(seconds, id);
	}

	public void CancelLocalPush(int id)
	{
		LocalPush.Cancel(id);
	}
}

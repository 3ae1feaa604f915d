/*
 * Turns its own GameObject off after a delay, running the wait as a coroutine on itself.
 */
using System.Collections;
using UnityEngine;

public class ActiveCtrl : MonoBehaviour
{
	public void DeActive(float delay)
	{
		this.StartCoroutine(this.DelayAndDeActive(delay));
	}

	private IEnumerator DelayAndDeActive(float delay)
	{
		yield return new WaitForSeconds(delay);

		this.gameObject.SetActive(false);
	}
}

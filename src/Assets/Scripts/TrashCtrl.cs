/*
 * Shows trash at its spot for one second, then flies it in an arc to GameMgr.garbageCan, bumps the
 * can and hides the trash.
 */
using System.Collections;
using UnityEngine;

public class TrashCtrl : MonoBehaviour
{
	public IEnumerator DelayAndFly()
	{
		SpriteRenderer sr = this.GetComponent<SpriteRenderer>();

		sr.sortingOrder = 9;

		yield return new WaitForSeconds(1f);

		// The trash moves from order 9 to 15 for the flight.
		sr.sortingOrder = 15;

		Vector3 start = this.transform.position;
		Vector3 end = GameMgr.instance.garbageCan.transform.position;
		// The middle point sits 2 units above the midpoint, so the three-point path arcs upward.
		Vector3 middle = (start + end) * 0.5f + new Vector3(0, 2f, 0);

		Hashtable ht = new Hashtable();
		ht.Add("path", new Vector3[] { start, middle, end });
		ht.Add("time", 0.7f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		ht.Add("onComplete", "MoveEnd");
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.MoveTo(this.gameObject, ht);
	}

	private void MoveEnd()
	{
		GameMgr.instance.GarbageScaleUp();
		this.gameObject.SetActive(false);
	}
}

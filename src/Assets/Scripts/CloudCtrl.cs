/*
 * Drifts a cloud level to GameMgr.cloudEndPos at a random steady speed, then hides it.
 */
using System.Collections;
using UnityEngine;

public class CloudCtrl : MonoBehaviour
{
	public void Move()
	{
		Vector3 pos = this.transform.position;
		float endX = GameMgr.instance.cloudEndPos.transform.position.x;

		float speed = UnityEngine.Random.Range(0.3f, 0.8f);

		iTween.Stop(this.gameObject);

		Hashtable ht = new Hashtable();
		ht.Add("position", new Vector3(endX, pos.y, pos.z));
		// Time is distance divided by speed, so 6 units at 0.5 per second takes 12 s.
		ht.Add("time", Mathf.Abs(endX - pos.x) / speed);
		ht.Add("easetype", iTween.EaseType.linear);
		ht.Add("onComplete", "Remove");
		iTween.MoveTo(this.gameObject, ht);
	}

	private void Remove()
	{
		this.gameObject.SetActive(false);
	}
}

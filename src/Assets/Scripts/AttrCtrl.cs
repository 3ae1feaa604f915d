/*
 * Flies an attribute object to the pot with iTween. When it arrives, GameMgr removes it by its
 * saved index, or by the object itself for boosts.
 */
using System.Collections;
using UnityEngine;

public class AttrCtrl : MonoBehaviour
{
	public GameObject box;
	public int attrType;

	private int flyIndex;
	private bool isBoost;

	public void Fly(int i, bool isBoost, float delay)
	{
		// Both values are saved because FlyEnd runs later as an iTween callback that takes no
		// arguments.
		this.flyIndex = i;
		this.isBoost = isBoost;

		Hashtable ht = new Hashtable();
		ht.Add("position", GameMgr.instance.pot.transform.position);
		ht.Add("delay", delay);
		ht.Add("time", 0.5f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		ht.Add("onComplete", "FlyEnd");
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.MoveTo(this.gameObject, ht);
	}

	private void FlyEnd()
	{
		if (this.isBoost)
		{
			GameMgr.instance.RemoveAttrForBoost(this.gameObject);
		}
		else
		{
			GameMgr.instance.RemoveAttr(this.flyIndex);
		}
	}
}

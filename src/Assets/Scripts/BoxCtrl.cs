/*
 * Box coroutines. StartLight plays the child light particles after a delay. OpenAndRemove pops the
 * box and hands out a card or material at its spot, then restores and hides the box. A card is
 * chosen only when the chance roll passes and a card slot is empty.
 */
using System.Collections;
using UnityEngine;

public class BoxCtrl : MonoBehaviour
{
	public IEnumerator StartLight(float delay)
	{
		yield return new WaitForSeconds(delay);

		// The box may have been hidden during the wait, and in that case its light is not played.
		if (!this.gameObject.activeInHierarchy)
		{
			yield break;
		}

		this.GetComponentInChildren<ParticleSystem>().Play();
	}

	public IEnumerator OpenAndRemove()
	{
		// 속성은 항아리로 날아가고 상자는 그 자리에서 열린다
		Vector3 oriScale = this.transform.localScale;
		this.transform.SetParent(GameMgr.instance.imgs.transform);

		SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
		int oriOrder = sr.sortingOrder;
		sr.sortingOrder = 17;

		Hashtable ht = new Hashtable();
		ht.Add("scale", oriScale * 1.5f);
		ht.Add("time", 0.3f);
		ht.Add("easetype", iTween.EaseType.easeOutBounce);
		iTween.ScaleTo(this.gameObject, ht);

		yield return new WaitForSeconds(0.3f);

		Vector3 pos = this.transform.position;

		if (this.IsFindCard())
		{
			GameMgr.instance.GetCard(pos);
		}
		else
		{
			GameMgr.instance.GetMaterial(pos);
		}

		// Scale and sorting order are restored before hiding, so the object's next use starts from
		// its original look.
		iTween.Stop(this.gameObject);
		this.transform.localScale = oriScale;
		sr.sortingOrder = oriOrder;
		this.gameObject.SetActive(false);
	}

	private bool IsFindCard()
	{
		// Range(0, 100) gives 0..99, so with chanceRate 30 the rolls 0..29 pass, a 30% chance; at
		// 0 no roll passes, and at 100 or more every roll does.
		if (UnityEngine.Random.Range(0, 100) >= GameMgr.instance.chanceRate.Get())
		{
			return false;
		}

		// A zero in any of the first three _card entries counts as a free slot.
		for (int i = 0; i < 3; i++)
		{
			if (GameMgr.instance._card[i].Get() == 0)
			{
				return true;
			}
		}

		return false;
	}
}

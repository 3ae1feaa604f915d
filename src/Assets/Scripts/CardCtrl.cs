/*
 * Pops a card up at its spot, then flies and shrinks it into a slot marker and parents it there.
 * RemoveCard can interrupt at any time. It sets isRemove, which DelayAndShow checks after each
 * wait, then shrinks the card to zero and hides it when the tween completes.
 */
using System.Collections;
using UnityEngine;

public class CardCtrl : MonoBehaviour
{
	private bool isRemove = false;

	// slot 0-3 : 카드 칸, 4 : 슈퍼 지렁이 칸
	public IEnumerator DelayAndShow(int slot, bool isRandomCard)
	{
		// Cleared here because a reused object may still carry true from its last removal.
		this.isRemove = false;

		// The marker index is slot + 1, so slot 0 uses _cardPos[1] and slot 4 uses _cardPos[5];
		// the array needs at least six entries.
		GameObject cardPos = GameMgr.instance._cardPos[slot + 1];

		// Stopping any tween left from earlier use keeps it from fighting the new scale and move.
		iTween.Stop(this.gameObject);
		this.transform.SetParent(GameMgr.instance.imgs.transform);
		this.transform.localScale = new Vector3(0, 0, 1);

		SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
		sr.sortingOrder = 17;

		Hashtable ht = new Hashtable();
		ht.Add("scale", new Vector3(0.3f, 0.3f, 1));
		ht.Add("time", 0.3f);
		ht.Add("easetype", iTween.EaseType.easeOutBounce);
		iTween.ScaleTo(this.gameObject, ht);

		// 상자에서 나온 카드는 조금 더 보여 준다
		yield return new WaitForSeconds(isRandomCard ? 0.5f : 1f);

		if (this.isRemove)
		{
			yield break;
		}

		Hashtable ht2 = new Hashtable();
		ht2.Add("position", cardPos.transform.position);
		ht2.Add("time", 0.4f);
		ht2.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(this.gameObject, ht2);

		Hashtable ht3 = new Hashtable();
		ht3.Add("scale", new Vector3(0.15f, 0.15f, 1));
		ht3.Add("time", 0.4f);
		ht3.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.ScaleTo(this.gameObject, ht3);

		yield return new WaitForSeconds(0.5f);

		if (this.isRemove)
		{
			yield break;
		}

		// The card snaps to the exact marker position and scale after the 0.4 s tweens, then drops
		// to order 11 under the flying order 17.
		iTween.Stop(this.gameObject);
		this.transform.position = cardPos.transform.position;
		this.transform.localScale = new Vector3(0.15f, 0.15f, 1);
		this.transform.SetParent(cardPos.transform);
		sr.sortingOrder = 11;
	}

	public void RemoveCard()
	{
		this.isRemove = true;

		iTween.Stop(this.gameObject);

		Hashtable ht = new Hashtable();
		ht.Add("scale", new Vector3(0, 0, 1));
		ht.Add("time", 0.3f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		// iTween calls Remove by name on this object once the shrink ends.
		ht.Add("onComplete", "Remove");
		iTween.ScaleTo(this.gameObject, ht);
	}

	private void Remove()
	{
		this.gameObject.SetActive(false);
	}
}

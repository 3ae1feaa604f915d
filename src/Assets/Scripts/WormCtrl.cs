/*
 * Runs the worm boost. It lays random attribute objects between GameMgr's first and last worm
 * positions, then moves the worm onto each one while GameMgr removes it and plays the eat sound.
 * The worm then moves on to the end point and reports to GameMgr with count. A super worm is
 * tinted green and eats twice as many.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WormCtrl : MonoBehaviour
{
	private float biteTime = 0.12f;

	// count : 이번 지렁이 뒤에 남은 지렁이 수
	public void MoveIn(bool isSuper, int count)
	{
		this.StopAllCoroutines();
		this.StartCoroutine(this.EatAttr(isSuper, count));
	}

	private IEnumerator EatAttr(bool isSuper, int count)
	{
		GameObject[] wormPos = GameMgr.instance.wormPos;
		Vector3 startPos = wormPos[0].transform.position;
		Vector3 endPos = wormPos[wormPos.Length - 1].transform.position;

		// The Color32 is cast to Color so that both branches of the conditional have the same
		// type.
		this.GetComponent<SpriteRenderer>().color = isSuper ? (Color)new Color32(0, 255, 1, 255) : new Color(1, 1, 1, 1);

		this.transform.position = startPos;

		// 지렁이가 먹을 속성을 길 위에 놓는다
		int eatCount = isSuper ? GameMgr.GEMSIZE * 2 : GameMgr.GEMSIZE;
		List<GameObject> _food = new List<GameObject>();

		for (int i = 0; i < eatCount; i++)
		{
			// The spacing is (i + 1) / (eatCount + 1), which keeps both ends free; with 4
			// attributes they sit at 0.2, 0.4, 0.6 and 0.8 of the way.
			Vector3 pos = Vector3.Lerp(startPos, endPos, (float)(i + 1) / (eatCount + 1));

			// The int Range excludes its upper bound, so this picks Attr_1 to Attr_5.
			GameObject o = GameMgr.instance.GetAttr("Attr_" + UnityEngine.Random.Range(1, 6), pos);
			o.transform.localScale = new Vector3(0.6f, 0.6f, 1);

			SpriteRenderer osr = o.GetComponent<SpriteRenderer>();
			osr.sortingOrder = 17;
			// maskInteraction None keeps any sprite mask from clipping these attributes.
			osr.maskInteraction = SpriteMaskInteraction.None;

			_food.Add(o);
		}

		for (int i = 0; i < _food.Count; i++)
		{
			Vector3 from = this.transform.position;
			Vector3 to = _food[i].transform.position;

			for (float t = 0; t < 1; t += Time.deltaTime / this.biteTime)
			{
				this.transform.position = Vector3.Lerp(from, to, t);
				yield return null;
			}

			this.transform.position = to;

			GameMgr.instance.RemoveAttrForBoost(_food[i]);
			GameMgr.instance.EatSound();
		}

		Vector3 last = this.transform.position;

		for (float t = 0; t < 1; t += Time.deltaTime / this.biteTime)
		{
			this.transform.position = Vector3.Lerp(last, endPos, t);
			yield return null;
		}

		// The worm is moved back to the start before hiding.
		this.transform.position = startPos;

		// count, the number of worms still to come, is passed straight to GameMgr.
		GameMgr.instance.AddPointEndForBoost(count);

		this.gameObject.SetActive(false);
	}
}

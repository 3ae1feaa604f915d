/*
 * Pops this Text up just right of another Text and slides it 0.5 units right, then after 2 seconds
 * fades it out and hides it. Show must run first, since the fade chain starts only from the slide
 * tween's completion callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MoneyDiffCtrl : MonoBehaviour
{
	private Vector2 oriPos;

	public void Show(Text t) {
		Color c = gameObject.GetComponent<Text> ().color; 
		c.a = 1f;
		gameObject.GetComponent<Text> ().color = c;
		Vector2 pos = t.gameObject.GetComponent<RectTransform> ().anchoredPosition;
		// Adding preferredWidth places this label past the end of t's rendered string.
		pos += new Vector2 (t.preferredWidth, 0);
		gameObject.GetComponent<RectTransform> ().anchoredPosition = pos;

		Hashtable param = new Hashtable ();
		param.Add ("amount", new Vector3 (0.5f, 0, 0));
		param.Add ("time", 0.7f);
		param.Add ("onComplete", "DelayAndFadeOut");
		iTween.MoveBy (gameObject, param);
			
	}

	IEnumerator DelayAndFadeOut() {
		yield return new WaitForSeconds (2f);
		StartCoroutine (FadeOut ());
	}
	IEnumerator FadeOut() {
		for (float alpha = 1f; alpha >= 0; alpha -= 0.1f) {
			Color c = gameObject.GetComponent<Text> ().color;
			c.a = alpha;
			gameObject.GetComponent<Text> ().color = c;
			yield return null;
		}
		// Stops any leftover tween so nothing moves the label after its position is reset.
		iTween.Stop (gameObject);
		gameObject.GetComponent<RectTransform> ().anchoredPosition = oriPos;
		gameObject.SetActive (false);
	}
}

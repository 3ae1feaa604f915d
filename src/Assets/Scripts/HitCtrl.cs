/*
 * Shows a hit-count label that blinks and shakes on enable, settles back at its rest position,
 * then fades out and deactivates itself so it can be enabled again for the next hit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;

public class HitCtrl : MonoBehaviour {
	Vector3 oriPos = new Vector3(0f, 0f, 0f);
	Color oriColor = new Color(1f, 1f, 1f, 1f);

	StringBuilder sb;
	Text t;

	void OnEnable() {
		// Rest position and color are captured on the first enable only, so each later run
		// restores the label to those first values.
		if (t == null) {
			t = gameObject.GetComponent<Text>();
			oriPos = gameObject.transform.position;
			oriColor = t.color;
		}

		t.text = string.Format(DataMgr.instance.GetLocalText("hit"), GameMgr.instance.hitCount.ToString());
		Move();
	}

	/// <summary>
	/// Clears pending tweens and coroutines so a re-enable starts from a clean state.
	/// </summary>
	void OnDisable() {
		StopAllCoroutines();
		iTween.Stop(gameObject);
	}

	void Move() {
		gameObject.transform.position = oriPos;
		t.color = oriColor;
		StartCoroutine(BlinkText());
		Shake();

		// After the 0.2 s shake, snaps back to oriPos at 0.8 s; iTween then calls Inactive by name
		// to begin the fade-out.
		var arg = new Hashtable();
		arg.Add("position", oriPos);
		arg.Add("delay", 0.8f);
		arg.Add("time", 0.1f);
		arg.Add("easetype", iTween.EaseType.easeInQuad);
		arg.Add("onComplete", "Inactive");
		iTween.MoveTo(gameObject, arg);
	}

	IEnumerator FadeInText() {
		Color c = t.color;
		for (float f = 0f; f < 1f; f += 0.1f) {
			c = t.color;
			c.a = f;
			t.color = c;
			yield return null;
		}
		c.a = 1f;
		t.color = c;
	}

	IEnumerator FadeOutText() {
		Color c = t.color;
		for (float f = t.color.a; f >= 0f; f -= 0.1f) {
			c = t.color;
			c.a = f;
			t.color = c;
			yield return null;
		}
		c.a = 0f;
		t.color = c;

		this.gameObject.SetActive(false);
	}

	void Shake() {
		iTween.ShakePosition(gameObject, new Vector3(0.2f, 0.2f, 0f), 0.2f);
	}

	/// <summary>
	/// Ten cycles of 0.1 s alternate white and the original RGB for about one second, keeping
	/// whatever alpha is current.
	/// </summary>
	IEnumerator BlinkText() {
		Color c = t.color;
		for (int i = 0; i < 10; i++) {
			t.color = new Color(1f, 1f, 1f, t.color.a);
			yield return new WaitForSeconds(0.05f);
			t.color = new Color(c.r, c.g, c.b, t.color.a);
			yield return new WaitForSeconds(0.05f);
		}
	}

	void Inactive() {
		StartCoroutine(FadeOutText());
	}
}

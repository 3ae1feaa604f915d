/*
 * Drives the ginseng harvest presentation using shared values from GameMgr.instance. The ginseng
 * sprite either flies out of the pot or drops into view. A second GinsengCtrl, on
 * GameMgr.instance.ginsengInfo, fills in the info card, slides it in and fades the backdrop panel.
 * From the sprite's MoveDown, the tween callback ShowGinsengInfo hands control to the card's
 * ShowInfo. A three-second timer on the sprite then hides it and calls the card's
 * ResetInfoPosition, whose fade-out counts the harvest, may advance the tutorial and hides the
 * card.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using System.Linq;

public class GinsengCtrl : MonoBehaviour {
	/// <summary>
	/// Starts at the pot and tweens to ginsengOutPos over one second; iTween then calls Remove by
	/// name, so renaming Remove stops the sprite from being hidden.
	/// </summary>
	public void Jump() {
		gameObject.transform.position = GameMgr.instance.pot.transform.position;
		var arg = new Hashtable();
		arg.Add("position", GameMgr.instance.ginsengOutPos.transform);
		arg.Add("time", 1f);
		arg.Add("onComplete", "Remove");
		iTween.MoveTo(gameObject, arg);
	}

	void Remove() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Drops 19.6 units in 0.3 s, after which iTween calls ShowGinsengInfo by name; ResetPosition
	/// starts at the same moment, so its 3 s wait counts from the start of the drop, not from when
	/// the card appears.
	/// </summary>
	public void MoveDown() {
		var arg = new Hashtable();
		arg.Add("amount", new Vector3(0f, -19.6f, 0f));
		arg.Add("time", 0.3f);
		arg.Add("easeType", iTween.EaseType.linear);
		arg.Add("onComplete", "ShowGinsengInfo");
		iTween.MoveBy(gameObject, arg);
		StartCoroutine(ResetPosition());
	}

	IEnumerator ResetPosition() {
		yield return new WaitForSeconds(3f);

		// Returns the sprite to the hide anchor so the next MoveDown starts from there, then tells
		// the card instance to close.
		gameObject.GetComponent<RectTransform>().anchoredPosition = GameMgr.instance.ginsengHidePos.GetComponent<RectTransform>().anchoredPosition;
		gameObject.SetActive(false);
		GameMgr.instance.ginsengInfo.GetComponent<GinsengCtrl>().ResetInfoPosition();
	}

	void ShowGinsengInfo() {
		SoundMgr.instance.PlaySound(SoundMgr.instance.s_obtain);
		GameMgr.instance.ginsengInfo.SetActive(true);
		GameMgr.instance.ginsengInfo.GetComponent<GinsengCtrl>().ShowInfo();
	}

	/// <summary>
	/// Fills each child Text chosen by its object name; a child matching none of the names keeps
	/// its text, and the shared StringBuilder is cleared before each use.
	/// </summary>
	public void ShowInfo() {
		var sb = new StringBuilder();

		Text[] texts = gameObject.GetComponentsInChildren<Text>();
		foreach (var t in texts) {
			if (t.name.Equals("GinsengNew")) {
				if (GameMgr.instance.isNewGinseng) {
					t.text = "NEW!!";
					// Starts an endless pulse on the NEW label that ends only when
					// ResetInfoPosition stops it.
					ScaleDown(t.gameObject);
				}
				else {
					t.text = string.Empty;
				}
			}

			if (t.name.Equals("GinsengYear")) {
				t.text = string.Format(DataMgr.instance.GetLocalText("yearsOld"), GameMgr.instance.year.Get());
			}

			if (t.name.Equals("GinsengName")) {
				sb.Length = 0;
				sb.Append("ginsengName_");
				sb.Append(GameMgr.instance.ginsengId.ToString());
				t.text = DataMgr.instance.GetLocalText(sb.ToString());
			}
			
			if (t.name.Equals("GinsengStar")) {
				sb.Length = 0;
				sb.Append("★★★★★★");
				t.text = sb.ToString();
			}

			if (t.name.Equals("GinsengPrice")) {
				sb.Length = 0;
				sb.Append(GameMgr.instance.obtainMoney.ToString());

				// xVal is zeroed once shown, so the multiplier line appears for one harvest only;
				// with xVal 2, the line formats oriObtainMoney and 2 beneath obtainMoney.
				if (GameMgr.instance.xVal > 0) {
					sb.Append("\n");
					sb.Append(string.Format(DataMgr.instance.GetLocalText("xVal"), GameMgr.instance.oriObtainMoney.ToString(), GameMgr.instance.xVal.ToString()));
					GameMgr.instance.xVal = 0;
				}

				if (GameMgr.instance.isFirstHiddenObtain) {
					sb.Append("\n");
					sb.Append(DataMgr.instance.GetLocalText("firstHiddenBonus"));
				}
				
				t.text = string.Format(DataMgr.instance.GetLocalText("price"), sb.ToString());
			}

			if (t.name.Equals("GinsengSay")) {
				sb.Length = 0;
				sb.Append("ginsengSay_");
				sb.Append(GameMgr.instance.ginsengId.ToString());
				t.text = DataMgr.instance.GetLocalText(sb.ToString());
			}
		}
		
		// Slides the card 11.85 units right in 0.2 s while the backdrop fades in alongside.
		var arg = new Hashtable();
		arg.Add("amount", new Vector3(11.85f, 0f, 0f));
		arg.Add("time", 0.2f);
		iTween.MoveBy(gameObject, arg);
		StartCoroutine(FadeIn(GameMgr.instance.ginsengPanel));
	}
	
	/// <summary>
	/// Raises alpha by 0.1 per frame from 0 until it passes 0.7, leaving the panel partly
	/// see-through.
	/// </summary>
	IEnumerator FadeIn(GameObject panel) {
		float alpha = 0f;
		while (alpha <= 0.7f) {
			Color c = panel.GetComponent<Image>().color;
			c.a = alpha;
			panel.GetComponent<Image>().color = c;

			yield return null;

			alpha += 0.1f;
		}
	}

	/// <summary>
	/// Lowers alpha by 0.1 per frame from its current value until it drops below zero, then
	/// finishes the harvest.
	/// </summary>
	IEnumerator FadeOut(GameObject panel) {
		float alpha = panel.GetComponent<Image>().color.a;
		while (alpha >= 0f) {
			Color c = panel.GetComponent<Image>().color;
			c.a = alpha;
			panel.GetComponent<Image>().color = c;

			yield return null;

			alpha -= 0.1f;
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so the first harvest stores 1.
		int count = PlayerPrefs.GetInt("ginsengCount");
		count++;
		PlayerPrefs.SetInt("ginsengCount", count);

		// While tutorialStep is below 4, each closed card advances it one step, saves it and shows
		// the next tutorial.
		if (GameMgr.instance.tutorialStep < 4) {
			GameMgr.instance.tutorialStep++;
			DataMgr.instance.user.SetTutorialStep(GameMgr.instance.tutorialStep);
			GameMgr.instance.isWaitShowStart = true;
			GameMgr.instance.ShowTutorial(30, string.Empty);
		}

		GameMgr.instance.ginsengInfo.SetActive(false);
	}

	/// <summary>
	/// Runs on the card instance; the FadeOut it starts deactivates the card when done.
	/// </summary>
	public void ResetInfoPosition() {
		if (GameMgr.instance.isNewGinseng) {
			iTween.Stop(GameMgr.instance.ginsengNew);
		}
		gameObject.GetComponent<RectTransform>().anchoredPosition = GameMgr.instance.ginsengInfoHidePos.GetComponent<RectTransform>().anchoredPosition;
		StartCoroutine(FadeOut(GameMgr.instance.ginsengPanel));
	}

	/// <summary>
	/// ScaleDown and ScaleUp call each other through iTween callbacks, alternating half and full
	/// scale every 0.3 s; onCompleteTarget sends the callback to this component instead of the
	/// scaled Text object.
	/// </summary>
	void ScaleDown(GameObject obj) {
		var arg = new Hashtable();
		arg.Add("scale", new Vector3(0.5f, 0.5f, 1f));
		arg.Add("time", 0.3f);
		arg.Add("onComplete", "ScaleUp");
		arg.Add("onCompleteParams", obj);
		arg.Add("onCompleteTarget", gameObject);
		iTween.ScaleTo(obj, arg);
	}

	void ScaleUp(GameObject obj) {
		var arg = new Hashtable();
		arg.Add("scale", new Vector3(1f, 1f, 1f));
		arg.Add("time", 0.3f);
		arg.Add("onComplete", "ScaleDown");
		arg.Add("onCompleteParams", obj);
		arg.Add("onCompleteTarget", gameObject);
		iTween.ScaleTo(obj, arg);
	}
}

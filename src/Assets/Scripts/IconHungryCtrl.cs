/*
 * Keeps an icon hovering 1.5 units above a target and opens that target's pet panel on click. Init
 * names the icon, stores id and target, and rewires its button, while OnEnable places the icon
 * only when a target is set. IconAction waits 0.2 seconds, then IconAction1 and IconAction2 bob it
 * 0.2 units up and down through onComplete callbacks until OnDisable stops them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;

public class IconHungryCtrl : MonoBehaviour {
	public int id;
	public GameObject target;

	Vector3 pos;
	
	void OnEnable() {
		if (target != null) {
			Vector3 v = target.transform.position;
			v += new Vector3(0f, 1.5f, 0f);
			gameObject.transform.position = v;
		}
	}

	void OnDisable() {
		iTween.Stop(gameObject);
		StopAllCoroutines();
	}

	public void Init(int id, GameObject target) {

		var sb = new StringBuilder();
		sb.Append("HungryIcon_");
		sb.Append(id.ToString());
		gameObject.name = sb.ToString();

		this.id = id;
		this.target = target;

		Button btn = gameObject.GetComponentInChildren<Button>();
		// Clearing old listeners first keeps a reused icon from also opening the panel for an
		// earlier id.
		btn.onClick.RemoveAllListeners();
		btn.onClick.AddListener(delegate { GameMgr.instance.OpenPetPanel(id); });
	}

	public void IconAction() {
		StartCoroutine(IconActionStart());
	}

	IEnumerator IconActionStart() {
		yield return new WaitForSeconds(0.2f);

		IconAction1();
	}

	public void IconAction1() {
		var arg = new Hashtable();
		arg.Add("amount", new Vector3(0f, 0.2f, 0f));
		arg.Add("time", 0.5f);
		arg.Add("delay", 1f);
		arg.Add("onComplete", "IconAction2");
		iTween.MoveBy(gameObject, arg);
	}

	void IconAction2() {
		var arg = new Hashtable();
		arg.Add("amount", new Vector3(0f, -0.2f, 0f));
		arg.Add("time", 0.5f);
		arg.Add("onComplete", "IconAction1");
		iTween.MoveBy(gameObject, arg);
	}
}

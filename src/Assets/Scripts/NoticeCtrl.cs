/*
 * Pulses the object between 0.5 and 0.7 scale while it is enabled, with ScaleUp and ScaleDown
 * chaining each other as iTween completion callbacks.
 */
using System.Collections;
using UnityEngine;

public class NoticeCtrl : MonoBehaviour {

	void OnEnable () {
		gameObject.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		ScaleUp ();
	}
		
	void ScaleUp() {
		Hashtable param = new Hashtable ();
		param.Add ("scale", new Vector3 (0.7f, 0.7f, 1));
		param.Add ("time", 0.3f);
		param.Add ("onComplete", "ScaleDown");
		iTween.ScaleTo (gameObject, param);
	}

	void ScaleDown() {
		Hashtable param = new Hashtable ();
		param.Add ("scale", new Vector3 (0.5f, 0.5f, 1));
		param.Add ("time", 0.3f);
		param.Add ("onComplete", "ScaleUp");
		iTween.ScaleTo (gameObject, param);
	}

	private void OnDisable() {
		// Stopping the tween breaks the callback loop.
		iTween.Stop (gameObject);
	}
}

/*
 * Paces the object along x forever: Move tweens it to a random whole-number x from -2 to 2 after a
 * 3-second pause, then calls itself by name, while SetDirection turns the facing when that pause
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class ManCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Move ();
	}

	void Move() {
		int targetX = UnityEngine.Random.Range (-2, 3);
		StartCoroutine (SetDirection (targetX));
		Hashtable param = new Hashtable ();
		param.Add ("position", new Vector3 (targetX, gameObject.transform.position.y, gameObject.transform.position.z));
		param.Add ("time", 3f);
		param.Add ("delay", 3f);
		param.Add ("easeType", iTween.EaseType.linear);
		param.Add ("onComplete", "Move");
		iTween.MoveTo (gameObject, param);

	}
	IEnumerator SetDirection(int targetX) {
		yield return new WaitForSeconds (3f);

		// Checked after the 3-second wait, so it compares against the x the tween starts from.
		if (targetX < gameObject.transform.position.x) {
			gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
		} else {
			gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}
}

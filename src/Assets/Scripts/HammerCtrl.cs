/*
 * Rocks the GameObject on its z axis forever with iTween, where each rotation's onComplete names
 * the next method by string, so HammerDown and HammerUp call each other in a loop.
 */
using UnityEngine;
using System.Collections;

public class HammerCtrl : MonoBehaviour {
	void Start () {
		HammerStart();
	}

	void HammerStart() {
		var arg = new Hashtable();
		arg.Add("rotation", new Vector3(0f, 0f, 20f));
		arg.Add("time", 0.7f);
		arg.Add("onComplete", "HammerDown");
		iTween.RotateTo(gameObject, arg);
	}

	void HammerDown() {
		var arg = new Hashtable();
		arg.Add("rotation", new Vector3(0f, 0f, -30f));
		arg.Add("time", 0.1f);
		arg.Add("easetype", iTween.EaseType.linear);
		arg.Add("onComplete", "HammerUp");
		iTween.RotateTo(gameObject, arg);
	}

	void HammerUp() {
		var arg = new Hashtable();
		// Holds the struck -30 degree pose for 0.3 seconds before lifting back to 20.
		arg.Add("delay", 0.3f);
		arg.Add("rotation", new Vector3(0f, 0f, 20f));
		arg.Add("time", 0.5f);
		arg.Add("onComplete", "HammerDown");

		iTween.RotateTo(gameObject, arg);
	}
}

/*
 * Blinks the first child Text between empty and "LOADING..." every 0.3 seconds, for as long as
 * this object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingTextCtrl : MonoBehaviour 
{

	void Awake () 
	{
		StartCoroutine(StartBlink());
	}

	IEnumerator StartBlink() {

		Text t = gameObject.GetComponentInChildren<Text>();

		while(gameObject.activeSelf) {

            yield return new WaitForSeconds(0.3f);

            if(t != null)
                t.text = string.Empty;

			yield return new WaitForSeconds (0.3f);

			if (t != null)
				t.text = "LOADING...";
		}
	}

}

/*
 * Flies a collected item sprite along a curved path to the gold icon or the inventory button, then
 * credits the user. Fly builds three Bezier control points, Move samples the curve into an iTween
 * path, and MoveEnd grants the reward and hides the object when the tween completes. DelayAndFly
 * first holds the sprite at sorting order 9 for one second.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class MatCtrl : MonoBehaviour
{
	List<Vector3> _bezierPt = new List<Vector3>();

	private float journeyTime;

	private float easeVal;

	private float startTime;

	private bool isFly;

	public DataType.MATERIAL_TYPE type;
	public bool isGold;

	public IEnumerator DelayAndFly() {
		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer> ();
		sr.sortingOrder = 9;
		yield return new WaitForSeconds (1f);
		sr.sortingOrder = 15;
		Fly ();
	}

	public void Fly() {
		_bezierPt.Clear ();
		_bezierPt.Add(gameObject.transform.position);
		if(isGold)
			_bezierPt.Add(GameMgr.instance.goldIcon.transform.position);
		else
			_bezierPt.Add(GameMgr.instance.invenButton.transform.position);
        // Inserted at index 1 as the middle control point: 0.9 times the sum of start and end,
        // plus a random offset of 1 to 9 in x and -10 to -7 in y.
        _bezierPt.Insert(1, ((_bezierPt[0] + _bezierPt[_bezierPt.Count - 1]) * 0.9f) + new Vector3(UnityEngine.Random.Range(1, 10), UnityEngine.Random.Range(-10, -6), 0));


		Move ();
	}

	void Move() {

		List<Vector3> points = new List<Vector3> ();

		for (float i = 0; i < 1; i += 0.1f) {
			points.Add (GetBezierPoint (i));
		}
		// Appended so that the path ends exactly on the target.
		points.Add (_bezierPt [2]);

		Hashtable param = new Hashtable ();
		param.Add ("path", points.ToArray());
		param.Add ("time", 0.7f);
		param.Add ("easetype", iTween.EaseType.easeInQuad);
		param.Add ("onComplete", "MoveEnd");
		param.Add ("onCompleteTarget", gameObject);
		iTween.MoveTo (gameObject, param);
	}

	void MoveEnd() {
		if (isGold) {
			GameMgr.instance.GoldIconScaleUp ();
			DataMgr.instance.user.AddGold (new DataType.IVal(100));
		} else {
			GameMgr.instance.InvenScaleUp ();
			SoundMgr.instance.PlaySound (SoundMgr.instance.s_chest);
			if (type == DataType.MATERIAL_TYPE.FOOD)
				DataMgr.instance.user.AddFood (1, true);
			else
				DataMgr.instance.user.AddMaterialCount (type, 1, true);

		}
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Bernstein form; with the three points Fly sets, this is P0(1-t)² + 2P1·t(1-t) + P2·t², so
	/// t=0.5 gives 0.25P0 + 0.5P1 + 0.25P2.
	/// </summary>
	private Vector3 GetBezierPoint(float t) 
	{
		Vector3 val1 = _bezierPt[0] * Mathf.Pow(1 - t, _bezierPt.Count - 1); // 시작값
		Vector3 val2 = new Vector3 (0, 0, 0);
        for (int i = 0; i < _bezierPt.Count - 2; i++)
        {
			val2 += (_bezierPt.Count - 1) * _bezierPt[i + 1] * Mathf.Pow(t, i + 1) * Mathf.Pow(1 - t, _bezierPt.Count - (i + 2));
        }
		Vector3 val3 = _bezierPt[_bezierPt.Count - 1] * Mathf.Pow(t, _bezierPt.Count - 1); // 끝값
		return val1 + val2 + val3;
	}
}

/*
 * Animates a text object in two ways. MoveIn slides it in from the right, holds it, slides it out
 * left and hides it. ScaleUp pops it from zero, holds it, shrinks it and hides it. Init saves the
 * resting position and scale on first use; each animation starts from those values, and Hide
 * returns to them. The steps chain through iTween onComplete calls: Show to MoveOut to Hide, and
 * ScaleUp to ScaleDown to Hide.
 */
using System.Collections;
using UnityEngine;

public class TextCtrl : MonoBehaviour
{
	private bool isInit = false;
	private Vector3 oriPos;
	private Vector3 oriScale;
	/// <summary>
	/// The horizontal offset: the text enters 11 units to the right of its rest position and leaves
	/// 11 units to the left.
	/// </summary>
	private Vector3 moveDistance = new Vector3(11f, 0, 0);
	private int showTime;

	private void Init()
	{
		// Saved only once, so a later call made mid-animation does not record a displaced
		// position.
		if (this.isInit)
		{
			return;
		}

		this.isInit = true;
		this.oriPos = this.transform.position;
		this.oriScale = this.transform.localScale;
	}

	public void MoveIn()
	{
		this.Show(0);
	}

	public void DealyAndMoveIn()
	{
		this.Show(0.5f);
	}

	private void Show(float delay)
	{
		this.Init();

		// Stopping the running tween lets a new call restart the animation from the beginning.
		iTween.Stop(this.gameObject);
		this.gameObject.SetActive(true);
		this.transform.localScale = this.oriScale;
		this.transform.position = this.oriPos + this.moveDistance;

		Hashtable ht = new Hashtable();
		ht.Add("position", this.oriPos);
		ht.Add("delay", delay);
		ht.Add("time", 0.3f);
		ht.Add("easetype", iTween.EaseType.easeOutQuart);
		ht.Add("onComplete", "MoveOut");
		iTween.MoveTo(this.gameObject, ht);
	}

	private void MoveOut()
	{
		Hashtable ht = new Hashtable();
		ht.Add("position", this.oriPos - this.moveDistance);
		ht.Add("delay", 1f);
		ht.Add("time", 0.3f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		ht.Add("onComplete", "Hide");
		iTween.MoveTo(this.gameObject, ht);
	}

	// showTime 초 동안 보여 준다
	public void ScaleUp(int showTime)
	{
		this.Init();

		this.showTime = showTime;

		iTween.Stop(this.gameObject);
		this.gameObject.SetActive(true);
		this.transform.position = this.oriPos;
		this.transform.localScale = new Vector3(0, 0, 1);

		Hashtable ht = new Hashtable();
		ht.Add("scale", this.oriScale);
		ht.Add("time", 0.5f);
		ht.Add("easetype", iTween.EaseType.easeOutElastic);
		ht.Add("onComplete", "ScaleDown");
		iTween.ScaleTo(this.gameObject, ht);
	}

	private void ScaleDown()
	{
		Hashtable ht = new Hashtable();
		ht.Add("scale", new Vector3(0, 0, 1));
		// The delay is showTime minus the 0.5 s grow and 0.2 s shrink. For showTime 3, the delay
		// is 2.3 and the total is 3.0 s; for 0, the delay is 0 and the total is 0.7 s.
		ht.Add("delay", Mathf.Max(this.showTime - 0.7f, 0));
		ht.Add("time", 0.2f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		ht.Add("onComplete", "Hide");
		iTween.ScaleTo(this.gameObject, ht);
	}

	private void Hide()
	{
		this.gameObject.SetActive(false);
		this.transform.position = this.oriPos;
		this.transform.localScale = this.oriScale;
	}
}

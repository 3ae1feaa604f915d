/*
 * Counts a construction timer down once per second in its child Text. Each tick clamps the time to
 * GameMgr's current remaining time, so a speed-up elsewhere shortens it at once. A house timer
 * completes through the user data; an item timer restores its target's colour and removes the
 * icon.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ConstructionCtrl : MonoBehaviour
{
	public DataType.AD_TYPE type;
	public double time;
	public GameObject target;

	private Text timeText;

	public void StartTimer()
	{
		// StartTimer must run before the countdown shows anything, because timeText is looked up
		// only here.
		this.timeText = this.GetComponentInChildren<Text>();
		this.StartCoroutine(this.Timer());
	}

	private IEnumerator Timer()
	{
		do
		{
			this.ShowTime();

			yield return new WaitForSeconds(1);

			// 집을 바꾸면 예전 건물은 없어진다
			if (this.target == null)
			{
				Destroy(this.gameObject);
				yield break;
			}

			this.time--;

			double remain = this.type == DataType.AD_TYPE.CONSTRUCT_VIDEO ? GameMgr.instance.houseConstructTime : GameMgr.instance.itemConstructTime;

			// Clamping example: time 100 with houseConstructTime 40 becomes 40.
			if (remain < this.time)
			{
				this.time = remain;
			}
		}
		while (this.time > 0);

		// A fractional time can step below zero, so it is set back to 0 for the final display.
		this.time = 0;
		this.ShowTime();

		if (this.type == DataType.AD_TYPE.CONSTRUCT_VIDEO)
		{
			// RemoveHouseConstructIcon 에서 이 아이콘을 지운다
			DataMgr.instance.user.ConstructCompleteNow();
		}
		else
		{
			SpriteRenderer sr = this.target.GetComponentInChildren<SpriteRenderer>();
			sr.material.color = new Color(1, 1, 1, 1);

			Destroy(this.gameObject);
		}
	}

	private void ShowTime()
	{
		this.timeText.text = GameMgr.instance.tutorialPanel.GetComponent<tutorialCtrl>().GetRemainTime(this.time);
	}
}

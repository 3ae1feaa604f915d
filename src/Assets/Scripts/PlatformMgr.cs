/*
 * Wraps Unity's Social API for sign-in, score and achievement reports, and the built-in UIs.
 * Reports are dropped while the local user is not authenticated. Board and achievement numbers are
 * turned into string ids before each report.
 */
using UnityEngine;
using DataType;

public class PlatformMgr : MonoBehaviour
{
	public static PlatformMgr instance = null;

	private void Awake()
	{
		instance = this;
	}

	public void SignIn()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			Debug.Log("PlatformMgr SignIn : " + success);
		});
	}

	public void ReportScore(int board, int score)
	{
		if (!Social.localUser.authenticated)
		{
			return;
		}

		Social.ReportScore(score, this.GetLeaderboardId(board), (bool success) =>
		{
			Debug.Log("PlatformMgr ReportScore " + board + " : " + score + " " + success);
		});
	}

	public void UnlockAchievement(int id, float progress)
	{
		if (!Social.localUser.authenticated)
		{
			return;
		}

		Social.ReportProgress(this.GetAchievementId(id), progress, (bool success) =>
		{
			Debug.Log("PlatformMgr UnlockAchievement " + id + " : " + progress + " " + success);
		});
	}

	public void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievementUI()
	{
		Social.ShowAchievementsUI();
	}

	private string GetLeaderboardId(int board)
	{
		switch (board)
		{
			case 1:
				return "leaderboard_sum_year";
		}

		// Other boards fall back to the number, so board 3 becomes "leaderboard_3".
		return "leaderboard_" + board;
	}

	private string GetAchievementId(int id)
	{
		switch (id)
		{
			case ACHIEVEMENT_ID.oneG:
				return "achievement_one_g";
			case ACHIEVEMENT_ID.oneH:
				return "achievement_one_h";
			case ACHIEVEMENT_ID.oneC:
				return "achievement_one_c";
			case ACHIEVEMENT_ID.oneF:
				return "achievement_one_f";
			// 5 has no ACHIEVEMENT_ID constant. Unlisted numbers fall back to the number, so 7
			// becomes "achievement_7".
			case 5:
				return "achievement_first_random_card";
		}

		return "achievement_" + id;
	}
}

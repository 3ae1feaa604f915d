// Stand-in for UnityEngine.Social (Unity's own social API) over a local, in-memory platform, like Unity's "Local" one:
// Authenticate signs in a local player; ReportScore keeps every score per board; ReportProgress keeps each achievement's
// highest progress (100 or more = completed); LoadScores/LoadAchievements answer from them; Show*UI print them with
// Debug.Log. Callbacks are answered at once. Social.Reset() (internal) signs out and forgets everything (for Engine.Reset).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		long value { get; }
		DateTime date { get; }
		string userID { get; }
		int rank { get; }
	}

	public interface IAchievement
	{
		string id { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		internal bool m_Authenticated;

		public string id
		{
			// Fixed in this stub, whereas on Unity the active social platform supplies the
			// player's id.
			get { return "0"; }
		}

		public bool authenticated
		{
			get { return m_Authenticated; }
		}

		public void Authenticate(Action<bool> callback)
		{
			// Always signs in and calls back true at once, whereas on Unity the active platform
			// decides and sign-in can fail.
			m_Authenticated = true;
			if (callback != null)
			{
				callback(true);
			}
		}
	}

	public class Score : IScore
	{
		internal int m_Rank;

		public Score(string leaderboardID, long value, string userID, DateTime date)
		{
			this.leaderboardID = leaderboardID;
			this.value = value;
			this.userID = userID;
			this.date = date;
		}

		public string leaderboardID { get; set; }
		public long value { get; set; }
		public DateTime date { get; private set; }
		public string userID { get; private set; }

		public int rank
		{
			get { return m_Rank; }
		}
	}

	public class Achievement : IAchievement
	{
		public Achievement(string id, double percentCompleted)
		{
			this.id = id;
			this.percentCompleted = percentCompleted;
		}

		public string id { get; set; }
		public double percentCompleted { get; set; }

		public bool completed
		{
			get { return percentCompleted >= 100.0; }
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms.Impl;

	public static class Social
	{
		private static readonly LocalUser s_LocalUser = new LocalUser();
		private static readonly List<Score> s_Scores = new List<Score>();
		private static readonly List<Achievement> s_Achievements = new List<Achievement>();

		public static ILocalUser localUser
		{
			get { return s_LocalUser; }
		}

		private static bool VerifyUser(Action<bool> callback)
		{
			if (s_LocalUser.authenticated)
			{
				return true;
			}
			Debug.LogError("You need to authenticate the local user first");
			if (callback != null)
			{
				callback(false);
			}
			return false;
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!VerifyUser(callback))
			{
				return;
			}
			s_Scores.Add(new Score(board, score, s_LocalUser.id, DateTime.Now));
			if (callback != null)
			{
				callback(true);
			}
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!VerifyUser(callback))
			{
				return;
			}
			Achievement a = s_Achievements.Find(x => x.id == achievementID);
			if (a == null)
			{
				a = new Achievement(achievementID, progress);
				s_Achievements.Add(a);
			}
			else if (progress > a.percentCompleted)
			{
				a.percentCompleted = progress;
			}
			if (callback != null)
			{
				callback(true);
			}
		}

		// The board's scores, best first, ranked from 1.
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			List<Score> board = s_Scores.FindAll(s => s.leaderboardID == leaderboardID);
			board.Sort((x, y) => y.value.CompareTo(x.value));
			for (int i = 0; i < board.Count; i++)
			{
				board[i].m_Rank = i + 1;
			}
			if (callback != null)
			{
				callback(board.ToArray());
			}
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null)
			{
				callback(s_Achievements.ToArray());
			}
		}

		public static void ShowLeaderboardUI()
		{
			List<string> boards = new List<string>();
			foreach (Score s in s_Scores)
			{
				if (!boards.Contains(s.leaderboardID))
				{
					boards.Add(s.leaderboardID);
				}
			}
			Debug.Log("Social.ShowLeaderboardUI: " + boards.Count + " leaderboard(s)");
			foreach (string b in boards)
			{
				LoadScores(b, scores =>
				{
					foreach (IScore s in scores)
					{
						Debug.Log("Leaderboard " + b + ": #" + s.rank + " " + s.value + " " + s.userID + " " + s.date.ToString("u"));
					}
				});
			}
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social.ShowAchievementsUI: " + s_Achievements.Count + " achievement(s)");
			foreach (Achievement a in s_Achievements)
			{
				Debug.Log("Achievement " + a.id + ": " + a.percentCompleted.ToString(CultureInfo.InvariantCulture) + "%" + (a.completed ? " (completed)" : ""));
			}
		}

		// Signs the local player out and forgets every score and achievement (for Engine.Reset).
		internal static void Reset()
		{
			s_LocalUser.m_Authenticated = false;
			s_Scores.Clear();
			s_Achievements.Clear();
		}
	}
}

// Stands in for the Google Play Games service GooglePlay wraps: one local player signs in (on line only, as
// Application.internetReachability says), achievements and leaderboards are kept in memory for the run, and one
// cloud slot holds the saved game. The "screens" are log lines.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		static readonly HashSet<string> unlocked = new HashSet<string>();
		static readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		static readonly Dictionary<string, List<PlayGamesScore>> boards = new Dictionary<string, List<PlayGamesScore>>();

		public static string UserId { get; private set; }
		public static string UserName { get; private set; }
		public static bool IsAuthenticated { get { return UserId != null; } }
		// the saved game of the local player (null until first saved)
		public static string CloudData;

		// a new start of the host is a new world: no one signed in, nothing kept
		static PlayGamesPlatform()
		{
			Engine.Resetting += delegate { SignOut(); unlocked.Clear(); steps.Clear(); boards.Clear(); CloudData = null; };
		}

		public static bool Authenticate()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Debug.Log("[google play] sign in failed: no connection");
				return false;
			}
			UserId = "local-player";
			UserName = "Local Player";
			Debug.Log("[google play] signed in as " + UserName);
			return true;
		}

		public static void SignOut()
		{
			UserId = UserName = null;
			Debug.Log("[google play] signed out");
		}

		// true when the achievement was not unlocked before
		public static bool UnlockAchievement(string id)
		{
			return unlocked.Add(id);
		}

		public static void IncrementAchievement(string id, int count)
		{
			int done;
			steps.TryGetValue(id, out done);
			steps[id] = done + count;
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("[google play] achievements");
			foreach (string id in unlocked)
				Debug.Log("[google play] achievement " + id + ": unlocked");
			foreach (KeyValuePair<string, int> s in steps)
				Debug.Log("[google play] achievement " + s.Key + ": " + s.Value + " steps");
		}

		// the local player's score on the board; a board keeps each player's best
		public static void ReportScore(string board, long value)
		{
			if (!boards.ContainsKey(board))
				boards[board] = new List<PlayGamesScore>();
			PlayGamesScore entry = boards[board].Find(e => e.userID == UserId);
			if (entry == null)
				boards[board].Add(new PlayGamesScore(UserId, board, 0, 0, value, UserName));
			else if (value > entry.value)
				entry.value = value;
		}

		// copies of the board's entries, ranked: the top ten, or the two around the player on each side
		public static IScore[] LoadScores(string board, bool playerCentered)
		{
			List<PlayGamesScore> list = boards.ContainsKey(board) ? boards[board] : new List<PlayGamesScore>();
			list.Sort((a, b) => b.value.CompareTo(a.value));
			int first = 0, count = 10;
			if (playerCentered)
			{
				int me = list.FindIndex(e => e.userID == UserId);
				if (me < 0)
					return new IScore[0];
				first = Mathf.Max(0, me - 2);
				count = me + 3 - first;
			}
			List<IScore> scores = new List<IScore>();
			for (int i = first; i < list.Count && i < first + count; i++)
				scores.Add(new PlayGamesScore(list[i].userID, board, list[i].date, i + 1, list[i].value, list[i].playerName));
			return scores.ToArray();
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("[google play] leaderboards");
			foreach (KeyValuePair<string, List<PlayGamesScore>> b in boards)
				foreach (IScore s in LoadScores(b.Key, false))
				{
					PlayGamesScore score = (PlayGamesScore)s;
					Debug.Log("[google play] " + b.Key + " #" + score.rank + " " + score.playerName + " " + score.value);
				}
		}
	}
}

// Stands in for Google Play Games' score entry: one player's score on a leaderboard, built and read by
// HighscoreManager and VictoryScreenGui.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesScore : IScore
	{
		public string userID;
		public string leaderboardID;
		public long date;
		public int rank;
		public long value;
		public string playerName;

		public PlayGamesScore(string userID, string leaderboardID, long date, int rank, long value, string playerName)
		{
			this.userID = userID;
			this.leaderboardID = leaderboardID;
			this.date = date;
			this.rank = rank;
			this.value = value;
			this.playerName = playerName;
		}
	}
}

// Stands in for Unity's UnityEngine.SocialPlatforms: IScore, the score entry a leaderboard answers with
// (GooglePlay hands IScore[] to HighscoreManager, which reads each as a PlayGamesScore).
namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
	}
}

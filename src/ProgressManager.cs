using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs. Level ids are level numbers (1..100); progress is the number of levels passed.
/// </summary>
public static class ProgressManager
{
	private const int LevelCount = 100;

	#region Progress

	public static int GetProgress()
	{
		return PlayerPrefs.GetInt("Progress", 0);
	}

	public static void SetProgress(int level)
	{
		SetProgress(level, true);
	}

	public static void SetProgress(int level, bool notify)
	{
		if (level > GetProgress())
		{
			PlayerPrefs.SetInt("Progress", level);
		}

		if (notify)
		{
			MessagePump.Instance.SendMsg("OnProgressUpdated");
		}
	}

	public static void ResetProgress()
	{
		PlayerPrefs.SetInt("Progress", 0);
		PlayerPrefs.SetInt("Stars", 0);
		PlayerPrefs.SetInt("ZombiesKilled", 0);

		for (int i = 1; i <= LevelCount; i++)
		{
			PlayerPrefs.SetInt("LevelStars_" + i, 0);
			PlayerPrefs.SetInt("LevelScore_" + i, 0);
			PlayerPrefs.SetInt("LevelKills_" + i, 0);
		}

		MessagePump.Instance.SendMsg("OnProgressUpdated");
	}

	public static void UnlockAllLevels()
	{
		SetProgress(LevelCount);
	}

	#endregion

	#region Stars

	public static int GetStars()
	{
		return PlayerPrefs.GetInt("Stars", 0);
	}

	public static void SetStars(int stars)
	{
		PlayerPrefs.SetInt("Stars", stars);
	}

	// Stars won or spent while not signed in to Google Play; the next cloud save takes them in.
	public static void AddUnsavedStars(int stars)
	{
		PlayerPrefs.SetInt("UnsavedStars", GetUnsavedStars() + stars);
	}

	public static int GetUnsavedStars()
	{
		return PlayerPrefs.GetInt("UnsavedStars", 0);
	}

	public static void ResetUnsavedStars()
	{
		PlayerPrefs.SetInt("UnsavedStars", 0);
	}

	#endregion

	#region Levels

	public static int GetNoOfStarsForLevel(int levelId)
	{
		return PlayerPrefs.GetInt("LevelStars_" + levelId, 0);
	}

	// The stars a level has earned: a worse replay keeps the higher
	public static void SetNoOfStarsForLevel(int levelId, int stars)
	{
		if (stars > GetNoOfStarsForLevel(levelId))
		{
			PlayerPrefs.SetInt("LevelStars_" + levelId, stars);
		}
	}

	public static int GetScoreForLevel(int levelId)
	{
		return PlayerPrefs.GetInt("LevelScore_" + levelId, 0);
	}

	// The level's best score: a higher one is kept and goes to the level's board
	public static void SetScoreForLevel(int levelId, int score)
	{
		if (score > GetScoreForLevel(levelId))
		{
			PlayerPrefs.SetInt("LevelScore_" + levelId, score);
			GooglePlay.ReportScore(levelId, score);
		}
	}

	public static int GetZombiesKilledForLevel(int levelId)
	{
		return PlayerPrefs.GetInt("LevelKills_" + levelId, 0);
	}

	public static void IncreaseZombiesKilledForLevel(int levelId, int kills)
	{
		PlayerPrefs.SetInt("LevelKills_" + levelId, GetZombiesKilledForLevel(levelId) + kills);
	}

	// VictoryScreenGui keeps the total under "ZombiesKilled"
	public static int GetTotalKillCount()
	{
		return PlayerPrefs.GetInt("ZombiesKilled", 0);
	}

	#endregion

	#region Player

	public static int GetHeadshotStreak()
	{
		return PlayerPrefs.GetInt("HeadshotStreak", 0);
	}

	public static void SetHeadshotStreak(int streak)
	{
		PlayerPrefs.SetInt("HeadshotStreak", streak);
	}

	public static bool HasReceivedDownloadGift(int area)
	{
		return PlayerPrefs.GetInt("DownloadGift_" + area, 0) > 0;
	}

	public static void SetReceivedDownloadGift(int area)
	{
		PlayerPrefs.SetInt("DownloadGift_" + area, 1);
	}

	public static string GetPlayerName()
	{
		return PlayerPrefs.GetString("PlayerName");
	}

	public static void SetPlayerName(string playerName)
	{
		PlayerPrefs.SetString("PlayerName", playerName);
	}

	#endregion
}

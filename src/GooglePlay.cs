/*
 * Wraps Google Play Games sign-in, achievements, leaderboards and the cloud save slot. Sign-in is
 * remembered in PlayerPrefs and merges the cloud slot with the device data. Leaderboards are named
 * "Level" plus the level number, and the methods differ in how they count levels. ReportScore
 * takes the level number, while RequestTopScores and RequestPlayerCenteredScores take it counted
 * from 0. For example, ReportScore(5, s) and RequestTopScores(4, cb) both use "Level5". Every call
 * does nothing while signed out.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public static class GooglePlay
{
    #region Enums
    public enum Achievements
    {
        /// <summary>
        /// Each name is passed as the achievement id through ToString.
        /// </summary>
        NoviceSniper,
        ZombieKiller,
        ZombieSlayer,
        ZombieAbolisher,
        EnemyOfZombiekind,
        HitThemWhereItHurts,
        Headhunter,
        ChiefHeadhunter,
        Boom,
        GreatBoom,
        MegaBoom,
        UnlockedBigValley,
        UnlockedWesternTown,
        UnlockedOpenRoad,
        UnlockedCasinoCity,
        UnlockedFirebirdCity,
        UnlockedDesertHighway,
        UnlockedHighway93,
        UnlockedOutskirts,
        UnlockedSinCity
    }
    #endregion

    #region Events
    public static event Action LoggedInCallback;
    public static event Action SignOutCallback;
    #endregion

    #region Properties
    public static bool IsSignedIn
    {
        get { return PlayGamesPlatform.IsAuthenticated; }
    }

    public static string CurrentUserId
    {
        get { return PlayGamesPlatform.UserId; }
    }
    #endregion

    #region Public Methods
    // The player signed in before (and did not sign out): sign in again at start
    public static bool IsUsingGooglePlay()
    {
        return PlayerPrefs.GetInt("UsingGooglePlay", 0) == 1;
    }

    public static void SignIn()
    {
        // Does nothing when already signed in or when authentication fails, so the flag and the
        // merge happen only on a new sign-in.
        if (IsSignedIn || !PlayGamesPlatform.Authenticate())
            return;

        PlayerPrefs.SetInt("UsingGooglePlay", 1);
        LoadDataFromCloud();

        if (LoggedInCallback != null)
            LoggedInCallback();
    }

    public static void SignOut()
    {
        if (!IsSignedIn)
            return;

        PlayGamesPlatform.SignOut();
        // Clearing the flag makes IsUsingGooglePlay false, so no sign-in is attempted at the next
        // start.
        PlayerPrefs.SetInt("UsingGooglePlay", 0);

        if (SignOutCallback != null)
            SignOutCallback();
    }

    public static void ReportAchievement(Achievements achievement)
    {
        // Analytics hears of the unlock only when the platform reports success.
        if (IsSignedIn && PlayGamesPlatform.UnlockAchievement(achievement.ToString()))
            AnalyticsManager.ReportAchievementUnlocked(achievement.ToString());
    }

    public static void IncreaseAchievementProgress(Achievements achievement)
    {
        if (IsSignedIn)
            PlayGamesPlatform.IncrementAchievement(achievement.ToString(), 1);
    }

    public static void ShowAchievements()
    {
        if (IsSignedIn)
            PlayGamesPlatform.ShowAchievementsUI();
    }

    public static void ShowHighscore()
    {
        if (IsSignedIn)
            PlayGamesPlatform.ShowLeaderboardUI();
    }

    // levelId counts from 0 (HighscoreManager's); the player's best on the device goes to the level's board first
    public static void RequestTopScores(int levelId, Action<IScore[]> callback)
    {
        if (!IsSignedIn)
            return;

        ReportScore(levelId + 1, ProgressManager.GetScoreForLevel(levelId + 1));
        callback(PlayGamesPlatform.LoadScores(GetLeaderboardId(levelId), false));
    }

    // levelId is the level number (ProgressManager's); the board keeps the player's best
    public static void ReportScore(int levelId, int score)
    {
        if (IsSignedIn)
            PlayGamesPlatform.ReportScore(GetLeaderboardId(levelId - 1), score);
    }

    public static void RequestPlayerCenteredScores(int levelId, Action<IScore[]> callback)
    {
        if (IsSignedIn)
            callback(PlayGamesPlatform.LoadScores(GetLeaderboardId(levelId), true));
    }

    // Stars, progress and unlocked skins go to the cloud slot, which now holds the stars won while signed out
    public static void SaveDataToCloud()
    {
        if (!IsSignedIn)
            return;

        string skins = string.Empty;
        // Collects the owned skins' indices as a list with a trailing comma, for example "0,3,".
        // SkinManager.Skins.Length serves as the count of skins.
        for (int i = 0; i < (int)SkinManager.Skins.Length; i++)
        {
            if (SkinManager.GotSkin((SkinManager.Skins)i))
                skins += i + ",";
        }

        // The slot reads "stars;progress;skins", for example "120;7;0,3,".
        PlayGamesPlatform.CloudData = ProgressManager.GetStars() + ";" + ProgressManager.GetProgress() + ";" + skins;
        // The unsaved stars are now in the cloud total, so they are zeroed to keep the next load
        // from adding them again.
        ProgressManager.ResetUnsavedStars();
    }
    #endregion

    #region Private Methods
    private static string GetLeaderboardId(int levelId)
    {
        return "Level" + (levelId + 1);
    }

    // Merges the cloud slot with the device: the higher progress, the cloud's stars plus those won while signed out
    private static void LoadDataFromCloud()
    {
        string data = PlayGamesPlatform.CloudData;
        if (data != null)
        {
            string[] values = data.Split(';');
            // SetProgress only raises progress, so the higher of cloud and device wins. Notifying
            // is left to the single message at the end.
            ProgressManager.SetProgress(int.Parse(values[1]), false);
            // For example, 120 in the cloud plus 30 unsaved gives 150. The slot must hold the
            // parts SaveDataToCloud writes, or int.Parse throws.
            ProgressManager.SetStars(int.Parse(values[0]) + ProgressManager.GetUnsavedStars());

            foreach (string skin in values[2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                SkinManager.UnlockSkin((SkinManager.Skins)int.Parse(skin));
        }

        // Writes the merged state back and zeroes the unsaved stars; when the slot was empty, the
        // device's data fills it.
        SaveDataToCloud();
        MessagePump.Instance.SendMsg("OnProgressUpdated", null);
    }
    #endregion
}

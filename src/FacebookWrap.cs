/*
 * Wraps FB for sign-in, sign-out, the user's profile, feed posts and app events, and reports
 * logins to AnalyticsManager. Instance creates a persistent GameObject on first access, and Start
 * then starts the social network reporting. LocalUser stays null until FetchUserInfo fills it and
 * is cleared again by SignOut.
 */
using System;
using UnityEngine;

public class FacebookWrap : MonoBehaviour
{
    #region Private Fields
    private static FacebookWrap instance;

    private FacebookUser localUser;
    #endregion

    #region Events
    public event Action LoginCallback;
    public event Action SignoutCallback;
    #endregion

    #region Properties
    public static FacebookWrap Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("FacebookWrap");
                instance = go.AddComponent<FacebookWrap>();

                // Kept across scene loads; OnDestroy clears the field, so the next access builds a
                // new object.
                DontDestroyOnLoad(go);
            }

            return instance;
        }
    }

    public static bool IsSignedIn
    {
        get { return FB.IsLoggedIn; }
    }

    public FacebookUser LocalUser
    {
        get { return localUser; }
    }
    #endregion

    #region Unity Methods
    private void Start()
    {
        AnalyticsManager.InitializeSocialNetworkReporting();
    }

    private void OnDestroy()
    {
        instance = null;
    }
    #endregion

    #region Public Methods
    public void Login()
    {
        // Analytics learns the outcome.
        if (FB.Login())
            AnalyticsManager.ReportFacebookLoginSuccess(FB.UserId);
        else
            AnalyticsManager.ReportFacebookLoginFailed();

        // Fires whether or not the login succeeded, so listeners check IsSignedIn.
        if (LoginCallback != null)
            LoginCallback();
    }

    public void SignOut()
    {
        FB.Logout();
        localUser = null;

        if (SignoutCallback != null)
            SignoutCallback();
    }

    public void FetchUserInfo()
    {
        // Copies the profile fields as FB holds them at this moment; call after a successful
        // login.
        localUser = new FacebookUser();
        localUser.FirstName = FB.UserFirstName;
        localUser.LastName = FB.UserLastName;
        localUser.ProfilePicture = FB.UserPicture;
    }

    public void Brag(int score)
    {
        FB.FeedPost("I scored " + score + " in Zombie Snipe!");
    }

    // After a win: the level's best takes in the score just made (HighscoreManager stores it only when the level unloads)
    public void UpdateHighscore(int levelId)
    {
        ProgressManager.SetScoreForLevel(levelId, (int)Player.Instance.Score);

        // Posts the stored best, which may be higher than the score just made.
        if (IsSignedIn)
            FB.FeedPost("My best score on level " + levelId + " of Zombie Snipe: " + ProgressManager.GetScoreForLevel(levelId));
    }

    public void SendEvent(string name, float value)
    {
        FB.LogAppEvent(name, value);
    }

    public void SendEvent(string name, string parameter, int value)
    {
        FB.LogAppEvent(name, parameter, value);
    }
    #endregion
}

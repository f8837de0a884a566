/*
 * Shows a Google Play popup for signing in and out and for opening achievements and leaderboards.
 * Start subscribes to the login and sign-out callbacks and OnDestroy unsubscribes them. Toggle
 * shows or hides the center anchor with a scale tween and refreshes which container is visible.
 */
using UnityEngine;

public class GooglePlayWindow : MonoBehaviour
{
    #region Fields
    public GameObject CenterAnchor;
    public Transform ScaleableContainer;
    public TweenScale ScaleTween;
    public GameObject LoggedInContainer;
    public GameObject LoggedOutContainer;
    #endregion

    #region Properties
    public static bool IsActive { get; set; }
    #endregion

    #region Unity Methods
    private void Start()
    {
        GooglePlay.LoggedInCallback += UpdateWindowState;
        GooglePlay.SignOutCallback += UpdateWindowState;

        if (GooglePlay.IsUsingGooglePlay())
            GooglePlay.SignIn();
    }

    private void OnDestroy()
    {
        GooglePlay.LoggedInCallback -= UpdateWindowState;
        GooglePlay.SignOutCallback -= UpdateWindowState;
    }

    private void Update()
    {
        // Escape only reacts while the window is open, where Toggle closes it.
        if (!CenterAnchor.activeSelf)
            return;

        if (Input.GetKeyUp(KeyCode.Escape))
            Toggle();
    }
    #endregion

    #region Public Methods
    public void Toggle()
    {
        // Opening is refused while offline, but closing is always allowed.
        if (!CenterAnchor.activeSelf && !NetworkTester.IsConnected())
            return;

        CenterAnchor.SetActive(!CenterAnchor.activeSelf);

        // Static mirror of the anchor's visibility, shared by every instance.
        IsActive = CenterAnchor.activeSelf;
        if (CenterAnchor.activeSelf)
        {
            UpdateWindowState();
            ScaleTween.PlayForward();
        }
        else
        {
            ScaleTween.ResetToBeginning();
        }
    }

    public void OnPressingLoginBtn()
    {
        GooglePlay.SignIn();
    }

    public void OnPressingSignOutBtn()
    {
        GooglePlay.SignOut();
    }

    public void OnPressingAchievementsBtn()
    {
        if (!GooglePlay.IsSignedIn)
            return;

        GooglePlay.ShowAchievements();
    }

    public void OnPressingLeaderboardsBtn()
    {
        if (!GooglePlay.IsSignedIn)
            return;

        GooglePlay.ShowHighscore();
    }

    public void OnScalingDone()
    {
        // Forces the container back to exactly unit scale once scaling finishes.
        ScaleableContainer.localScale = Vector3.one;
    }
    #endregion

    #region Private Methods
    private void UpdateWindowState()
    {
        // Afterwards exactly one container is active; nothing changes if either reference is
        // unassigned.
        if (LoggedInContainer == null || LoggedOutContainer == null)
            return;

        bool isLoggedIn = GooglePlay.IsSignedIn;
        LoggedOutContainer.SetActive(!isLoggedIn);
        LoggedInContainer.SetActive(isLoggedIn);
    }
    #endregion
}

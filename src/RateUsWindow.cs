/*
 * Rate-us popup: Show opens it unless it was closed this session, the device is offline or the
 * player already rated. Rating opens the store page and records the rating permanently.
 */
using UnityEngine;
using Playscape.Ads;

public class RateUsWindow : PopInWindow
{
    #region Fields
    // Used to prevent the message to be shown each time the player go back to the main menu.
    private static bool hasClosedRatingThisSession = false;
    #endregion

    #region Properties
    public static bool IsActive { get; set; }
    #endregion

    #region Unity Methods
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            OnClickingCloseWindow();
    }
    #endregion

    #region Public Methods
    public void Show()
    {
        // The static flag lasts for the process lifetime, so closing suppresses the window across
        // scene reloads.
        if (hasClosedRatingThisSession)
            return;

        // return if there is no internet
        if (!NetworkTester.IsConnected())
            return;

        int hasRated = PlayerPrefs.GetInt("HasRated", 0);

        if (hasRated == 0)
        {
            gameObject.SetActive(true);
            AnalyticsManager.ReportRateUsDialogShow();
        }
        // Early returns leave IsActive unchanged; here it becomes true only if the window was
        // shown.
        IsActive = hasRated == 0;
    }

    public void OnClickingRateUs()
    {
        AnalyticsManager.ReportRateUsDialogYes();

        // Once set, Show never displays the window again.
        PlayerPrefs.SetInt("HasRated", 1);
        Application.OpenURL("market://details?id=com.example.game");

        localObject.SetActive(false);
        IsActive = false;
    }

    public void OnClickingCloseWindow()
    {
        AnalyticsManager.ReportRateUsDialogNo();
        localObject.SetActive(false);
        hasClosedRatingThisSession = true;
        IsActive = false;
    }
    #endregion
}

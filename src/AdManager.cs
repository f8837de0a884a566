/*
 * Routes level loads through interstitial ads and runs rewarded videos through a lazily created
 * singleton that persists across scene loads. On handheld devices, creating the singleton attaches
 * handlers to the interstitial and video display-ended events. LoadLevelThroughAds records
 * progress and then calls InterstitialAdCheckup, which always loads the requested level. Along the
 * way it may display an interstitial, based on ad mode, platform, connectivity, progress and a
 * six-step counter. PlayVideo stores callbacks that the video handler later runs on completion or
 * error. On quit, total play time is reported.
 */
using System;
using UnityEngine;
using Playscape.Ads;

public class AdManager : MonoBehaviour
{
    #region Private Fields
    /// <summary>
    /// Cleared in OnDestroy, so the next Instance access builds a fresh object.
    /// </summary>
    private static AdManager instance;

    // used for a delegate subscription
    public ErrorSubscriber _delegateErrorSub;

    // Public attributes
    public int ImageAdCounter = 0;

    // Private attributes
    int adInterval = 1;
    /// <summary>
    /// Position in a six-step cycle read by InterstitialAdCheckup: values 0, 1, 4 and 5 display an
    /// interstitial, while 2 and 3 skip one.
    /// </summary>
    public int levelsSinceLastVideo = 0;
    private int levelToLoad;

    private bool isShowingBanner;
    /// <summary>
    /// Set once an interstitial is displayed and cleared by LoadNextLevel when it ends; while set,
    /// Escape is forwarded to the ad.
    /// </summary>
    private bool isShowingInterstitial;

    /// <summary>
    /// Overwritten by each PlayVideo call, so only the latest request's callbacks run.
    /// </summary>
    private Action videoWatchedCallback = null;
    private Action errorCallback = null;
    #endregion

    #region Properties
    public static AdManager Instance
    {
        get
        {
            // First access creates the host GameObject, adds the component, wires ad events once
            // and keeps it across scene loads.
            if (instance == null)
            {
                GameObject go = new GameObject("AdManager");
                instance = go.AddComponent<AdManager>();
                instance.SetupAdEvents();

                DontDestroyOnLoad(go);

            }

            return instance;
        }
    }

    public bool IsShowingInterstitial
    {
        get
        {
            return isShowingInterstitial;
        }
    }
    #endregion

    #region Unity Methods
    private void OnDestroy()
    {
        instance = null;
    }

    private void Update()
    {
        if (isShowingInterstitial && Input.GetKeyDown(KeyCode.Escape))
        {
            Interstitials.Instance.OnBackPressed();            
        }
    }

    private void OnApplicationQuit()
    {
        // Example: Time.time 125.7 gives seconds 125, mins 2 and remainder 5, formatted without
        // padding as "2:5".
        int seconds = (int)Time.time;
        int mins = (int)(seconds / 60f);
        seconds -= mins * 60;

        string time = mins + ":" + seconds;

        AnalyticsManager.ReportCustomVariable("PlayTime", time);
        FacebookWrap.Instance.SendEvent("PlayTime", mins);
    }
    #endregion

    #region Public Methods
    public void LoadLevelThroughAds(int levelId)
    {
        levelToLoad = levelId;

        // Progress only increases, and it is written before the checkup so ShouldShowAd's
        // threshold counts the level being entered.
        if (levelId > PlayerPrefs.GetInt("LevelProgress", 0))
            PlayerPrefs.SetInt("LevelProgress", levelId);
        
        InterstitialAdCheckup();
    }

    public void PlayVideo(string placement, System.Action callback, System.Action e_callback, Videos.Kind vidKind = Videos.Kind.REWARDED)
    {
        videoWatchedCallback = callback;
        errorCallback = e_callback;
        Videos.Instance.Display(vidKind, placement);
    }

    public void ShowBanner(string placement)
    {
        // only android banners implemented
        if (SystemInfo.deviceType != DeviceType.Handheld)
            return;

        if (!Settings.AdMode)
            return;

        if (isShowingBanner)
            return;
            
        isShowingBanner = true;

    }

    public void HideBanner()
    {
        // only android banners implemented
        if (SystemInfo.deviceType != DeviceType.Handheld)
            return;

        if (!Settings.AdMode)
            return;

        isShowingBanner = false;

        Banners.Instance.Hide();
    }

    public void ReportErrorVideoDelivery(Videos.State state, Videos.Kind kind)
    {
        // The PlayVideo error callback runs only while the starting-level GUI is active.
        if (StartingLevelGui.IsActive)
            errorCallback();       
    }
    #endregion

    #region Private Methods
    private void SetupAdEvents()
    {
        // No handlers are attached on non-handheld devices, so end events are not handled there.
        if (SystemInfo.deviceType != DeviceType.Handheld)
            return;

        Interstitials.Instance.OnDisplayEnded += delegate(Interstitials.State state, Interstitials.Kind kind)
        {
            // Runs for every end state, so input is unblocked whether the ad finished or failed.
            LoadNextLevel();
        };

        Videos.Instance.OnDisplayEnded += delegate(Videos.State state, Videos.Kind kind)
        {

            // Only COMPLETED and ERROR are acted on; other end states are ignored.
            if (state == Videos.State.COMPLETED)
                VideoHasBeenWatched();

            if (state == Videos.State.ERROR)
                ReportErrorVideoDelivery(state, kind);


        };
    }

    /// <summary>
    /// Every branch calls LoadLevel; the checks only decide whether an interstitial is displayed
    /// first.
    /// </summary>
    private void InterstitialAdCheckup()
    {
        // Show ad when pressing 'play'
        if (!Settings.AdMode || Application.platform != RuntimePlatform.Android)
        {
            LoadingManager.Instance.LoadLevel(levelToLoad);
            return;
        }

        if (!ShouldShowAd())
        {
            LoadingManager.Instance.LoadLevel(levelToLoad);
            return;
        }

        // Skip displaying ad if we will display a video when pressing play
        if (StartingLevelGui.RetryActivateBoomGun || StartingLevelGui.RetryFreeBoomGun)
        {
            LoadingManager.Instance.LoadLevel(levelToLoad);
            return;
        }

        instance.HideBanner();
        // Actual display
        if (instance.levelsSinceLastVideo == 0 ||
            instance.levelsSinceLastVideo == 1 ||
            instance.levelsSinceLastVideo == 4 ||
            instance.levelsSinceLastVideo == 5)
        {            
            // Starting from 0, six calls give show, show, skip, skip, show, show; the increment
            // from 5 to 6 then resets the counter to 0.
            Interstitials.Instance.Display(Interstitials.Kind.ANYWHERE, "BetweenLevels");
            instance.levelsSinceLastVideo++;

            if (instance.levelsSinceLastVideo > 5)
                instance.levelsSinceLastVideo = 0;

            LoadingManager.Instance.LoadLevel(levelToLoad);
        }
        else
        {
            // Skipped slots only advance the counter, because the reset lives in the display
            // branch.
            instance.levelsSinceLastVideo++;
            LoadingManager.Instance.LoadLevel(levelToLoad);
            return;
        }
        

        // Reached only after a display; input stays blocked until the display-ended handler calls
        // LoadNextLevel.
        if (GuiManager.Instance != null)
            GuiManager.Instance.ToggleInputBlock(true);        
        else if (MainMenu.Instance != null)
            MainMenu.Instance.ToggleInputBlock(true);        

        StoreLastAdShown();
        isShowingInterstitial = true;
    }

    private bool ShouldShowAd()
    {
        // return if there is no internet connection
        if (!NetworkTester.IsConnected())
            return false;

        // Don't show ads until enough levels have been unlocked
        if (PlayerPrefs.GetInt("LevelProgress", 0) < 7)
            return false;

        // All checks passed; we may now display an ad
        return true;
    }

    private void StoreLastAdShown()
    {
        // Stores only the 24-hour hour and minute, with no date.
        string timeNow = DateTime.Now.ToString("HH:mm");
        PlayerPrefs.SetString("LastAdShown", timeNow);
    }

    private void VideoHasBeenWatched()
    {
        AnalyticsManager.ReportCustomVariable("WatchedVideo", SceneInfo.GetCurrentLevelId().ToString());
        FacebookWrap.Instance.SendEvent("WatchedVideo", "WatchedVideo", SceneInfo.GetCurrentLevelId());

        if (videoWatchedCallback != null)
            videoWatchedCallback();
    }

    private void LoadNextLevel()
    {
        // Undoes the blocking from InterstitialAdCheckup, preferring GuiManager and falling back
        // to MainMenu.
        if (GuiManager.Instance != null)
            GuiManager.Instance.ToggleInputBlock(false);
        else if (MainMenu.Instance != null)
            MainMenu.Instance.ToggleInputBlock(false);


        isShowingInterstitial = false;
    }
    #endregion

    public delegate void ErrorSubscriber();
}

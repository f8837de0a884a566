/*
 * Runs the main menu scene, which holds three panels side by side: main menu, area select and
 * level select. Button handlers set a MenuState, and Update eases every panel anchor toward that
 * state's layout each frame. Update also handles Escape, developer shortcuts, a one-shot jump to
 * area select requested through the statics, and a half-second connection poll that swaps online
 * and offline buttons. A static Instance points at the live menu from Awake until OnDestroy.
 */
using UnityEngine;
using Playscape.Ads;

public class MainMenu : MonoBehaviour
{
    #region Enums
    public enum MenuState
    {
        Idle,
        SlideToArea,
        SlideToLevel,
        SlideToMenu
    }
    #endregion

    #region Public Fields
    /// <summary>
    /// GotoRegionWindow reads this to pick an area and resets it to 0 after use.
    /// </summary>
    public static int LastLevelId = 0;
    public static bool ShouldGotoRegionWindow = false;
    #endregion

    #region Fields
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null whenever no menu exists.
    /// </summary>
    private static MainMenu instance;

    public UIAnchor[] MainMenuAnchors;
    public UIAnchor[] AreaSelectAnchors;
    public UIAnchor[] LevelSelectAnchors;
    public UIToggle[] MusicBtns;
    public UIToggle[] SoundBtns;
    public AreaBtn[] AreaBtns;
    public GameObject ExitGameWindow;
    public GameObject ConfigWindow;
    public GameObject StarsAddedGui;
    public GameObject InputBlockObj;
    public RateUsWindow RateUsGui;
    public LevelMenu LevelMenuGui;
    public ShopGui ShopObj;
    public UILabel VersionLabel;
    public UILabel KillCountLabel;
    // Index 0 = container for when there is no internet connection, default the game to this while a connection check is made
    // Index 1 = container for when there is an active internet connection
    public GameObject[] GoogleBtnContainers;
    public GameObject[] FacebookBtnContainers;
    #endregion

    #region Private Fields
    private MenuState currentState;
    private float connectionCheckTime = .5f;
    /// <summary>
    /// Starting at float.MinValue makes the first Update run CheckConnection immediately.
    /// </summary>
    private float lastConnectionCheck = float.MinValue;
    #endregion

    #region Properties
    public static MainMenu Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    #region Unity Methods
    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private void Start()
    {
        LoadSoundSettings();
        if (Settings.DevMode)
        {
            VersionLabel.enabled = true;
            VersionLabel.text = "Version: " + Settings.VersionNumber;
        }

        // Restores the ad counter from PlayerPrefs, defaulting to 0 on first run.
        AdManager.Instance.levelsSinceLastVideo = PlayerPrefs.GetInt("LevelsSinceLastVideo", 0);

        MessagePump.Instance.Register(gameObject);
        UpdateKillCount();
    }

    private void Update()
    {
        // Idle is the enum's first value, so a fresh menu does not slide until a handler changes
        // the state.
        if (currentState != MenuState.Idle)
            SlideMenu();

        if (Settings.DevMode && Input.GetKeyDown(KeyCode.Home))
            ProgressManager.ResetProgress();

        if (Settings.DevMode && Input.GetKeyDown(KeyCode.End))
            ProgressManager.UnlockAllLevels();

        if (Input.GetKeyDown(KeyCode.Escape))
            PressingEscapeKey();

        // The flag can be set from outside through the public static, and it is handled here on
        // the next frame.
        if (ShouldGotoRegionWindow)
            GotoRegionWindow();

        // poll the connection
        if (Time.time - lastConnectionCheck > connectionCheckTime)
            CheckConnection();
    }
    #endregion

    #region Public Methods
    public void ToggleInputBlock(bool isActive)
    {
        InputBlockObj.SetActive(isActive);
    }

    public void SwitchMenuState(MenuState newState)
    {
        currentState = newState;
    }

    public void UpdateKillCount()
    {
        KillCountLabel.text = ProgressManager.GetTotalKillCount().ToString();
    }
    #endregion

    #region Private Methods
    private void LoadSoundSettings()
    {
        for (int i = 0; i < MusicBtns.Length; i++)
        {
            // A checked toggle means muted, so each toggle takes the inverse of the playing flag.
            MusicBtns[i].value = !SoundManager.IsPlayingMusic;
        }

        for (int i = 0; i < SoundBtns.Length; i++)
        {
            SoundBtns[i].value = !SoundManager.IsPlayingSounds;
        }
    }

    private void SlideMenu()
    {
        if (currentState == MenuState.SlideToLevel)
        {
            for (int i = 0; i < MainMenuAnchors.Length; i++)
            {
                // Lerp with a factor of deltaTime * 3 closes a fixed share of the remaining gap
                // each frame, about 0.05 at 60 fps, so panels ease toward the target. Panels stay
                // 1.5 apart: level state -3, -1.5, 0; area state -1.5, 0, 1.5; otherwise 0, 1.5,
                // 3.
                MainMenuAnchors[i].relativeOffset.x = Mathf.Lerp(MainMenuAnchors[i].relativeOffset.x, -3, Time.deltaTime * 3);
            }

            for (int i = 0; i < AreaSelectAnchors.Length; i++)
            {
                AreaSelectAnchors[i].relativeOffset.x = Mathf.Lerp(AreaSelectAnchors[i].relativeOffset.x, -1.5f, Time.deltaTime * 3);
            }

            for (int i = 0; i < LevelSelectAnchors.Length; i++)
            {
                LevelSelectAnchors[i].relativeOffset.x = Mathf.Lerp(LevelSelectAnchors[i].relativeOffset.x, 0, Time.deltaTime * 3);
            }
        }
        else if (currentState == MenuState.SlideToArea)
        {
            for (int i = 0; i < MainMenuAnchors.Length; i++)
            {
                MainMenuAnchors[i].relativeOffset.x = Mathf.Lerp(MainMenuAnchors[i].relativeOffset.x, -1.5f, Time.deltaTime * 3);
            }

            for (int i = 0; i < AreaSelectAnchors.Length; i++)
            {
                AreaSelectAnchors[i].relativeOffset.x = Mathf.Lerp(AreaSelectAnchors[i].relativeOffset.x, 0, Time.deltaTime * 3);
            }

            for (int i = 0; i < LevelSelectAnchors.Length; i++)
            {
                LevelSelectAnchors[i].relativeOffset.x = Mathf.Lerp(LevelSelectAnchors[i].relativeOffset.x, 1.5f, Time.deltaTime * 3);
            }
        }
        else
        {
            for (int i = 0; i < MainMenuAnchors.Length; i++)
            {
                MainMenuAnchors[i].relativeOffset.x = Mathf.Lerp(MainMenuAnchors[i].relativeOffset.x, 0, Time.deltaTime * 3);
            }

            for (int i = 0; i < AreaSelectAnchors.Length; i++)
            {
                AreaSelectAnchors[i].relativeOffset.x = Mathf.Lerp(AreaSelectAnchors[i].relativeOffset.x, 1.5f, Time.deltaTime * 3);
            }

            for (int i = 0; i < LevelSelectAnchors.Length; i++)
            {
                LevelSelectAnchors[i].relativeOffset.x = Mathf.Lerp(LevelSelectAnchors[i].relativeOffset.x, 3, Time.deltaTime * 3);
            }
        }
    }

    private void GotoRegionWindow()
    {
        for (int i = 0; i < MainMenuAnchors.Length; i++)
        {
            // Snaps straight to the area layout without sliding and leaves currentState unchanged.
            MainMenuAnchors[i].relativeOffset.x = -1.5f;
        }

        for (int i = 0; i < AreaSelectAnchors.Length; i++)
        {
            AreaSelectAnchors[i].relativeOffset.x = 0;
        }

        for (int i = 0; i < LevelSelectAnchors.Length; i++)
        {
            LevelSelectAnchors[i].relativeOffset.x = 1.5f;
        }

        // LastLevelId 12 gives area (12 - 2) / 10 = 1 with remainder 0, so if region 1 is not yet
        // available its area button is pressed. A value such as 15 has remainder 3 and shows the
        // rate window instead.
        int area = (LastLevelId - 2) / 10;

        if ((LastLevelId - 2) % 10 == 0 && !ExpansionManager.IsRegionAvailable(area))
            AreaBtns[area].OnPressingArea();
        else
            RateUsGui.Show();

        // Clearing both statics makes this run once per request.
        ShouldGotoRegionWindow = false;
        LastLevelId = 0;
    }

    /// <summary>
    /// The exit window opens only when none of the listed windows or an interstitial ad is showing,
    /// leaving Escape to those overlays while they are open.
    /// </summary>
    private void PressingEscapeKey()
    {
        // Return if the download window is showing
        if (DownloadRegionWindow.IsActive)
            return;

        // Return if the Facebook app window is showing
        if (FacebookAppWindow.IsActive)
            return;

        // Return if the Google Play window is showing
        if (GooglePlayWindow.IsActive)
            return;

        // Return if the Shop window is showing
        if (ShopGui.IsActive)
            return;

        // Return if ad is showing
        if (AdManager.Instance.IsShowingInterstitial)
            return;

        // Return if configure window is showing
        if (ConfigureGuiWindow.IsActive)
            return;

        // Return if RateUsWindow is showing
        if (RateUsWindow.IsActive)
            return;

        OnClickingShowExitWindow();
    }

    private void CheckConnection()
    {
        // Index 0 holds the offline buttons and index 1 the online ones, and exactly one of each
        // pair is made active.
        bool hasConnection = NetworkTester.IsConnected();

        // Google Play
        GoogleBtnContainers[0].SetActive(!hasConnection);
        GoogleBtnContainers[1].SetActive(hasConnection);

        // Facebook
        FacebookBtnContainers[0].SetActive(!hasConnection);
        FacebookBtnContainers[1].SetActive(hasConnection);

        // set the last time we check the connection to avoid too many checks per sec
        lastConnectionCheck = Time.time;
    }
    #endregion

    #region Message handling
    public void OnCheckingMusic()
    {
        // Ignores clicks in the first half second after the scene loads, the span in which Start
        // assigns toggle values through LoadSoundSettings.
        if (Time.timeSinceLevelLoad < .5f)
            return;

        Collider co = UICamera.lastHit.collider;
        if (co == null)
            return;

        UIToggle toggleBtn = co.GetComponent<UIToggle>();
        // Because a checked toggle means muted, the manager receives the inverse; every music
        // toggle is then set to match the one clicked.
        SoundManager.Instance.ToggleMusic(!toggleBtn.value);

        for (int i = 0; i < MusicBtns.Length; i++)
        {
            MusicBtns[i].value = toggleBtn.value;
        }
    }

    public void OnCheckingSound()
    {
        if (Time.timeSinceLevelLoad < .5f)
            return;

        Collider co = UICamera.lastHit.collider;
        if (co == null)
            return;

        UIToggle toggleBtn = co.GetComponent<UIToggle>();
        // Uses the same inverse mapping as music, then every sound toggle follows the one clicked.
        SoundManager.Instance.ToggleSounds(!toggleBtn.value);

        for (int i = 0; i < SoundBtns.Length; i++)
        {
            SoundBtns[i].value = toggleBtn.value;
        }
    }

    public void OnClickingMainMenu()
    {
        AdManager.Instance.HideBanner();
        SwitchMenuState(MenuState.SlideToMenu);
    }

    public void OnClickingSelectLevel()
    {
        AdManager.Instance.HideBanner();

        SwitchMenuState(MenuState.SlideToLevel);
    }

    public void OnClickingSelectArea()
    {
        SwitchMenuState(MenuState.SlideToArea);
    }

    public void OnClickingShowExitWindow()
    {
        ExitGameWindow.SetActive(true);
    }

    public void OnClickingShowConfigWindow()
    {
        ConfigWindow.SetActive(true);
    }

    public void OnClickingShowShop()
    {
        ShopObj.Show(ShopGui.GuiStates.Default);
    }

    private void OnClickingReset()
    {
        ProgressManager.ResetProgress();
    }

    private void OnSizingDone()
    {
        UICamera.currentCamera.GetComponent<CameraShake>().Shake(.05f,.01f);
        SoundManager.Instance.PlayClip(SoundManager.SoundClip.SpittingArtillery);
    }

    private void OnStarsAddedWithVideo()
    {
        StarsAddedGui.SetActive(true);
    }
    #endregion
}

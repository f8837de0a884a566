/*
 * In-level HUD controller, reached through a static Instance that Awake sets and OnDestroy clears.
 * On Start it builds one objective row per mission and syncs the sound toggles and the scope speed
 * slider. It spawns floating damage texts and pooled in-zone markers, sends mission results to the
 * victory or lose screen, and handles settings, retry and level navigation. Subtracting two from a
 * SceneInfo scene id gives the level number, and each area is a block of ten levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiManager : MonoBehaviour {
	
	static GuiManager instance; 
	
	public GameObject ObjectiveContainer;
	public GameObject ObjectiveObj;

	public GameObject HudTextContainer;
	public GameObject DamageTextObj;
	public GameObject InZoneObj;
	List<InZoneGui> inZoneObjects = new List<InZoneGui>();
	
	public UILabel CurrentScoreLabel;

	public UIToggle[] MusicToggle;
	public UIToggle[] SoundToggle;
	public GameObject SettingsWindow;
	
	public GameObject EndOfMissionContainer;
	public VictoryScreenGui VictoryScreen;
	public LoseScreenGui LoseScreen;

	public GameObject InputBlocker;

	//STARS
	public GameObject StarsAddedGui;
	public UISlider ScopeSpeedSlider;

	//BULLETS
	public BulletGui BulletInterface;

	public GameObject RetryButton;


	//DEV
	public UILabel LevelInfoLabel;
	
	/// <summary>
	/// Passed to the main menu on Back. Only MissionComplete clears it, so leaving mid-level counts
	/// as a failure.
	/// </summary>
	bool hasFailed = true; //Default is true

	//
	// Properties
	//

	public static GuiManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	//
	// Methods
	//
	
	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	void Start()
	{
		SpawnObjectives();
		InitSoundBtns();
		InitScopeSlider();

		if(Settings.DevMode)
		{
			// Dev builds show the scene name together with the level number, which is the scene id
			// minus two.
			LevelInfoLabel.text = Application.loadedLevelName + " (" + (SceneInfo.GetCurrentLevelId() - 2) + ")";
		}
		else
		{
			LevelInfoLabel.enabled = false;
		}

		
		MessagePump.Instance.Register(gameObject);
	}
	
	void Update()
	{
		UpdateCurrentScore();

		// Escape opens settings unless an interstitial ad or the starting level screen is showing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(AdManager.Instance.IsShowingInterstitial) return;
			if(StartingLevelGui.IsActive) return;

			OnClickingShowSettings();
		}
	}

	//PUBLIC
	public void MissionComplete()
	{
		int levelId = SceneInfo.GetCurrentLevelId() - 2;

		VictoryScreen.Show(levelId);
		
		HideNarrative();

		hasFailed = false;
	}

	
	public void MissionFailed()
	{
		int levelId = SceneInfo.GetCurrentLevelId() - 2;

		LoseScreen.Show(levelId);

		HideNarrative();

		hasFailed = true;
	}
	
	public void SpawnDamageText(DamageTextGui.ScoreType scoreType, int score, int comboCount, Transform damageObj, Vector3 offset)
	{
		// Each call creates a new label under the HUD container that follows damageObj at the
		// given offset.
		GameObject newObject = NGUITools.AddChild(HudTextContainer, DamageTextObj);
		UIFollowTarget follow = newObject.GetComponent<UIFollowTarget>();
		follow.target = damageObj;
		follow.uiCamera = UICamera.currentCamera;
		follow.gameCamera = Camera.main;
		follow.Offset = offset;

		newObject.GetComponent<DamageTextGui>().Initialize(scoreType, score, comboCount);
		
		Destroy(newObject, 5);
	}
	
	public InZoneGui SpawnInZoneInfo(DamageTextGui.ScoreType damageType, Transform zombieTransform, Vector3 offset)
	{
		InZoneGui usedObject = null;
		// Reuses an inactive pooled marker; the last inactive one found wins. A new marker is
		// created and pooled only when every existing one is active.
		for(int i = 0 ; i < inZoneObjects.Count ; i++)
		{
			if(!inZoneObjects[i].IsActive)
			{
				usedObject = inZoneObjects[i];
			}
		}

		if(usedObject == null)
		{
			GameObject newObject = NGUITools.AddChild(HudTextContainer, InZoneObj);
			usedObject = newObject.GetComponent<InZoneGui>();
			inZoneObjects.Add(usedObject);
		}

		usedObject.Initialize(damageType, zombieTransform, offset);

		return usedObject;
	}


	//BULLETS
	public void InitBulletInfo(int bullets)
	{
		BulletInterface.InitBulletInfo(bullets);
	}

	public void UpdateBulletInfo(int bullets)
	{
		BulletInterface.UpdateBulletInfo(bullets);
	}

	public void ToggleInputBlock(bool isActive)
	{
		InputBlocker.SetActive(isActive);
	}
	
	//PRIVATE
	void InitSoundBtns()
	{
		// A checked toggle means muted, so each toggle holds the inverse of the playing state.
		for(int i = 0 ; i < SoundToggle.Length ; i++)
			SoundToggle[i].value = !SoundManager.IsPlayingSounds;
		
		for(int i = 0 ; i < MusicToggle.Length ; i++)
			MusicToggle[i].value = !SoundManager.IsPlayingMusic;
	}

	void InitScopeSlider()
	{
		float speed = PlayerPrefs.GetFloat("ScopeSpeed", ScopeMovement.DragSpeed);
		// Normalises the saved speed to 0..1 for the slider; with a range of 1 to 5, a saved 3
		// gives 0.5.
		speed = (speed - ScopeMovement.DragSpeedMin) / (ScopeMovement.DragSpeedMax - ScopeMovement.DragSpeedMin);
		ScopeSpeedSlider.value = speed;
	}

	void SpawnObjectives()
	{
		Mission[] missions = MissionManager.Instance.ArrayOfMission;
		
		for(int i = 0 ; i < missions.Length ; i++)
		{
			GameObject newObject = NGUITools.AddChild(ObjectiveContainer, ObjectiveObj);
			// Stacks the rows downward, 60 units apart.
			newObject.transform.localPosition = Vector3.up * (-60 * i);
			missions[i].InitializeGuiObjective(newObject.GetComponent<GuiObjective>());
		}
	}

	void UpdateCurrentScore()
	{
		CurrentScoreLabel.text = Player.Instance.Score.ToString("0");	
	}
	
	//ON PRESS AND CLICK
	public void OnPressingRetry()
	{
		// Resets timeScale because opening settings pauses the game at 0.
		Time.timeScale = 1;
		AdManager.Instance.LoadLevelThroughAds(SceneInfo.GetCurrentLevelId());
	}
	
	public void OnPressingBack()
	{
		Time.timeScale = 1;

		LoadingManager.Instance.GotoRegionWindowInMainMenu(false, hasFailed);
	}
	
	public void OnPressingNextLevel()
	{
		int currLevel = SceneInfo.GetCurrentLevelId();
		// A level number divisible by ten ends an area: scene 12 is level 10, so it goes to area
		// selection instead of loading scene 13.
		if((currLevel - 2) % 10 == 0)
		{
			OnPressingNextArea();
		}
		else if(currLevel + 1 < SceneInfo.SceneCount())
		{ 
			AdManager.Instance.LoadLevelThroughAds(currLevel + 1);
		}
		else
		{
			LoadingManager.Instance.LoadLevel(0);
		}
	}
	
	public void OnPressingNextArea()
	{
		// For example, scene 12 gives (12 - 3) / 10 + 1 = 1 and scene 22 gives 2. Values up to 9
		// return to the region window; anything higher loads scene 1.
		int nextArea = (SceneInfo.GetCurrentLevelId() - 3) / 10 + 1;

		if(nextArea <= 9)
		{
			LoadingManager.Instance.GotoRegionWindowInMainMenu(true, false);
		}
		else
		{
			LoadingManager.Instance.LoadLevel(1);
		}
	}

	public void HideNarrative()
	{
		NarrativeRadio.Instance.HideNarrative(true);
	}
	
	public void OnCheckingMusic()
	{
		// UIToggle.current is the toggle that fired. Its value is copied to every music toggle,
		// and its inverse sets playback.
		UIToggle checkbox = UIToggle.current;
		SoundManager.Instance.ToggleMusic(!checkbox.value);
		
		for(int i = 0 ; i < MusicToggle.Length ; i++)
			MusicToggle[i].value = checkbox.value;
	}
	
	public void OnCheckingSound()
	{
		UIToggle checkbox = UIToggle.current;
		SoundManager.Instance.ToggleSounds(!checkbox.value);
		
		for(int i = 0 ; i < SoundToggle.Length ; i++)
			SoundToggle[i].value = checkbox.value;
	}

	public void OnClickingShowSettings()
	{
		SettingsWindow.SetActive(true);

		// Retry is hidden while the starting level screen is active.
		if(StartingLevelGui.IsActive)
			RetryButton.SetActive(false);
		else
			RetryButton.SetActive(true);

		// Pauses gameplay; Retry and Back restore timeScale to 1.
		Time.timeScale = 0;
	}


	void OnStartingScreenShake()
	{
		UICamera.currentCamera.GetComponent<CameraShake>().Shake(0.05f, 0.01f);
	        SoundManager.Instance.PlayClip(SoundManager.SoundClip.SpittingArtillery);
	}

	void OnStarsAddedWithVideo()
	{
		StarsAddedGui.SetActive(true);
	}
}

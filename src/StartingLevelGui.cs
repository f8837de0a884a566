/*
 * Drives the pre-mission screen: it shows the level number, weapon, map images, best score and
 * stars, offers power-up windows and runs a countdown before the mission starts. Start calls
 * ShowLevelInfo, which fills the display, grants unlimited ammo on levels with negative bullet
 * restriction and handles boom-gun retries flagged through static properties set elsewhere. Each
 * purchase window receives an activation callback that marks its plus sign checked, plus
 * OnReportError for failures. The start button and ForcedVideoWatched both launch DownCounter,
 * which re-schedules itself until it sends "OnStartingMission".
 */
using UnityEngine;
using System.Collections;

public class StartingLevelGui : MonoBehaviour
{
	public BuyPowerupWindow BoomGunContainer;
	/// <summary>
	/// Countdown state: 3 means not started; DownCounter decrements it once per step and the
	/// mission starts at -1.
	/// </summary>
	private int counter = 3;
	public GameObject[] LevelInfoContainers;
	public BuyPowerupWindow AmmoContainer;
	public BuyPowerupWindow ReloadContainer;
	public ErrorContainer ErrorContainerWindow;
	
	public UILabel LevelNoLabel;
	public UILabel ScoreLabel;
	public UITexture MapBackground;
	public UISprite WeaponTypeSprite;
	public UISprite MapTypeSprite;
	public UISprite[] StarSprites;
	public UISprite AmmoPlusSign;
	public UISprite ReloadPlusSign;
	public UISprite BoomPlusSign;
	
	public UITexture CountDownTexture;
	public TweenAlpha CountDownAlphaTween;
	public TweenScale CountDownScaleTween;
	public Texture2D[] CountDownTextures;
	
	private System.Action activateCallback;
	private float timerError;
	
	public ShopGui ShopGuiObj;
	
	private enum MenuStates
	{
		Default = 0,
		AmmoScreen = 1,
		ReloadScreen = 2,
	}
	
	public GameObject ErrorWindowPrefab;
	public GameObject CentralAnchor;

	public static bool isShowingErrorWindow = false;

	/// <summary>
	/// True while this screen is enabled; cleared as soon as the countdown begins.
	/// </summary>
	public static bool IsActive{get; set;}
	
	//Retry boomgun trigger
	public static bool RetryActivateBoomGun{get; set;}
	public static bool RetryFreeBoomGun{get; set;}
	
	private void OnEnable()
	{
		IsActive = true;	
	}
	
	private void OnDisable()
	{
		IsActive = false;
	}
	
	#region Unity functions
	
	private void Start ()
	{
		timerError = 0.0f;
		ShowLevelInfo();
	}
	
	private void Update()
	{
		// Escape opens settings only when neither the shop nor a buy window is open.
		if (Input.GetKeyDown(KeyCode.Escape) && !ShopGui.IsActive && !BuyPowerupWindow.IsActive)
		{
			GuiManager.Instance.OnClickingShowSettings();
		}
		
		if(timerError > 0.0f)
		{
			timerError -= Time.deltaTime;
		}
	}
	
	#endregion
	
	#region Callbacks
	
	/// <summary>
	/// The countdown starts with no delay; DownCounter adds one second between later steps.
	/// </summary>
	public void OnClickingStartBtn()
	{
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.Alarm);
		Screen.showCursor = false;
		IsActive = false;
	
		StartCoroutine(DownCounter(0.0f));
	}
	
	public void ForcedVideoWatched()
	{
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.Alarm);
		Screen.showCursor = false;
		IsActive = false;
		
		StartCoroutine(DownCounter(0.0f));
	}
	
	public void OnClickingBoomGunBtn()
	{
		// Each power-up window opens only while that power-up is still inactive.
		if (!MissionManager.Instance.IsBoomGunActive)
		{
			BoomGunContainer.Show(ActivateBoomGunCallback, OnReportError);
		}
	}
	
	public void BoomGunCallBack()
	{
		ActivateBoomGunCallback();
	}
	
	public void OnClickingAmmoBtn()
	{
		if (!MissionManager.Instance.IsUnlimitedAmmoActive)
		{
			AmmoContainer.Show(ActivateUnlimitedAmmoCallback, OnReportError);
		}
	}
	
	public void OnClickingReloadBtn()
	{
		if (!MissionManager.Instance.IsZeroReloadTimeActive)
		{
			ReloadContainer.Show(ActivateFastReloadCallback, OnReportError);
		}
	}
	
	public void OnClickingShopBtn()
	{
		ShopGuiObj.Show(ShopGui.GuiStates.Default);
	}
	
	public void OnReportError()
	{
		Debug.Log("Error Reported");
		
		// The error window is created from the prefab under CentralAnchor on the first error and
		// reused afterwards.
		if(ErrorContainerWindow == null)
		{
			GameObject objectToInit = NGUITools.AddChild(CentralAnchor, ErrorWindowPrefab);
			ErrorContainerWindow = objectToInit.GetComponent<ErrorContainer>();
		}
		
		ErrorContainerWindow.gameObject.SetActive(true);
		
		// Any open purchase window is closed so the error window is not covered.
		if(AmmoContainer != null)
			AmmoContainer.RemoteClose();
		
		if(ReloadContainer != null)
			ReloadContainer.RemoteClose();
		
		if(BoomGunContainer != null)
			BoomGunContainer.RemoteClose();
		
	}
	
	#endregion
	
	#region Private functions
	
	private void ShowLevelInfo()
	{
		// The level number shown is the scene id minus 2; for scene id 5 the label reads 3.
		LevelNoLabel.text = "" + (SceneInfo.GetCurrentLevelId() - 2);
		SetupWeaponType(MissionManager.Instance.MissionGuntype);
		SetupMapBackground();
		SetupMapForeground();
		SetupScoring();
		
		// A negative bullet restriction means unlimited ammo, which is granted here without a
		// purchase.
		if(MissionManager.Instance.BulletRestriction < 0) //isInfinite ammo
		{
			ActivateUnlimitedAmmoCallback();
		}
		
		PlayVideoRoutine();
		
		// A free boom-gun retry takes precedence and returns early, leaving RetryActivateBoomGun
		// untouched.
		if(RetryFreeBoomGun)
		{
			StartCoroutine(FreeBoomGunActivation());
			return;

		}
		
		//In the event of retrying watching the ad
		if (RetryActivateBoomGun)
		{
			// The flag is cleared before the ad plays so the retry happens once; success activates
			// the boom gun and failure opens the error window.
			RetryActivateBoomGun = false;
			
			AdManager.Instance.PlayVideo("LevelStart",ActivateBoomGunCallback, OnReportError, Playscape.Ads.Videos.Kind.InCampaign);
		}
	}
	
	IEnumerator FreeBoomGunActivation()
	{
		// Activation waits one second, then clears the flag.
		yield return new WaitForSeconds(1.0f);
		ActivateBoomGunCallback();
		RetryFreeBoomGun = false;
	}
	
	private void PlayVideoRoutine()
	{
		PlayerPrefs.SetInt("LevelsSinceLastVideo", AdManager.Instance.levelsSinceLastVideo);
	}
	
	IEnumerator DownCounter(float waitingTime)
	{
		// Stops ad errors from opening the error window once the countdown has begun.
		if(AdManager.Instance._delegateErrorSub != null)
			AdManager.Instance._delegateErrorSub -= OnReportError;
		
		yield return new WaitForSeconds(waitingTime);
		
		// First step: hides the level info and enables the countdown image and its tweens.
		if (counter == 3)
		{
			for (int i = 0; i < LevelInfoContainers.Length; i++)
			{
				LevelInfoContainers[i].SetActive(false);
			}
		
			CountDownTexture.enabled = true;
			CountDownAlphaTween.enabled = true;
			CountDownScaleTween.enabled = true;			
		}
		
		counter--;
		
		// Trace: 3 to 2 shows CountDownTextures[2], then [1], then [0], and the fourth step
		// reaches -1 and starts the mission, so at least three textures are needed.
		if (counter == -1)
		{
			//Get Data & Sent game start message
			MessagePump.Instance.SendMsg("OnStartingMission");
			CountDownTexture.enabled = false;
			SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.Reload);
		}
		else
		{
			CountDownTexture.mainTexture = CountDownTextures[counter];
			CountDownAlphaTween.ResetToBeginning();
			CountDownAlphaTween.PlayForward();
			CountDownScaleTween.ResetToBeginning();
			CountDownScaleTween.PlayForward();
			SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.HeartBeat);
		
			StartCoroutine(DownCounter(1.0f));
		}
		
	}
	
	private void SetupMapBackground()
	{
		// Ten levels per region: scene id 25 gives level 22 and region 3, so the file is
		// "RegionBKG-03".
		int currentLevel = SceneInfo.GetCurrentLevelId() - 3;
		int region = (currentLevel / 10) + 1;
		
		string mapFileName = "";
		
		// Region numbers are zero-padded to two digits: 3 gives "RegionBKG-03" and 12 gives
		// "RegionBKG-12".
		if (region < 10)
		{
			mapFileName = "RegionBKG-0" + region;
		}
		else
		{
			mapFileName = "RegionBKG-" + region ;			
		}
		
		Texture mapTex = ResourceLoader.Instance.GetObject(mapFileName, typeof(Texture)) as Texture;
		
		MapBackground.mainTexture = mapTex;		
	}
	
	private void SetupMapForeground()
	{
		//Should be setup using Map Type - 09/01/2014
		int mapType = (int)MissionManager.Instance.MissionMapType + 1;
		
		string spriteName = "";
		
		if (mapType < 10)
		{
			spriteName = "LvSign_0" + mapType;
		}
		else
		{
			spriteName = "LvSign_" + mapType;			
		}
		
		MapTypeSprite.spriteName = spriteName;		
	}
	
	private void SetupWeaponType(MissionManager.GunType weaponType)
	{
		// Gun types other than these three leave the sprite unchanged.
		if (weaponType == MissionManager.GunType.Sniper)
		{
			WeaponTypeSprite.spriteName = "Sniper-small-Active";
		}
		else if (weaponType == MissionManager.GunType.Shotgun)
		{
			WeaponTypeSprite.spriteName = "Shootgun-small-Active";
		}
		else if (weaponType == MissionManager.GunType.Assault)
		{
			WeaponTypeSprite.spriteName = "AK-small-Active";
		}
	}
	
	private void SetupScoring()
	{
		// Uses the same scene id minus 2 offset as the level label.
		int levelId = SceneInfo.GetCurrentLevelId() - 2;
		ScoreLabel.text = "" + ProgressManager.GetScoreForLevel(levelId);
		ScoreLabel.MakePixelPerfect();
		
		int score = ProgressManager.GetNoOfStarsForLevel(levelId);
		
		// With 2 stars earned and 3 sprites, the first two are shown.
		for (int i = 0; i < StarSprites.Length; i++)
		{
			StarSprites[i].enabled = i < score;
		}
	}
	
	/// <summary>
	/// The boom gun also checks the ammo and reload signs, and it resets the count of levels since
	/// the last video to 0.
	/// </summary>
	private void ActivateBoomGunCallback()
	{
		MissionManager.Instance.ActivateBoomGun();
		BoomPlusSign.spriteName = "Button-Icon_ScheckMark";		
		AdManager.Instance.levelsSinceLastVideo = 0;
		BoomPlusSign.MakePixelPerfect();
		AmmoPlusSign.spriteName = "Button-Icon_ScheckMark";
		AmmoPlusSign.MakePixelPerfect();
		ReloadPlusSign.spriteName = "Button-Icon_ScheckMark";
		ReloadPlusSign.MakePixelPerfect();
	}
	
	private void ActivateUnlimitedAmmoCallback()
	{
		MissionManager.Instance.ActivateUnlimitedAmmo();
		AmmoPlusSign.spriteName = "Button-Icon_ScheckMark";
		AmmoPlusSign.MakePixelPerfect();
	}
	
	private void ActivateFastReloadCallback()
	{
		MissionManager.Instance.ActivateInstantReload();
		ReloadPlusSign.spriteName = "Button-Icon_ScheckMark";
		ReloadPlusSign.MakePixelPerfect();
	}
	#endregion
}

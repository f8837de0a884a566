/*
 * One button per map region: on Start it enables itself from saved level progress, marks per-level
 * progress sprites, and shows a download sign when the region is absent or locked. Pressing it
 * either opens the region's level menu or asks to download the region, and a successful download
 * hides the sign. Levels are grouped ten per area, so AreaId n covers progress values n*10 through
 * n*10+9.
 */
using UnityEngine;

public class AreaBtn : MonoBehaviour
{
	public LevelMenu LevelMenuGui;
	
	public DownloadRegionWindow DownloadRegionGui;
	public int AreaId;
	public UISprite DownloadSprite;
	
	[HideInInspector]
	public UISprite LatestAreaBox;
	public UISprite[] ProgressSprites;
	
	public GameObject RewardContainer;
	public GameObject RewardArrow;
	
	private UIImageButton imageBtn;
	
	
	/// <summary>
	/// Cached in Awake so SetupArea, run from Start and from OnProgressUpdated, can read and set
	/// it.
	/// </summary>
	private void Awake()
	{
		imageBtn = GetComponent<UIImageButton>();
	}
	
	private void Start()
	{	
		SetupArea();
		ShowLatestAreaInfo();
		CheckIfAvailable();
		
		MessagePump.Instance.Register(gameObject);
	}
	
	
	public void SetupArea()
	{
		int progress = ProgressManager.GetProgress();
		// Integer division turns progress into an area index; for progress 23, areas 0 to 2 are
		// enabled and area 3 is not.
		progress /= 10;
		
		if (progress < AreaId) {
			imageBtn.isEnabled = false;
		}
		else {
			int totalStarsInArea = 0;
			for (int i = AreaId * 10 + 1; i < AreaId * 10 + 11; i++) {
				totalStarsInArea += ProgressManager.GetNoOfStarsForLevel(i);
			}
			
			int zombiesKilledInArea = 0;
			for (int i = AreaId * 10 + 1; i < AreaId * 10 + 11; i++) {
				zombiesKilledInArea += ProgressManager.GetZombiesKilledForLevel(i);
			}
			
			imageBtn.isEnabled = true;
		}
	}
	
	private void ShowLatestAreaInfo()
	{
		int progress = ProgressManager.GetProgress();
		
		if (progress >= AreaId * 10 && progress < (AreaId + 1) * 10) {
			// This is the chosen area
			LatestAreaBox.enabled = true;
		}
		
		// Element i stands for level AreaId*10+i; with AreaId 1 and progress 13, sprites 0 to 3
		// show, 0 to 2 as done and 3 as present.
		for (int i = 0; i < ProgressSprites.Length; i++) {
			int levelId = AreaId * 10 + i;
			ProgressSprites[i].enabled = (progress >= levelId);
			
			if (progress > levelId) {
				ProgressSprites[i].spriteName = "Region-LevelProgress";
			}
			else if (progress == levelId) {
				ProgressSprites[i].spriteName = "Region-LevelProgress-Present";
			}
			
			ProgressSprites[i].MakePixelPerfect();
		}
		
		RewardArrow.SetActive(LatestAreaBox.enabled);
		RewardContainer.SetActive(progress <= (AreaId + 1) * 10);
	}
	
	private void CheckIfAvailable()
	{
		bool regionExist = ExpansionManager.IsRegionAvailable(AreaId);
		// Reads imageBtn.isEnabled, so it must run after SetupArea, as Start orders it.
		DownloadSprite.enabled = (!regionExist || !imageBtn.isEnabled);
		
		int progress = ProgressManager.GetProgress();
		if (DownloadSprite.enabled && progress >= AreaId * 10 && progress < (AreaId + 1) * 10) {
			DownloadSprite.spriteName = "ActiveLevelSign_Download";
		}
	}
	
	public void OnPressingArea()
	{
		bool regionExist = ExpansionManager.IsRegionAvailable(AreaId);
		if (regionExist) {
			// Load region
			LevelMenuGui.SetupArea(AreaId);
			
			AdManager.Instance.HideBanner();
			MainMenu.Instance.SwitchMenuState(MainMenu.MenuState.SlideToLevel);
		}
		else {
			// Prompt user to download
			DownloadRegionGui.Show(AreaId, OnSuccessfulDownload);
		}
	}
	
	private void OnSuccessfulDownload()
	{
		DownloadSprite.enabled = false;
	}
	
	private void OnProgressUpdated()
	{
		SetupArea();
	}	
}

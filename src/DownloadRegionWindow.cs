/*
 * Drives a modal window that offers to download an extra region, grants that region's one-time
 * reward and shows download progress. Show fills the window for an area index and remembers a
 * completion callback. OnClickingDownload grants the reward, switches to the Downloading state and
 * starts the download. While downloading, Update refreshes the percentage, a spinning circle and
 * rotating tip messages each frame. OnDownloadComplete either runs the callback and hides the
 * window or shows the error panel. Disabling the window resets it to the Default state and clears
 * the static IsActive flag.
 */
using UnityEngine;

public class DownloadRegionWindow : MonoBehaviour
{
	public Transform ScaleableContainer;
	public TweenScale ScaleTween;
	
	public GameObject DefaultContainer;
	public GameObject DownloadContainer;
	public GameObject ErrorContainer;
	public GameObject NoConnectionContainer;
	public GameObject AbortDownloadContainer;
	
	public UITexture DownloadBackground;
	public Transform LoadingCircle;
	public UILabel DownloadMessages;
	public UILabel ProgressLabel;
	public string[] BackgroundTextureNames;
	
	public GameObject SkinRewardContainer;
	public GameObject StarRewardContainer;
	public UILabel SkinLabel;
	public UILabel StarLabel;
	public UISprite AreaSignSprite;
	
	public RateUsWindow RateGui;
	
	/// <summary>
	/// Each state maps to exactly one of the four containers; SwitchState shows that one and hides
	/// the other three.
	/// </summary>
	private enum WindowStates { Default, Downloading, DownloadError, NoConnection }
	
	/// <summary>
	/// Assigned only in Show, so the close and abort handlers rely on Show having run first.
	/// </summary>
	private GameObject localObject;
	private System.Action callback;
	
	private WindowStates currentState;
	private int area;
	
	// Error messages
	private float lastDownloadMessage = int.MinValue;
	private float messageInterval     = 15.0f;
	private string downloadMsgBaseKey = "DownloadMsg_";
	private int downloadMsgCount      = 17;
	
	
	public static bool IsActive { get; set; }
	
	
	private void OnDestroy()
	{
		localObject = null;
	}
	
	private void OnDisable()
	{
		IsActive = false;
		// Rewinding the tween lets the next Show scale up from the start again.
		ScaleTween.ResetToBeginning();
		AbortDownloadContainer.SetActive(false);
		ProgressLabel.text = "0 %";
		SwitchState(WindowStates.Default);
	}
	
	private void Update()
	{
		// Escape goes through the same logic as the close button, so during a download it opens
		// the abort prompt rather than closing the window.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			OnClickingClose();
		}
		
		if (currentState != WindowStates.Downloading) return;
		UpdateDownloadBar();
    }
	
	public void Show(int area, System.Action callback)
	{
		if (localObject == null) {
			localObject = gameObject;
		}
		localObject.SetActive(true);
		ScaleTween.PlayForward();
		
		this.callback = callback;
		this.area = area;
		
		DownloadBackground.mainTexture = ResourceLoader.Instance.GetObject(
			BackgroundTextureNames[this.area],
			typeof(Texture)
		) as Texture;
		
		ExpansionManager.RewardData rewardData = ExpansionManager.GetRewardData(this.area);
		
		SkinRewardContainer.SetActive(rewardData.RewardType == ExpansionManager.RewardTypes.Skin);
		StarRewardContainer.SetActive(rewardData.RewardType == ExpansionManager.RewardTypes.Stars);
		
		SkinLabel.text = Translator.GetText(rewardData.Skin.ToString());
		StarLabel.text = rewardData.Stars.ToString();
		
		// Sprite names use two-digit, one-based numbers; for example, area 0 gives suffix 01 and
		// area 9 gives 10.
		if (area + 1 < 10) {
			AreaSignSprite.spriteName = "DailyReward_Region-0" + (area + 1).ToString();
		}
		else {
			AreaSignSprite.spriteName = "DailyReward_Region-" + (area + 1).ToString();	
		}
		
		IsActive = true;
	}
	
	private void SwitchState(WindowStates newState)
	{
		DefaultContainer.SetActive(newState == WindowStates.Default);
		DownloadContainer.SetActive(newState == WindowStates.Downloading);
		ErrorContainer.SetActive(newState == WindowStates.DownloadError);
		NoConnectionContainer.SetActive(newState == WindowStates.NoConnection);
		
		currentState = newState;
	}
	
	public void GiveDownloadReward()
	{
		bool hasReceived = ProgressManager.HasReceivedDownloadGift(area);
		// The per-area flag makes the reward one-time, so repeated download attempts for the same
		// area pay nothing more.
		if (hasReceived) return;
		
		ExpansionManager.RewardData rewardData = ExpansionManager.GetRewardData(area);
		
		if (rewardData.RewardType == ExpansionManager.RewardTypes.Stars) {
			int starAmount = ProgressManager.GetStars();
			starAmount += rewardData.Stars;
			ProgressManager.SetStars(starAmount);
			// The counter is set to the new total here rather than incremented by the reward
			// amount.
			StarBoosterGui.Instance.SetStars(starAmount);
			
			AnalyticsManager.ReportWalletIncrease(rewardData.Stars, "DownloadReward");
			
			if (!GooglePlay.IsSignedIn) {
				ProgressManager.AddUnsavedStars(rewardData.Stars);
			}
			else {
				GooglePlay.SaveDataToCloud();
			}
		}
		else if (rewardData.RewardType == ExpansionManager.RewardTypes.Skin) {
			SkinManager.UnlockSkin(rewardData.Skin);
		}
		
		ProgressManager.SetReceivedDownloadGift(area);
	}
	
	private void UpdateDownloadBar()
	{
		float progress = Downloader.Instance.CurrentDownloadProgress;
		// Zero progress is shown as still connecting, because no bytes have arrived yet.
		if (progress == 0) {
			ProgressLabel.text = "Connecting to server...";
		}
		else {
			ProgressLabel.text = string.Format("{0} %", Mathf.RoundToInt(progress * 100));
		}
		
		UpdateLoadingCircle();
		UpdateDownloadMessage();
	}
	
	private void UpdateLoadingCircle()
	{
		Vector3 eulerAngles = LoadingCircle.localEulerAngles;
		// Rotates the circle at 100 degrees per second, scaled by frame time so speed does not
		// depend on frame rate.
		eulerAngles.z -= 100 * Time.deltaTime;
		LoadingCircle.localEulerAngles = eulerAngles;
	}
	
	private void UpdateDownloadMessage()
	{
		// lastDownloadMessage starts at int.MinValue, so the first call shows a message at once;
		// after that a new one appears every 15 seconds.
		if (Time.time - lastDownloadMessage > messageInterval) {
			Debug.Log("Showing default UpdateDownloadMsgError.");
			// Random.Range with integer bounds excludes the upper one, so keys DownloadMsg_0 to
			// DownloadMsg_16 are chosen.
			string message = Translator.GetText(downloadMsgBaseKey + Random.Range(0, downloadMsgCount));
			DownloadMessages.text = message;
			lastDownloadMessage = Time.time;
		}
	}
	
	public void OnClickingDownload()
	{
		if (NetworkTester.IsConnected()) {
			// The reward is granted before the download starts, so it does not depend on the
			// download succeeding.
			GiveDownloadReward();
			
			// Start download
			SwitchState(WindowStates.Downloading);
			ExpansionManager.DownloadRegion(area, OnDownloadComplete);
		}
		else {
			SwitchState(WindowStates.NoConnection);
		}
	}
	
	public void OnClickingClose()
	{
		if (currentState == WindowStates.Default ||
			currentState == WindowStates.DownloadError ||
			currentState == WindowStates.NoConnection) {
			
			localObject.SetActive(false);
			RateGui.Show();
		}
		else {
			// While downloading, closing only opens a confirmation, and OnClickingAbortDownload or
			// OnClickingCloseAbortWindow then decides.
			AbortDownloadContainer.SetActive(true);
		}
	}
	
	public void OnClickingAbortDownload()
	{
		localObject.SetActive(false);
		ExpansionManager.AbortDownload();
	}
	
	public void OnClickingCloseAbortWindow()
	{
		AbortDownloadContainer.SetActive(false);
	}
	
	public void OnScalingDone()
	{
		ScaleableContainer.localScale = Vector3.one;
	}
	
	private void OnDownloadComplete(int downloadMessage)
	{
		// Upon successful download
		Downloader.DownloadMessages msg = (Downloader.DownloadMessages)downloadMessage;
		// The download reports an int that is cast to Downloader.DownloadMessages, and only
		// NoIssues counts as success.
		if (msg == Downloader.DownloadMessages.NoIssues) {
			// Signal that region is available
			callback();
			localObject.SetActive(false);
		}
		else {
			SwitchState(WindowStates.DownloadError);
		}
	}
}

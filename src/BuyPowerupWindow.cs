/*
 * Pop-in window that grants a power-up either by spending stars or by playing a video ad, then
 * calls the caller's activation callback and hides itself. Show must run first: it caches the game
 * object, stores both callbacks and picks the visible ad button container from network
 * connectivity. A purchase checks the balance in ProgressManager, deducts the price from saved
 * progress and from the star counter, reports to analytics, and then either records unsaved stars
 * or saves to the cloud. If the player has too few stars, the out-of-stars panel shows and, after
 * a delay, the window closes and opens the shop on its star purchase.
 */
using UnityEngine;
using System.Collections;
using System;

public class BuyPowerupWindow : PopInWindow {
	public enum PowerUps
	{
		UnlimitedAmmo,
		FastReload,
		FireworksGun
	}
	
	enum WindowStates
	{
		Default,
		OutOfStars
	}
	
	/// <summary>
	/// Hides the inherited member of the same name. Show sets it true and both close paths set it
	/// false, so other code can query the window without a reference.
	/// </summary>
	new public static bool IsActive { get; private set; }
	
	public PowerUps PowerUp;

	public GameObject DefaultContainer;
	public GameObject OutOfStarsContainer;
	public ShopGui ShopObj;

	/// <summary>
	/// Index 0 is shown when offline and index 1 when online, so at least two entries are needed.
	/// </summary>
	public GameObject[] WatchAdBtnContainers;
	public GameObject PayBtn;
	public GameObject FirstBoomGunBtn;

	Action activateCallback;
	Action errorCallback;

	public UILabel payBtnLabel;
	/// <summary>
	/// Star cost of either purchase; it is also the amount reported to analytics.
	/// </summary>
	int price = 20;
	/// <summary>
	/// Seconds the out-of-stars panel stays up before redirecting to the shop.
	/// </summary>
	float redirectTime = 2f;
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnPressingClose();
		}
	}
	
	public void Show(Action activateCallback, Action eCallback, bool isRetryWithBoomGun = false)
	{
		// localObject is inherited and filled here on first use, so the close methods depend on
		// Show having run.
		if(localObject == null)
		{
			localObject = gameObject;
		}


		if(FirstBoomGunBtn != null)
		{
			FirstBoomGunBtn.SetActive(false);
		}

		this.activateCallback = activateCallback;
		errorCallback = eCallback;
		localObject.SetActive(true);


		// Connectivity is read once per Show. The watch handlers check it again before playing an
		// ad.
		bool isConnected = NetworkTester.IsConnected();
		WatchAdBtnContainers[0].SetActive(!isConnected);
		WatchAdBtnContainers[1].SetActive(isConnected);
		
		// The fireworks gun has no paid option. The ReceivedFreeBoomGun key is set to 1 by the
		// lose screen, and this branch turns a 1 into 2 after showing the free retry button. Once
		// the key is 2, the lose screen leaves it alone and the free button stays hidden.
		if(PowerUp == PowerUps.FireworksGun)
		{
			PayBtn.SetActive(false);


			if(PlayerPrefs.GetInt("ReceivedFreeBoomGun", -1) == 1)
			{
				PayBtn.SetActive(false);
				WatchAdBtnContainers[0].SetActive(false);
				WatchAdBtnContainers[1].SetActive(false);
				if(FirstBoomGunBtn != null)
				{
					FirstBoomGunBtn.SetActive(true);
				}
				PlayerPrefs.SetInt("ReceivedFreeBoomGun", 2);
			}
			else if(FirstBoomGunBtn != null)
			{
				FirstBoomGunBtn.SetActive(false);
			}
		}

		IsActive = true;

	}

	/// <summary>
	/// When the balance suffices, only FastReload and UnlimitedAmmo have a branch.
	/// </summary>
	public void OnPressingBuyWithStars()
	{
		if( ProgressManager.GetStars() >= price)
		{
			if(PowerUp == PowerUps.FastReload)
			{
				BuyFastReload();
			}
			else if(PowerUp == PowerUps.UnlimitedAmmo)
			{
				BuyUnlimitedAmmo();
			}
		}
		else
		{
			// For example, 15 stars against a price of 20 shows the out-of-stars panel; two
			// seconds later the coroutine closes this window and opens the shop.
			SwitchState(WindowStates.OutOfStars);
			StartRedirect();
		}
	}
	
	/// <summary>
	/// Offline presses are ignored. Any power-up other than FastReload plays the unlimited ammo
	/// video.
	/// </summary>
	public void OnPressingWatchMovie()
	{
		if(!NetworkTester.IsConnected()) return;

		if(PowerUp == PowerUps.FastReload)
		{
			WatchFastReloadMovie();
		}
		else
		{
			WatchUnlimitedAmmoMovie();
		}
	}

	/// <summary>
	/// No ad plays here. It sets a StartingLevelGui flag and restarts the level through GuiManager.
	/// </summary>
	public void OnPressingWatchMovieRetryGUI()
	{
		if(!NetworkTester.IsConnected()) return;

		WatchBoomGunRetryVideo();
	}
	
	/// <summary>
	/// Close for outside callers: it tolerates a window that was never shown and leaves the current
	/// panel as it is.
	/// </summary>
	public void RemoteClose()
	{
		if(localObject != null)
		{
			localObject.SetActive(false);
			IsActive = false;
		}
	}

	/// <summary>
	/// Resets to the default panel before hiding, so the next Show does not open on the
	/// out-of-stars view.
	/// </summary>
	public void OnPressingClose()
	{
		SwitchState(WindowStates.Default);
		localObject.SetActive(false);
		IsActive = false;
	}

	public void OnPressingFreeBoomGunRetry()
	{
		StartingLevelGui.RetryFreeBoomGun = true;
		GuiManager.Instance.OnPressingRetry();
	}
	
	void SwitchState(WindowStates newState)
	{
		DefaultContainer.SetActive(newState == WindowStates.Default);
		OutOfStarsContainer.SetActive(newState == WindowStates.OutOfStars);
	}

	void WatchFastReloadMovie()
	{
		// On success the ad manager calls WatchedReloadVideo; on failure it calls the error
		// callback supplied to Show.
		AdManager.Instance.PlayVideo("LevelStart", WatchedReloadVideo, errorCallback);
	}

	void WatchUnlimitedAmmoMovie()
	{
		AdManager.Instance.PlayVideo("LevelStart", WatchedAmmoVideo, errorCallback);
	}
	
	void WatchBoomGunRetryVideo()
	{
		StartingLevelGui.RetryActivateBoomGun = true;
		GuiManager.Instance.OnPressingRetry();
	}

	void BuyFastReload()
	{
		// newStars is the balance before the purchase, and both stores receive that balance minus
		// price, for example 50 becomes 30.
		int newStars = ProgressManager.GetStars();
		ProgressManager.SetStars(newStars - price);
		StarBoosterGui.Instance.SetStars(newStars - price);
		
		// Reuses the video reward handler to activate the power-up and close the window.
		WatchedReloadVideo();
		
		AnalyticsManager.ReportWalletDecrease(price, "QuickReload");
		// Without a Google Play sign-in, the deduction is recorded as a negative unsaved amount;
		// otherwise the new balance is pushed to the cloud.
		if(!GooglePlay.IsSignedIn)
		{
			ProgressManager.AddUnsavedStars(- price);
		}
		else
		{
			GooglePlay.SaveDataToCloud();
		}
	}
	
	/// <summary>
	/// Same steps as BuyFastReload, with a different analytics label.
	/// </summary>
	void BuyUnlimitedAmmo()
	{
		int newStars = ProgressManager.GetStars();
		ProgressManager.SetStars(newStars - price);
		StarBoosterGui.Instance.SetStars(newStars - price);
		
		WatchedAmmoVideo();
		
		AnalyticsManager.ReportWalletDecrease(price, "UnlimitedAmmo");
		if(!GooglePlay.IsSignedIn)
		{
			ProgressManager.AddUnsavedStars(- price);
		}
		else
		{
			GooglePlay.SaveDataToCloud();
		}
	}
	
	void StartRedirect()
	{
		StartCoroutine(RedirectAfterSeconds(redirectTime));
	}
	
	IEnumerator RedirectAfterSeconds(float time)
	{
		yield return new WaitForSeconds(time);
		// Closes this window first, then shows the shop in its default state and starts its
		// 200-star purchase.
		OnPressingClose();
		ShopObj.Show(ShopGui.GuiStates.Default);
		ShopObj.OnPressingBuy200Stars();
	}
	
	void WatchedReloadVideo()
	{
		// The callback is invoked directly, so this path needs a non-null activateCallback from
		// Show.
		activateCallback();
		OnPressingClose();
	}
	
	void WatchedAmmoVideo()
	{
		activateCallback();
		OnPressingClose();
	}
}

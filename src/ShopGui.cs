/*
 * Drives the shop window. Show activates it, and SwitchState toggles the two page containers and
 * clears the info text. Every change to the wallet goes through ChangeStars, which updates
 * PlayerPrefs and the star booster display, then either adds the change to the unsaved stars or
 * saves to the cloud. On the skin page, shownSkin is the skin on display. Buying or using a skin
 * can download a skin pack before SkinManager switches to it, and then every zombie is told to
 * change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Playscape.Purchase;

// The store window: stars (bought, or 50 for a video) on the Default page, zombie skins on the Skin page.
public class ShopGui : MonoBehaviour
{
	public enum GuiStates
	{
		Default,
		Skin
	}

	#region Fields
	public GameObject DefaultContainer;
	public GameObject SkinContainer;
	public ConfirmBuyWindow ConfirmWindow;
	// Says what went wrong: not enough stars, no video, a failed download
	public UILabel InfoLabel;

	// Skin page: one skin at a time, paged with next / previous
	public UISprite SkinSprite;
	public UILabel SkinNameLabel;
	public UILabel SkinDescriptionLabel;
	public UILabel SkinPriceLabel;
	public GameObject BuySkinBtn;
	public GameObject UseSkinBtn;

	/// <summary>
	/// Store product; a successful purchase adds purchasedStars.
	/// </summary>
	private const string starsProductId = "stars_200";
	private int purchasedStars = 200;
	private int videoStars = 50;
	private float redirectTime = 2f;
	private SkinManager.Skins shownSkin;
	#endregion

	#region Properties
	/// <summary>
	/// True while the window is enabled, so other code can tell whether the shop is open.
	/// </summary>
	public static bool IsActive { get; private set; }
	#endregion

	#region Unity Methods
	private void OnEnable()
	{
		IsActive = true;
	}

	private void OnDisable()
	{
		IsActive = false;
	}

	private void Update()
	{
		// The back key closes the window.
		if (Input.GetKeyUp(KeyCode.Escape))
			OnPressingClose();
	}
	#endregion

	#region Public Methods
	public void Show(GuiStates state)
	{
		gameObject.SetActive(true);
		SwitchState(state);
	}

	public void OnPressingClose()
	{
		gameObject.SetActive(false);
	}

	public void OnPressingStarsTab()
	{
		SwitchState(GuiStates.Default);
	}

	public void OnPressingSkinsTab()
	{
		SwitchState(GuiStates.Skin);
	}

	public void OnPressingBuy200Stars()
	{
		AnalyticsManager.ReportPurchaseStarted(starsProductId, "TwoHundredStars");
		Billing.Buy(starsProductId, OnStarsPurchaseDone);
	}

	public void OnPressingWatchVideo()
	{
		// With no network, nothing happens and no message is shown.
		if (!NetworkTester.IsConnected()) return;

		AdManager.Instance.PlayVideo("Shop", WatchedStarsVideo, OnVideoError);
	}

	public void OnPressingNextSkin()
	{
		PageSkins(1);
	}

	public void OnPressingPreviousSkin()
	{
		PageSkins(-1);
	}

	public void OnPressingBuySkin()
	{
		SkinManager.Skins skin = shownSkin;
		SkinManager.SkinData data = SkinManager.GetSkinData(skin);

		// Short of stars, the message shows and after redirectTime seconds the stars page opens.
		if (ProgressManager.GetStars() < data.Price)
		{
			AnalyticsManager.ReportFlowStep("NotEnoughStars");
			InfoLabel.text = Translator.GetText("NotEnoughStars");
			StartCoroutine(RedirectToStars());
			return;
		}

		// Unlock comes before the page refresh, so Buy hides and the skin is put on at once.
		SkinManager.UnlockSkin(skin);
		ChangeStars(-data.Price);
		AnalyticsManager.ReportWalletDecrease(data.Price, data.NameId);
		AnalyticsManager.ReportFlowStep("BoughtSkin");
		ConfirmWindow.Show(Translator.GetText("YouHaveBought") + " " + Translator.GetText(data.NameId));

		UpdateSkinPage();
		PutOnSkin(skin);
	}

	public void OnPressingUseSkin()
	{
		PutOnSkin(shownSkin);
	}
	#endregion

	#region Private Methods
	private void SwitchState(GuiStates newState)
	{
		DefaultContainer.SetActive(newState == GuiStates.Default);
		SkinContainer.SetActive(newState == GuiStates.Skin);
		InfoLabel.text = string.Empty;

		if (newState == GuiStates.Skin)
		{
			// The skin page always opens on the skin being worn.
			shownSkin = SkinManager.CurrentSkin;
			UpdateSkinPage();
		}
	}

	private IEnumerator RedirectToStars()
	{
		yield return new WaitForSeconds(redirectTime);
		SwitchState(GuiStates.Default);
	}

	// Stars in the wallet; kept as unsaved until the next cloud save when not signed in
	private void ChangeStars(int stars)
	{
		// A negative value spends stars. For example, a 100-star skin bought while signed out
		// takes 100 from Stars and from UnsavedStars, and the next cloud load applies that to the
		// cloud total.
		ProgressManager.SetStars(ProgressManager.GetStars() + stars);

		if (StarBoosterGui.Instance != null)
			StarBoosterGui.Instance.AddStars(stars);

		if (!GooglePlay.IsSignedIn)
			ProgressManager.AddUnsavedStars(stars);
		else
			GooglePlay.SaveDataToCloud();
	}

	private void OnStarsPurchaseDone(bool paid, string transactionOrError)
	{
		if (!paid)
		{
			// Here the string is the error, and on success it is the transaction.
			AnalyticsManager.ReportPurchaseFailed(transactionOrError);
			return;
		}

		ChangeStars(purchasedStars);
		AnalyticsManager.ReportPurchaseSuccess(starsProductId, "TwoHundredStars", System.DateTime.UtcNow.Ticks, transactionOrError);
		ConfirmWindow.Show(Translator.GetText("YouHaveBought") + " " + Translator.GetText("TwoHundredStars"));
	}

	private void WatchedStarsVideo()
	{
		ChangeStars(videoStars);
		AnalyticsManager.ReportWalletIncrease(videoStars, "BonusChance");
		MessagePump.Instance.SendMsg("OnStarsAddedWithVideo");
	}

	private void OnVideoError()
	{
		InfoLabel.text = Translator.GetText("VideoError");
	}

	private void PageSkins(int step)
	{
		int count = (int)SkinManager.Skins.Length;
		// Adding count keeps the value non-negative before the modulo. With 5 skins, step -1 from
		// 0 gives (0 - 1 + 5) % 5 = 4, and step 1 from 4 gives 0.
		shownSkin = (SkinManager.Skins)(((int)shownSkin + step + count) % count);
		UpdateSkinPage();
	}

	private void UpdateSkinPage()
	{
		SkinManager.SkinData data = SkinManager.GetSkinData(shownSkin);
		bool gotSkin = SkinManager.GotSkin(shownSkin);

		SkinSprite.spriteName = "SkinIcon-" + shownSkin.ToString();
		SkinNameLabel.text = Translator.GetText(data.NameId);
		SkinDescriptionLabel.text = Translator.GetText(data.DescriptionId);
		SkinPriceLabel.text = data.Price.ToString();
		// Buy shows only for a purchasable skin not yet owned, and Use only for an owned skin not
		// being worn.
		BuySkinBtn.SetActive(!gotSkin && data.CanBeBought);
		UseSkinBtn.SetActive(gotSkin && shownSkin != SkinManager.CurrentSkin);
	}

	// Skins of version 0 (Default, Santa) come with the game; the others are skin packs fetched once
	private void PutOnSkin(SkinManager.Skins skin)
	{
		if (SkinManager.GetSkinVersion(skin) == 0 || SkinLoader.GotSkinOnDisk(skin))
		{
			SwitchSkin(skin);
			return;
		}

		SkinLoader.DownloadSkins(skin, delegate(int statusId)
		{
			// Status 0 means the download succeeded; any other value shows the download error.
			if (statusId == 0)
				SwitchSkin(skin);
			else
				InfoLabel.text = Translator.GetText("DownloadRegionError");
		});
	}

	private void SwitchSkin(SkinManager.Skins skin)
	{
		SkinManager.SwitchSkin(skin);
		AnalyticsManager.ReportFlowStep("SwitchedSkin");

		List<Character> zombies = ZombieManager.Instance.ListOfZombies;
		// Each zombie gets OnSkinSwitched.
		for (int i = 0; i < zombies.Count; i++)
			zombies[i].SendMessage("OnSkinSwitched");

		// Refreshing hides Use now that this skin is worn.
		UpdateSkinPage();
	}
	#endregion
}

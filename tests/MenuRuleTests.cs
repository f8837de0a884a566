// The rules, branches and error paths the menu-side jobs rest on: progress and wallet, the daily streak, downloads,
// the ad and analytics gates, the story, the way back from a level, skins, Google Play and translations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Playscape.Purchase;
using UnityEngine;
using Xunit;
using ZombieSnipe.Example;

namespace ZombieSnipe.Tests
{
	/// <summary>
	/// Each test boots a game with chosen prefs or flags and checks one rule, one branch or one
	/// error path through windows, prefs, scenes or console lines.
	/// </summary>
	public class MenuRuleTests
	{
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Progress_KeepsTheHigher_AndRefreshesTheAreasOnlyWhenNotifying(bool notify)
		{
			Host host = Play.Start();
			// The second call passes a lower value, so progress stays 10.
			ProgressManager.SetProgress(10, notify);
			ProgressManager.SetProgress(5, notify);
			host.Run("wait 0.1");
			Assert.Equal(10, ProgressManager.GetProgress());
			// Only with notify do the area buttons refresh, so only then does Area_1 drop from the
			// head of the disabled list.
			Assert.Equal(notify, !host.Execute("show").Contains("disabled: Area_1,"));
		}

		[Fact]
		public void DevKeys_DoNothingOutsideDevMode()
		{
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 5));
			// Without dev mode, End and Home leave progress at 5.
			host.Run("key End\nkey Home");
			Assert.Equal(5, ProgressManager.GetProgress());
		}

		[Theory]
		[InlineData("Expansion_1_26.unity", false)]
		[InlineData("SkinPack_Funk_2.unity", true)]
		public void Boot_RemovesRegionFilesOfOtherVersions(string file, bool kept)
		{
			string data = Play.NewDataFolder();
			// Region 1's content is placed under the file name being tested.
			MenuPlay.PutRegionOnDisk(data, 1, file);
			Play.Start(data);
			Assert.Equal(kept, File.Exists(Path.Combine(data, file)));
			// Neither name makes region 1 available; the skin pack name only survives the boot.
			Assert.False(ExpansionManager.IsRegionAvailable(1));
		}

		[Theory]
		[InlineData(5, 0, 0, 10)]		// the 7th day opens the next area instead
		[InlineData(5, 95, 100, 95)]	// ... unless every area is open
		[InlineData(6, 0, 15, 0)]		// after the 7th day the streak starts again
		public void DailyReward_OfTheStreaksDay(int daysOfBonus, int progress, int stars, int newProgress)
		{
			Host host = MenuPlay.StartWith(() =>
			{
				PlayerPrefs.SetString("LastPlay", MenuPlay.DaysAgo(1));
				PlayerPrefs.SetInt("DaysOfBonus", daysOfBonus);
				PlayerPrefs.SetInt("Progress", progress);
			});
			host.Run("click DailyRewardWindow OnPressingAcceptBtn");
			Assert.Equal(stars, ProgressManager.GetStars());
			// The reward goes both into the stars and into the unsaved stars; the GooglePlay tests
			// show what the unsaved count feeds at sign-in.
			Assert.Equal(stars, ProgressManager.GetUnsavedStars());
			Assert.Equal(newProgress, ProgressManager.GetProgress());
		}

		[Fact]
		public void DailyReward_AMissedDayStartsTheStreakAgain()
		{
			// two years ago, on a day of the month that is neither yesterday's number nor a month's end
			DateTime today = DateTime.Today;
			// Days from the 28th on step back two, so the date exists in any month: the 30th
			// becomes the 28th. The year is today's minus 2.
			string lastPlay = new DateTime(today.Year - 2, today.Month, today.Day >= 28 ? today.Day - 2 : today.Day).ToString("yy-MM-dd");
			Host host = MenuPlay.StartWith(() => { PlayerPrefs.SetString("LastPlay", lastPlay); PlayerPrefs.SetInt("DaysOfBonus", 2); });
			host.Run("click DailyRewardWindow OnPressingAcceptBtn");
			// A missed day sets "DaysOfBonus" back to 0, and the reward paid is 15 stars.
			Assert.Equal(0, PlayerPrefs.GetInt("DaysOfBonus"));
			Assert.Equal(15, ProgressManager.GetStars());
		}

		[Theory]
		[InlineData(true, 1)]		// off line: no connection
		[InlineData(false, 0)]		// the first area is built in: the cdn has no file for it
		public void Download_FailsWithItsMessage(bool offline, int area)
		{
			Host host = Play.Start(offline: offline);
			DownloadRegionWindow window = MenuPlay.Window<DownloadRegionWindow>();
			// Show is called directly with the area to test, bypassing the area buttons; the
			// second argument is null.
			window.Show(area, null);
			host.Run("click DownloadRegionWindow OnClickingDownload\nwait 2");
			Assert.Contains("DownloadRegionWindow", MenuPlay.Open(host));
			Assert.Equal(offline, window.NoConnectionContainer.activeSelf);
			// Exactly one of the two containers is active: no connection when offline, and an
			// error for area 0, whose file the cdn lacks.
			Assert.Equal(!offline, window.ErrorContainer.activeSelf);
		}

		[Fact]
		public void Download_AbortedCanBeRetried_AndTheGiftComesOnce()
		{
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 20));
			// Progress 20 opens Area_2, and since no region file was placed, the click opens the
			// download window.
			host.Run("click Area_2 OnPressingArea");
			DownloadRegionWindow window = MenuPlay.Window<DownloadRegionWindow>();
			Assert.False(window.AbortDownloadContainer.activeSelf);
			// Closing while a download runs does not close the window; it shows the abort prompt
			// instead.
			host.Run("click DownloadRegionWindow OnClickingDownload\nwait 0.2\nclick DownloadRegionWindow OnClickingClose");
			Assert.True(window.AbortDownloadContainer.activeSelf);
			host.Run("click DownloadRegionWindow OnClickingAbortDownload\nwait 2");
			Assert.DoesNotContain("DownloadRegionWindow", MenuPlay.Open(host));
			// An aborted download leaves the region unavailable.
			Assert.False(ExpansionManager.IsRegionAvailable(2));
			host.Run("click Area_2 OnPressingArea\nclick DownloadRegionWindow OnClickingDownload\nwait 3");
			Assert.True(ExpansionManager.IsRegionAvailable(2));
			// After the retry the wallet holds 10 stars, the area's gift, paid once.
			Assert.Equal(10, ProgressManager.GetStars());
		}

		[Fact]
		public void Download_ASkinDownloadAbortedInTheAreaWindowCanBeAskedAgain()
		{
			Host host = MenuPlay.StartWith(MenuPlay.OwnFunk);
			// The Funk skin is put on, then area 1's download starts while the skin may still be
			// loading.
			host.Run(MenuPlay.WearFunk + "\nclick MainMenu OnClickingSelectArea\nclick Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingDownload");
			host.Run("click DownloadRegionWindow OnClickingClose\nclick DownloadRegionWindow OnClickingAbortDownload\nwait 1");
			// The second WearFunk ends with a wait of 2 instead of closing the shop, so the skin
			// asked for again has time to arrive before CurrentSkin is checked.
			host.Run(MenuPlay.WearFunk.Replace("\nclick Shop OnPressingClose", "\nwait 2"));
			Assert.Equal(SkinManager.Skins.Funk, SkinManager.CurrentSkin);
		}

		[Fact]
		public void RateUs_NotShownOffLine()
		{
			MenuPlay.NewRateUsSession();
			// The same steps as Job10 open no RateUsWindow when the game starts offline.
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 10), offline: true);
			host.Run("click Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingClose");
			Assert.DoesNotContain("RateUsWindow", MenuPlay.Open(host));
		}

		[Fact]
		public void RateUs_ClosedStaysAwayForTheSession()
		{
			MenuPlay.NewRateUsSession();
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 10));
			// Closing the window, rather than rating, keeps it away for the rest of this session,
			// and "HasRated" stays 0.
			host.Run("click Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingClose\nclick RateUsWindow OnClickingCloseWindow");
			host.Run("click Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingClose");
			Assert.DoesNotContain("RateUsWindow", MenuPlay.Open(host));
			Assert.Equal(0, PlayerPrefs.GetInt("HasRated"));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Analytics_ReportOnlyOnAHandheld(bool handheld)
		{
			// The session is reset so the rating dialog can show and its lines depend only on
			// handheld.
			MenuPlay.NewRateUsSession();
			string output = MenuPlay.Capture(() =>
			{
				Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 10), handheld: handheld);
				host.Run("click Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingClose\nclick RateUsWindow OnClickingCloseWindow");
			});
			Assert.Equal(handheld, output.Contains("[analytics] rating dialog shown"));
			Assert.Equal(handheld, output.Contains("[analytics] rating dialog no"));
		}

		[Theory]
		[InlineData(false, false, 4, 0)]	// not a Handheld
		[InlineData(true, true, 4, 0)]		// off line
		[InlineData(true, false, 3, 0)]		// LevelProgress 6 is under 7
		[InlineData(true, false, 4, 2)]		// the 3rd and 4th levels since the last video show none
		public void Ads_NoInterstitialWhereAdManagersRulesSayNo(bool handheld, bool offline, int level, int sinceLastVideo)
		{
			Host host = MenuPlay.StartWith(() => { PlayerPrefs.SetInt("Progress", 4); PlayerPrefs.SetInt("LevelsSinceLastVideo", sinceLastVideo); },
				offline: offline, handheld: handheld);
			string output = MenuPlay.Capture(() => MenuPlay.PickLevel(host, 0, level));
			Assert.DoesNotContain("[ads] interstitial", output);
			// With Progress 4 and area 0, level n loads scene n + 3 whether or not an ad was
			// shown.
			Assert.Equal(level + 3, Application.loadedLevel);
		}

		[Fact]
		public void Shop_TwoHundredStarsOnlyWhenBillingAnswersPaid()
		{
			Host host = Play.Start();
			// While Billing does not answer paid, the purchase adds no stars and opens no
			// ConfirmBuyWindow.
			host.Run("click MainMenu OnClickingShowShop\nclick Shop OnPressingBuy200Stars\nwait 0.1");
			Assert.Equal(0, ProgressManager.GetStars());
			Assert.DoesNotContain("ConfirmBuyWindow", MenuPlay.Open(host));
			// AnswersPaid is static, so the finally block resets it even if the run throws.
			Billing.AnswersPaid = true;
			try { host.Run("click Shop OnPressingBuy200Stars\nwait 0.1"); }
			finally { Billing.AnswersPaid = false; }
			Assert.Equal(200, ProgressManager.GetStars());
			Assert.Contains("ConfirmBuyWindow", MenuPlay.Open(host));
		}

		// The Santa skin (owned, worn) is shown first in any month; the one before it is Summer (100 stars)
		[Theory]
		[InlineData(120, true)]
		[InlineData(50, false)]
		public void Shop_BuyingASkinTakesItsPrice_AndPutsItOn(int stars, bool bought)
		{
			Host host = MenuPlay.StartWith(() => { PlayerPrefs.SetInt("Stars", stars); PlayerPrefs.SetInt("Skin_11", 1); PlayerPrefs.SetInt("CurrentSkin", 11); });
			// The show comes before the wait, so the info label is read straight after the buy.
			string shown = host.Run("click MainMenu OnClickingShowShop\nclick Shop OnPressingSkinsTab\nclick Shop OnPressingPreviousSkin\nclick BuySkinBtn OnPressingBuySkin\nshow\nwait 2");
			// With 120 stars the 100-star Summer skin is bought, leaving 20. With 50, nothing
			// changes and the info label says "Not enough Stars".
			Assert.Equal(bought ? stars - 100 : stars, ProgressManager.GetStars());
			Assert.Equal(bought, SkinManager.GotSkin(SkinManager.Skins.Summer));
			Assert.Equal(bought ? SkinManager.Skins.Summer : SkinManager.Skins.Santa, SkinManager.CurrentSkin);
			Assert.Equal(!bought, shown.Contains("Shop/InfoLabel: Not enough Stars"));
		}

		[Fact]
		public void Skins_PuttingOneOnReloadsTheZombiesMeshes()
		{
			Host host = MenuPlay.StartWith(() =>
			{
				PlayerPrefs.SetInt("Progress", 1);
				PlayerPrefs.SetInt("Skin_0", 1);
				PlayerPrefs.SetInt("Skin_11", 1);
				PlayerPrefs.SetInt("CurrentSkin", 11);
			});
			MenuPlay.PickLevel(host, 0, 1);
			// The zombies and their current Graphics children are collected while level 1 runs,
			// before the skin changes.
			Character[] zombies = UnityEngine.Object.FindObjectsOfType<Character>();
			GameObject[] meshes = zombies.Select(z => z.transform.Find("Graphics").gameObject).ToArray();
			// The main menu is not loaded inside a level, so the shop is opened directly on its
			// skins state.
			MenuPlay.Window<ShopGui>().Show(ShopGui.GuiStates.Skin);
			// From Santa, Next moves to the owned Default skin (Skin_0), which is then put on.
			host.Run("click Shop OnPressingNextSkin\nclick UseSkinBtn OnPressingUseSkin\nwait 0.5");
			Assert.Equal(SkinManager.Skins.Default, SkinManager.CurrentSkin);
			Assert.NotEmpty(zombies);
			// Unity's == null is true for a destroyed object, so each old mesh must have been
			// destroyed.
			Assert.All(meshes, mesh => Assert.True(mesh == null));
			// Each zombie has a new Graphics child, so its meshes were rebuilt, not just removed.
			Assert.All(zombies, z => Assert.NotNull(z.transform.Find("Graphics")));
		}

		[Theory]
		[InlineData(0, false)]	// after a level that is not an area's last
		[InlineData(9, true)]	// after a lost last level
		public void BackFromALevel_WithoutTheDownloadPromptShowsRateUs(int level, bool hasFailed)
		{
			MenuPlay.NewRateUsSession();
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 9));
			MenuPlay.PickLevel(host, 0, level);
			// The way back is called directly with the download prompt set to false. One case
			// passes hasFailed for area 0's last level, the other a level that is not an area's
			// last.
			LoadingManager.Instance.GotoRegionWindowInMainMenu(false, hasFailed);
			host.Run("wait 0.5");
			string open = MenuPlay.Open(host);
			Assert.Contains("RateUsWindow", open);
			Assert.DoesNotContain("DownloadRegionWindow", open);
		}

		[Fact]
		public void Story_NotShownWhenTheAreasFirstLevelWasPassed()
		{
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 1));
			MenuPlay.PickLevel(host, 0, 0);
			// With progress 1, area 0's first level is already passed, so the story is skipped and
			// level 0 loads straight into scene 3.
			Assert.Equal(3, Application.loadedLevel);
		}

		[Fact]
		public void Story_OfALaterArea_ShowsThePreviousAreaFirst_ThenItsLevelLoads()
		{
			string data = Play.NewDataFolder();
			MenuPlay.PutRegionOnDisk(data, 1);
			// Region 1's file is on disk and progress 10 opens area 1, so its first level can be
			// picked.
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 10), data);
			MenuPlay.PickLevel(host, 1, 0);
			Assert.Equal(2, Application.loadedLevel);
			Assert.Contains("OldArea", host.Execute("show"));
			host.Run("wait 30");
			// After the story, which shows the previous area (OldArea), area 1's level 0 loads
			// scene 13, the tenth level overall plus 3.
			Assert.Equal(13, Application.loadedLevel);
		}

		[Fact]
		public void GooglePlay_SignInIsRemembered_AndMergesTheCloudWithTheUnsavedStars()
		{
			string data = Play.NewDataFolder();
			Host host = Play.Start(data);
			try
			{
				// A first sign-in and sign-out happen before the wallet is changed.
				host.Run("click GooglePlayWindow Toggle\nclick GooglePlayPanel OnPressingLoginBtn\nclick GooglePlayPanel OnPressingSignOutBtn");
				// Local stars are set to 70, unsaved stars to 30, and progress to 12 without
				// notifying.
				ProgressManager.SetStars(70);
				ProgressManager.AddUnsavedStars(30);
				ProgressManager.SetProgress(12, false);
				host.Run("click GooglePlayPanel OnPressingLoginBtn");
				// After the sign-in the wallet holds the 30 unsaved stars, not the 70, progress 12
				// is kept, and the unsaved count is cleared.
				Assert.Equal(30, ProgressManager.GetStars());
				Assert.Equal(12, ProgressManager.GetProgress());
				Assert.Equal(0, ProgressManager.GetUnsavedStars());
				// A new boot on the same folder comes up signed in.
				Play.Start(data);
				Assert.True(GooglePlay.IsSignedIn);
			}
			finally { GooglePlay.SignOut(); }
		}

		[Theory]
		[InlineData("click DailyRewardWindow OnPressingAcceptBtn", 20)]
		[InlineData("click Area_2 OnPressingArea\nclick DownloadRegionWindow OnClickingDownload\nwait 3", 10)]
		public void GooglePlay_ARewardWonWhileSignedInIsInTheCloudAtTheNextSignIn(string reward, int stars)
		{
			Host host = MenuPlay.StartWith(() => { PlayerPrefs.SetString("LastPlay", MenuPlay.DaysAgo(1)); PlayerPrefs.SetInt("Progress", 20); });
			// Signing in before the reward puts it in the cloud; signing out and in again then
			// reads the stars back from there.
			GooglePlay.SignIn();
			host.Run(reward);
			GooglePlay.SignOut();
			GooglePlay.SignIn();
			// The daily reward with no "DaysOfBonus" set gives 20 stars; area 2's download gift
			// gives 10.
			Assert.Equal(stars, ProgressManager.GetStars());
		}

		[Theory]
		[InlineData(true, "String not found [NoSuchKey]")]
		[InlineData(false, "")]
		public void Translations_MissingKeyText(bool devMode, string text)
		{
			Play.Start(devMode: devMode);
			// A missing key shows a marked message in dev mode and an empty string otherwise.
			Assert.Equal(text, Translator.GetText("NoSuchKey"));
		}

		[Fact]
		public void Translations_GermanLogInSaysLogIn_SwedishHasTheVideoError()
		{
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Language", (int)Translator.Languages.German));
			Assert.Contains("LoggedOut/LoginLabel: Anmelden", host.Run("click GooglePlayWindow Toggle\nshow"));
			// The language is changed at run time, with no reboot, before the Swedish text is
			// read.
			Translator.ChangeLanguage(Translator.Languages.Swedish);
			Assert.NotEqual("", Translator.GetText("VideoError"));
		}
	}
}

// One short test per menu-side job of JOBS.md (1-16, 28-31), played through the example's scenes and typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZombieSnipe.Example;

namespace ZombieSnipe.Tests
{
	/// <summary>
	/// Helpers shared by MenuJobTests and MenuRuleTests: booting with preset prefs, ready command
	/// scripts, placing cdn files in a data folder, reading open windows and slide anchors,
	/// capturing console output and clearing RateUsWindow's session state.
	/// </summary>
	public static class MenuPlay
	{
		/// <summary>A game on a data folder whose prefs were set first: a Host made without running a frame reads and
		/// writes that folder's prefs, and the next start on the same folder boots with them.</summary>
		public static Host StartWith(Action prefs, string data = null, bool offline = false, bool handheld = false, bool devMode = false)
		{
			// Without a folder a new one comes from Play.NewDataFolder; passing one in lets a test
			// start the game again on the same prefs, as Job05 and Job09 do.
			data = data ?? Play.NewDataFolder();
			// The Host itself is thrown away; it is built only so that the PlayerPrefs calls in
			// prefs land in this folder before Play.Start boots from it.
			new Host(data);
			// The prefs must be written after the Host is made and before Play.Start; written
			// earlier, they would not belong to this folder.
			prefs();
			return Play.Start(data, offline, handheld, devMode);
		}

		/// <summary>From the shop: the owned Funk skin (four after the worn Santa) put on, the shop closed.</summary>
		public const string WearFunk = "click MainMenu OnClickingShowShop\nclick Shop OnPressingSkinsTab\nclick Shop OnPressingNextSkin\nclick Shop OnPressingNextSkin\nclick Shop OnPressingNextSkin\nclick Shop OnPressingNextSkin\nclick UseSkinBtn OnPressingUseSkin\nclick Shop OnPressingClose";

		/// <summary>Prefs of a player who owns the Funk skin and wears Santa.</summary>
		public static void OwnFunk() { PlayerPrefs.SetInt("Progress", 10); PlayerPrefs.SetInt("Skin_3", 1); PlayerPrefs.SetInt("Skin_11", 1); PlayerPrefs.SetInt("CurrentSkin", 11); }

		/// <summary>
		/// The "yy-MM-dd" form matches how the tests write "LastPlay"; DaysAgo(1) gives yesterday,
		/// which makes the boot offer the daily reward.
		/// </summary>
		public static string DaysAgo(int days) { return DateTime.Today.AddDays(-days).ToString("yy-MM-dd"); }

		public static void PutRegionOnDisk(string data, int region, string name = null)
		{
			// For region 1 this is "Expansion_1_27.unity". Boot_RemovesRegionFilesOfOtherVersions
			// stores the same content under an "_26" name and expects that file to be deleted, so
			// only this suffix makes a region available.
			string file = "Expansion_" + region + "_27.unity";
			// The source is the cdn folder beside the test binaries. Passing name stores the same
			// bytes under another file name. File.Copy throws if the target already exists, so
			// each folder takes a region only once.
			File.Copy(Path.Combine(AppContext.BaseDirectory, "cdn", file), Path.Combine(data, name ?? file));
		}

		/// <summary>The windows open now (the `show` line).</summary>
		public static string Open(Host host) { return host.Execute("show").Split('\n')[1]; }

		/// <summary>
		/// This searches every window in Scenes.Windows, open or not, and returns the first
		/// component of type T; First throws if none has one. Download_FailsWithItsMessage uses it
		/// to call Show on a window that no click has opened.
		/// </summary>
		public static T Window<T>() where T : Component { return Scenes.Windows.Select(w => w.GetComponent<T>()).First(c => c != null); }

		/// <summary>From the main menu: the area, then its level (0-based) is picked.</summary>
		public static void PickLevel(Host host, int area, int level)
		{
			// Area and level become object names, so PickLevel(host, 0, 4) clicks Area_0 and then
			// Level_4. In these tests an area-0 level without the story loads scene level + 3; for
			// level 4 that is scene 7.
			host.Run("click MainMenu OnClickingSelectArea\nclick Area_" + area + " OnPressingArea\nclick Level_" + level + " OnClickingLevel\nwait 0.5");
		}

		/// <summary>
		/// Each panel is judged by the x of its first anchor's relativeOffset, rounded to one
		/// decimal. Job02 shows the layout: the main menu at 0, areas at 1.5 and levels at 3, and
		/// each slide moves all three by 1.5.
		/// </summary>
		public static void AssertAnchors(double menu, double area, double level)
		{
			Assert.Equal(menu, MainMenu.Instance.MainMenuAnchors[0].relativeOffset.x, 1);
			Assert.Equal(area, MainMenu.Instance.AreaSelectAnchors[0].relativeOffset.x, 1);
			Assert.Equal(level, MainMenu.Instance.LevelSelectAnchors[0].relativeOffset.x, 1);
		}

		/// <summary>What the game writes on the console (log, ads, analytics lines) while the action runs.</summary>
		public static string Capture(Action action)
		{
			// The real writer is kept so it can be put back. Without that, later tests would write
			// into a StringWriter that nobody reads.
			TextWriter console = Console.Out;
			var lines = new StringWriter();
			Console.SetOut(lines);
			// The finally restores the console even when action throws, so a failed assertion
			// inside does not swallow the output of later tests.
			try { action(); }
			finally { Console.SetOut(console); }
			// Everything written during action comes back as one string, and tests search it with
			// Contains.
			return lines.ToString();
		}

		// RateUsWindow keeps "closed this session" in a static; a test that needs the window starts a new session
		public static void NewRateUsSession()
		{
			// The private static field is reached by reflection. If the name does not match,
			// GetField returns null and SetValue throws, so the test fails at once instead of
			// passing silently.
			typeof(RateUsWindow).GetField("hasClosedRatingThisSession", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
			// Clearing IsActive as well leaves neither flag set from an earlier test.
			RateUsWindow.IsActive = false;
		}
	}

	/// <summary>
	/// Each test boots its own game. Where a test changes state that outlives a boot (sound
	/// toggles, sign-ins, DragSpeed, stdin), a finally block puts it back so the next test starts
	/// clean.
	/// </summary>
	public class MenuJobTests
	{
		[Fact]
		public void Job01_Boot_ShowsTheMainMenuWithTheRegionFilesOnDisk()
		{
			string data = Play.NewDataFolder();
			// Only region 1's file is placed, so after boot region 1 is available and region 2,
			// which has no file, is not.
			MenuPlay.PutRegionOnDisk(data, 1);
			Play.Start(data);
			// Scene 1 is the scene Job15 also returns to when the player goes back to the menu.
			Assert.Equal(1, Application.loadedLevel);
			Assert.True(ExpansionManager.IsRegionAvailable(1));
			Assert.False(ExpansionManager.IsRegionAvailable(2));
		}

		[Fact]
		public void Job02_MainMenu_SlidesToAreasLevelsAndBack_AndShowsTheKillCount()
		{
			// The kill count comes from the "ZombiesKilled" pref written before boot and appears
			// on KillCountLabel.
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("ZombiesKilled", 42));
			Assert.Contains("KillCountLabel: 42", host.Execute("show"));
			// The wait of 2 lets the slide finish before the anchors are read; read at once, they
			// would still be moving.
			host.Run("click MainMenu OnClickingSelectArea\nwait 2");
			MenuPlay.AssertAnchors(-1.5, 0, 1.5);
			host.Run("click MainMenu OnClickingSelectLevel\nwait 2");
			MenuPlay.AssertAnchors(-3, -1.5, 0);
			host.Run("click MainMenu OnClickingMainMenu\nwait 2");
			MenuPlay.AssertAnchors(0, 1.5, 3);
		}

		[Fact]
		public void Job03_AreaSelect_OpensAreasByProgress_WithProgressMarksAndTheDownloadSign()
		{
			// With progress 22, areas 3 and 4 stay locked, and area 2 is the one the progress
			// reaches.
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 22));
			string shown = host.Run("click MainMenu OnClickingSelectArea\nwait 2\nshow");
			Assert.Contains("disabled: Area_3, Area_4", shown);
			Assert.Contains("Area_2/Progress_2: Region-LevelProgress-Present", shown);
			// Areas 1 and 2 have no region file in this folder, so both show a download sign. The
			// reached area gets the Active sprite, and area 0 has no sign at all.
			Assert.Contains("Area_2/DownloadSprite: ActiveLevelSign_Download", shown);
			Assert.Contains("Area_1/DownloadSprite: LevelSign_Download", shown);
			Assert.DoesNotContain("Area_0/DownloadSprite", shown);
		}

		[Fact]
		public void Job04_LevelSelect_ShowsLocksStarsAndScores_AndLoadsThePickedLevel()
		{
			Host host = MenuPlay.StartWith(() =>
			{
				// Progress 1 opens levels 0 and 1 only, which is why Level_2 and Level_3 are
				// reported as disabled.
				PlayerPrefs.SetInt("Progress", 1);
				// The pref keys count from 1 while the buttons count from 0: LevelStars_1 and
				// LevelScore_1 appear on LevelBtn_0.
				PlayerPrefs.SetInt("LevelStars_1", 2);
				PlayerPrefs.SetInt("LevelScore_1", 1234);
			});
			string shown = host.Run("click MainMenu OnClickingSelectArea\nclick Area_0 OnPressingArea\nwait 2\nshow");
			Assert.Contains("LevelBtn_0/ScoreLabel: 1234", shown);
			Assert.Contains("LevelBtn_0/Star_0 (x2): Star", shown);
			Assert.Contains("LevelBtn_1/WeaponSprite: Shootgun-small-Active", shown);
			Assert.Contains("disabled: Level_2, Level_3", shown);
			host.Run("click Level_1 OnClickingLevel");
			// Level 1 loads scene 4, which is its index plus 3.
			Assert.Equal(4, Application.loadedLevel);
		}

		[Fact]
		public void Job05_MusicAndSound_ToggleOff_AndStayOffInTheNextRun()
		{
			string data = Play.NewDataFolder();
			MenuPlay.StartWith(() => { PlayerPrefs.SetInt("IsMusicOn", 1); PlayerPrefs.SetInt("IsSoundsOn", 1); }, data);
			// stdin is swapped for the example's Program.Main. It is put back in the finally
			// block, because later tests share the console.
			TextReader input = Console.In;
			try
			{
				// the example's run, whose end of input closes the game
				Console.SetIn(new StringReader("wait 1\nclick MusicBtn OnCheckingMusic\nclick SoundBtn OnCheckingSound\n"));
				// Capture here only keeps the run's console lines out of the test output. When the
				// script ends, the input ends and the game closes, saving the toggles.
				MenuPlay.Capture(() => Program.Main(new[] { "--data", data }));
				Assert.False(SoundManager.IsPlayingMusic);
				Assert.False(SoundManager.IsPlayingSounds);
				Assert.Equal(0, PlayerPrefs.GetInt("IsMusicOn"));
				Assert.Equal(0, PlayerPrefs.GetInt("IsSoundsOn"));
				// A second start on the same folder has to read the saved zeros for the music
				// button to appear in its off state.
				Host host = Play.Start(data);
				Assert.Contains("[x] MusicBtn", host.Execute("show"));
			}
			finally
			{
				Console.SetIn(input);
				// SoundManager's state outlives this game, so music and sounds are turned back on
				// for the tests that follow.
				SoundManager.Instance.ToggleMusic(true);
				SoundManager.Instance.ToggleSounds(true);
			}
		}

		[Fact]
		public void Job06_ExitWindow_HidesOrQuits()
		{
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("IsMusicOn", 1), handheld: true);
			// The other windows' IsActive flags are cleared before Escape, so none of them counts
			// as open when the key is handled.
			ConfigureGuiWindow.IsActive = GooglePlayWindow.IsActive = FacebookAppWindow.IsActive = RateUsWindow.IsActive = false;
			host.Run("key Escape");
			Assert.Contains("ExitWindow", MenuPlay.Open(host));
			host.Run("click ExitWindow OnClickingHideExitWindow");
			Assert.DoesNotContain("ExitWindow", MenuPlay.Open(host));
			try
			{
				// Music is switched off just before quitting. The saved 0 therefore proves the
				// settings are written on the quit path, and the PlayTime line shows analytics
				// being sent there too.
				string output = MenuPlay.Capture(() => host.Run("click MusicBtn OnCheckingMusic\nkey Escape\nclick ExitWindow OnClickingExitGame"));
				Assert.True(host.Quit);
				Assert.Equal(0, PlayerPrefs.GetInt("IsMusicOn"));	// the settings are saved as the game quits
				Assert.Contains("[analytics] variable PlayTime", output);
			}
			finally { Play.Start(); SoundManager.Instance.ToggleMusic(true); }	// the music back on for the next tests
		}

		[Fact]
		public void Job07_Options_ChangeTheLanguageOfTheLabels_AndSaveTheScopeSpeed()
		{
			// DragSpeed is static, so it is saved here and restored in the finally block after the
			// slider changes it.
			float speed = ScopeMovement.DragSpeed;
			Host host = Play.Start();
			try
			{
				host.Run("click MainMenu OnClickingShowConfigWindow\nclick OptionsWindow OnClickingSwedishBtn");
				Assert.Contains("OptionsWindow/BackLabel: Tillbaka", host.Execute("show"));
				// A slider value of 1 is the top of its range, which is stored as
				// ScopeMovement.DragSpeedMax under "ScopeSpeed".
				host.Run("click ScopeSpeedSlider OnScopeSpeedChanged 1\nclick OptionsWindow OnClickingHideWindow");
				Assert.DoesNotContain("OptionsWindow", MenuPlay.Open(host));
				Assert.Equal(ScopeMovement.DragSpeedMax, PlayerPrefs.GetFloat("ScopeSpeed"));
			}
			finally { ScopeMovement.DragSpeed = speed; }
		}

		[Fact]
		public void Job08_Shop_AVideoGives50Stars()
		{
			Host host = Play.Start(handheld: true);
			// The wait of 6 gives the video time to end. The reward then reaches the wallet and
			// StarsAddedWindow opens.
			host.Run("click MainMenu OnClickingShowShop\nclick Shop OnPressingWatchVideo\nwait 6");
			Assert.Equal(50, ProgressManager.GetStars());
			Assert.Contains("StarsAddedWindow", MenuPlay.Open(host));
		}

		[Fact]
		public void Job09_DailyReward_GivesTheStreakDaysStarsOnceADay()
		{
			string data = Play.NewDataFolder();
			// Yesterday as "LastPlay" with "DaysOfBonus" 2 makes today the third day of the
			// streak. Day_3 is marked, and accepting it pays 30 stars.
			Host host = MenuPlay.StartWith(() => { PlayerPrefs.SetString("LastPlay", MenuPlay.DaysAgo(1)); PlayerPrefs.SetInt("DaysOfBonus", 2); }, data);
			Assert.Contains("DailyRewardWindow/Day_3/PlusIcon: DailyReward_Plus-Green", host.Execute("show"));
			host.Run("click DailyRewardWindow OnPressingAcceptBtn");
			Assert.Equal(30, ProgressManager.GetStars());
			// A second boot on the same day and folder opens no window and leaves the 30 stars
			// alone: the reward is paid once a day.
			host = Play.Start(data);
			Assert.DoesNotContain("DailyRewardWindow", MenuPlay.Open(host));
			Assert.Equal(30, ProgressManager.GetStars());
		}

		[Fact]
		public void Job10_RateUs_ShownOnLineUntilRated()
		{
			MenuPlay.NewRateUsSession();
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 10));
			// Progress 10 opens Area_1, but its region is not on disk, so the click opens
			// DownloadRegionWindow. Closing that window is what brings up RateUsWindow.
			host.Run("click Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingClose");
			Assert.Contains("RateUsWindow", MenuPlay.Open(host));
			host.Run("click RateUsWindow OnClickingRateUs");
			// Once "HasRated" is 1, the same steps no longer show the window.
			Assert.Equal(1, PlayerPrefs.GetInt("HasRated"));
			host.Run("click Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingClose");
			Assert.DoesNotContain("RateUsWindow", MenuPlay.Open(host));
		}

		[Theory]
		[InlineData("")]
		[InlineData(MenuPlay.WearFunk)]	// a skin pack loading from disk meanwhile
		public void Job11_DownloadAnArea_MakesItPlayableAndGivesItsGift(string before)
		{
			string data = Play.NewDataFolder();
			// The Funk skin pack is placed on disk, so the WearFunk case loads it while the area
			// downloads. The empty case runs no command first.
			File.Copy(Path.Combine(AppContext.BaseDirectory, "cdn", "SkinPack_Funk_2.unity"), Path.Combine(data, "SkinPack_Funk_2.unity"));
			Host host = MenuPlay.StartWith(MenuPlay.OwnFunk, data);
			host.Run(before);
			host.Run("click MainMenu OnClickingSelectArea\nclick Area_1 OnPressingArea\nclick DownloadRegionWindow OnClickingDownload\nwait 3");
			Assert.DoesNotContain("DownloadRegionWindow", MenuPlay.Open(host));
			Assert.DoesNotContain("Area_1/DownloadSprite", host.Execute("show"));
			Assert.True(ExpansionManager.IsRegionAvailable(1));
			// Downloading area 1 also grants the Medical skin, which is the area's gift.
			Assert.True(SkinManager.GotSkin(SkinManager.Skins.Medical));
		}

		[Fact]
		public void Job12_GooglePlayWindow_FollowsSignInAndOut()
		{
			Host host = Play.Start();
			try
			{
				// The Toggle opens the Google Play window, and the login button signs in through
				// GooglePlay.
				host.Run("click GooglePlayWindow Toggle\nclick GooglePlayPanel OnPressingLoginBtn");
				GooglePlayWindow window = Host.Find("GooglePlayWindow").GetComponent<GooglePlayWindow>();
				Assert.Contains("GooglePlayPanel", MenuPlay.Open(host));
				Assert.True(GooglePlay.IsSignedIn && window.LoggedInContainer.activeSelf && !window.LoggedOutContainer.activeSelf);
				host.Run("click GooglePlayPanel OnPressingSignOutBtn");
				Assert.True(!GooglePlay.IsSignedIn && window.LoggedOutContainer.activeSelf && !window.LoggedInContainer.activeSelf);
			}
			finally { GooglePlay.SignOut(); }
		}

		[Fact]
		public void Job13_FacebookWindow_ShowsTheUserOnceLoggedIn()
		{
			Host host = Play.Start();
			try
			{
				host.Run("click FacebookWindow Toggle\nclick FacebookPanel OnPressingLoginBtn");
				FacebookAppWindow window = Host.Find("FacebookWindow").GetComponent<FacebookAppWindow>();
				Assert.True(FacebookWrap.IsSignedIn && window.LoggedInContainer.activeSelf);
				// After a Facebook login the profile name shows as "Local" and a picture texture
				// is set.
				Assert.Contains("ProfileNameLabel: Local", host.Execute("show"));
				Assert.NotNull(window.ProfilePicture.mainTexture);
				host.Run("click FacebookPanel OnPressingSignOutBtn");
				Assert.True(!FacebookWrap.IsSignedIn && window.LoggedOutContainer.activeSelf && !window.LoggedInContainer.activeSelf);
			}
			finally { FB.Logout(); }
		}

		[Fact]
		public void Job14_DevKeys_EndOpensAllLevels_HomeResetsProgress()
		{
			Host host = MenuPlay.StartWith(() =>
			{
				// Stars, a level score and "LevelProgress" are set so the test can see which of
				// them Home clears.
				PlayerPrefs.SetInt("Stars", 40);
				PlayerPrefs.SetInt("LevelScore_1", 500);
				PlayerPrefs.SetInt("LevelProgress", 9);
			}, devMode: true);
			// End, with dev mode on, opens every level, so progress reads 100.
			host.Run("key End");
			Assert.Equal(100, ProgressManager.GetProgress());
			host.Run("key Home");
			Assert.Equal(0, ProgressManager.GetProgress());
			Assert.Equal(0, ProgressManager.GetStars());
			Assert.Equal(0, ProgressManager.GetScoreForLevel(1));
			// Home clears progress, stars and scores but leaves "LevelProgress" at 9.
			Assert.Equal(9, PlayerPrefs.GetInt("LevelProgress"));
		}

		[Fact]
		public void Job15_NextFromAnAreasLastLevel_OpensTheAreaWindowAndTheNextAreasDownload()
		{
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 9));
			// Level 9 is area 0's last level and loads scene 12, which is 9 + 3.
			MenuPlay.PickLevel(host, 0, 9);
			Assert.Equal(12, Application.loadedLevel);
			// Next from that level goes back to the menu in scene 1 with the area panel in view,
			// and offers the next area's download.
			host.Run("send GuiManager OnPressingNextLevel\nwait 0.5");
			Assert.Equal(1, Application.loadedLevel);
			MenuPlay.AssertAnchors(-1.5, 0, 1.5);
			Assert.Contains("DownloadRegionWindow", MenuPlay.Open(host));
		}

		[Fact]
		public void Job16_Story_PlaysBeforeTheFirstLevel_ThenTheLevelLoads()
		{
			Host host = Play.Start();
			// On a fresh game with no progress, level 0 first loads the story in scene 2.
			MenuPlay.PickLevel(host, 0, 0);
			Assert.Equal(2, Application.loadedLevel);
			// After 30 seconds the story is over and level 0 itself, scene 3, has loaded.
			host.Run("wait 30");
			Assert.Equal(3, Application.loadedLevel);
		}

		[Fact]
		public void Job28_Skins_SantaInTheSeason()
		{
			Play.Start();
			DateTime today = DateTime.Today;
			// The test works out Santa's season, December or the first six days of January, from
			// today's date. It then holds in any month.
			bool season = today.Month == 12 || (today.Month == 1 && today.Day < 7);
			Assert.Equal(season ? SkinManager.Skins.Santa : SkinManager.Skins.Default, SkinManager.CurrentSkin);
		}

		[Fact]
		public void Job29_Ads_InterstitialBetweenLevels()
		{
			// Progress 4 with a handheld lets AdManager's rules pass for level 4. In
			// Ads_NoInterstitialWhereAdManagersRulesSayNo, level 3 does not pass.
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Progress", 4), handheld: true);
			string output = MenuPlay.Capture(() => MenuPlay.PickLevel(host, 0, 4));
			Assert.Contains("[ads] interstitial ANYWHERE at BetweenLevels", output);
			// The ad does not stop the load: level 4 still ends in scene 7.
			Assert.Equal(7, Application.loadedLevel);
		}

		[Fact]
		public void Job30_Analytics_ReportLinesOnAHandheld()
		{
			// The capture wraps the boot as well, so lines written at start-up, such as the
			// Facebook social network line, are caught too.
			string output = MenuPlay.Capture(() =>
			{
				Host host = MenuPlay.StartWith(() => { PlayerPrefs.SetString("LastPlay", MenuPlay.DaysAgo(1)); PlayerPrefs.SetInt("DaysOfBonus", 0); }, handheld: true);
				host.Run("click DailyRewardWindow OnPressingAcceptBtn\nclick MainMenu OnClickingShowConfigWindow\nclick OptionsWindow OnClickingSkinsBtn");
			});
			Assert.Contains("[analytics] social network Facebook", output);
			// "DaysOfBonus" 0 after a play yesterday pays 20 stars, which the wallet line reports.
			Assert.Contains("[analytics] wallet SoftCurrencyGet 20 stars DailyReward Win", output);
			Assert.Contains("[analytics] flow started StoreThroughConfig", output);
		}

		[Fact]
		public void Job31_Translations_TheSavedLanguageAtBoot()
		{
			// Only the "Language" pref is set, so the French labels prove that boot reads the
			// saved language.
			Host host = MenuPlay.StartWith(() => PlayerPrefs.SetInt("Language", (int)Translator.Languages.French));
			host.Run("click MainMenu OnClickingShowConfigWindow");
			string shown = host.Execute("show");
			Assert.Contains("OptionsWindow/BackLabel: Retour", shown);
			// The language's own name, "Français", is shown on the language label.
			Assert.Contains("OptionsWindow/LanguageLabel: Français", shown);
		}
	}
}

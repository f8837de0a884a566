// One short test per level job of shared/JOBS.md (17-27, 32), played through the example's host.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using ZombieSnipe.Example;

namespace ZombieSnipe.Tests
{
	/// <summary>Enters a level the game's way with the story skipped, and aims the scope as `show` says.</summary>
	public static class InLevel
	{
		/// <summary>A new game that has passed the levels before level k (2..10) or `progress` of them, in level k; started: the countdown done.</summary>
		public static Host Enter(int level, bool start = true, bool handheld = false, int progress = -1, Action loaded = null)
		{
			// Static state outlives a host, so the scope's drag speed and both retry flags are set
			// back before each new game; ScopeSpeed_TheSavedSpeedIsTheLevelsSpeed leaves DragSpeed
			// at 2, which would change where later drags land.
			ScopeMovement.DragSpeed = 1;
			StartingLevelGui.RetryFreeBoomGun = StartingLevelGui.RetryActivateBoomGun = false;
			Host host = Play.Start(handheld: handheld);
			// Music and sounds are switched on in the saved preferences of every new game, so a
			// level starts with both on whatever an earlier test saved;
			// Settings_MusicAndSoundTogglesTurnThemOff depends on this.
			PlayerPrefs.SetInt("IsMusicOn", 1);
			PlayerPrefs.SetInt("IsSoundsOn", 1);
			// The saved progress counts passed levels: by default level k is entered with k - 1
			// passed (Enter(9) saves 8), which makes k the next level; Highscore passes 20 to
			// replay level 8 long after passing it.
			ProgressManager.SetProgress(progress >= 0 ? progress : level - 1, false);
			// The level is loaded through the ad manager, as from the game's menus, with the
			// number level + 2 (11 for level 9).
			AdManager.Instance.LoadLevelThroughAds(level + 2);
			// One frame builds the scene, so `loaded` runs after the objects exist but before
			// their scripts start; tests use it to set MissionGuntype, MaxScore, rotations or
			// prefs that the scripts read when they start.
			host.Wait(Host.FrameLength);
			if (loaded != null) loaded();	// the scene is built, its scripts not started
			// Half a second lets the level info window open; Job17 finds "open: LevelInfo_0" at
			// this point.
			host.Wait(0.5f);
			// Job17 shows that fire is refused 2 s after the start click and accepted at 3.5 s, so
			// waiting 3.5 s leaves the countdown finished.
			if (start) host.Run("click StartingLevel OnClickingStartBtn\nwait 3.5");
			return host;
		}

		/// <summary>Drags the scope onto the zombie's head or body: "zombie NAME: head DX DY, body DX DY".</summary>
		public static void Aim(this Host host, string zombie, bool head = true)
		{
			// Enumerable.First throws when no line matches, so aiming at a zombie that is dead or
			// not yet spawned fails the test; the ':' after the name keeps "Walker" from matching
			// "Walker(Clone)".
			string line = host.Execute("show").Split('\n').First(l => l.StartsWith("zombie " + zombie + ":"));
			// The two groups are the signed whole-number offsets after "head" or "body" on that
			// zombie's line.
			Match m = Regex.Match(line, (head ? "head" : "body") + " (-?\\d+) (-?\\d+)");
			host.Execute("drag " + m.Groups[1] + " " + m.Groups[2]);
		}

		/// <summary>Drags the scope onto a point that `show` does not list (a trap, a thing), as `show` computes a drag.</summary>
		public static void AimAt(this Host host, float x, float y, float z)
		{
			// For points `show` does not list, the drag is computed the same way and applied
			// through Drag instead of a command string.
			Vector2 drag = Host.DragOnto(new Vector3(x, y, z));
			host.Drag(drag.x, drag.y);
		}

		/// <summary>
		/// Aims and fires in one step with no wait, so callers wait themselves for anything that
		/// takes time after the shot (deaths, windows, reload).
		/// </summary>
		public static void Shoot(this Host host, string zombie, bool head = true)
		{
			host.Aim(zombie, head);
			host.Execute("fire");
		}

		/// <summary>
		/// A window counts as open only when an object of that name in Scenes.Windows is active in
		/// the hierarchy; a missing or inactive window gives false.
		/// </summary>
		public static bool IsOpen(string window) { return Scenes.Windows.Any(w => w.name == window && w.activeInHierarchy); }

		/// <summary>
		/// Names of the zombies still in the manager's list; Job19 expects it empty after a killing
		/// headshot, so a killed zombie leaves the list.
		/// </summary>
		public static string[] Alive() { return ZombieManager.Instance.ListOfZombies.Select(z => z.name).ToArray(); }
	}

	public class LevelJobTests
	{
		/// <summary>
		/// Level 9 entered without starting: the first fire comes before the start click and the
		/// second 2 s after it, both refused; only the shot 3.5 s after the click counts.
		/// </summary>
		[Fact]
		public void Job17_LevelStart_FiringWorksOnlyAfterTheCountdown()
		{
			Host host = InLevel.Enter(9, start: false);
			string shown = host.Execute("show");
			Assert.Contains("open: LevelInfo_0", shown);
			Assert.Contains("LevelNoLabel: 9", shown);
			host.Run("fire\nclick StartingLevel OnClickingStartBtn\nwait 2\nfire");
			Assert.Equal(0, Player.Instance.ShotsFired);
			host.Run("wait 1.5\nfire");
			Assert.True(MissionManager.Instance.IsMissionStarted);
			Assert.Equal(1, Player.Instance.ShotsFired);
		}

		/// <summary>
		/// The body offset from `show` must bring the player's screen ray, within 100 units, onto
		/// the collider named Body under the object named Second.
		/// </summary>
		[Fact]
		public void Job18_Aim_TheRayFollowsTheScope()
		{
			Host host = InLevel.Enter(7);
			host.Aim("Second", false);
			RaycastHit hit;
			Assert.True(Physics.Raycast(Player.Instance.screenRay.origin, Player.Instance.screenRay.direction, out hit, 100));
			Assert.Equal("Second", hit.collider.transform.root.name);
			Assert.Equal("Body", hit.collider.name);
		}

		/// <summary>
		/// On level 8, one headshot on Sleeper gives 500 and leaves "x1" bullets, so the level
		/// starts with two; LoseBothBullets relies on that.
		/// </summary>
		[Fact]
		public void Job19_Shoot_AHeadshotKillsScoresAndUsesABullet()
		{
			Host host = InLevel.Enter(8);
			host.Shoot("Sleeper");
			string shown = host.Execute("show");
			Assert.Contains("scoreLabel: +500", shown);
			Assert.Contains("BulletLabel: x1", shown);
			Assert.Equal(500, Player.Instance.Score);
			Assert.Empty(InLevel.Alive());
		}

		/// <summary>
		/// Hovering over the lightning trap on level 4 turns on its AoeZone and sets the scope icon
		/// to the trap icon; the trap's kill of Escaper scores 500.
		/// </summary>
		[Fact]
		public void Job20_Traps_HoverShowsTheZoneAndTheShotKillsInRadius()
		{
			Host host = InLevel.Enter(4);
			host.AimAt(-5.4f, 0.5f, 21.6f);
			Assert.True(GameObject.Find("LightningBox").transform.Find("AoeZone").gameObject.activeSelf);
			Assert.Contains("InZone(Clone)/Icon: IconHit_Trap02", host.Execute("show"));
			host.Run("fire\nwait 1");
			Assert.DoesNotContain("Escaper", InLevel.Alive());
			Assert.Equal(500, Player.Instance.Score);
		}

		[Fact]
		public void Job21_Missions_KillingTheTargetWins()
		{
			Host host = InLevel.Enter(9);
			host.Shoot("Boss");
			host.Wait(1);
			Assert.True(MissionManager.Instance.IsMissionComplete);
			Assert.True(InLevel.IsOpen("VictoryScreen"));
		}

		/// <summary>
		/// Walker stays at z 25 on the info window and through the countdown, is near z 20 after
		/// 5.5 s, back near 24 after 5 s more, and below 18 after 12 s; Assert.Equal with precision
		/// 1 compares rounded to one decimal.
		/// </summary>
		[Fact]
		public void Job22_ZombieAi_WalkerWalksTeleportsOnceAndWalksBack()
		{
			Host host = InLevel.Enter(9, start: false);
			Transform walker = GameObject.Find("Walker").transform;
			host.Run("wait 2\nclick StartingLevel OnClickingStartBtn\nwait 3");
			Assert.Equal(25, walker.position.z, 1);
			host.Wait(5.5f);
			Assert.InRange(walker.position.z, 19, 21);
			host.Wait(5);
			Assert.InRange(walker.position.z, 23, 25);
			host.Wait(12);
			Assert.InRange(walker.position.z, 15.5f, 18);
		}

		/// <summary>
		/// Level 9 with one miss (drag 300 0) and a kill after the 1.6 s reload: 2 shots, 1 on
		/// target gives 50%, and the win still saves 3 stars, progress 9 and one kill.
		/// </summary>
		[Fact]
		public void Job23_Victory_StatsAndProgressStarsKillsSaved()
		{
			Host host = InLevel.Enter(9);
			host.Run("drag 300 0\nfire\nwait 1.6");
			host.Shoot("Boss");
			host.Wait(3);
			string shown = host.Execute("show");
			Assert.Contains("ShotsLabel: 2", shown);
			Assert.Contains("AccuracyLabel: 50%", shown);
			Assert.Equal(9, ProgressManager.GetProgress());
			Assert.Equal(3, ProgressManager.GetNoOfStarsForLevel(9));
			Assert.Equal(3, ProgressManager.GetStars());
			Assert.Equal(1, ProgressManager.GetTotalKillCount());
			Assert.Equal(1, ProgressManager.GetZombiesKilledForLevel(9));
		}

		/// <summary>
		/// Counted from the second miss: the lose screen is open by 1.5 s, the offer is still
		/// closed at 5 s and open by 6.5 s.
		/// </summary>
		[Fact]
		public void Job24_Defeat_ReasonShownAndBoomGunOfferAfterFiveSeconds()
		{
			Host host = InLevel.Enter(8);
			host.Run("drag 300 200\nfire\nwait 1.6\nfire\nwait 1.5");
			Assert.True(InLevel.IsOpen("LoseScreen"));
			Assert.Contains("LoseHeader: " + Translator.GetText("OutOfBullets"), host.Execute("show"));
			host.Wait(3.5f);
			Assert.False(InLevel.IsOpen("BoomGunOffer"));
			host.Wait(1.5f);
			Assert.True(InLevel.IsOpen("BoomGunOffer"));
		}

		/// <summary>
		/// Buying unlimited ammo with 25 stars leaves 5, so it costs 20; three shots on a level
		/// with two bullets show the ammo is unlimited, and the misses do not complete the mission.
		/// </summary>
		[Fact]
		public void Job25_PowerUps_UnlimitedAmmoBoughtWithStars()
		{
			Host host = InLevel.Enter(8, start: false);
			ProgressManager.SetStars(25);
			host.Run("click StartingLevel OnClickingAmmoBtn\nclick AmmoWindow OnPressingBuyWithStars");
			Assert.Equal(5, ProgressManager.GetStars());
			host.Run("click StartingLevel OnClickingStartBtn\nwait 3.5\ndrag 300 200\nfire\nwait 1.6\nfire\nwait 1.6\nfire\nwait 1.5");
			Assert.Equal(3, Player.Instance.ShotsFired);
			Assert.False(MissionManager.Instance.IsMissionComplete);
		}

		/// <summary>
		/// The wait runs while timeScale is 0 and the walker stays put; after closing the window
		/// one second moves it to a smaller z.
		/// </summary>
		[Fact]
		public void Job26_Settings_PauseStopsTimeAndResumes()
		{
			Host host = InLevel.Enter(9);
			Transform walker = GameObject.Find("Walker").transform;
			host.Execute("key Escape");
			float z = walker.position.z;
			host.Wait(2);
			Assert.True(InLevel.IsOpen("SettingsWindow"));
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(z, walker.position.z);
			host.Run("click SettingsWindow OnClickingHideSettingsWindow\nwait 1");
			Assert.Equal(1, Time.timeScale);
			Assert.True(walker.position.z < z);
		}

		/// <summary>
		/// On the info window the radio is on at 2 s and has turned itself off by 6 s, with no
		/// error logged.
		/// </summary>
		[Fact]
		public void Job27_RadioNarrative_RunsOutAndHides()
		{
			Host host = InLevel.Enter(9, start: false);
			host.Wait(2);
			Assert.True(NarrativeRadio.Instance.enabled);
			host.Wait(4);
			Assert.False(NarrativeRadio.Instance.enabled);
			Assert.Empty(Engine.Errors);
		}

		/// <summary>
		/// A gizmo component is added and Gizmos.color is set to white; by the end of the run it is
		/// expected to be blue, and the shot's dirt particle must use the "Particles" sorting
		/// layer.
		/// </summary>
		[Fact]
		public void Job32_ScopeBlurParticleSortingAndGizmos_RunWithoutError()
		{
			Host host = InLevel.Enter(2);
			new GameObject("Gizmo").AddComponent<SphereGizmo>();
			Gizmos.color = Color.white;
			host.Run("fire\nwait 0.2\nshow");
			Assert.Equal(Color.blue, Gizmos.color);
			GameObject dirt = Engine.SceneObjects().First(go => go.name == "Dirt(Clone)");
			Assert.Equal("Particles", dirt.GetComponent<Renderer>().sortingLayerName);
			Assert.Empty(Engine.Errors);
		}
	}
}

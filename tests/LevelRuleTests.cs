// The rules the level jobs rest on: score, reload, penetration and spread; traps; mission success and failure;
// zombie AI and zones; stars, progress and highscores; power-ups, their errors; in-level settings.
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using ZombieSnipe.Example;

namespace ZombieSnipe.Tests
{
	public class LevelRuleTests
	{
		/// <summary>
		/// On level 8 (two bullets): a drag off every zombie, a miss, 1.6 s for the reload, a
		/// second miss, then 6.5 s, the time by which Job24 finds both the lose screen and the boom
		/// gun offer open.
		/// </summary>
		const string LoseBothBullets = "drag 300 200\nfire\nwait 1.6\nfire\nwait 6.5";

		/// <summary>
		/// True only when the player's screen ray, within 100 units, first hits a collider tagged
		/// Head under the object of that name.
		/// </summary>
		static bool HitsHeadOf(string zombie)
		{
			RaycastHit hit;
			return Physics.Raycast(Player.Instance.screenRay.origin, Player.Instance.screenRay.direction, out hit, 100)
				&& hit.collider.transform.root.name == zombie && hit.collider.tag == "Head";
		}

		#region shooting
		/// <summary>
		/// 500 for the headshot, then a miss after the reload takes it to 400, then a body shot
		/// adds 100 for 500.
		/// </summary>
		[Fact]
		public void Score_HeadshotFiveHundredBodyOneHundredAMissCostsOneHundred()
		{
			Host host = InLevel.Enter(7);
			host.Shoot("First");
			Assert.Equal(500, Player.Instance.Score);
			host.Run("wait 1.6\ndrag 0 300\nfire\nwait 1.6");
			Assert.Equal(400, Player.Instance.Score);
			host.Shoot("Second", false);
			Assert.Equal(500, Player.Instance.Score);
		}

		/// <summary>
		/// A second shot 1.3 s after the first is refused and one at 1.6 s is fired, so the reload
		/// on level 8 ends between those two times.
		/// </summary>
		[Fact]
		public void Reload_AShotBeforeTheGunIsReloadedIsRefused()
		{
			Host host = InLevel.Enter(8);
			host.Run("drag 300 200\nfire\nwait 1.3\nfire");
			Assert.Equal(1, Player.Instance.ShotsFired);
			host.Run("wait 0.3\nfire");
			Assert.Equal(2, Player.Instance.ShotsFired);
		}

		[Theory]
		[InlineData(MissionManager.GunType.Shotgun, true)]
		[InlineData(MissionManager.GunType.Assault, false)]
		[InlineData(MissionManager.GunType.Sniper, false)]
		public void Penetration_TheCrateStopsOnlyTheShotgunsBullets(MissionManager.GunType gun, bool stopped)
		{
			// The gun is set in `loaded`, before the mission's scripts start, so each case plays
			// level 2 with that gun; only the shotgun case leaves Middle alive.
			Host host = InLevel.Enter(2, loaded: () => MissionManager.Instance.MissionGuntype = gun);
			host.Shoot("Middle");
			Assert.Equal(stopped, InLevel.Alive().Contains("Middle"));
		}

		/// <summary>
		/// The box is 17 long on z and centred at z 20, so it runs from z 11.5 to 28.5; with it the
		/// assault rifle no longer kills Middle.
		/// </summary>
		[Fact]
		public void Penetration_ObstaclesCountInTheOrderTheBulletMeetsThem()
		{
			// a long wall whose near end is before the target and whose middle is behind it: the rifle's second obstacle
			Host host = InLevel.Enter(2, loaded: () =>
			{
				MissionManager.Instance.MissionGuntype = MissionManager.GunType.Assault;
				GameObject wall = new GameObject("Wall");
				wall.transform.position = new Vector3(0, 1.5f, 20);
				wall.AddComponent<BoxCollider>().size = new Vector3(1, 3, 17);
			});
			host.Shoot("Middle");
			Assert.Contains("Middle", InLevel.Alive());
		}

		[Fact]
		public void ShotgunSpread_AShotBetweenTwoZombiesKillsBothWithTheComboScore()
		{
			// The point lies between two zombies on level 2; the spread kills both, leaving Right
			// and BarrelGuy, and the score is 2 kills × 100 × 2 = 400.
			Host host = InLevel.Enter(2);
			host.AimAt(-0.3f, 0.3f, 12);
			host.Execute("fire");
			Assert.Equal(new[] { "Right", "BarrelGuy" }, InLevel.Alive());
			Assert.Equal(2 * 100 * 2, Player.Instance.Score);
			Assert.Contains("ObjectiveLabel: 2/4", host.Execute("show"));
		}

		[Fact]
		public void HeadshotStreak_TheTenthUnlocksTheAchievementABodyShotResetsIt()
		{
			Host host = InLevel.Enter(7);
			GooglePlay.SignIn();
			ProgressManager.SetHeadshotStreak(9);
			host.Shoot("First");
			Assert.Equal(10, ProgressManager.GetHeadshotStreak());
			Assert.False(PlayGamesPlatform.UnlockAchievement(GooglePlay.Achievements.HitThemWhereItHurts.ToString()));
			host.Wait(1.6f);
			host.Shoot("Second", false);
			Assert.Equal(0, ProgressManager.GetHeadshotStreak());
		}
		#endregion

		#region traps and things
		/// <summary>
		/// The shot at level 2's barrel sets off Barrel2, marked used, whose blast kills BarrelGuy;
		/// the expected score is written as 500 + 100 - 100.
		/// </summary>
		[Fact]
		public void ExplosiveChain_ABarrelSetsOffTheNextWhichKillsItsZombie()
		{
			Host host = InLevel.Enter(2);
			host.AimAt(4, 0.5f, 16);
			host.Run("fire\nwait 0.5");
			Assert.True(GameObject.Find("Barrel2").GetComponent<Trap>().IsUsed);
			Assert.DoesNotContain("BarrelGuy", InLevel.Alive());
			Assert.Equal(500 + 100 - 100, Player.Instance.Score);
		}

		[Fact]
		public void ToxicTrap_MeltsTheZombieInItsRadiusOnly()
		{
			// The toxic trap's shot on level 3 kills Sleeper but not Runner; Sleeper's MeltingMesh
			// is expected at a scale above 0.9 a second later.
			Host host = InLevel.Enter(3);
			host.AimAt(2.6f, 0.5f, 18.6f);
			host.Run("fire\nwait 1");
			Assert.DoesNotContain("Sleeper", InLevel.Alive());
			Assert.Contains("Runner", InLevel.Alive());
			Assert.True(GameObject.Find("Sleeper").transform.Find("Graphics/MeltingMesh").localScale.x > 0.9f);
			Assert.Equal(500, Player.Instance.Score);
		}

		[Theory]
		[InlineData("Propane")]
		[InlineData("Fireworks")]
		public void CarriedTrap_AShotAtItKillsItsCarrier(string trap)
		{
			// Level 6 has each trap under a zombie named trap + "Carrier"; aiming at the trap's
			// own position and firing kills the carrier, for 600 - 100 points.
			Host host = InLevel.Enter(6);
			Transform carried = GameObject.Find(trap).transform;
			Assert.Equal(trap + "Carrier", carried.root.name);
			host.AimAt(carried.position.x, carried.position.y, carried.position.z);
			Assert.True(carried.Find("AoeZone").gameObject.activeSelf);	// the zones on the sight line let the scope through
			host.Run("fire\nwait 0.5");
			Assert.DoesNotContain(trap + "Carrier", InLevel.Alive());
			Assert.Equal(600 - 100, Player.Instance.Score);
		}

		[Fact]
		public void ShootableAndDestructibleThings_TurnIntoRuins()
		{
			// The bottle is shot and the shed damaged by a sent ReduceHealth of 100: both get a
			// Ruin clone, the bottle loses its Graphics, and the hit on a thing does not count as
			// a shot on target.
			Host host = InLevel.Enter(4);
			host.AimAt(2, 1.6f, 10);
			host.Run("fire\nsend Shed ReduceHealth 100.0");
			Assert.NotNull(GameObject.Find("Bottle").transform.Find("Ruin(Clone)"));
			Assert.Null(GameObject.Find("Bottle").transform.Find("Graphics"));
			Assert.Equal(0, Player.Instance.ShotsOnTarget);
			Assert.True(GameObject.Find("Shed").GetComponent<DestructableObject>().IsDestroyed);
			Assert.NotNull(GameObject.Find("Shed").transform.Find("Ruin(Clone)"));
		}
		#endregion

		#region missions
		/// <summary>
		/// Killing a zombie that is not the target loses on level 9 but not on level 3, though both
		/// zombies die.
		/// </summary>
		[Theory]
		[InlineData(9, "Walker", true)]
		[InlineData(3, "Sleeper", false)]
		public void Civilian_KillingANonTargetFailsWhereTheLevelSaysSo(int level, string zombie, bool fails)
		{
			Host host = InLevel.Enter(level);
			host.Shoot(zombie, false);
			host.Wait(0.5f);
			Assert.DoesNotContain(zombie, InLevel.Alive());
			Assert.Equal(fails, InLevel.IsOpen("LoseScreen"));
		}

		/// <summary>
		/// Level 7's targets must die First then Second; shooting Second first opens the lose
		/// screen within 0.5 s.
		/// </summary>
		[Theory]
		[InlineData("First", false)]
		[InlineData("Second", true)]
		public void WrongOrder_KillingTheSecondTargetFirstFails(string zombie, bool fails)
		{
			Host host = InLevel.Enter(7);
			host.Shoot(zombie);
			host.Wait(0.5f);
			Assert.Equal(fails, InLevel.IsOpen("LoseScreen"));
		}

		[Theory]
		[InlineData(-3f, false)]
		[InlineData(0f, true)]
		public void KillInArea_TheTargetMustDieInsideTheArea(float x, bool wins)
		{
			// Frames pass until the runner, moving towards larger x, reaches the aimed x; a kill
			// at x -3 loses and a kill at x 0 wins.
			Host host = InLevel.Enter(3);
			host.AimAt(x, 0.9f, 18);
			Transform runner = GameObject.Find("Runner").transform;
			while (runner.position.x < x) host.Wait(Host.FrameLength);
			host.Run("fire\nwait 1.5");
			Assert.Equal(wins, InLevel.IsOpen("VictoryScreen"));
			Assert.Equal(!wins, InLevel.IsOpen("LoseScreen"));
		}

		/// <summary>
		/// On level 4 the target reaches the fail area within 21 s when nothing is shot.
		/// </summary>
		[Fact]
		public void FailArea_TheTargetReachingItLoses()
		{
			Host host = InLevel.Enter(4);
			host.Wait(21);
			Assert.True(InLevel.IsOpen("LoseScreen"));
		}

		/// <summary>
		/// On level 5 three zombies escape within 25 s; the lose screen names the reason, counts
		/// 3/3 and disables the next level button.
		/// </summary>
		[Fact]
		public void Escapes_TheThirdZombieOverTheLineLoses()
		{
			Host host = InLevel.Enter(5);
			string shown = host.Run("wait 25\nshow");
			Assert.Contains("LoseHeader: " + Translator.GetText("ZombiesEscaped"), shown);
			Assert.Contains("ZombieLabel: 3/3", shown);
			Assert.Contains("disabled: NextLevelBtn", shown);
		}

		[Fact]
		public void FixedSpawning_AKilledSpawnCountsDownAndTheLevelGoesOn()
		{
			// Fires at the spawned walker's body until a shot counts on target, at most 8 times;
			// the "\n" after 5 makes the label match exactly 5.
			Host host = InLevel.Enter(5);
			for (int i = 0; i < 8 && Player.Instance.ShotsOnTarget == 0; i++) host.Shoot("Walker(Clone)", false);
			host.Wait(0.5f);
			Assert.Contains("ObjectiveLabel: 5\n", host.Execute("show"));
			Assert.False(MissionManager.Instance.IsMissionComplete);
		}

		[Fact]
		public void Horde_SurvivingItsTimeFromTheStartWins()
		{
			// Nothing spawns on the info window, and after the click the level is not won at 33 s
			// but is at 45 s, so the horde's 40 s run from the start.
			Host host = InLevel.Enter(6, start: false);
			host.Wait(42);	// on the level info window nothing spawns and the horde's 40 s do not run
			Assert.False(InLevel.IsOpen("VictoryScreen"));
			Assert.DoesNotContain("Walker(Clone)", InLevel.Alive());
			host.Run("click StartingLevel OnClickingStartBtn\nwait 33");
			Assert.False(InLevel.IsOpen("VictoryScreen"));
			host.Wait(12);
			Assert.True(InLevel.IsOpen("VictoryScreen"));
		}
		#endregion

		#region zombie AI and zones
		/// <summary>
		/// Boss starts turned to 90; a goal of -90 ends at 270 because eulerAngles gives y in 0 to
		/// 360, and the rotation is marked as run once.
		/// </summary>
		[Theory]
		[InlineData(180, 180)]
		[InlineData(-90, 270)]	// a goal given as a negative angle
		public void RotateTo_TurnsTheZombieToItsGoal_AndIsDone(float goal, float angle)
		{
			Host host = InLevel.Enter(9, loaded: () =>
			{
				GameObject.Find("Boss").transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
				GameObject.Find("Boss").GetComponentInChildren<AiRotateTo>().RotateGoal = new Vector3(0, goal, 0);
			});
			host.Wait(2);
			Assert.Equal(angle, GameObject.Find("Boss").transform.eulerAngles.y, 1);
			Assert.True(GameObject.Find("Boss").GetComponentInChildren<AiRotateTo>().HasBeenRunOnce);
		}

		[Fact]
		public void ObjectAnimation_TheSignSwaysAboutWhereItStands()
		{
			// The y of the sign is sampled over 200 frames; low and high start at its resting 3,
			// and the sway is expected to reach about 0.01 on each side.
			Host host = InLevel.Enter(9, start: false);
			Transform sign = GameObject.Find("Sign").transform;
			float low = 3, high = 3;
			for (int i = 0; i < 200; i++)
			{
				host.Wait(Host.FrameLength);
				low = Mathf.Min(low, sign.position.y);
				high = Mathf.Max(high, sign.position.y);
			}
			Assert.InRange(low, 2.989f, 2.992f);
			Assert.InRange(high, 3.008f, 3.011f);
		}

		[Fact]
		public void ParticleEnd_TheParticleAppearsOnceWhereTheWalkEnds()
		{
			// After 13 s on level 3 exactly one acid squirt exists, at x 5.85 to 6, where the walk
			// ends.
			Host host = InLevel.Enter(3);
			host.Wait(13);
			GameObject[] particles = Engine.SceneObjects().Where(go => go.name == "AcidSquirt(Clone)").ToArray();
			Assert.Single(particles);
			Assert.InRange(particles[0].transform.position.x, 5.85f, 6);
		}

		[Fact]
		public void ConstantWalk_ASpawnedZombieWalksStraightOn()
		{
			// In one second the spawned walker moves more than 0.5 towards smaller z while x stays
			// 0 to two decimals.
			Host host = InLevel.Enter(6);
			Transform walker = GameObject.Find("Walker(Clone)").transform;
			float z = walker.position.z;
			host.Wait(1);
			Assert.True(walker.position.z < z - 0.5f);
			Assert.Equal(0, walker.position.x, 2);
		}

		[Fact]
		public void AlertAndDespawnZones_AlertOnEntryDespawnAtTheLine()
		{
			// Execute clicks with no wait, so the stray is followed frame by frame from the click
			// until x 3, where the Alert clip must be playing; 3 s later the stray is gone.
			Host host = InLevel.Enter(3, start: false);
			host.Execute("click StartingLevel OnClickingStartBtn");
			Transform stray = GameObject.Find("Stray").transform;
			while (stray.position.x < 3) host.Wait(Host.FrameLength);
			Assert.Contains(SoundManager.Instance.SoundsCurrentPlaying, s => s.isPlaying && s.clip.name == "Alert");
			host.Wait(3);
			Assert.Null(GameObject.Find("Stray"));
		}
		#endregion

		#region victory
		/// <summary>
		/// One headshot scores 500, so the share is 500/666 ≈ 0.75 for 3 stars, 500/1000 = 0.5 for
		/// 2, 500/2000 = 0.25 for 1 and 500/2001, just under 0.25, for none; the level keeps the
		/// larger of new and saved stars, while the star total grows only by this win's stars.
		/// </summary>
		[Theory]
		[InlineData(666, 3, 0)]
		[InlineData(1000, 2, 3)]	// a worse replay: the level keeps its 3
		[InlineData(2000, 1, 0)]
		[InlineData(2001, 0, 0)]
		public void Stars_FromTheScoreShareOfMaxScore_TheLevelKeepsItsBest(int maxScore, int stars, int best)
		{
			Host host = InLevel.Enter(8, loaded: () => { MissionManager.Instance.MaxScore = maxScore; ProgressManager.SetNoOfStarsForLevel(8, best); });
			host.Shoot("Sleeper");
			host.Wait(6);
			Assert.Equal(stars, GuiManager.Instance.VictoryScreen.Stars.Count(s => s.activeSelf));
			Assert.Equal(System.Math.Max(stars, best), ProgressManager.GetNoOfStarsForLevel(8));
			Assert.Equal(stars, ProgressManager.GetStars());
		}

		/// <summary>
		/// The kept score is the larger of the saved best and the 500 just scored; the feed post,
		/// the Level8 leaderboard and the saved score all show it, and progress stays 20.
		/// </summary>
		[Theory]
		[InlineData(100, 500)]
		[InlineData(1000, 1000)]
		public void Highscore_TheBestIsKeptOnTheBoardAndInThePostAndNextLoadsTheNextLevel(int best, int kept)
		{
			Host host = InLevel.Enter(8, progress: 20, loaded: () =>
			{
				ProgressManager.SetScoreForLevel(8, best);
				GooglePlay.SignIn();
				FacebookWrap.Instance.Login();
			});
			// Everything written while the shot and win play out is collected, so the feed post
			// can be checked.
			string posted = MenuPlay.Capture(() => { host.Shoot("Sleeper"); host.Wait(3); });
			Assert.Contains("feed post: My best score on level 8 of Zombie Snipe: " + kept + "\n", posted);
			Assert.Equal(kept, ((PlayGamesScore)PlayGamesPlatform.LoadScores("Level8", false)[0]).value);
			host.Run("click GuiManager OnPressingNextLevel\nwait 1");
			Assert.Equal("Level9", Application.loadedLevelName);
			Assert.Equal(kept, ProgressManager.GetScoreForLevel(8));
			Assert.Equal(20, ProgressManager.GetProgress());
		}

		/// <summary>
		/// The top five are ranks 1 to 5 with 5000 down to 3000; the player-centred list repeats e
		/// and adds the player at rank 6 with 900, yet the player appears once, with the local
		/// 1000.
		/// </summary>
		[Fact]
		public void Highscore_APlayerBelowTheTopFiveIsListedOnceWithTheLocalBest()
		{
			InLevel.Enter(8, start: false, loaded: () => { ProgressManager.SetScoreForLevel(8, 1000); GooglePlay.SignIn(); });
			string me = GooglePlay.CurrentUserId;
			GameObject manager = HighscoreManager.Instance.gameObject;
			// SendMessage calls the manager's handlers at once with these scores, as if the
			// leaderboard had answered.
			manager.SendMessage("OnReceivedTopScores", new[] { "a", "b", "c", "d", "e" }.Select((id, i) => new PlayGamesScore(id, "Level8", 0, i + 1, 5000 - 500 * i, id)).ToArray());
			manager.SendMessage("OnReceivedPlayerCenteredScores", new[] { new PlayGamesScore("e", "Level8", 0, 5, 3000, "e"), new PlayGamesScore(me, "Level8", 0, 6, 900, me) });
			Assert.Equal(1000, HighscoreManager.Instance.HighscoreList.Single(s => s.userID == me).value);
		}

		/// <summary>
		/// Three shots clear level 10, the last at the barrel; the victory screen offers the next
		/// area, not the next level, grants the Medical skin and the first download gift, and that
		/// button leads to MainMenu.
		/// </summary>
		[Fact]
		public void AreaGift_TheAreasLastLevelUnlocksTheSkinAndLeadsToTheNextArea()
		{
			Host host = InLevel.Enter(10);
			host.AimAt(-0.3f, 0.3f, 12);
			host.Run("fire\nwait 1.1");
			host.AimAt(0.6f, 0.3f, 12);
			host.Run("fire\nwait 1.1");
			host.AimAt(4, 0.5f, 16);
			host.Run("fire\nwait 3");
			Assert.False(GuiManager.Instance.VictoryScreen.NextLevelBtn.activeSelf);
			Assert.True(GuiManager.Instance.VictoryScreen.NextAreaBtn.activeSelf);
			Assert.True(SkinManager.GotSkin(SkinManager.Skins.Medical));
			Assert.True(ProgressManager.HasReceivedDownloadGift(1));
			host.Run("click GuiManager OnPressingNextArea\nwait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
		#endregion

		#region power-ups
		/// <summary>
		/// With no stars, buying the fast reload opens the shop within 2.5 s and the power-up stays
		/// off.
		/// </summary>
		[Fact]
		public void OutOfStars_TheBuyWindowRedirectsToTheShop()
		{
			Host host = InLevel.Enter(8, start: false);
			host.Run("click StartingLevel OnClickingReloadBtn\nclick ReloadWindow OnPressingBuyWithStars\nwait 2.5");
			Assert.True(InLevel.IsOpen("Shop"));
			Assert.False(MissionManager.Instance.IsZeroReloadTimeActive);
		}

		[Fact]
		public void FastReload_AVideoOnAPhoneLetsShotsFollowAtOnce()
		{
			Host host = InLevel.Enter(8, start: false, handheld: true);
			host.Run("click StartingLevel OnClickingReloadBtn\nclick ReloadWindow OnPressingWatchMovie\nwait 5.5");
			Assert.True(MissionManager.Instance.IsZeroReloadTimeActive);
			host.Run("click StartingLevel OnClickingStartBtn\nwait 3.5\ndrag 300 200\nfire\nwait 0.1\nfire");
			Assert.Equal(2, Player.Instance.ShotsFired);
		}

		/// <summary>
		/// A video arms the boom gun, which also gives unlimited ammo; aimed 40 below Sleeper's
		/// body, its wide shot still kills and the firework explosion appears.
		/// </summary>
		[Fact]
		public void BoomGun_AVideoArmsItItsWideShotKillsAndItsFireworkBlows()
		{
			Host host = InLevel.Enter(8, start: false, handheld: true);
			host.Run("click StartingLevel OnClickingBoomGunBtn\nclick BoomGunWindow OnPressingWatchMovie\nwait 5.5\nclick StartingLevel OnClickingStartBtn\nwait 3.5");
			Assert.True(MissionManager.Instance.IsBoomGunActive);
			Assert.True(MissionManager.Instance.IsUnlimitedAmmoActive);
			host.Aim("Sleeper", false);
			host.Run("drag 0 -40\nfire\nwait 0.8");
			Assert.Empty(InLevel.Alive());
			Assert.Contains(Engine.SceneObjects(), go => go.name == "BoomGunExplosion(Clone)");
		}

		/// <summary>
		/// The first loss offers the free boom gun retry; after using it and losing again, the
		/// offer opens without that button.
		/// </summary>
		[Fact]
		public void FreeBoomGunRetry_IsOfferedOnlyOnce()
		{
			Host host = InLevel.Enter(8);
			host.Run(LoseBothBullets);
			Assert.NotNull(Host.Find("FirstBoomGunBtn"));
			host.Run("click BoomGunOffer OnPressingFreeBoomGunRetry\nwait 1.5");
			Assert.True(MissionManager.Instance.IsBoomGunActive);
			host.Run("click GuiManager OnPressingRetry\nwait 0.5\nclick StartingLevel OnClickingStartBtn\nwait 3.5\n" + LoseBothBullets);
			Assert.True(InLevel.IsOpen("BoomGunOffer"));
			Assert.Null(Host.Find("FirstBoomGunBtn"));
		}

		[Fact]
		public void VideoError_OffLineTheRetryVideoShowsTheErrorWindow()
		{
			// The saved ReceivedFreeBoomGun is set to 2 before the scripts start.
			Host host = InLevel.Enter(8, handheld: true, loaded: () => PlayerPrefs.SetInt("ReceivedFreeBoomGun", 2));
			host.Run(LoseBothBullets + "\nclick BoomGunOffer OnPressingWatchMovieRetryGUI");
			Application.internetReachability = NetworkReachability.NotReachable;	// the connection drops as the level loads again
			host.Wait(1);
			Assert.Contains(Object.FindObjectsOfType<ErrorContainer>(), e => e.gameObject.activeInHierarchy);
			Assert.False(MissionManager.Instance.IsBoomGunActive);
		}
		#endregion

		#region in-level settings
		/// <summary>
		/// Host.Find gives null for the retry button while the settings are opened on the info
		/// window; after the countdown, Escape opens them with it.
		/// </summary>
		[Fact]
		public void Settings_RetryIsHiddenUntilTheMissionStarts()
		{
			Host host = InLevel.Enter(9, start: false);
			host.Execute("click GuiManager OnClickingShowSettings");
			Assert.Null(Host.Find("RetryButton"));
			host.Run("click SettingsWindow OnClickingHideSettingsWindow\nclick StartingLevel OnClickingStartBtn\nwait 3.5\nkey Escape");
			Assert.NotNull(Host.Find("RetryButton"));
		}

		/// <summary>
		/// Leaving through the paused settings window puts timeScale back to 1; MainMenu has no
		/// MissionManager, hence the null check.
		/// </summary>
		[Theory]
		[InlineData("RetryButton OnPressingRetry", "Level9")]
		[InlineData("GuiManager OnPressingBack", "MainMenu")]
		public void Settings_RetryLoadsTheLevelAgainBackGoesToTheMenu(string click, string scene)
		{
			Host host = InLevel.Enter(9);
			host.Run("key Escape\nclick " + click + "\nwait 1");
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.False(MissionManager.Instance != null && MissionManager.Instance.IsMissionStarted);
			Assert.Equal(1, Time.timeScale);
		}

		/// <summary>
		/// Both toggles turn their flag off and stop the object named Music from playing.
		/// </summary>
		[Fact]
		public void Settings_MusicAndSoundTogglesTurnThemOff()
		{
			Host host = InLevel.Enter(9);
			host.Run("key Escape\nclick MusicToggle OnCheckingMusic\nclick SoundToggle OnCheckingSound");
			Assert.False(SoundManager.IsPlayingMusic);
			Assert.False(SoundManager.IsPlayingSounds);
			Assert.False(GameObject.Find("Music").audio.isPlaying);
		}

		/// <summary>
		/// Slider value 1 saves a scope speed of 2, and the `show` offset still puts the scope on
		/// Second's head at that speed.
		/// </summary>
		[Fact]
		public void ScopeSpeed_TheSliderSpeedsTheScopeAndIsSaved()
		{
			Host host = InLevel.Enter(7);
			host.Run("key Escape\nclick ScopeSpeedSlider OnScopeSpeedChanged 1\nclick SettingsWindow OnClickingHideSettingsWindow");
			Assert.Equal(2, PlayerPrefs.GetFloat("ScopeSpeed"));
			host.Aim("Second");
			Assert.True(HitsHeadOf("Second"));
		}

		[Fact]
		public void ScopeSpeed_TheSavedSpeedIsTheLevelsSpeed()
		{
			// The reverse: a saved 2 puts the slider at 1 and DragSpeed at 2.
			Host host = InLevel.Enter(7, loaded: () => PlayerPrefs.SetFloat("ScopeSpeed", 2));
			Assert.Equal(1, GuiManager.Instance.ScopeSpeedSlider.value);
			Assert.Equal(2, ScopeMovement.DragSpeed);
		}
		#endregion
	}
}

// The host's part of loading a scene: no Unity scene files exist, so this makes the objects each scene holds,
// named as the scripts find them, windows inactive until shown, each script's fields wired.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static ZombieSnipe.Example.Build;

namespace ZombieSnipe.Example
{
	/// <summary>
	/// Builds the objects of each numbered scene, since no scene files exist; Load picks the
	/// builder.
	/// </summary>
	public static class Scenes
	{
		/// <summary>The windows of the scene just built, for the `show` command.</summary>
		public static readonly List<GameObject> Windows = new List<GameObject>();

		/// <summary>
		/// Scene 0 holds only the LoadingManager, scene 1 the main menu and scene 2 the story; 3
		/// and above are levels, so scene 3 builds level 1.
		/// </summary>
		public static void Load(int scene)
		{
			// Windows lists only the scene being built, so it is emptied first.
			Windows.Clear();
			if (scene == 0) Add<LoadingManager>("LoadingManager");
			else if (scene == 1) MainMenu();
			else if (scene == 2) Story();
			else Level(scene - 2);
		}

		static T Window<T>(string name, Transform parent, bool active = false) where T : MonoBehaviour
		{
			// Starts inactive unless asked otherwise, and is recorded in Windows.
			T window = Add<T>(name, parent, active);
			Windows.Add(window.gameObject);
			return window;
		}

		static UILabel Translated(string key, Transform parent)
		{
			// Named after the key plus Label, for example BackLabel, and the translator is given
			// the key.
			UILabel label = Add<UILabel>(key + "Label", parent);
			label.gameObject.AddComponent<LabelTranslator>().LabelKey = key;
			return label;
		}

		static UIToggle Toggle(string name, Transform parent)
		{
			UIToggle toggle = Add<UIToggle>(name, parent);
			// The collider gives clicks something to hit.
			toggle.gameObject.AddComponent<BoxCollider>();
			return toggle;
		}

		/// <summary>What every scene with a GUI holds: the cameras, the GUI root, the music and the sound manager.</summary>
		static Transform Common(bool sounds = true)
		{
			// Placed where Levels expects the camera, at (0, 1.6, 0), looking along +z with its
			// default rotation.
			Camera camera = Add<Camera>("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 1.6f, 0);
			GameObject gui = Make("GUI");
			gui.AddComponent<UIRoot>();
			// Placed far below the 3D scene at y -10000, so the GUI sits apart from the level
			// objects.
			gui.transform.position = new Vector3(0, -10000, 0);
			GameObject uiCamera = Make("Camera", gui.transform);
			uiCamera.AddComponent<Camera>();
			uiCamera.AddComponent<UICamera>();
			// Shakes no anchors: the array is empty, not null.
			uiCamera.AddComponent<CameraShake>().AffectedAnchors = new UIAnchor[0];
			AudioSource music = Add<AudioSource>("Music");
			music.clip = Clip("Music", 120);
			music.loop = true;
			// The story passes false, so it gets the music but no SoundManager.
			if (!sounds) return gui.transform;
			SoundManager sound = Add<SoundManager>("SoundManager");
			// One clip per SoundClip name, plus GunDryShoot_1 at the end, so the array is one
			// longer than the enum.
			sound.ArrayOfClips = System.Enum.GetNames(typeof(SoundManager.SoundClip)).Concat(new[] { "GunDryShoot_1" }).Select(n => Clip(n)).ToArray();
			ZombieSoundSets sets = sound.gameObject.AddComponent<ZombieSoundSets>();
			sets.ZombieGroans = Enumerable.Range(0, 12).Select(i => Clip("Groan_" + i)).ToList();
			// The looping scene music is also the first music clip.
			sets.MusicClips = new List<AudioClip> { music.clip, Clip("ActionMusic", 120) };
			// Filled after the two lists are set, so Fill keeps them.
			Fill(sets);
			SoundGunSets guns = sound.gameObject.AddComponent<SoundGunSets>();
			// Each gun gets four clips in the same order: two fire clips, then reload, then dry.
			guns.SniperSounds = new[] { "SniperFire_0", "SniperFire_1", "SniperReload", "SniperDry" }.Select(n => Clip(n)).ToArray();
			guns.ShotgunSounds = new[] { "ShotgunFire_0", "ShotgunFire_1", "ShotgunReload", "ShotgunDry" }.Select(n => Clip(n)).ToArray();
			guns.AssaultSounds = new[] { "AkFire_0", "AkFire_1", "AkReload", "AkDry" }.Select(n => Clip(n)).ToArray();
			return gui.transform;
		}

		static ShopGui Shop(Transform gui)
		{
			ShopGui shop = Window<ShopGui>("Shop", gui);
			// Filled before the shop, so the shop then keeps this ConfirmWindow; both windows
			// start inactive.
			shop.ConfirmWindow = Fill(Window<ConfirmBuyWindow>("ConfirmBuyWindow", gui));
			Translated("TwoHundredStars", shop.transform);
			return Fill(shop);
		}

		static StarsAddedWindow StarsAdded(Transform gui)
		{
			StarsAddedWindow window = Window<StarsAddedWindow>("StarsAddedWindow", gui);
			Translated("StarsAdded", window.transform);
			return window;
		}

		#region main menu
		static void MainMenu()
		{
			Transform gui = Common();
			MainMenu menu = Add<MainMenu>("MainMenu", gui);
			menu.MainMenuAnchors = new[] { Add<UIAnchor>("MenuAnchor", menu.transform) };
			menu.AreaSelectAnchors = new[] { Add<UIAnchor>("AreaAnchor", menu.transform) };
			menu.LevelSelectAnchors = new[] { Add<UIAnchor>("LevelAnchor", menu.transform) };
			// The three anchor panels sit at relative x offsets of 0, 1.5 and 3.
			menu.AreaSelectAnchors[0].relativeOffset.x = 1.5f;
			menu.LevelSelectAnchors[0].relativeOffset.x = 3;
			menu.MusicBtns = new[] { Toggle("MusicBtn", menu.transform) };
			menu.SoundBtns = new[] { Toggle("SoundBtn", menu.transform) };
			menu.GoogleBtnContainers = Objects("GoogleBtns", menu.transform, 2);
			menu.FacebookBtnContainers = Objects("FacebookBtns", menu.transform, 2);
			// The logo's scale tween ends by calling OnSizingDone on the menu, and it stays
			// enabled, unlike the tweens Fill makes.
			OnDone(Add<TweenScale>("Logo", menu.transform), menu, "OnSizingDone");
			menu.ExitGameWindow = Window<ExitWindowGui>("ExitWindow", gui).gameObject;
			menu.StarsAddedGui = StarsAdded(gui).gameObject;
			menu.RateUsGui = Window<RateUsWindow>("RateUsWindow", gui);
			menu.ShopObj = Shop(gui);
			// Starts inactive and is not listed in Windows.
			menu.InputBlockObj = Make("InputBlock", gui, false);

			ConfigureGuiWindow config = Window<ConfigureGuiWindow>("OptionsWindow", gui);
			// One active-language sprite per language, Translator.Languages.Count in all.
			config.LanguageActiveSprite = Many<UISprite>("LanguageActive", config.transform, (int)Translator.Languages.Count);
			config.QualityBtns = new[] { Toggle("Moderate", config.transform), Toggle("Good", config.transform), Toggle("Great", config.transform) };
			config.LeaderboardBtnContainers = Objects("LeaderboardBtns", config.transform, 2);
			config.AchievementBtnContainers = Objects("AchievementBtns", config.transform, 2);
			config.ScopeSpeedSlider = Add<UISlider>("ScopeSpeedSlider", config.transform);
			config.ScopeSpeedSlider.gameObject.AddComponent<BoxCollider>();
			// Moving the slider calls the options window's OnScopeSpeedChanged.
			config.ScopeSpeedSlider.onChange.Add(new EventDelegate(config, "OnScopeSpeedChanged"));
			config.ShopObj = menu.ShopObj;
			Translated("Back", config.transform);
			// Filled only after its own fields and the shared shop are set.
			menu.ConfigWindow = Fill(config).gameObject;

			DownloadRegionWindow download = Window<DownloadRegionWindow>("DownloadRegionWindow", gui);
			download.BackgroundTextureNames = Assets.BackgroundTextures;
			download.RateGui = menu.RateUsGui;
			Fill(download);
			// Fill makes any unset container as an active child, so all four are turned off
			// afterwards.
			foreach (GameObject panel in new[] { download.DownloadContainer, download.ErrorContainer, download.NoConnectionContainer, download.AbortDownloadContainer })
				panel.SetActive(false);

			LevelMenu levels = Add<LevelMenu>("LevelMenu", menu.LevelSelectAnchors[0].transform);
			levels.SignTextures = Enumerable.Range(0, 10).Select(i => new Texture2D(1, 1) { name = "Sign_" + i }).ToArray();
			levels.AreaTextureNames = Assets.AreaTextures;
			levels.LocationTextureNames = Assets.LocationTextures;
			levels.BackgroundTextureNames = Assets.BackgroundTextures;
			// Ten regions of ten levels each: region a, slot i is level a*10+i+1, so region 2,
			// slot 3 is level 24, which gets map 23 % 21 = 2.
			levels.LevelData = Enumerable.Range(0, 10).Select(area => new LevelMenu.RegionData
			{
				LevelData = Enumerable.Range(0, 10).Select(i => Levels.MenuData(area * 10 + i + 1)).ToArray()
			}).ToArray();
			// Ten buttons with LevelId 0 to 9, each with three hidden Star sprites and a clickable
			// foreground button.
			levels.LevelBtns = Enumerable.Range(0, 10).Select(i =>
			{
				LevelBtn btn = Add<LevelBtn>("LevelBtn_" + i, levels.transform);
				btn.LevelId = i;
				btn.ForegroundBtn = Button("Level_" + i, btn.transform).AddComponent<UIImageButton>();
				btn.StarSprites = Many<UISprite>("Star", btn.transform, 3).Select(star => { star.spriteName = "Star"; star.gameObject.SetActive(false); return star.gameObject; }).ToArray();
				return Fill(btn);
			}).ToArray();
			menu.LevelMenuGui = Fill(levels);

			// Ten area buttons under the area anchor with ids 0 to 9, each with ten progress
			// sprites (one per level of a region) and links to the level menu and the download
			// window.
			menu.AreaBtns = Enumerable.Range(0, 10).Select(i =>
			{
				AreaBtn area = Add<AreaBtn>("Area_" + i, menu.AreaSelectAnchors[0].transform);
				area.gameObject.AddComponent<UIImageButton>();
				area.gameObject.AddComponent<BoxCollider>();
				area.AreaId = i;
				area.LevelMenuGui = levels;
				area.DownloadRegionGui = download;
				area.ProgressSprites = Many<UISprite>("Progress", area.transform, 10);
				area.LatestAreaBox = Add<UISprite>("LatestAreaBox", area.transform);
				area.DownloadSprite = Add<UISprite>("DownloadSprite", area.transform);
				area.DownloadSprite.spriteName = "LevelSign_Download";
				return Fill(area);
			}).ToArray();
			// The menu is filled last, once every field built above is in place.
			Fill(menu);

			// Unlike the other windows, this one starts active; it has seven day slots.
			DailyRewardWindow daily = Window<DailyRewardWindow>("DailyRewardWindow", gui, true);
			daily.DayObjects = Enumerable.Range(0, 7).Select(i =>
			{
				DailyRewardDayObject day = Add<DailyRewardDayObject>("Day_" + i, daily.transform);
				day.gameObject.AddComponent<BoxCollider>();
				day.ArrowIcons = Many<UISprite>("Arrow", day.transform, 2);
				return Fill(day);
			}).ToArray();
			Fill(daily);

			GooglePlayWindow google = Add<GooglePlayWindow>("GooglePlayWindow", gui);
			// The panel, not the window object, starts inactive and is listed in Windows; the
			// logged-in part also starts hidden.
			google.CenterAnchor = Make("GooglePlayPanel", google.transform, false);
			Windows.Add(google.CenterAnchor);
			google.LoggedOutContainer = Make("LoggedOut", google.CenterAnchor.transform);
			google.LoggedInContainer = Make("LoggedIn", google.CenterAnchor.transform, false);
			Translated("Login", google.LoggedOutContainer.transform);
			Translated("SignOut", google.LoggedInContainer.transform);
			Fill(google);
			FacebookAppWindow facebook = Add<FacebookAppWindow>("FacebookWindow", gui);
			facebook.CenterAnchor = Make("FacebookPanel", facebook.transform, false);
			Windows.Add(facebook.CenterAnchor);
			facebook.LoggedOutContainer = Make("LoggedOut", facebook.CenterAnchor.transform);
			facebook.LoggedInContainer = Make("LoggedIn", facebook.CenterAnchor.transform, false);
			Translated("Login", facebook.LoggedOutContainer.transform);
			facebook.ProfileNameLabel = Add<UILabel>("ProfileNameLabel", facebook.LoggedInContainer.transform);
			Fill(facebook);
			// Filled at once, with no fields set first.
			Fill(Add<StarBoosterGui>("StarBooster", gui));
		}
		#endregion

		#region story
		/// <summary>
		/// Events come as flat triples of state (int), method (string) and time (float); the casts
		/// unbox, so passing 1 where 1f is meant throws InvalidCastException, and a length that is
		/// not a multiple of three indexes past the end.
		/// </summary>
		static Animator Animated(MonoBehaviour owner, params object[] events)
		{
			Animator animator = owner.gameObject.AddComponent<Animator>();
			for (int i = 0; i < events.Length; i += 3)
				animator.AddEvent("AnimationState", (int)events[i], (string)events[i + 1], (float)events[i + 2]);
			return animator;
		}

		static void Story()
		{
			Transform gui = Common(false);
			StoryGui story = Add<StoryGui>("StoryGui", gui);
			// The story GUI gets a UIRoot of its own, under the one Common made.
			story.gameObject.AddComponent<UIRoot>();
			story.StoryAreaIconObj = Assets.StoryAreaIcon;
			EvilGuy evil = Add<EvilGuy>("EvilGuy", story.transform);
			// For example, (1, OnMoveInDone, 1f) is one event; the evil guy has one event on state
			// 1, two on state 2 and three on state 3.
			evil.AnimatorObj = Animated(evil, 1, "OnMoveInDone", 1f, 2, "PlaySndEvilLaughter", 0.1f, 2, "OnLaughDone", 1f,
				3, "PlaySndButtonPress", 0.3f, 3, "OnButtonPressed", 0.5f, 3, "OnButtonDone", 1f);
			StorySergeant sergeant = Add<StorySergeant>("Sergeant", story.transform);
			sergeant.AnimatorObj = Animated(sergeant, 1, "PlaySndAirplane", 0.1f, 1, "OnMoveInDone", 1f, 2, "PlaySndRadio", 0.1f,
				2, "OnTalkingDone", 2f, 3, "OnMoveOutDone", 1f);
			StoryPlotPoint plot = Add<StoryPlotPoint>("PlotPoint", story.transform);
			StoryExplosion explosion = Add<StoryExplosion>("Explosion", plot.transform);
			plot.ExplosionAnimator = Animated(explosion, 1, "OnExplosionDone", 1f);
			StoryZombies zombies = Add<StoryZombies>("Zombies", plot.transform);
			plot.ZombieAnimator = Animated(zombies, 1, "PlaySndZombiesRise", 0.1f, 1, "OnZombiesSpawned", 1f);
			StoryAreaIcon icon = Add<StoryAreaIcon>("AreaIcon", plot.transform);
			plot.AreaIconAnimator = Animated(icon, 1, "OnAreaIconDone", 1f);
			StorySoldier soldier = Add<StorySoldier>("Soldier", plot.transform);
			plot.SoliderAnimator = Animated(soldier, 1, "PlaySndReload", 0.1f, 1, "OnSoldierDone", 1f);
			// Each animated part points back to the plot point that holds its animator.
			explosion.PlotObj = zombies.PlotObj = icon.PlotObj = soldier.PlotObj = plot;
			story.EvilGuyObj = evil;
			story.SergeantObj = sergeant;
			// The plot is filled only after its four animators are set.
			story.PlotObj = Fill(plot);
			story.AudioHandler = Fill(Add<StoryAudioHandler>("StoryAudio", story.transform));
			Fill(story);
		}
		#endregion

		#region level
		static BuyPowerupWindow Powerup(string name, BuyPowerupWindow.PowerUps kind, Transform parent, ShopGui shop)
		{
			BuyPowerupWindow window = Window<BuyPowerupWindow>(name, parent);
			window.PowerUp = kind;
			window.ShopObj = shop;
			window.WatchAdBtnContainers = Objects("WatchAdBtns", window.transform, 2);
			// Only the FireworksGun kind gets a FirstBoomGunBtn child.
			if (kind == BuyPowerupWindow.PowerUps.FireworksGun) window.FirstBoomGunBtn = Make("FirstBoomGunBtn", window.transform);
			return Fill(window);
		}

		static void Level(int level)
		{
			Transform gui = Common();
			// Finds the main camera that Common just made, by its exact name.
			Camera camera = GameObject.Find("Main Camera").camera;
			Fill(camera.gameObject.AddComponent<ScopePost>());
			Player player = Add<Player>("Player");
			// The player stands at the camera's position.
			player.transform.position = camera.transform.position;
			BoomGun boom = player.gameObject.AddComponent<BoomGun>();
			boom.ParticleBullet = Assets.FireworkBullet;
			boom.ParticleEffect = ParticleManager.Particle.BoomGunExplosion;
			boom.TrapType = Trap.TrapType.Fireworks;
			boom.Radius = 3;
			Fill(boom);
			// One entry per Assets.Particles object, in the same order, each with a length of 1.
			Add<ParticleManager>("ParticleManager").ArrayOfParticles = Assets.Particles
				.Select(p => new ParticleManager.ParticleData { Particle = p, ParticleLength = 1 }).ToArray();
			Fill(Add<StarBoosterGui>("StarBooster", gui));
			// One shop per level scene, shared by every powerup window below.
			ShopGui shop = Shop(gui);

			ScopeMovement scope = Add<ScopeMovement>("Scope", gui);
			// The scope's panel sits on the scope object itself and is set before Fill.
			scope.ScopePanel = scope.gameObject.AddComponent<UIPanel>();
			Fill(scope);

			GuiManager manager = Add<GuiManager>("GuiManager", gui);
			manager.ObjectiveObj = Assets.Objective;
			manager.DamageTextObj = Assets.DamageText;
			manager.InZoneObj = Assets.InZone;
			// The settings window hangs under the GuiManager; the toggles, slider and retry button
			// below are fields of the manager but are made as children of the window.
			SettingsWindowGui settings = Window<SettingsWindowGui>("SettingsWindow", manager.transform);
			manager.SettingsWindow = Fill(settings).gameObject;
			manager.MusicToggle = new[] { Toggle("MusicToggle", settings.transform) };
			manager.SoundToggle = new[] { Toggle("SoundToggle", settings.transform) };
			manager.ScopeSpeedSlider = Add<UISlider>("ScopeSpeedSlider", settings.transform);
			manager.ScopeSpeedSlider.gameObject.AddComponent<BoxCollider>();
			// Slider changes go to the settings window's OnScopeSpeedChanged, not to the manager.
			manager.ScopeSpeedSlider.onChange.Add(new EventDelegate(settings, "OnScopeSpeedChanged"));
			manager.RetryButton = Button("RetryButton", settings.transform);
			manager.RetryButton.AddComponent<RetryDisabler>();
			manager.StarsAddedGui = StarsAdded(gui).gameObject;

			VictoryScreenGui victory = Window<VictoryScreenGui>("VictoryScreen", manager.transform);
			// The fade tween ends by calling OnWindowDoneFading on the victory screen.
			OnDone(victory.gameObject.AddComponent<TweenAlpha>(), victory, "OnWindowDoneFading");
			// Three hidden stars, each with a scale tween that ends in OnStarDone.
			victory.Stars = Enumerable.Range(0, 3).Select(i => Make("Star_" + i, victory.transform, false)).ToArray();
			foreach (GameObject star in victory.Stars) OnDone(star.AddComponent<TweenScale>(), victory, "OnStarDone");
			victory.BragBtnContainers = Objects("BragBtns", victory.transform, 2);
			victory.GoogleBtnContainers = Objects("GoogleBtns", victory.transform, 2);
			// Five highscore rows, each filled as it is made.
			victory.HighscoreItems = Enumerable.Range(0, 5).Select(i => Fill(Add<GoogleHighscoreItem>("Highscore_" + i, victory.transform))).ToArray();
			victory.NextLevelBtn = Button("NextLevelBtn", victory.transform);
			victory.NextLevelBtn.AddComponent<UIImageButton>();
			// The exact name Camera matches the GUI camera from Common, not Main Camera, so this
			// gets that camera's CameraShake.
			victory.CameraShaker = GameObject.Find("Camera").GetComponent<CameraShake>();
			manager.VictoryScreen = Fill(victory);
			// Comes after Fill, which makes NextAreaBtn as an active child if it is unset; it is
			// then turned off.
			victory.NextAreaBtn.SetActive(false);

			LoseScreenGui lose = Window<LoseScreenGui>("LoseScreen", manager.transform);
			OnDone(lose.gameObject.AddComponent<TweenAlpha>(), lose, "OnWindowDoneFading");
			lose.FailColor = Color.red;
			lose.FailZombie = Add<EndOfMissionZombie>("FailZombie", lose.transform);
			lose.FailZombie.AnimatorObj = lose.FailZombie.gameObject.AddComponent<Animator>();
			// The lose screen offers the fireworks gun through its own powerup window, separate
			// from the one on the starting screen.
			lose.BoomGunOffer = Powerup("BoomGunOffer", BuyPowerupWindow.PowerUps.FireworksGun, lose.transform, shop).gameObject;
			lose.NextLevelBtn = Button("NextLevelBtn", lose.transform);
			lose.NextLevelBtn.AddComponent<UIImageButton>();
			manager.LoseScreen = Fill(lose);
			BulletGui bullets = Add<BulletGui>("Bullets", gui);
			// Ten bullet sprites and ten flash sprites.
			bullets.ArrayOfBullets = Many<UISprite>("Bullet", bullets.transform, 10);
			bullets.ArrayOfFlashBullets = Many<UISprite>("Flash", bullets.transform, 10);
			manager.BulletInterface = Fill(bullets);
			// The manager is filled only after every window and interface it holds is set.
			Fill(manager);

			StartingLevelGui start = Add<StartingLevelGui>("StartingLevel", gui);
			start.ShopGuiObj = shop;
			start.AmmoContainer = Powerup("AmmoWindow", BuyPowerupWindow.PowerUps.UnlimitedAmmo, gui, shop);
			start.ReloadContainer = Powerup("ReloadWindow", BuyPowerupWindow.PowerUps.FastReload, gui, shop);
			start.BoomGunContainer = Powerup("BoomGunWindow", BuyPowerupWindow.PowerUps.FireworksGun, gui, shop);
			start.LevelInfoContainers = Objects("LevelInfo", start.transform, 1);
			// The one level info container is listed in Windows.
			Windows.Add(start.LevelInfoContainers[0]);
			start.StarSprites = Many<UISprite>("Star", start.transform, 3);
			// Countdown textures named Count_1 to Count_3.
			start.CountDownTextures = Enumerable.Range(0, 3).Select(i => new Texture2D(1, 1) { name = "Count_" + (i + 1) }).ToArray();
			start.ErrorWindowPrefab = Assets.ErrorWindow;
			Fill(start);
			// When Fill made the countdown tween, it gave it OnScalingDone on the starting GUI as
			// its end; clearing drops that, leaving the manager's OnStartingScreenShake as the
			// only end.
			start.CountDownScaleTween.onFinished.Clear();
			OnDone(start.CountDownScaleTween, manager, "OnStartingScreenShake");

			NarrativeRadio radio = Add<NarrativeRadio>("NarrativeRadio", gui);
			radio.gameObject.AddComponent<AudioSource>();
			// The radio exists before Build so that Build can set its messages; the MissionManager
			// is made at the scene root.
			Levels.Build(level, Add<MissionManager>("MissionManager"), radio);
			// Filled after Build, so the narrative Build set is kept.
			Fill(radio);
		}
		#endregion
	}
}

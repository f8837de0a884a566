// The host's assets: blank placeholders for the prefabs and Resources the scripts load (no art exists here).
// Made once a process; prefabs are assets, so they get no Awake or Update until instantiated.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static ZombieSnipe.Example.Build;

namespace ZombieSnipe.Example
{
	/// <summary>
	/// Holds the template objects and texture names that Create builds; Scenes and Levels read
	/// these fields.
	/// </summary>
	public static class Assets
	{
		/// <summary>
		/// One object per name of ParticleManager.Particle, in the order Enum.GetNames gives (by
		/// value); Levels indexes it with a Particle value cast to int.
		/// </summary>
		public static GameObject[] Particles;
		public static GameObject DamageText, InZone, Objective, ErrorWindow, StoryAreaIcon, FireworkBullet, Ruin;
		public static Character Walker;
		/// <summary>
		/// Names("Area", 11) gives Area_0 through Area_10; the same arrays are registered as
		/// textures in Create and handed to the menus in Scenes.
		/// </summary>
		public static readonly string[] AreaTextures = Names("Area", 11), LocationTextures = Names("Location", 21),
			BackgroundTextures = Names("AreaBackground", 10);
		static bool made;

		static string[] Names(string prefix, int count) { return Enumerable.Range(0, count).Select(i => prefix + "_" + i).ToArray(); }

		public static void Create()
		{
			// Set before the made check, so every call points AssetBundle.PrefabMaker at Skin even
			// when the rest is skipped.
			AssetBundle.PrefabMaker = Skin;
			// Only the first call builds; later calls return here and keep the objects already
			// made.
			if (made) return;
			made = true;
			Engine.MakingAssets = true;
			// Two skins by three body types make six skin objects, keyed for example as
			// Graphics/Skins/Santa_Fat.
			foreach (string skin in new[] { "Default", "Santa" })
				foreach (string type in new[] { "Male", "Female", "Fat" })
					Resources.Register("Graphics/Skins/" + skin + "_" + type, Skin(skin + "_" + type));
			Resources.Register("Graphics/Skins/Default_Propane", CarriedTrap(Trap.TrapType.Propane, ParticleManager.Particle.PropaneFire));
			Resources.Register("Graphics/Skins/Default_Fireworks", CarriedTrap(Trap.TrapType.Fireworks, ParticleManager.Particle.Fireworks));
			// 42 named textures plus RegionBKG-01 to RegionBKG-10 (the "00" format pads to two
			// digits), each a 1x1 texture named as its key.
			foreach (string texture in AreaTextures.Concat(LocationTextures).Concat(BackgroundTextures)
				.Concat(Enumerable.Range(1, 10).Select(i => "RegionBKG-" + i.ToString("00"))))
				Resources.Register(texture, new Texture2D(1, 1) { name = texture });

			Particles = System.Enum.GetNames(typeof(ParticleManager.Particle)).Select(Particle).ToArray();
			DamageText = Make("DamageText");
			DamageText.AddComponent<UIWidget>();
			DamageText.AddComponent<UIFollowTarget>();
			Fill(DamageText.AddComponent<DamageTextGui>());
			InZone = Make("InZone");
			InZone.AddComponent<UIFollowTarget>();
			Fill(InZone.AddComponent<InZoneGui>());
			Objective = Fill(Add<GuiObjective>("Objective")).gameObject;
			// Set before Fill, which leaves alone any field that already holds a value, so the two
			// WatchAd children stay.
			ErrorContainer error = Add<ErrorContainer>("ErrorWindow");
			error.WatchAdBtnContainers = Objects("WatchAd", error.transform, 2);
			ErrorWindow = Fill(error).gameObject;
			StoryOldArea oldArea = Fill(Add<StoryOldArea>("OldArea"));
			// Assigned after Fill, so the field holds this Animator on the icon object itself,
			// whatever Fill left there.
			oldArea.AnimatorObj = oldArea.gameObject.AddComponent<Animator>();
			oldArea.AnimatorObj.AddEvent("AnimationState", 1, "OnOldAreaDone", 1.5f);
			StoryAreaIcon = oldArea.gameObject;
			FireworkBullet = Add<FireWorkBullet>("ParticleBullet").gameObject;
			Ruin = Make("Ruin");
			// Has no parent and an empty task list; Levels hands it to its spawning missions as
			// their mob.
			Walker = Zombie("Walker", ZombieTypes.Male, null);
			Engine.MakingAssets = false;
		}

		/// <summary>A zombie skin: a body and a "Head"-tagged collider with rigidbodies, a "MeltingMesh" and the hand bone
		/// a carried trap hangs on. Also made for the prefabs of downloaded skin packs.</summary>
		public static GameObject Skin(string name)
		{
			GameObject skin = Make(name);
			skin.AddComponent<Animator>();
			GameObject body = Make("Body", skin.transform);
			// The body box is 1.5 tall and centred at 0.75, so it spans 0 to 1.5; the head sphere
			// at 1.7 with radius 0.18 spans 1.52 to 1.88, just above it.
			body.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1.5f, 0.4f);
			body.transform.localPosition = new Vector3(0, 0.75f, 0);
			body.AddComponent<Rigidbody>().isKinematic = true;
			GameObject head = Make("Head", skin.transform);
			head.tag = "Head";
			head.transform.localPosition = new Vector3(0, 1.7f, 0);
			head.AddComponent<SphereCollider>().radius = 0.18f;
			head.AddComponent<Rigidbody>().isKinematic = true;
			Make("MeltingMesh", skin.transform).transform.localScale = Vector3.zero;
			Transform bone = skin.transform;
			// Eleven nested bones, each a child of the one before; Make zeroes each local
			// position, so all sit at the skin's origin and bone ends as Bip01 R Hand.
			foreach (string part in "bipHandler/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand".Split('/'))
				bone = Make(part, bone).transform;
			// Every parent has zero offset and no rotation, so this places the hand at (0.6, 1.1,
			// 0) in the skin's own space.
			bone.localPosition = new Vector3(0.6f, 1.1f, 0);
			return skin;
		}

		static GameObject CarriedTrap(Trap.TrapType type, ParticleManager.Particle particle)
		{
			// Named after the trap type, for example Propane; unlike the traps in Levels it gets
			// its own Ruin child as damaged graphics, plus a sphere collider.
			HeldTrap trap = Add<HeldTrap>(type.ToString());
			trap.TypeOfTrap = type;
			trap.Particle = particle;
			trap.Radius = 2;
			trap.DamagedGraphics = Make("Ruin", trap.transform);
			trap.gameObject.AddComponent<SphereCollider>().radius = 0.25f;
			Make("Graphics", trap.transform);
			Make("AoeZone", trap.transform, false);
			return trap.gameObject;
		}

		static GameObject Particle(string name)
		{
			GameObject particle = Make(name);
			particle.AddComponent<Renderer>();
			particle.AddComponent<ParticleSorting>();
			// Only the Fireworks particle gets a sound script, with two firework clips.
			if (name == "Fireworks")
				particle.AddComponent<FireWorksTrapSound>().FireWorkSounds = new List<AudioClip> { Clip("Firework_0"), Clip("Firework_1") };
			return particle;
		}

		/// <summary>A zombie as a level holds it: the character, its brain and animation, and a 2D body for area zones.</summary>
		public static Character Zombie(string name, ZombieTypes type, Transform parent, params AiTask[] tasks)
		{
			Character zombie = Add<Character>(name, parent);
			zombie.CharacterName = name;
			zombie.ZombieType = type;
			zombie.HitSound = SoundManager.SoundClip.ImpactFlesh_0;
			// Walker passes no tasks, so its brain starts with an empty array.
			zombie.gameObject.AddComponent<AiBrain>().ArrayOfTasks = tasks;
			zombie.gameObject.AddComponent<CharacterAnimation>();
			zombie.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.8f);
			return zombie;
		}
	}
}

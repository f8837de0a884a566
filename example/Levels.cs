// The host's levels: no level art exists, so each level number maps to one of eight small layouts (a few zombies on
// walk paths, traps, mission zones) so that every mission kind, gun and trap of the game is played by some level.
// The camera stands at (0, 1.6, 0) looking along +z; zombies face it.
using System.Linq;
using UnityEngine;
using static ZombieSnipe.Example.Build;

namespace ZombieSnipe.Example
{
	/// <summary>
	/// Builds a level's objects into the open scene from its number; Scenes.Level calls Build once
	/// for each level scene.
	/// </summary>
	public static class Levels
	{
		/// <summary>
		/// There are eight layouts, so level 9 plays the same layout as level 1; Guns below runs in
		/// the same order.
		/// </summary>
		public static readonly string[] Layouts =
		{
			"kill (sniper, timer, civilian, teleport)", "multi-kill (shotgun, 4 bullets, explosive chain, crate)",
			"kill in area (assault rifle, toxic trap, alert and despawn zones)", "fail area (sniper, lightning trap, shootable and destructible things)",
			"escapes and fixed spawning (assault rifle)", "horde (assault rifle, carried propane and fireworks)",
			"wrong order (sniper)", "out of bullets (sniper, 2 bullets)"
		};
		static readonly MissionManager.GunType[] Guns =
		{
			MissionManager.GunType.Sniper, MissionManager.GunType.Shotgun, MissionManager.GunType.Assault, MissionManager.GunType.Sniper,
			MissionManager.GunType.Assault, MissionManager.GunType.Assault, MissionManager.GunType.Sniper, MissionManager.GunType.Sniper
		};

		/// <summary>
		/// Levels count from 1: level 1 gives 0, level 8 gives 7, and level 9 gives 0 again.
		/// </summary>
		public static int Layout(int level) { return (level - 1) % Layouts.Length; }

		public static LevelMenu.LevelMenuData MenuData(int level)
		{
			// Maps cycle through 21 values, so level 22 gets map 0 again; the gun type becomes a
			// WeaponType through its int value.
			return new LevelMenu.LevelMenuData { TypeOfMap = (MapType)((level - 1) % 21), TypeOfWeapon = (WeaponType)(int)Guns[Layout(level)] };
		}

		static Character Zombie(string name, float x, float z, ZombieTypes type = ZombieTypes.Male)
		{
			Character zombie = Assets.Zombie(name, type, null);
			// Stands on the ground at y 0 and turns 180 degrees about y, so it faces -z, toward
			// the camera near the origin.
			zombie.transform.position = new Vector3(x, 0, z);
			zombie.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			return zombie;
		}

		/// <summary>
		/// Replaces the brain's whole task list; the brain gets the tasks in the order they are
		/// given here.
		/// </summary>
		static void Tasks(Character zombie, params AiTask[] tasks) { zombie.GetComponent<AiBrain>().ArrayOfTasks = tasks; }

		/// <summary>
		/// An unparented marker on the ground, used as a walk end, a teleport target or a spawn
		/// point.
		/// </summary>
		static Transform Point(string name, float x, float z) { Transform p = Make(name).transform; p.position = new Vector3(x, 0, z); return p; }

		static T Task<T>(Character zombie, Transform end = null, WalkStyle walk = WalkStyle.Shamble, float speed = 1f) where T : AiTask
		{
			// Each task is a child object of its zombie, named after its type; only the move,
			// particle-move and teleport kinds get fields set, and each kind is checked on its
			// own.
			T task = Add<T>(typeof(T).Name, zombie.transform);
			if (task is AiMoveTo move) { move.EndPoint = end; move.WalkAnimation = walk; move.MoveSpeed = speed; }
			if (task is AiMoveToWithParticleEnd particleMove)
			{
				particleMove.EndPoint = end; particleMove.WalkAnimation = walk; particleMove.MoveSpeed = speed;
				// Indexes Assets.Particles by enum value, which relies on that array following the
				// enum's order.
				particleMove.ParticleObject = Assets.Particles[(int)ParticleManager.Particle.AcidSquirt];
			}
			if (task is AiTeleport teleport) teleport.EndPoint = end;
			return task;
		}

		static T Zone<T>(string name, Vector3 position, Vector3 size) where T : Component { return Zone(Add<T>(name), position, size); }

		/// <summary>Makes the component's object a trigger box there, on layer 2 (Ignore Raycast): out of the shots.</summary>
		static T Zone<T>(T zone, Vector3 position, Vector3 size) where T : Component
		{
			zone.transform.position = position;
			BoxCollider box = zone.gameObject.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
			// The box is a trigger, so it reports overlaps without blocking bodies.
			box.gameObject.layer = 2;
			return zone;
		}

		static T Trap<T>(string name, Vector3 position, Trap.TrapType type, float radius) where T : Trap
		{
			// Every trap made here shares Assets.Ruin as its damaged graphics and gets a
			// default-size box collider, a Graphics child and an inactive AoeZone child.
			T trap = Add<T>(name);
			trap.transform.position = position;
			trap.TypeOfTrap = type;
			trap.Radius = radius;
			trap.DamagedGraphics = Assets.Ruin;
			trap.gameObject.AddComponent<BoxCollider>();
			Make("Graphics", trap.transform);
			Make("AoeZone", trap.transform, false);
			return trap;
		}

		static T Mission<T>(MissionManager manager, Mission.MissionType type = global::Mission.MissionType.SuccessMission) where T : Mission
		{
			// Made as a child of the manager so that the GetComponentsInChildren call at the end
			// of Build finds it.
			T mission = Add<T>(typeof(T).Name, manager.transform);
			mission.TypeOfMission = type;
			return mission;
		}

		static T Mission<T>(MissionManager manager, Vector3 position, Vector3 size, Mission.MissionType type) where T : Mission
		{
			return Zone(Mission<T>(manager, type), position, size);
		}

		public static void Build(int level, MissionManager manager, NarrativeRadio radio)
		{
			int layout = Layout(level);
			manager.MissionGuntype = Guns[layout];
			manager.MissionMapType = MenuData(level).TypeOfMap;
			manager.MaxScore = 2000;
			manager.ScoreLostPerSecond = 20;
			radio.ArrayOfNarrative = new[] { "Sergeant: zombies ahead.", "Sergeant: take the shot." }
				.Select(m => new NarrativeRadio.NarrativeClass { Message = m, ShowingTime = 3 }).ToArray();
			// Every layout gets this sign, high to the left at z 30, with an ObjectAnimation
			// offset of 0.01 on y.
			Transform decor = Make("Sign").transform;
			decor.position = new Vector3(-8, 3, 30);
			decor.gameObject.AddComponent<ObjectAnimation>().MovementOffset = new Vector3(0, 0.01f, 0);
			if (layout == 0)
			{
				manager.HasTimer = true;
				// The boss only turns to 180 degrees to face the camera; the timer is on and the
				// boss is the only mission target.
				Character boss = Zombie("Boss", 0, 20);
				Tasks(boss, Task<AiRotateTo>(boss));
				((AiRotateTo)boss.GetComponent<AiBrain>().ArrayOfTasks[0]).RotateGoal = new Vector3(0, 180, 0);
				Character walker = Zombie("Walker", -4, 25, ZombieTypes.Female);
				// The start point is where the walker stands: it walks to z 15, teleports back to
				// z 25 on the first pass only, then moves to the start point in the Idle style.
				Transform start = Point("WalkerStart", -4, 25), end = Point("WalkerEnd", -4, 15);
				AiTeleport back = Task<AiTeleport>(walker, start);
				back.OnlyRunOnce = true;
				Tasks(walker, Task<AiMoveTo>(walker, end), back, Task<AiMoveTo>(walker, start, WalkStyle.Idle));
				Mission<KillMission>(manager).Target = boss;
			}
			else if (layout == 1)
			{
				manager.BulletRestriction = 4;
				// Three targets stand within 1.2 of each other at about z 12, close enough for one
				// shotgun spread; the fourth stands by the barrels.
				Character[] targets = { Zombie("Left", -0.6f, 12), Zombie("Middle", 0, 12.5f, ZombieTypes.Fat), Zombie("Right", 0.6f, 12), Zombie("BarrelGuy", 7, 16) };
				Mission<MultiKillMission>(manager).Targets = targets;
				// The barrels are 2 apart with a radius of 2.5, so each is inside the other's
				// radius; BarrelGuy at x 7 is 1 from Barrel2 and 3 from Barrel.
				Trap<ExplosiveObject>("Barrel", new Vector3(4, 0.5f, 16), global::Trap.TrapType.Explosion, 2.5f);
				Trap<ExplosiveObject>("Barrel2", new Vector3(6, 0.5f, 16), global::Trap.TrapType.Explosion, 2.5f);
				Transform crate = Make("Crate").transform;
				// At camera height on the line of sight, between the camera and the three close
				// targets.
				crate.position = new Vector3(0, 1.6f, 8);
				crate.gameObject.AddComponent<BoxCollider>();
			}
			else if (layout == 2)
			{
				manager.FailIfShootingCivilian = false;
				Character runner = Zombie("Runner", -6, 18);
				// The runner goes once from x -6 to x 6 along z 18, crossing the kill area centred
				// at x 0.
				AiMoveToWithParticleEnd run = Task<AiMoveToWithParticleEnd>(runner, Point("RunnerEnd", 6, 18));
				run.OnlyRunOnce = true;
				Tasks(runner, run);
				KillInAreaMission inArea = Mission<KillInAreaMission>(manager);
				inArea.Target = runner;
				inArea.transform.position = new Vector3(0, 1, 18);
				// A 2D box, 3 by 4, spanning x -1.5 to 1.5 across the runner's path; it is the
				// same kind of collider as the BoxCollider2D that every zombie gets.
				BoxCollider2D area = inArea.gameObject.AddComponent<BoxCollider2D>();
				area.size = new Vector2(3, 4);
				area.isTrigger = true;
				Character stray = Zombie("Stray", 2, 14);
				// Running from x 2 to x 9 at z 14, the stray passes the AlertZone (x 3 to 5) and
				// the Despawn box (x 7.5 to 8.5) before its end point.
				Tasks(stray, Task<AiMoveTo>(stray, Point("StrayEnd", 9, 14), WalkStyle.Run, 2));
				// Has no tasks and stands 1 from the toxic barrel, inside its radius of 2.
				Zombie("Sleeper", 3, 18, ZombieTypes.Fat);
				ToxicTrap toxic = Trap<ToxicTrap>("ToxicBarrel", new Vector3(3, 0.5f, 19), global::Trap.TrapType.Toxic, 2);
				toxic.Particle = ParticleManager.Particle.AcidSquirt;
				toxic.ParticleSpawnRotation = new[] { Vector3.zero, new Vector3(0, 90, 0) };
				Zone<AlertZone>("AlertZone", new Vector3(4, 1, 14), new Vector3(2, 2, 2));
				Zone<DespawnCollider>("Despawn", new Vector3(8, 1, 14), new Vector3(1, 2, 2));
			}
			else if (layout == 3)
			{
				Character escaper = Zombie("Escaper", -5, 22);
				// Crawling at 0.5 from x -5 toward x 6, the escaper meets the fail area (x 4.5 to
				// 5.5) before its end point.
				Tasks(escaper, Task<AiMoveTo>(escaper, Point("EscaperEnd", 6, 22), WalkStyle.Crawl, 0.5f));
				Mission<KillMission>(manager).Target = escaper;
				Mission<FailAreaMission>(manager, new Vector3(5, 1, 22), new Vector3(1, 2, 2), global::Mission.MissionType.FailMission).Target = escaper;
				// The lightning box sits at the escaper's starting point.
				Trap lightning = Trap<Trap>("LightningBox", new Vector3(-5, 0.5f, 22), global::Trap.TrapType.Lightning, 2);
				lightning.Particle = ParticleManager.Particle.Lightning;
				lightning.Sound = SoundManager.SoundClip.ElectricShock;
				HighlightedObject highlight = lightning.gameObject.AddComponent<HighlightedObject>();
				// Find gets the Graphics child that Trap made, and the highlighted renderer is
				// added there.
				highlight.RendererToHighlight = lightning.transform.Find("Graphics").gameObject.AddComponent<Renderer>();
				highlight.RendererToHighlight.materials = new[] { new Material((Shader)null) };
				highlight.HighlightMat = new Material((Shader)null);
				ShootableObject bottle = Add<ShootableObject>("Bottle");
				// The bottle is at camera height at z 10, nearer the camera than the layout's
				// other objects.
				bottle.transform.position = new Vector3(2, 1.6f, 10);
				bottle.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.5f, 0.3f);
				bottle.DestroyedObject = Assets.Ruin;
				bottle.ParticleOnHit = ParticleManager.Particle.StarSpark;
				Make("Graphics", bottle.transform);
				DestructableObject shed = Add<DestructableObject>("Shed");
				shed.transform.position = new Vector3(8, 0, 30);
				shed.DestroyedObject = Assets.Ruin;
				Make("Graphics", shed.transform);
			}
			else if (layout == 4)
			{
				Transform[] spawns = { Point("SpawnLeft", -2, 25), Point("SpawnRight", 2, 25) };
				// Both spawn points face the camera, like the placed zombies.
				foreach (Transform spawn in spawns) spawn.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
				foreach (Transform spawn in spawns) spawn.gameObject.AddComponent<SphereGizmo>();
				manager.FailIfShootingCivilian = false;
				FixedSpawningMission spawning = Mission<FixedSpawningMission>(manager);
				spawning.ArrayOfSpawningMobs = new[] { Assets.Walker };
				spawning.ArrayOfSpawnPoints = spawns;
				// Six spawns of the Walker template, drawn from the two points.
				spawning.NoOfSpawns = 6;
				spawning.SpawnDelayMinMax = new Vector2(1, 2);
				// A fail zone across the path at z 8, 20 wide, so it spans x -10 to 10.
				FailIfMultipleReachMission escapes = Mission<FailIfMultipleReachMission>(manager, new Vector3(0, 1, 8), new Vector3(20, 2, 1), global::Mission.MissionType.FailMission);
				escapes.FailAmount = 3;
				escapes.ShouldDestroyWhenReaching = true;
			}
			else if (layout == 5)
			{
				manager.FailIfShootingCivilian = false;
				HordeSlaughterMission horde = Mission<HordeSlaughterMission>(manager);
				horde.ArrayOfSpawningMobs = new[] { Assets.Walker };
				horde.ArrayOfSpawnPoints = new[] { Point("HordeSpawn", 0, 30) };
				// The single spawn point at z 30 faces the camera.
				horde.ArrayOfSpawnPoints[0].rotation = Quaternion.Euler(new Vector3(0, 180, 0));
				horde.MissionTimeInSeconds = 40;
				foreach (var carried in new[] { CarryTraps.Propane, CarryTraps.Fireworks })
				{
					// The Propane carrier stands at x -3 and the Fireworks carrier at x 3, both at
					// z 15; each walks straight toward z 5 at speed 0.3 in the Carry style, to an
					// end point named for example PropaneEnd.
					Character carrier = Zombie(carried + "Carrier", carried == CarryTraps.Propane ? -3 : 3, 15);
					carrier.TrapToCarry = carried;
					Tasks(carrier, Task<AiMoveTo>(carrier, Point(carried + "End", carrier.transform.position.x, 5), WalkStyle.Carry, 0.3f));
				}
				// A despawn strip at z 4, 20 wide.
				Zone<DespawnCollider>("Despawn", new Vector3(0, 1, 4), new Vector3(20, 2, 1));
			}
			else if (layout == 6)
			{
				manager.FailIfWrongOrder = true;
				Mission<KillMission>(manager).Target = Zombie("First", -2, 18);
				// Added directly under its own name, KillMission2; its TypeOfMission keeps its
				// default.
				Add<KillMission>("KillMission2", manager.transform).Target = Zombie("Second", 2, 18, ZombieTypes.Female);
			}
			else
			{
				manager.BulletRestriction = 2;
				Character sleeper = Zombie("Sleeper", 0, 30, ZombieTypes.Fat);
				// The sleeper at z 30 turns once to 180 degrees and is the only target.
				AiRotateToTimed turn = Task<AiRotateToTimed>(sleeper);
				turn.RotateGoal = new Vector3(0, 180, 0);
				turn.OnlyRunOnce = true;
				Tasks(sleeper, turn);
				Mission<KillMission>(manager).Target = sleeper;
			}
			// Runs after every layout branch so that it collects each mission child in hierarchy
			// order, inactive ones included because of the true argument.
			manager.ArrayOfMission = manager.GetComponentsInChildren<Mission>(true);
			// Runs last, so the fields set above are kept and Fill blanks only the rest.
			Fill(manager);
		}
	}
}

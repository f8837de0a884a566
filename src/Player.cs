using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Player : MonoBehaviour {
	private static Player instance;

	public Ray screenRay;
	private Camera mainCamera;
	private UIRoot root;

	private Trap hoveredTrap;

	private float touchStart;

	#region usual properties
	private float levelTime;
	private int shotsFired;
	private int shotsOnTarget;
	private SoundManager.SoundClip[] fireSounds = 
		new SoundManager.SoundClip[2] { 
			SoundManager.SoundClip.GunFire_0,
			SoundManager.SoundClip.GunFire_1,
		};
	private SoundManager.SoundClip[] hitConcreteSounds = 
		new SoundManager.SoundClip[2] { 
			SoundManager.SoundClip.ImpactConcrete_0, 
			SoundManager.SoundClip.ImpactConcrete_1,
		};

	public float FireSpread = 0.05f;
	private float fireSpeed = 1.5f;
	/// <summary>
	/// -1 means no penetration limit.
	/// </summary>
	private int penetration = -1;
	#endregion
	#region score related
	private float lastShot = -1;		
	private float score = 5000;
	private float scoreReducePerSecond = 10;
	#endregion
	#region read only properties
	public static Player Instance { 
		get { return instance; } 
	}

	public int ShotsFired { 
		get { return shotsFired; }
	}

	public int ShotsOnTarget {
		get { return shotsOnTarget; }
	}

	public float Score {
		get { return score; }
		set { score = value; }  
	}

	public float LevelTime { 
		get { return levelTime; }
	}

	public float FireSpeed {
		get { return fireSpeed; }
		// Resetting to -1 makes Reloading recompute the reload-sound delay from the new speed.
		set { fireSpeed = value; timeUntilReloadSound = -1; }
	}

	public int Penetration {
		get { return penetration; }
		set { penetration = value; }
	}

	/// <summary>
	/// -1 means unlimited ammo, which is never decremented; 0 stops aiming and starts the fail
	/// countdown.
	/// </summary>
	private int bulletsLeft;
	public int BulletsLeft {
		set { bulletsLeft = value; }
	}
	#endregion

	float timeUntilReloadSound = -1;

	private void Awake () {
		// Set in Awake so other scripts can use Instance from their own Start.
		instance = this;
	}

	private void OnDestroy () {
		instance = null;
	}

	private void Start () {
		mainCamera = GameObject.Find("Main Camera").camera;
		// Input that misses the GUI falls through to this object, which is what drives OnPress and
		// OnClick.
		UICamera.fallThrough = this.gameObject;
		root = GameObject.Find("GUI").GetComponent<UIRoot>();

		if (MissionManager.Instance.HasTimer) {
				// Timed missions start at MaxScore and lose points each second; untimed ones build
				// up from zero.
				score = MissionManager.Instance.MaxScore;
		} else {
				score = 0;
		}

		scoreReducePerSecond = MissionManager.Instance.ScoreLostPerSecond;
	}

	private void Update () {
		// No bullets left.
		if (bulletsLeft == 0) { 
			WaitingAfterLastShot();
			return; 
		}	

		CheckAimingTarget();
		
		// Code below should be excuted only if player hasn't complete mission.
		if (MissionManager.Instance.IsMissionStarted && !MissionManager.Instance.IsMissionComplete) {
			// Only counting if mission has time-limit.
			if (MissionManager.Instance.HasTimer)
				ReduceScoreOverTime();
				
			levelTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Checks, if arrow is hovering some trap
	/// </summary>
	private void CheckAimingTarget() {
		// Hover traps
		Vector3 scopePos = ScopeMovement.Instance.ScopePanel.transform.localPosition / root.pixelSizeAdjustment;
		// Dividing by pixelSizeAdjustment undoes the GUI root's scaling before the position is
		// used as a screen point.
		screenRay = mainCamera.ScreenPointToRay(scopePos);

		RaycastHit hit;
		// Only zones, which collider are traps, can be hovered.
		Trap trap = Physics.Raycast(screenRay.origin, screenRay.direction, out hit, 100) ? hit.collider.GetComponent<Trap>() : null;
		// Nothing should be hovered, if we just are not pointing at any trap. 
		if (trap == null) {
			if (hoveredTrap != null) {
				hoveredTrap.HideAoeZone (); 
				ToggleHighlight(false);
				hoveredTrap = null; 
			}
			return; 
		}
		
		// Does nothing, if trap is used
		if (trap.IsUsed) return;
		
		// Returns, if we are already hovering same trap
		if (hoveredTrap != null && trap.GetInstanceID() == hoveredTrap.GetInstanceID()) return;
		// Hide previous position and remove highlight
		if (hoveredTrap != null) { 
			ToggleHighlight(false);
			hoveredTrap.HideAoeZone (); 
		}
		
		hoveredTrap = trap;
		hoveredTrap.ShowAoeZone();
		
		ToggleHighlight(true);
	}
	#region Fire methods

	/// <summary>
	/// Fires all of the given shot rays.
	/// </summary>
	/// <param name="fireRays">Shot rays.</param>
	private void Fire(List<Ray> fireRays) {
		// Can't shot, if aim is disabled
		if (Time.timeScale == 0) return;
		// Can't shoot, if mission hasn't started
		if (!MissionManager.Instance.IsMissionStarted) return;
		// Don't need to fire, if mission is complete
		if (MissionManager.Instance.IsMissionComplete) return;
		// Can't fire without bullets
		if (bulletsLeft == 0) return;
		// Can't fire, while not reloaded
		if (Time.time - lastShot < fireSpeed) {
			SoundManager.Instance.PlayClip( SoundManager.Instance.ArrayOfClips[22] );
			return; 
		}

		bool fireTrapHit = false;
		List<Character> zombiesHit = new List<Character>();
		List<bool> isHeadshot = new List<bool>();

		// Statistic related code.
		lastShot = Time.time;
		shotsFired++;
		if (bulletsLeft != -1) 
			bulletsLeft--;

		if (!MissionManager.Instance.IsBoomGunActive)
			SoundManager.Instance.PlayRandomClip(fireSounds);
		else {
			// Goes through the setter, so the reload-sound delay is recomputed, and StartReloading
			// below already uses 0.25.
			Instance.FireSpeed = 0.25f;
			SoundManager.Instance.PlayClip(gameObject.GetComponent<BoomGun>().Sound);
		}
		
		ScopeMovement.Instance.AddRecoil(); //Increase aim bias.	
		ScopeMovement.Instance.StartReloading( fireSpeed );	//Scope reloading animation.
		GuiManager.Instance.UpdateBulletInfo( bulletsLeft ); //Update information about actual ammo on UI.
		//Coroutines.
		StartCoroutine(ShellLanding()); // Interval of clip fall.
		StartCoroutine(Reloading()); // Interval of reloading sounds.
		//Shot calculations
		
		for (int i = 0; i < fireRays.Count; i++) {
			Ray rayLocal = fireRays[i];// Our shot vector
			RaycastHit[] hits = Physics.RaycastAll(rayLocal.origin, rayLocal.direction, 100);

			if (MissionManager.Instance.IsBoomGunActive) {
				// The radius-1 sphere cast replaces the plain ray's hits.
				hits = Physics.SphereCastAll(rayLocal.origin, 1, rayLocal.direction, 100);

				gameObject.GetComponent<BoomGun>().FireParticle(rayLocal);
				
				RaycastHit hit;
				if (!Physics.Raycast(screenRay.origin, screenRay.direction, out hit, 100))
					hit.point = screenRay.origin + screenRay.direction * 100;	// nothing in range: the boom at the end of it
				StartCoroutine( gameObject.GetComponent<BoomGun>().ProduceBoomRoutine(hit.point) );
			}
	
			bool hitFirstObstacle = false;
			// RaycastAll returns hits in no set order, so they are sorted nearest first for
			// penetration and the dirt effect.
			hits = SortHits(hits);
			
			int hitCount = 0;
			for (int j = 0; j < hits.Length; j++) {
				RaycastHit hitLocal = hits[j];	// Our hit local object
				HeldTrap ht = hitLocal.collider.GetComponent<HeldTrap>();
				Transform objectRootTsf = hitLocal.collider.transform.root;
				Character body = objectRootTsf.GetComponent<Character>();
				if (hitLocal.collider == null) continue;
				hitCount++;
				#region hit processing
				if (ht != null) {
					HitInteractiveObj(ht);
					hitFirstObstacle = true;
				} else if (body != null && body.IsAlive) { // Simple hit
					HitCharacter(body, hitLocal.point, rayLocal.direction);

					zombiesHit.Add(body);
					isHeadshot.Add(hitLocal.collider.tag == "Head"); 
					hitFirstObstacle = true;
				} else {
					InteractableObject interactiveObj = hitLocal.collider.GetComponent<InteractableObject>();
					if (interactiveObj != null) {
						if (HitInteractiveObj(interactiveObj)) fireTrapHit = true;
						hitFirstObstacle = true;
					} else if (hitCount >= penetration && penetration != -1) {
						break;
					}
				}			
				#endregion
			}
			
			// Here we deal with concrete-type surfaces. Piece of concrete.
			if (!hitFirstObstacle && hits.Length > 0) {
				ParticleManager.Instance.SpawnParticle(ParticleManager.Particle.Dirt, hits[ 0 ].point);
				SoundManager.Instance.PlayRandomClip(hitConcreteSounds);
			}
		}

		int headshots = 0;
		// Here we calculate score for each zombie.
		for (int i = 0; i < zombiesHit.Count; i++) {
			if (isHeadshot[i]) {
				zombiesHit[i].SpawnDamageText(zombiesHit.Count, DamageTextGui.ScoreType.Headshot);
				// Points scale with the number of zombies hit by this shot. One headshot plus one
				// body hit scores 500*2 + 100*2 = 1200, then +100 bonus and -100 shot cost.
				Score += 500 * zombiesHit.Count;
				headshots++;
			} else {
				zombiesHit[i].SpawnDamageText(zombiesHit.Count, DamageTextGui.ScoreType.Hit);
				Score += 100 * zombiesHit.Count;
			}
		}
		// Calculating sound position.
		Vector3 position = Vector3.zero;
		if (zombiesHit.Count > 0) {
			if(zombiesHit.Count > 1)
				position = SortZombieDistances(zombiesHit)[ 0 ].transform.position;
			else position = zombiesHit[ 0 ].transform.position;
			
			// Here we play sounds.
			SoundManager.Instance.PlayClip( SoundManager.Instance.ZSS.GetZombieDieSound(), position, true );
			SoundManager.Instance.PlayClip( zombiesHit[ 0 ].HitSound, position, true);
			
		
			Score += 100;
			fireTrapHit = true;
		}

		// Every shot costs 100, so a miss loses points, but the score never goes below 0.
		Score = Mathf.Max(Score - 100, 0);
		
		if (fireTrapHit) {
			shotsOnTarget++;
		}

		// The streak survives only if every zombie hit by this shot was a headshot, and it carries
		// over between shots. A streak of 9 plus one headshot reaches 10 and reports the first
		// achievement. Once a threshold is passed, its achievement is reported again on every
		// counting shot.
		if (zombiesHit.Count != headshots || zombiesHit.Count == 0) { // Here we calc headshot sreak...
			ProgressManager.SetHeadshotStreak(0);
		} else if (headshots > 0) { 
			int headshotStreak = ProgressManager.GetHeadshotStreak() + headshots;
			ProgressManager.SetHeadshotStreak(headshotStreak);

			const int AC_HITS = 10; const int AC_HEADHUNTER = 20; const int AC_CHIEF_HEADHUNTER = 30; 
			if (headshotStreak >= AC_HITS) { if (GooglePlay.IsSignedIn) { GooglePlay.ReportAchievement(GooglePlay.Achievements.HitThemWhereItHurts); } }
			if (headshotStreak >= AC_HEADHUNTER) { if (GooglePlay.IsSignedIn) { GooglePlay.ReportAchievement(GooglePlay.Achievements.Headhunter); } }
			if (headshotStreak >= AC_CHIEF_HEADHUNTER) { if (GooglePlay.IsSignedIn) { GooglePlay.ReportAchievement(GooglePlay.Achievements.ChiefHeadhunter); } }
		}
	}

	private List<Character> SortZombieDistances(List<Character> listIn) {
		// Distance is measured from the aim ray's origin, so sounds play at the nearest zombie.
		return listIn.OrderBy(a => Vector3.Distance(screenRay.origin, a.transform.position)).ToList();
	}

	private RaycastHit[] SortHits(RaycastHit[] hits) {
		return hits.OrderBy(a => a.distance).ToArray();
	}

	private void HitCharacter(Character character, Vector3 point, Vector3 hitVector) {
		character.Hit(point, hitVector);
	}

	private bool HitInteractiveObj (InteractableObject interactiveObj) {
		return interactiveObj.Hit();
	}

	IEnumerator ShellLanding()
		{
			yield return new WaitForSeconds( 0.6f );
			SoundManager.SoundClip[] arrayOfClips = 
				new SoundManager.SoundClip[3]
				{
					SoundManager.SoundClip.CartridgeDrop_0,
					SoundManager.SoundClip.CartridgeDrop_1,
					SoundManager.SoundClip.CartridgeDrop_2,
				};
			SoundManager.Instance.PlayRandomClip(arrayOfClips);
		}

	IEnumerator Reloading()
		{
			if (timeUntilReloadSound == -1)
			{
				if (MissionManager.Instance.MissionGuntype == MissionManager.GunType.Sniper)
				{
					// Starting the sound this early makes it end with the reload. With fireSpeed
					// 1.5 and a 0.5 s clip, it starts at 1.0 s.
					timeUntilReloadSound = fireSpeed - SoundManager.Instance.ArrayOfClips[(int)SoundManager.SoundClip.GunReloading].length;
				}
				else if (MissionManager.Instance.MissionGuntype == MissionManager.GunType.Shotgun)
				{
					timeUntilReloadSound = fireSpeed - SoundManager.Instance.ArrayOfClips[(int)SoundManager.SoundClip.GunReloading].length;
				}
			}
			// For other gun types the value stays -1, so the sound plays on the next frame.
			yield return new WaitForSeconds(timeUntilReloadSound);
			SoundManager.Instance.PlayClip( SoundManager.SoundClip.GunReloading );
		}
	#endregion

	#region Score methods
	// Reduces over time if mission with timer on.
	private void ReduceScoreOverTime () {
		Score -= Time.deltaTime * scoreReducePerSecond;
		Score = Mathf.Max(Score, 0);
	} 

	// Waiting after we shot the last bullet. (Only if mission isn't failed or isn't complete). 
	private void WaitingAfterLastShot () {
		// The one-second grace lets the last shot's hits complete the mission before failure is
		// reported.
		if (Time.time - lastShot < 1) return;
		// Don't do anything if mission is already complete.
		if (MissionManager.Instance.IsMissionComplete) return;
			
		MissionManager.Instance.ReportFailMission();
	}
	#endregion
	
	#region Misc methods
	
	private void ToggleHighlight(bool isActive) {
		HighlightedObject ho = hoveredTrap.GetComponent<HighlightedObject>();
		if (ho != null) {
			ho.ToggleHighlight(isActive);
		}
	}
	
	private List<Ray> GetShotList () {
		List<Ray> list = new List<Ray>();
		
		// Adding simple center ray.
		list.Add(screenRay);
		
		// If player uses shotgun with normal gun, and shotgun with spread shots feature.
		if (MissionManager.Instance.MissionGuntype == MissionManager.GunType.Shotgun && !MissionManager.Instance.IsBoomGunActive) {
		// The shotgun fires 11 rays. A zombie hit by several rays is added to zombiesHit once per
		// ray, which raises the score multiplier.
		for (int i = 0; i < 10; i++) {
			Ray newRay = screenRay;
			newRay = new Ray(
				screenRay.origin,
				new Vector3(
					newRay.direction.x + Random.Range(-FireSpread, FireSpread),
					newRay.direction.y + Random.Range(-FireSpread, FireSpread),
					newRay.direction.z + Random.Range(-FireSpread, FireSpread)
				)
			);
			list.Add(newRay);
		}
		}

		return list;
	}
	#endregion

	private void OnPress (bool isDown) {
		if (isDown) {
			touchStart = Time.time;
		}

		// Mouse input and multi-touch fire on release. A single touch fires only through OnClick,
		// as a tap shorter than 0.15 s.
		if ((Input.touchCount > 1 && !isDown) || (Input.touchCount == 0 && !isDown)) {
			Fire(GetShotList());
		}
		
	}

	private void OnClick () {
		if (Input.touchCount == 1 && Time.time - touchStart < 0.15f) {
			Fire(GetShotList());
		}
	}
}

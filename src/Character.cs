/*
 * Drives one zombie. On Start it registers with ZombieManager and loads its skin mesh, either at
 * once or through an asynchronous callback. The mesh is instantiated under this object as
 * "Graphics", and its rigidbodies are collected for the ragdoll. Hit and HitByTrap mark the zombie
 * dead, stop its brain tasks, deregister it, and choose an animation, particle, sound and ragdoll
 * timing for the cause of death. Update then handles despawning, growth of the melting mesh and
 * the propane upward force. Death effects that use listOfRigidBodies depend on OnSkinLoaded having
 * filled it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Character : MonoBehaviour 
{
	public string CharacterName = string.Empty;
	
	public SoundManager.SoundClip HitSound;
	public ParticleManager.Particle HitParticle;
	
	public ZombieTypes ZombieType;
	public CarryTraps TrapToCarry;
	
	private bool isAlive = true;
    public bool IsAlive { get { return isAlive; } }

	/// <summary>
	/// The object is destroyed this many seconds after timeOfDeath.
	/// </summary>
	private float deathDespawnTime = 4f;

	private Transform localTransform;
	private CharacterAnimation charAnimation;
	private AiBrain brain;
	
	private Transform meltingMesh;
	
	private GameObject graphicalMesh;
	private SkinManager.Skins meshSkin;
	private Material originalMaterial;
		
	/// <summary>
	/// Filled from the skin's child rigidbodies in OnSkinLoaded and cleared when the mesh is
	/// replaced. The propane effects use index 0.
	/// </summary>
	private List<Rigidbody> listOfRigidBodies = new List<Rigidbody>();
	private bool sizeUpMeltingMesh = false;
	private bool addRocketForce = false;

	/// <summary>
	/// Set to Time.time at death, or 5 s later for fireworks and propane, so those bodies stay for
	/// 9 s. The melting scale is also measured from this value.
	/// </summary>
	private float timeOfDeath = 0;
	private InZoneGui inZoneObject;
	
	void Awake()
	{
		brain = GetComponent<AiBrain>();
		charAnimation = GetComponent<CharacterAnimation>();
		
		localTransform = transform;
	}
	
	void OnDestroy()
	{
		brain = null;
		charAnimation = null;
		localTransform = transform;
	}
	
	void Start()
	{
		ZombieManager.Instance.AddZombie(this);
		StartLoadingMesh();
	}
	
	void StartLoadingMesh()
	{
		// Destroy only takes effect at the end of the frame, so the old mesh is unparented first
		// to keep it out of the "Graphics/..." lookups in OnSkinLoaded.
		if (graphicalMesh != null)
		{
			graphicalMesh.transform.parent = null;
			Destroy(graphicalMesh);
			listOfRigidBodies.Clear();
		}
		
		SkinManager.Skins currentSkin = SkinManager.CurrentSkin;
		
		// If the selected skin is not on disk, the code falls back to Santa or Default, chosen by
		// today's month and day.
		if (SkinLoader.GotSkinOnDisk(currentSkin) == false)
		{
			if (DateTime.Today.Month == 12 || (DateTime.Today.Month == 1 && DateTime.Today.Day < 7))
				currentSkin = SkinManager.Skins.Santa;
			else
				currentSkin = SkinManager.Skins.Default;

		}
		meshSkin = currentSkin;
		
		// Passing 0 to OnSkinLoaded follows the same success path that the asynchronous loader's
		// callback takes.
		if (SkinLoader.GotSkinInMemory(currentSkin) == false)
		{
			Debug.Log("Skin not in memory.");
			SkinLoader.LoadSkins(currentSkin, OnSkinLoaded);
		}
		else
		{
			OnSkinLoaded(0);
		}
	}

	void Update()
	{
		// Each helper returns early unless its death state or flag is set.
		DespawnAfterDeath();
		SizeUpMeltingMesh();
		UpdateRocketForce();
	}
	
	public void Hit(Vector3 point, Vector3 hitVector)
	{
		// Only the first lethal hit counts; later calls return here.
		if (isAlive == false)
			return;
		
		timeOfDeath = Time.time;
		isAlive = false;
		brain.StopTasks();
		charAnimation.StopAnimate();
		
		TurnOnRigidBodies();
		
		// The direction is lowered by 0.5 here, and AddForceToJoints adds 0.15 back, so the net
		// vertical change is -0.35.
		AddForceToJoints(point, hitVector - Vector3.up * 0.5f, 200);
		MissionManager.Instance.ReportCharacterHit(this);
		
		ParticleManager.Instance.SpawnParticle(HitParticle, point);
		
		ZombieManager.Instance.RemoveZombie(this);
		
		ToggleTrapZoneInfo(false, DamageTextGui.ScoreType.Hit);
		
		GooglePlay.ReportAchievement(GooglePlay.Achievements.ZombieKiller);
		GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.ZombieSlayer);
		GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.ZombieAbolisher);
		GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.EnemyOfZombiekind);
	}
	
	/// <summary>
	/// Only Explode checks isAlive. A trap type without a branch still deregisters the zombie and
	/// hides its zone info, but changes no death state.
	/// </summary>
	public void HitByTrap(Trap.TrapType trapType)
	{
		if (trapType == Trap.TrapType.Explosion)
			Explode();
		else if (trapType == Trap.TrapType.Toxic)
			ToxicHit();
		else if (trapType == Trap.TrapType.Lightning)
			LightningHit();
		else if (trapType == Trap.TrapType.Fireworks)
			FireworksHit();
		else if (trapType == Trap.TrapType.Propane)
			PropaneHit();
		
		ZombieManager.Instance.RemoveZombie(this);
		
		ToggleTrapZoneInfo(false, DamageTextGui.ScoreType.Hit);
	}
	
	public void SpawnDamageText(int comboCount, DamageTextGui.ScoreType scoreType)
	{
		// The text is offset by world right plus half a unit along the character's local up axis.
		Vector3 pos = Vector3.right + localTransform.up * 0.5f;
		// A plain Hit scores 100 points; every other score type scores 500.
		if (scoreType == DamageTextGui.ScoreType.Hit)
			GuiManager.Instance.SpawnDamageText(scoreType, 100, comboCount, localTransform, pos);
		else
			GuiManager.Instance.SpawnDamageText(scoreType, 500, comboCount, localTransform, pos);
		
		SoundManager.Instance.PlayClip(SoundManager.SoundClip.Headshot, Vector3.zero, false);
	}
	
	public Vector3 GetPosition()
	{
		return localTransform.position;
	}
	
	/// <summary>
	/// Passing true spawns a new zone label 1.7 units up the character's up axis. Passing false
	/// deactivates any label that is showing and forgets it.
	/// </summary>
	public void ToggleTrapZoneInfo(bool isInZone, DamageTextGui.ScoreType trapType)
	{
		if (isInZone)
		{
			Vector3 pos = localTransform.up * 1.7f;
			inZoneObject = GuiManager.Instance.SpawnInZoneInfo(trapType, localTransform, pos);
		}
		else if (inZoneObject != null)
		{
			inZoneObject.Deactivate();
			inZoneObject = null;
		}
	}
	
	/// <summary>
	/// Turning off kinematic mode and turning on gravity hands the bones to physics, which makes
	/// the body ragdoll.
	/// </summary>
	void TurnOnRigidBodies()
	{
		for (int i = 0; i < listOfRigidBodies.Count; i++)
		{
			listOfRigidBodies[i].isKinematic = false;
			listOfRigidBodies[i].useGravity = true;
		}
	}
	
	/// <summary>
	/// The fire animation plays for 1 s before the ragdoll takes over.
	/// </summary>
	void Explode()
	{
		if (isAlive == false)
			return;
		
		timeOfDeath = Time.time;
		isAlive = false;
		brain.StopTasks();
		
		charAnimation.ChangeMainState(CharacterAnimation.MainState.OnFire);
		
		ParticleManager.Instance.SpawnLocalParticle(ParticleManager.Particle.FireOnHit, localTransform, Vector3.up * 1.3f);
		
		MissionManager.Instance.ReportCharacterHit(this);
		
		SoundManager.Instance.PlayClip(HitSound, Vector3.zero, false);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.GetOnFireSound(), Vector3.zero, true);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.FireWave, Vector3.zero, false);
		StartCoroutine(TurnOnRagdollAfterSeconds(1f));
	}
	
	/// <summary>
	/// The melting animation plays, and the melting mesh grows through SizeUpMeltingMesh. No
	/// ragdoll is turned on.
	/// </summary>
	void ToxicHit()
	{
		timeOfDeath = Time.time;
		isAlive = false;
		brain.StopTasks();
		
		charAnimation.ChangeMainState(CharacterAnimation.MainState.Melting);
		
		ParticleManager.Instance.SpawnLocalParticle(ParticleManager.Particle.AcidOnHit, localTransform, Vector3.up * 0.8f);
		
		MissionManager.Instance.ReportCharacterHit(this);
		
		SoundManager.Instance.PlayClip(HitSound, Vector3.zero, false);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.GetOnFireSound(), Vector3.zero, true);
		
		sizeUpMeltingMesh = true;

	}
	
	void LightningHit()
	{
		timeOfDeath = Time.time;
		isAlive = false;
		brain.StopTasks();
		
		charAnimation.ChangeMainState(CharacterAnimation.MainState.ElectricShock);
		
		ParticleManager.Instance.SpawnLocalParticle(ParticleManager.Particle.LightningOnHit, localTransform, Vector3.up * 1.3f);
		
		MissionManager.Instance.ReportCharacterHit(this);
		
		SoundManager.Instance.PlayClip(HitSound, Vector3.zero, false);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.GetOnFireSound(), Vector3.zero, true);
		
		StartCoroutine(TurnOnRagdollAfterSeconds(1f));
	}
	
	void FireworksHit()
	{
		// This death is shifted 5 s forward, so despawning happens 9 s after the hit.
		timeOfDeath = Time.time + 5f;
		isAlive = false;
		brain.StopTasks();
		
		charAnimation.ChangeMainState(CharacterAnimation.MainState.FireworksExplosion);
		
		MissionManager.Instance.ReportCharacterHit(this);
		
		SoundManager.Instance.PlayClip(HitSound, Vector3.zero, false);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.GetOnFireSound(), Vector3.zero, true);
		
		StartCoroutine(TurnOnRagdollAfterSeconds(1.20f));
	}

	/// <summary>
	/// The ragdoll starts at once. PropaneTimers limits the upward force applied by
	/// UpdateRocketForce to 0.3 s, and spawns the explosion on the first rigidbody 3 s after that
	/// force ends.
	/// </summary>
	void PropaneHit()
	{
		timeOfDeath = Time.time + 5f;
		isAlive = false;
		brain.StopTasks();
		
		MissionManager.Instance.ReportCharacterHit(this);
		
		SoundManager.Instance.PlayClip(HitSound, Vector3.zero, false);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.GetOnFireSound(), Vector3.zero, true);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.FireWave, Vector3.zero, true);
		
		StartCoroutine(TurnOnRagdollAfterSeconds(0f));
		StartCoroutine(PropaneTimers());
		
		addRocketForce = true;
	}
	
	IEnumerator PropaneTimers()
	{
		yield return new WaitForSeconds(0.3f);
		addRocketForce = false;

		yield return new WaitForSeconds(3f);		
		ParticleManager.Instance.SpawnLocalParticle(ParticleManager.Particle.PropaneExplosion, listOfRigidBodies[0].transform, Vector3.zero);
	}
	
	IEnumerator TurnOnRagdollAfterSeconds(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		charAnimation.StopAnimate();
		TurnOnRigidBodies();
	}
	
	void SizeUpMeltingMesh()
	{
		if (sizeUpMeltingMesh == false)
			return;
		
		// The lerp factor is the time since death times 1.5, and it clamps at 1. For example, 0.33
		// s after death the scale is 0.5, and full size is reached after about 0.67 s.
		meltingMesh.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, (Time.time - timeOfDeath) * 1.5f);
		// Once the clamp reaches Vector3.one the flag clears, so growth stops.
		if (meltingMesh.localScale == Vector3.one)
			sizeUpMeltingMesh = false;
	}
	
	void UpdateRocketForce()
	{
		if (addRocketForce == false)
			return;
		
		// The force is scaled by frame time. At 0.02 s per frame, the first body gets 4000 units
		// of upward force each frame.
		listOfRigidBodies[0].AddForce(Vector3.up * 200000 * Time.deltaTime);
	}
	
	void AddForceToJoints(Vector3 point, Vector3 vector, float force)
	{
		for (int i = 0; i < listOfRigidBodies.Count; i++)
		{
			float distance = Vector3.Distance(listOfRigidBodies[i].transform.position, point);
			// The falloff is 1 minus the distance, capped at 1 unit. With force 200, a body 0.25
			// units from the hit point gets 150 times jointVector, and a body 1 unit or more away
			// gets nothing.
			distance = Mathf.Min(distance, 1f);
			
			Vector3 jointVector = vector + Vector3.up * 0.15f;
			
			listOfRigidBodies[i].AddForce(force * (1 - distance) * jointVector, ForceMode.Impulse);
		}
	}
	
	void AddExplosionForceToJoints(float force, Vector3 explosionPoint)
	{
		for (int i = 0; i < listOfRigidBodies.Count; i++)
		{
			listOfRigidBodies[i].AddExplosionForce(force, explosionPoint, 50);
		}
	}
	
	void DespawnAfterDeath()
	{
		// Living characters never despawn here.
		if (isAlive == true)
			return;
		
		if (Time.time - timeOfDeath < deathDespawnTime)
			return;
		
		Destroy(gameObject);
	}
	
	void OnSkinSwitched()
	{
		StartLoadingMesh();
	}
	
	void OnSkinLoaded(int statusId)
	{
		// Any status other than 0 is treated as a failed load, and the character is disabled.
		if (statusId != 0)
		{
			Debug.LogError("Error! Could not load skin: " + meshSkin + " Type: " + ZombieType);
			gameObject.SetActive(false);
		}
		else
		{
			GameObject skin = SkinLoader.GetSkinFromMemory(meshSkin, ZombieType);
			
			if (skin == null)
			{
				Debug.LogError("Error! Could not load skin: " + meshSkin + " Type: " + ZombieType);
				gameObject.SetActive(false);
			}
			else
			{	
				skin = Instantiate(skin) as GameObject;
	
				skin.transform.parent = localTransform;
				skin.transform.localPosition = Vector3.zero;
				skin.transform.localRotation = Quaternion.identity;
				// The name "Graphics" is the root of the Find paths below, so these paths depend
				// on it.
				skin.name = "Graphics";
				
				graphicalMesh = skin;
				
				// AddRange appends to the list; StartLoadingMesh clears it whenever a previous
				// mesh existed.
				listOfRigidBodies.AddRange(skin.GetComponentsInChildren<Rigidbody>());
			
				meltingMesh = localTransform.Find("Graphics/MeltingMesh");
				
				if (TrapToCarry != CarryTraps.None)
				{
					GameObject trap = SkinLoader.LoadTrap(SkinManager.CurrentSkin, TrapToCarry);
					
					if (trap == null)
					{
						Debug.LogError("Error! Could not load trap: " + SkinManager.CurrentSkin + " Type: " + TrapToCarry);
					}
					else
					{
						trap = Instantiate(trap) as GameObject;
					
						// The carried trap is attached to the right-hand bone of the skin's rig,
						// at zero offset.
						trap.transform.parent = localTransform.Find(
							"Graphics/bipHandler/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
						
						trap.transform.localPosition = Vector3.zero;
						trap.transform.localRotation = Quaternion.identity;
						trap.name = TrapToCarry.ToString();
					}
				}
				
				// This tells other components on this object that the mesh is ready.
				// DontRequireReceiver means no error is raised if none of them listens.
				SendMessage("OnMeshIsLoaded", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

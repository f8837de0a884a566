/*
 * One-shot area trap. Hit plays its particle and sound, hits every character within Radius once,
 * scores the result, swaps in damaged graphics and hides the area marker; later calls do nothing
 * and return false. While the marker is shown and the trap is unused, Update tracks living zombies
 * within Radius and toggles their trap-zone info as they enter or leave. Start needs child objects
 * named Graphics and AoeZone.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trap : InteractableObject 
{
	public enum TrapType { None, Explosion, Toxic, Lightning, Fireworks, Propane }
	public TrapType TypeOfTrap;
	public float Radius = 10.0f;
	
	public ParticleManager.Particle Particle = ParticleManager.Particle.Explosion;
	public SoundManager.SoundClip Sound = SoundManager.SoundClip.Explosion;
	public GameObject DamagedGraphics;
	
	protected Transform localTransform;
	protected GameObject localObject;
	protected GameObject graphicObject;
	
	protected bool isUsed;
	public bool IsUsed { get { return isUsed; } }
	private GameObject aoeZone;
	private bool isShowingAoe;
	
	private List<Character> zombiesInZone = new List<Character>();
	
	private void Awake()
	{
		localTransform = transform;
		localObject = gameObject;
	}
	
	private void OnDestroy()
	{
		localTransform = null;
		localObject = null;
	}
	
	protected virtual void Start()
	{
		graphicObject = localTransform.Find("Graphics").gameObject;
		
		aoeZone = localTransform.Find("AoeZone").gameObject;
		// Scaled to the diameter as a flat disc: Radius 10 gives 20 by 0.01 by 20.
		aoeZone.transform.localScale = new Vector3(Radius * 2.0f, 0.01f, Radius * 2.0f);
	}
	
	protected virtual void Update()
	{
		UpdateZombiesInZone();
	}
	
	public void ShowAoeZone()
	{
		aoeZone.SetActive(true);
		isShowingAoe = true;
	}
	
	public void HideAoeZone()
	{
		aoeZone.SetActive(false);
		isShowingAoe = false;
		
		// Clears the info on every tracked zombie so none keep it after the marker hides,
		// including after Hit.
		for (int i = 0; i < zombiesInZone.Count; i++) {
			zombiesInZone[i].ToggleTrapZoneInfo(false, GetScoreType());
		}
		zombiesInZone.Clear();
	}
	
	public override bool Hit()
	{
		if (isUsed) return false;
		isUsed = true;
		
		// Spawned one unit back along the z axis from the trap.
		ParticleManager.Instance.SpawnParticle(Particle, localTransform.position - Vector3.forward);
		SoundManager.Instance.PlayClip(Sound, default(Vector3), false);
		
		Collider[] hitColliders = Physics.OverlapSphere(localTransform.position, Radius);
		List<Character> charactersHit = new List<Character>();
		
		// Look for all characters and call their HitByTrap method
		for (int i = 0; i < hitColliders.Length; i++) {
			// Find character in hierarchy
			Character thisCharacter = hitColliders[i].transform.root.GetComponent<Character>();
			if (thisCharacter == null) continue;
			
			// Check if this character already hit
			bool characterExist = false;
			// Several colliders under one root resolve to the same Character; matching instance
			// IDs skip repeats, so each character is hit once.
			for (int j = 0; j < charactersHit.Count; j++) {
				if (thisCharacter.GetInstanceID() == charactersHit[j].GetInstanceID()) {
					characterExist = true;
					break;
				}
			}
			if (characterExist) continue;
			
			// Call the play HitByTrap
			thisCharacter.HitByTrap(TypeOfTrap);
			charactersHit.Add(thisCharacter);
		}
		
		// Scoring
		DamageTextGui.ScoreType scoreType = GetScoreType();
		
		for (int i = 0; i < charactersHit.Count; i++) {
			charactersHit[i].SpawnDamageText(charactersHit.Count, scoreType);
			
			// Runs once per character, so n characters add 500*n*n: three hit gives 4500, plus the
			// 100 bonus below.
			Player.Instance.Score += 500 * charactersHit.Count;
			
			// Increment achievements
			if (GooglePlay.IsSignedIn) {
				// Each character hit adds one step to all three achievements.
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.Boom);
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.GreatBoom);
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.MegaBoom);
			}
		}
		// Reward Explosion Objective
		if (charactersHit.Count > 0) Player.Instance.Score += 100.0f;
		
		ReplaceGraphics();
		HideAoeZone();

		// True only when at least one character was hit.
		return charactersHit.Count > 0;
	}
	
	protected void ReplaceGraphics()
	{
		// Without DamagedGraphics the original graphics stay.
		if (DamagedGraphics == null) return;
		
		GameObject ruinObject = Instantiate(DamagedGraphics, localTransform.position, localTransform.rotation) as GameObject;
		Transform ruinTransform = ruinObject.transform;
		
		// The ruin takes the old graphics' world position and rotation under the trap, and it
		// becomes graphicObject, so a later call replaces it.
		ruinTransform.parent = localTransform;
		ruinTransform.position = graphicObject.transform.position;
		ruinTransform.rotation = graphicObject.transform.rotation;
		
		Destroy(graphicObject);
		
		graphicObject = ruinObject;
	}
	
	protected virtual void UpdateZombiesInZone()
	{
		if (isUsed) return;
		if (!isShowingAoe) return;
		
		List<Character> allZombies = ZombieManager.Instance.ListOfZombies;
		List<Character> updatedZombieList = new List<Character>();
		
		for (int i = 0; i < allZombies.Count; i++) {
			// Dead zombies are excluded, so a dying zombie counts as leaving and has its info
			// turned off.
			if (!allZombies[i].IsAlive) continue;
			if (Vector3.Distance(localTransform.position, allZombies[i].GetPosition()) <= Radius) {
				updatedZombieList.Add(allZombies[i]);
			}
		}
		
		// Compare zombies in zone with list of zombies in zone
		// Disable info on zombies no longer in zone
		for (int i = 0; i < zombiesInZone.Count; i++) {
			// Entries are compared by instance ID: zombies absent from the new list get their info
			// turned off, new ones get it turned on, and unchanged ones are left alone before the
			// list is replaced.
			if (zombiesInZone[i] == null) continue;
			
			if (updatedZombieList.FindIndex(delegate(Character _char) {
				return (_char.GetInstanceID() == zombiesInZone[i].GetInstanceID());
			}) == -1) {
				zombiesInZone[i].ToggleTrapZoneInfo(false, GetScoreType());
			}
		}
		
		// Create score objects on new zombies
		for (int i = 0; i < updatedZombieList.Count; i++) {
			if (zombiesInZone.FindIndex(delegate(Character _char) {
				return (_char.GetInstanceID() == updatedZombieList[i].GetInstanceID());
			}) == -1) {
				// This zombie not present in the current list
				updatedZombieList[i].ToggleTrapZoneInfo(true, GetScoreType());
			}
		}
		
		// Set new zombie list
		zombiesInZone = updatedZombieList;
	}
	
	private DamageTextGui.ScoreType GetScoreType()
	{
		// Explosion, Fireworks and Propane score as fire, Toxic as toxic, and Lightning and None
		// fall through to lightning.
		DamageTextGui.ScoreType scoreType = DamageTextGui.ScoreType.LightningTrap;
		if (TypeOfTrap == TrapType.Explosion ||
			TypeOfTrap == TrapType.Fireworks ||
			TypeOfTrap == TrapType.Propane) {
			scoreType = DamageTextGui.ScoreType.FireTrap;
		}
		else if (TypeOfTrap == TrapType.Toxic) {
			scoreType = DamageTextGui.ScoreType.ToxicTrap;
		}
		
		return scoreType;
	}
}

/*
 * Releases a toxic cloud once: it spawns one particle per ParticleSpawnRotation entry 1.2 units
 * above the trap and plays a fumes sound. It then hits each distinct Character whose collider lies
 * within Radius. Scoring and achievements follow the same formula as ExplosiveObject, but other
 * traps in range are not triggered.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToxicTrap : Trap {
	public Vector3[] ParticleSpawnRotation;

	public override bool Hit () {
		if (isUsed) return false;
		
		isUsed = true;
		for (int i = 0; i < ParticleSpawnRotation.Length; i++) {
			ParticleManager.Instance.SpawnParticle ( 
	          Particle, 
	          localTransform.position + Vector3.up * 1.2f, 
	          Quaternion.Euler( ParticleSpawnRotation[ i ] )
	      );
		}
		
		SoundManager.Instance.PlayClip(
			SoundManager.Instance.ZSS.GetFumesSound()
		);
		
		Collider[] collidersInRadius = Physics.OverlapSphere( localTransform.position, Radius );
		List<Character> charactersInRadius = new List<Character>();
		for (int i = 0; i < collidersInRadius.Length; i++) {
			// The Character is found on the collider's root, and repeats are skipped by comparing
			// instance IDs against the characters already listed.
			Character body = collidersInRadius[i].transform.root.GetComponent<Character>();
			if (body == null) continue;

			bool isContains = false;
			for (int j = 0; j < charactersInRadius.Count; j++) {
				if (body.GetInstanceID() == charactersInRadius[j].GetInstanceID()) {
					isContains = true;
					break;
				}
			}
			if (isContains) continue;

			body.HitByTrap(TrapType.Toxic);
			
			charactersInRadius.Add(body);
		}


		for (int i = 0; i < charactersInRadius.Count; i++) {
			charactersInRadius[i].SpawnDamageText(charactersInRadius.Count, DamageTextGui.ScoreType.ToxicTrap);
			// Each character adds 500 times the count, so 2 characters give 2000. With the 100
			// bonus below, that is 2100.
			Player.Instance.Score += 500 * charactersInRadius.Count;
			
			if (GooglePlay.IsSignedIn) {
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.Boom);
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.GreatBoom);
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.MegaBoom);
			}
		}

		if (charactersInRadius.Count  > 0)
			Player.Instance.Score += 100;

		ReplaceGraphics();

		HideAoeZone();

		return charactersInRadius.Count > 0;
	}
}

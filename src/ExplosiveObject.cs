/*
 * Detonates a trap once: it spawns an explosion particle and sound, then queries every collider
 * within Radius. Each distinct Character in range is hit once, and each other ExplosiveObject in
 * range is detonated in turn, which forms a chain. Score and achievement progress are awarded for
 * the characters hit. Because isUsed is set before the sphere query, a chained call that reaches
 * this object again returns false at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosiveObject : Trap {
	public override bool Hit () {
		if (isUsed) return false;
		
		isUsed = true;
		
		ParticleManager.Instance.SpawnParticle( 
          ParticleManager.Particle.Explosion, 
          localTransform.position 
      );
		
		SoundManager.Instance.PlayClip(SoundManager.SoundClip.Explosion);
		
		Collider[] collidersInRadius = Physics.OverlapSphere( localTransform.position, Radius );
		List<Character> charactersInRadius = new List<Character>();
		List<int> hittedObj = new List<int>();
		
		#region Calculating objects in the explosion radius.
		for (int i = 0; i < collidersInRadius.Length; i++) {
			bool isContains = false;
			// The Character is looked up on the collider's root, so a body with several colliders
			// maps to one Character. hittedObj holds instance IDs so that repeats are skipped.
			Character body = collidersInRadius[i].transform.root.GetComponent<Character>();
			if (body != null) {
				for (int j = 0; j < hittedObj.Count; j++) {
					if (body.GetInstanceID() == hittedObj[j]) {
						isContains = true;
						break;
					}
				}
				if (isContains) continue;

				body.HitByTrap ( TrapType.Explosion );
				
				hittedObj.Add(body.GetInstanceID());
				
				charactersInRadius.Add(body);
				
				continue;
			}

			// Only colliders without a root Character reach here. The component is read from the
			// collider itself, not from its root.
			ExplosiveObject expObj = collidersInRadius[i].GetComponent<ExplosiveObject>();
			if ( expObj != null ) {
				for (int j = 0; j < hittedObj.Count; j++) {
					if (expObj.GetInstanceID() == hittedObj[j]) {
						isContains = true;
						break;
					}
				}
				if (isContains) continue;
				
				expObj.Hit();
				
				hittedObj.Add(expObj.GetInstanceID());
				
				continue;
			}
		}
		#endregion
		
		#region Adding score
		for (int i = 0; i < charactersInRadius.Count; i++) {
			charactersInRadius[i].SpawnDamageText(charactersInRadius.Count, DamageTextGui.ScoreType.FireTrap);
			// This runs once per character and adds 500 times the count each time, so n characters
			// add 500*n*n. For 3 characters that is 4500, and with the 100 bonus below it is 4600.
			Player.Instance.Score += 500 * charactersInRadius.Count;
			if (GooglePlay.IsSignedIn) {
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.Boom);
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.GreatBoom);
				GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.MegaBoom);
			}
		}
		
		if (charactersInRadius.Count  > 0)
			Player.Instance.Score += 100;
		#endregion
		
		ReplaceGraphics();

		HideAoeZone();
		
		// Returns true only when a character was hit. Chained detonations do not count.
		return charactersInRadius.Count > 0;
	}
}

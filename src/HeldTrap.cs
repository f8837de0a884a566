/*
 * Trap carried by a character: the first hit marks it used, plays effects, hits the carrier, adds
 * 600 score and hides its zone; later hits return false.
 */
using UnityEngine;

public class HeldTrap : Trap {
	private Character rootCharacter;
	
	protected override void Start() {
		base.Start();
		// Caching the character that carries the trap.
		rootCharacter = localTransform.root.GetComponent<Character>();
	}

	public override bool Hit () {
		if (isUsed) return false;
		
		isUsed = true;
		
		ParticleManager.Instance.SpawnLocalParticle( Particle, localTransform, Vector3.zero );
		
		SoundManager.Instance.PlayClip( Sound );
		
		rootCharacter.HitByTrap ( TypeOfTrap );
		rootCharacter.SpawnDamageText( 1, DamageTextGui.ScoreType.Damage );
		Player.Instance.Score += 600;
		
		ReplaceGraphics();
		
		HideAoeZone();
		
		return true;
	}
	
	/// <summary>
	/// Overridden as empty, so the base zone update does nothing here.
	/// </summary>
	protected override void UpdateZombiesInZone (){}
}

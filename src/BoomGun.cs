/*
 * Fires one reusable bullet object from the player and resolves blasts at a point: a particle
 * effect, a throttled boom sound, a trap hit on every living character within Radius, and score
 * plus achievement progress that grow with the number of characters hit. ProduceBoomRoutine plays
 * the firing sound, waits 0.7 seconds and then calls ProduceBoom. Update keeps counting down the
 * timer that ProduceBoom uses to space out boom sounds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BoomGun : MonoBehaviour {
    public ParticleManager.Particle ParticleEffect;
    public AudioClip Sound;
    public AudioClip SoundBoom;
    public AudioClip SoundFireGun;
    public Trap.TrapType TrapType;
    public int Radius;
    public GameObject ParticleBullet;
    public Texture Txt_FireworksScope;

    private List<GameObject> InstantiatedBullets = new List<GameObject>();
    /// <summary>
    /// Update lowers this every frame, and ProduceBoom plays the boom sound only once it is below
    /// zero, then sets it to 0.3. Overlapping blasts therefore play the sound at most once every
    /// 0.3 seconds.
    /// </summary>
    private float soundLastPlayed = 0.4f;

    /// <summary>
    /// The blast happens after the yield, so it only goes off when this method runs as a coroutine.
    /// </summary>
    public IEnumerator ProduceBoomRoutine(Vector3 v) {
        SoundManager.Instance.PlayClip(SoundFireGun, Vector3.zero, false);
        yield return new WaitForSeconds(0.7f);
        ProduceBoom(v);
    }

    public void FireParticle(Ray r) {
        GameObject particle = null;

        // Only one bullet object is ever created; later shots move that same object back to the
        // player and relaunch it.
        if (InstantiatedBullets.Count < 1) {
            particle = Instantiate(ParticleBullet, Player.Instance.transform.position, Quaternion.identity) as GameObject;
            InstantiatedBullets.Add(particle);
        }
        else {
            particle = InstantiatedBullets[0];
            particle.transform.position = Player.Instance.transform.position;
        }

        particle.GetComponent<FireWorkBullet>().Reset(Player.Instance.screenRay.origin);
        particle.GetComponent<FireWorkBullet>().OnLaunch(r);
    }

    public void ProduceBoom(Vector3 v) {
        ParticleManager.Instance.SpawnParticle(ParticleEffect, v);
        if (soundLastPlayed < 0f) {
            soundLastPlayed = 0.3f;
            SoundManager.Instance.PlayClip(SoundBoom, Vector3.zero, false);
        }
        
        Collider[] cols = Physics.OverlapSphere(v,Radius);
        List<Character> CharactersInBlast = new List<Character>();
        for (int i = 0; i < cols.Length; i++) {
            // The Character is looked up on each collider's root object, so a character with
            // several colliders appears several times; the inner loop keeps it to a single
            // HitByTrap.
            Character c = cols[i].transform.root.GetComponent<Character>();
            if (c == null) continue;
            if (!c.IsAlive) continue;
            
            bool charAdded = false;
            for (int j = 0; j < CharactersInBlast.Count; j++) {
                if (c.GetInstanceID() == CharactersInBlast[j].GetInstanceID()) {
                	charAdded = true;
                	break;
                }
            }
            if (charAdded)
            	continue;
            
            c.HitByTrap(TrapType);
            CharactersInBlast.Add(c);
        }
        DamageTextGui.ScoreType type = GetScoreType();
        // Each character in the blast adds 500 times the blast count, and the achievement progress
        // also rises once per character. Three characters give 3 × 1500 = 4500, plus 100 below,
        // for 4600.
        for (int i = 0; i < CharactersInBlast.Count; i++) {
        	CharactersInBlast[i].SpawnDamageText(CharactersInBlast.Count, type);
            Player.Instance.Score += 500 * CharactersInBlast.Count;
            if (GooglePlay.IsSignedIn) {
                GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.Boom);
                GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.GreatBoom);
                GooglePlay.IncreaseAchievementProgress(GooglePlay.Achievements.MegaBoom);
            }
        }
        if (CharactersInBlast.Count > 0)
            Player.Instance.Score += 100;
    }

    private DamageTextGui.ScoreType GetScoreType() {
    	// Any trap type not listed below falls back to the lightning score type.
    	DamageTextGui.ScoreType type = DamageTextGui.ScoreType.LightningTrap;
        if (TrapType == Trap.TrapType.Explosion || TrapType == Trap.TrapType.Fireworks || TrapType == Trap.TrapType.Propane) {
			type = DamageTextGui.ScoreType.FireTrap;
        } else if (TrapType == Trap.TrapType.Toxic) {
			type = DamageTextGui.ScoreType.ToxicTrap;
        } 
       	return type;
    }

    private void Update() {
        soundLastPlayed -= Time.deltaTime;
    }

}

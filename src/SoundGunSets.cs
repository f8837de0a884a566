/*
 * Copies four clips from the set matching the gun type into SoundManager's shared ArrayOfClips.
 * Later PlayClip calls by index then play that gun's sounds. SoundManager.Instance must already be
 * set by its Awake. ArrayOfClips must hold at least 23 entries.
 */
using UnityEngine;

public class SoundGunSets : MonoBehaviour
{
		/// <summary>
		/// Each array is read at indexes 0 to 3: first fire, second fire, reload, then table slot
		/// 22. An array with fewer than four entries throws.
		/// </summary>
		public AudioClip[] SniperSounds;
		public AudioClip[] ShotgunSounds;
		public AudioClip[] AssaultSounds;
	
	
		public void InitSounds (MissionManager.GunType gt)
		{
				if (gt == MissionManager.GunType.Sniper) {
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunFire_0] = SniperSounds [0];
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunFire_1] = SniperSounds [1];
			
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunReloading] = SniperSounds [2];
						// Slot 22 lies past the last SoundClip member (Headshot is 21), so it is
						// reached only by raw index, not through the enum.
						SoundManager.Instance.ArrayOfClips [22] = SniperSounds [3];
				} else if (gt == MissionManager.GunType.Shotgun) {
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunFire_0] = ShotgunSounds [0];
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunFire_1] = ShotgunSounds [1];
			
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunReloading] = ShotgunSounds [2];
						SoundManager.Instance.ArrayOfClips [22] = ShotgunSounds [3];
				} else {
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunFire_0] = AssaultSounds [0];
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunFire_1] = AssaultSounds [1];
			
						SoundManager.Instance.ArrayOfClips [(int)SoundManager.SoundClip.GunReloading] = AssaultSounds [2];
						SoundManager.Instance.ArrayOfClips [22] = AssaultSounds [3];
				}
				
		}
}

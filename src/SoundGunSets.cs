using UnityEngine;

public class SoundGunSets : MonoBehaviour
{
		public AudioClip[] SniperSounds;
		public AudioClip[] ShotgunSounds;
		public AudioClip[] AssaultSounds;
	
	
		public void InitSounds (MissionManager.GunType gt)
		{
				if (gt == MissionManager.GunType.Sniper) {
						SoundManager.Instance.ArrayOfClips [0] = SniperSounds [0];
						SoundManager.Instance.ArrayOfClips [1] = SniperSounds [1];
			
						SoundManager.Instance.ArrayOfClips [17] = SniperSounds [2];
						SoundManager.Instance.ArrayOfClips [22] = SniperSounds [3];
				} else if (gt == MissionManager.GunType.Shotgun) {
						SoundManager.Instance.ArrayOfClips [0] = ShotgunSounds [0];
						SoundManager.Instance.ArrayOfClips [1] = ShotgunSounds [1];
			
						SoundManager.Instance.ArrayOfClips [17] = ShotgunSounds [2];
						SoundManager.Instance.ArrayOfClips [22] = ShotgunSounds [3];
				} else {
						SoundManager.Instance.ArrayOfClips [0] = AssaultSounds [0];
						SoundManager.Instance.ArrayOfClips [1] = AssaultSounds [1];
			
						SoundManager.Instance.ArrayOfClips [17] = AssaultSounds [2];
						SoundManager.Instance.ArrayOfClips [22] = AssaultSounds [3];
				}
				
		}
}

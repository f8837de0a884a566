/*
 * Holds zombie and music clips and runs the fading score growl. ZombieGroans is sliced by index:
 * death sounds at 0–2, spawn sounds at 6–8 and fire sounds at 9–11. StartZombieScorePitch plays
 * the growl at full volume. StopZombieScorePitch only raises a flag that Update uses to fade it
 * out. A timer throttles the spawn groans.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieSoundSets : MonoBehaviour
{
		public List<AudioClip> ZombieGroans = new List<AudioClip> ();
		public List<AudioClip> MusicClips = new List<AudioClip> ();

		public 	AudioClip ZombieScorePitchSound;
		public AudioClip Reload;
		public AudioClip HeartBeat;
		public AudioClip Alarm;
		public AudioClip GameOver;

		public AudioClip ToxicFumes;
		public AudioClip ToxicFumes2;
		public AudioClip FireWave;

		public AudioClip Cheer;

		public AudioClip SndFailZombieLaughter;

		public GameObject SoundObject;
		public AudioSource scoreGrowlAudioSource;
		
		/// <summary>
		/// Raised by StopZombieScorePitch and cleared by Update once the volume drops below 0.1.
		/// </summary>
		private bool stopZombieGrowl;

	/// <summary>
	/// Seconds left before ReportZombieTaskDone may play again. Starting at 1 blocks it for the
	/// first second.
	/// </summary>
	private float timer = 1f;
		private void OnDestroy ()
		{		
				ZombieGroans.Clear ();
				
				ZombieGroans = null;
				ZombieScorePitchSound = null;
				Reload = null;
				HeartBeat = null;
				Alarm = null;
				GameOver = null;
		}

	private void Update ()
	{
		if (timer > 0)
			timer -= Time.deltaTime;

		if (stopZombieGrowl) {
			// Starting from volume 1, 0.9^21 ≈ 0.109 and 0.9^22 ≈ 0.098, so the fade stops after
			// 22 frames.
			scoreGrowlAudioSource.volume *= 0.9f;
		}
			
		// This check also runs when no fade is in progress, so a source already below 0.1 is
		// stopped too.
		if(scoreGrowlAudioSource.volume < 0.1f) {
			scoreGrowlAudioSource.audio.Stop();
			stopZombieGrowl = false;
		}
	}

		
		public void StartZombieScorePitch (float pitch)
		{			
				if(!SoundManager.IsPlayingSounds)
						return;
			
				scoreGrowlAudioSource.volume = 1f;
				scoreGrowlAudioSource.audio.pitch = pitch;
						
				scoreGrowlAudioSource.clip = ZombieScorePitchSound;
				scoreGrowlAudioSource.Play();
		}
		
		
		public void StopZombieScorePitch ()
		{			
				stopZombieGrowl = true;
		}
		
		public AudioClip GetZombieSpawnSound ()
		{
				int gn = UnityEngine.Random.Range (0, 3);
				// Integer Random.Range excludes its maximum, so gn is 0, 1 or 2.
				return ZombieGroans [6 + gn];
		}
		
		public AudioClip GetZombieDieSound ()
		{
				int gn = UnityEngine.Random.Range (0, 3);
				return ZombieGroans [0 + gn];
		}

		public AudioClip GetFumesSound ()
		{
				int rn = UnityEngine.Random.Range (0, 2);
				if(rn==0)
						return ToxicFumes;
				else
						return ToxicFumes2;
		}

		public AudioClip GetOnFireSound ()
		{
				int rn = UnityEngine.Random.Range (0, 3);
	
				// Indexes 9–11, so the list needs at least 12 entries.
				return ZombieGroans [9 + rn];
		}
		
		public void ReportZombieTaskDone (Vector3 v = default(Vector3))
		{
				if (timer > 0)
						return;
				
				// Waits a random 1 to 4 seconds before the next groan can play.
				timer = UnityEngine.Random.Range (1f, 4f);
	
			// Passes true so SoundManager scales the volume by distance from the player.
			SoundManager.Instance.PlayClip (GetZombieSpawnSound(), v, true);
		}
}

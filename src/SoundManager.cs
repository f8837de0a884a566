using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Single audio hub. The music and sound flags are static and persisted in PlayerPrefs, so they
/// outlive any one instance.
/// </summary>
public class SoundManager : MonoBehaviour
{
				// Setting up singleton of the class SoundManager
		private static SoundManager instance;

		public static SoundManager Instance {
				get {
						return instance;
				}
		}


	[HideInInspector]
	public ZombieSoundSets ZSS;

	public List<AudioSource> SoundsCurrentPlaying = new List<AudioSource>();
	private static bool isPlayingMusic = true;
	public static bool IsPlayingMusic {
		get {
			return isPlayingMusic;
		}
	}
	
	private static bool isPlayingSounds = true;
	public static bool IsPlayingSounds {
		get {
			return isPlayingSounds;
		}
	}
	
	private AudioSource musicSource;
	private float musicPlace = 0;

	public AudioClip[] ArrayOfClips;
	
	//Clips
	public enum SoundClip
	{
		GunFire_0,
		GunFire_1,
		CartridgeDrop_0,
		CartridgeDrop_1,
		CartridgeDrop_2,
		GunDryShoot,
		ImpactConcrete_0,
		ImpactConcrete_1,
		ImpactFlesh_0,
		ImpactFlesh_1,
		ImpactMetal_0,
		ImpactMetal_1,
		Ricochet_0,
		Ricochet_1,
		Explosion,
		StarBang,
		SpittingArtillery,
		GunReloading,
		ButtonClick,
		ElectricShock,
		Alert,
		Headshot,
			
	}
	
	
	private class LastPlayedClip
	{
		public SoundClip ClipType;
		public float PlayTime;
		
		public LastPlayedClip (SoundClip clip, float PlayTime)
		{
			ClipType = clip;
			this.PlayTime = PlayTime;
		}
	}


	[HideInInspector]
	public bool MaySwitchMusic = true;
	private List<LastPlayedClip> listOfPlayedClips = new List<LastPlayedClip> ();

	private void Awake ()
	{
		// The most recent Awake wins, and Instance is null again after OnDestroy.
		instance = this;
		ZSS = GetComponent<ZombieSoundSets>();
	
		// Only IsMusicOn is checked. SavePrefs always writes both keys together.
		if (PlayerPrefs.HasKey ("IsMusicOn")) {
			// Loading prefs

			ToggleMusic (PlayerPrefs.GetInt ("IsMusicOn") == 1, false);
			ToggleSounds (PlayerPrefs.GetInt ("IsSoundsOn") == 1);

		}

	}
	
	private void OnDestroy()
	{
		instance = null;
		SoundsCurrentPlaying.Clear ();
		
		SavePrefs ();
	}

	private void OnApplicationQuit ()
	{
		SavePrefs ();
	}
	
	private void OnApplicationPause (bool paused)
	{
		// Saves only when entering pause. Resuming has nothing new to store.
		if (!paused)
			return;
		SavePrefs ();
	}

	public void PlayClip (SoundClip clip, Vector3 pos = default(Vector3), bool setVolume = false)
	{
		// We dont wanna play sound so we simply return.
		if (!isPlayingSounds)
			return;
		
		// The same SoundClip requested again within 0.1 s is dropped. The AudioClip overload has
		// no such throttle.
		if (IsPlayingSameClip (clip))
			return;
	
		PlayClip (ArrayOfClips [(int)clip], pos, setVolume);
	}

	/// <summary>
	/// Plays the clip delayed. (Same as PlayClip but with a set delay)
	/// </summary>
	/// <returns>The clip delayed.</returns>
	/// <param name="aClip">A clip.</param>
	/// <param name="pos">Position.</param>
	/// <param name="setVolume">If set to <c>true</c> set volume.</param>
	/// <param name="delay">Delay.</param>
	public IEnumerator PlayClipDelayed (AudioClip aClip, Vector3 pos = default(Vector3), bool setVolume = false, float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		PlayClip (aClip, pos, setVolume);
	}

	
	/// <summary>
	/// Plays the clip.
	/// </summary>
	/// <param name='aClip'>
	/// Clip.
	/// </param>
	/// <param name='pos'>
	/// Position. Used for setting volume calculations
	/// </param>
	/// <param name='setVolume'>
	/// Set volume. If this is true it tries to set the volume dependent on the distance of the sound to the player.
	/// </param>
	public void PlayClip (AudioClip aClip, Vector3 pos = default(Vector3), bool setVolume = false)
	{
		// We dont wanna play sound so we simply return.
		if (!isPlayingSounds)
			return;
	
		float volume = 1;
		// Without setVolume the clip plays at full volume. Otherwise volume depends on distance
		// from the player's screen ray origin.
		if (setVolume)
			volume = HelperFunctions.LerpClamp (0.2f, 1, 16, 0.1f, Vector3.Distance (Player.Instance.screenRay.origin, pos));

		
		//We need to find a audio source that does not play anything
		AudioSource source = null;
		// Reuses the last idle source found. Sources are never removed, so the pool only grows to
		// peak concurrency.
		for (int i = 0; i < SoundsCurrentPlaying.Count; i++) {
			if(!SoundsCurrentPlaying[i].isPlaying)
				source = SoundsCurrentPlaying [i];
		}

		if (source == null) {
			source = new GameObject ().AddComponent<AudioSource> ();
			SoundsCurrentPlaying.Add (source);
		}
		source.clip = aClip;
		// Volume is set on every play because ToggleSounds leaves pooled sources at 0.
		source.volume = volume;
				
		source.Play ();
	}
	
	/// <summary>
	/// Plays a random clip from a array.
	/// </summary>
	/// <param name='arrayOfClips'>
	/// Array of clips.
	/// </param>
	public void PlayRandomClip( SoundClip[] arrayOfClips)
	{
		// The integer Range excludes its max, so every entry can be picked. An empty array throws.
		SoundClip randClip = arrayOfClips[UnityEngine.Random.Range(0, arrayOfClips.Length)];
		PlayClip( randClip );
	}
	
	/// <summary>
	/// Toggles the music.
	/// </summary>
	/// <param name='playMusic'>
	/// Is true if you want to play music.
	/// </param>
	public void ToggleMusic (bool playMusic, bool actionMusic = false)
	{		
		// The flag is stored before the lookup, so the preference is kept even when no "Music"
		// object exists.
		isPlayingMusic = playMusic;

		if (musicSource == null) {
			GameObject go = null;

			go = GameObject.Find ("Music");

			if (go == null)
				return;

			musicSource = go.audio;
		}


		if (isPlayingMusic) {
			// Switches to MusicClips[1] only if it is not already loaded. Needs ZSS with at least
			// two music clips.
			if (actionMusic && musicSource.clip.name != ZSS.MusicClips [1].name) { 
				musicSource.Stop ();
				musicSource.clip = ZSS.MusicClips [1];

				musicSource.Play ();
			} else if (!musicSource.isPlaying) {
				// Resumes from the position saved when music was turned off.
				musicSource.time = musicPlace;
				musicSource.Play ();
			}
		} else {
			musicPlace = musicSource.time; 
			musicSource.Stop ();
		}
	}

	/// <summary>
	/// Toggles the sounds.
	/// </summary>
	/// <param name='playSounds'>
	/// Is true if you want to play sounds.
	/// </param>
	public void ToggleSounds (bool playSounds)
	{		
		isPlayingSounds = playSounds;

		if (!playSounds) {
			if (ZSS != null) {
				ZSS.StopZombieScorePitch ();
			}
			
			for (int i = 0; i < SoundsCurrentPlaying.Count; i++) {
				SoundsCurrentPlaying [i].Stop ();
				SoundsCurrentPlaying [i].volume = 0;
			}
		}
	}
	
	
	/// <summary>
	/// Saves the prefs.
	/// </summary>
	private void SavePrefs ()
	{
		PlayerPrefs.SetInt ("IsMusicOn", (isPlayingMusic ? 1 : 0));
		PlayerPrefs.SetInt ("IsSoundsOn", (isPlayingSounds ? 1 : 0));
	}


	/// <summary>
	/// Determines whether this instance is playing the same clip the specified clip.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing the same clip the specified clip; otherwise, <c>false</c>.</returns>
	/// <param name="clip">Clip.</param>
	private bool IsPlayingSameClip (SoundClip clip)
	{
		bool isPlayingSameClip = false;
		// -1 marks a clip with no earlier play.
		float timeDif = -1;

		for (int i = 0; i<listOfPlayedClips.Count; i++) {
			if (listOfPlayedClips [i].ClipType == clip) {
				timeDif = Time.time - listOfPlayedClips [i].PlayTime;

				// The timestamp updates even when the play is suppressed. With calls at 0, 0.05
				// and 0.12 s, both later ones are dropped (gaps 0.05 and 0.07).
				listOfPlayedClips [i].ClipType = clip;
				listOfPlayedClips [i].PlayTime = Time.time;

				isPlayingSameClip = true;
				break;
			}
		}

		if (!isPlayingSameClip) {
			listOfPlayedClips.Add (new LastPlayedClip (clip, Time.time));
		}

		if (timeDif < 0.1f && timeDif != -1) { // -1 means the clip had not been played before.
			return true;
		}

		return false;
	}
}

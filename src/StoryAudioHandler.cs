/*
 * Holds inspector-assigned clips that story characters read through StoryGui.Instance.AudioHandler
 * and hand to SoundManager to play.
 */
using UnityEngine;


public class StoryAudioHandler : MonoBehaviour 
{  
	public AudioClip SndCheer = null;
	public AudioClip SndAirplane = null;
	public AudioClip SndButton17 = null;
	public AudioClip SndEvilLaughter = null;
	public AudioClip SndExplosion = null;
	public AudioClip SndPumpmusic = null;
	public AudioClip SndRadioChatter = null;
	public AudioClip SndZombieHorde = null;
    public AudioClip SndReload = null;
}

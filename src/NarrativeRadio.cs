/*
 * Steps through a list of timed narrative entries and optionally plays one voice clip at start.
 * Each entry advances once its ShowingTime has elapsed, and the component disables itself after
 * the last one. Update drives the timing, and ShowNarrative records the start time that
 * CheckIfNarrativeIsDone measures against.
 */
using UnityEngine;


public class NarrativeRadio : MonoBehaviour
{
		private static NarrativeRadio instance;

		public static NarrativeRadio Instance {
				get {
						return instance;
				}
		}

	[System.Serializable]
	public class NarrativeClass
	{
		public Texture2D Image;
		public string Message = string.Empty;	
		public float ShowingTime = 1;
	}

	public NarrativeClass[] ArrayOfNarrative;
	public AudioClip NarrativeVoice;

	private AudioSource source;

	private int currentNarrative = 0;
	private float startTime = 0;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}


	private void Start ()
	{
		// An empty array disables the component, so Update never indexes into it.
		if(ArrayOfNarrative.Length == 0)
		{
			enabled = false;
		}
		else
		{
			ShowNarrative();	
		}

		source = GetComponent<AudioSource>();

		if( SoundManager.IsPlayingSounds && NarrativeVoice)
		{
			source.PlayOneShot(NarrativeVoice);
		}
	}


	private void Update ()
	{
		CheckIfNarrativeIsDone();
	}
	
	/// <summary>
	/// Hides the narrative
	/// </summary>
	public void HideNarrative(bool forceClose)
	{
		enabled = false;

		if(forceClose)
		{
			source.Stop();
		}
	}
	
	
	/// <summary>
	/// Shows the narrative.
	/// </summary>
	private void ShowNarrative()
	{
		startTime = Time.time;
	}
	
	/// <summary>
	/// Checks the if narrative is done.
	/// </summary>
	private void CheckIfNarrativeIsDone()
	{
		// Example: an entry with ShowingTime 3 that starts at time 10 advances once Time.time
		// passes 13.
		if(Time.time > startTime + ArrayOfNarrative[currentNarrative].ShowingTime)
		{
			NextNarrative();
		}
	}
	
	
	/// <summary>
	/// Next the narrative.
	/// </summary>
	private void NextNarrative()
	{
		currentNarrative ++;
		
		if(currentNarrative < ArrayOfNarrative.Length)
		{
			ShowNarrative();
		}
		else
		{
			// Passing false lets the voice clip keep playing.
			HideNarrative(false);
		}
	}
}

/*
 * Plays one randomly chosen clip at this object's position after a short random delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireWorksTrapSound : MonoBehaviour {
	public List<AudioClip> FireWorkSounds = new List<AudioClip>();

	private void Start () {
		// Integer Random.Range excludes its maximum, so the index stays below Count.
		AudioClip clip = FireWorkSounds[Random.Range(0, FireWorkSounds.Count)];
		
		StartCoroutine(SoundManager.Instance.PlayClipDelayed ( clip, transform.position, true, Random.Range (0.1f, 0.15f) ));
	}
	
	private void OnDestroy () {
		FireWorkSounds.Clear();
		FireWorkSounds = null;
	}
}

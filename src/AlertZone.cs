/*
 * Plays the alert sound when a collider enters this trigger, no more than once every five seconds.
 */
using UnityEngine;

public class AlertZone : MonoBehaviour
{
	/// <summary>
	/// Starting at the lowest float lets the first entry alert right away.
	/// </summary>
	private float lastAlert = float.MinValue;
	private float alertFrequency = 5.0f;
	
	private void OnTriggerEnter(Collider other)
	{
		if (Time.time - lastAlert < alertFrequency)
		{
			return;
		}
		
		SoundManager.Instance.PlayClip(SoundManager.SoundClip.Alert);
		lastAlert = Time.time;
	}
}

/*
 * Jitters UI anchors for a short time. While intensity is positive, each frame gives every anchor
 * the same random offset, between zero and half the intensity on each axis, then lowers the
 * intensity by the decay. Offsets reset to zero once it drops to zero or below.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	private float shakeDecay;
	private float shakeIntensity;
	
	public UIAnchor[] AffectedAnchors;
	
	void Update () 
	{
		if(shakeIntensity > 0)
		{
			float x = Random.Range (0f, .5f) * shakeIntensity;
			float y = Random.Range (0f, .5f) * shakeIntensity;
			for (int i = 0; i < AffectedAnchors.Length; i++) 
			{
				AffectedAnchors[i].relativeOffset.Set(x, y);
			}
			
			shakeIntensity -= shakeDecay;
			if(shakeIntensity <= 0)
			{
				for (int i = 0; i < AffectedAnchors.Length; i++) 
				{
					AffectedAnchors[i].relativeOffset.Set(0f, 0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces any running shake. For example, intensity 1 and decay 0.1 lasts about ten frames.
	/// </summary>
	public void Shake (float shakeIntensity, float shakeDecay)
	{
		this.shakeIntensity = shakeIntensity;
		this.shakeDecay = shakeDecay;
	}
}

/*
 * Makes the end-of-mission zombie laugh by setting the animator's state to Laugh and playing the
 * laughter sound.
 */
using UnityEngine;


public class EndOfMissionZombie : MonoBehaviour 
{
	public Animator AnimatorObj = null;

	
	/// <summary>
	/// Idle is 0 and Laugh is 1 in AnimationState.
	/// </summary>
	private enum AnimationStates
	{    	
		Idle, Laugh
	}	


	public void StartAnimation()
	{
		AnimatorObj.SetInteger("AnimationState", (int)AnimationStates.Laugh);
		SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.SndFailZombieLaughter, Vector3.zero, false);
	}
}

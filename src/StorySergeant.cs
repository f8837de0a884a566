/*
 * Moves a sergeant in, switches it to talking when the move-in ends, and reports the end of
 * talking and of the move-out to StoryGui's shared instance, all through the animator's integer
 * AnimationState parameter; the sound methods play radio and airplane clips from StoryGui's audio
 * handler.
 */
using UnityEngine;


public class StorySergeant : MonoBehaviour 
{
	public Animator AnimatorObj = null;

	
	private enum AnimationStates
	{    	
		Idle, MoveIn, Talking, MoveOut
	}	


	public void StartAnimationQueue()
	{
		AnimatorObj.SetInteger("AnimationState", (int)AnimationStates.MoveIn);
	}


	public void MoveOut()
	{
		AnimatorObj.SetInteger("AnimationState", (int)AnimationStates.MoveOut);
	}

	
	public void OnMoveInDone()
	{
        AnimatorObj.SetInteger("AnimationState", (int)AnimationStates.Talking);
	}


	public void OnTalkingDone()
	{
		StoryGui.Instance.SergeantDone();
	}


	public void OnMoveOutDone()
	{
		StoryGui.Instance.MoveOutDone();
	}


	public void PlaySndRadio()
	{
		SoundManager.Instance.PlayClip(StoryGui.Instance.AudioHandler.SndRadioChatter, Vector3.zero, false);
	}
	
	
	public void PlaySndAirplane()
	{
		SoundManager.Instance.PlayClip(StoryGui.Instance.AudioHandler.SndAirplane, Vector3.zero, false);
	}
}

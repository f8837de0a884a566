/*
 * Drives a character's Animator through move-in, laugh and button-press by writing enum values to
 * its integer "AnimationState" parameter, and hands the button press and the sequence's end to
 * StoryGui's shared instance; the sound methods play clips from StoryGui's audio handler.
 */
using UnityEngine;


public class EvilGuy : MonoBehaviour 
{
	public Animator AnimatorObj = null;

	
	/// <summary>
	/// These are cast to int for the animator (Idle 0, MoveIn 1, Laugh 2, PressButton 3, MoveOut
	/// 4), so reordering the members changes the values sent.
	/// </summary>
	private enum AnimationStates
	{    	
		Idle, MoveIn, Laugh, PressButton, MoveOut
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
        AnimatorObj.SetInteger("AnimationState", (int)AnimationStates.Laugh);
	}


	public void OnLaughDone()
	{
        AnimatorObj.SetInteger("AnimationState", (int)AnimationStates.PressButton);
	}


	public void OnButtonPressed()
	{
		StoryGui.Instance.PressingButton();
	}


	public void OnButtonDone()
	{
		StoryGui.Instance.EvilGuyDone();
	}


	public void PlaySndEvilLaughter()
	{
		SoundManager.Instance.PlayClip(StoryGui.Instance.AudioHandler.SndEvilLaughter, Vector3.zero, false);
	}


	public void PlaySndButtonPress()
	{
		SoundManager.Instance.PlayClip(StoryGui.Instance.AudioHandler.SndButton17, Vector3.zero, false);
	}
	
	
	public void PlaySndExplosion()
	{
		SoundManager.Instance.PlayClip(StoryGui.Instance.AudioHandler.SndExplosion, Vector3.zero, false);
	}
}

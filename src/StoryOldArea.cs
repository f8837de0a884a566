/*
 * Shows the icon of the area just left in the story and plays its animation. The animation event
 * at its end calls back into StoryGui.
 */
using UnityEngine;


public class StoryOldArea : MonoBehaviour 
{
	public UISprite AreaIcon = null;
	public Animator AnimatorObj = null;

	private StoryGui storyGui;

	
	private enum AnimationStates
	{    	
		Idle, ActionOne
	}


	public void SetAreaType(int areaId)
	{
		// Pads one-digit ids to two digits, so area 3 gives "DailyReward_Region-03" and area 12
		// gives "DailyReward_Region-12".
		if (areaId < 10)
		{
			AreaIcon.spriteName = "DailyReward_Region-0" + areaId;
		}

		else
		{
			AreaIcon.spriteName = "DailyReward_Region-" + areaId;
		}
	}


	public void StartAnimation(StoryGui gui)
	{
		// Kept for OnOldAreaDone, so the animation must be started through this call.
		storyGui = gui;
		AnimatorObj.SetInteger("AnimationState", (int)AnimationStates.ActionOne);
	}


	// Animation event at the end of the icon's animation.
	public void OnOldAreaDone()
	{
		storyGui.PreviousAreaDone();
	}
}

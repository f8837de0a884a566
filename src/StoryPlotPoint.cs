/*
 * Places one story marker, gives it an area sprite and chains its animators by setting each one's
 * AnimationState to ActionOne (1). The StoryExplosion, StoryZombies, StoryAreaIcon and
 * StorySoldier relays start ExplosionDone, ZombiesDone, AreaIconDone and SoldierDone. Each
 * coroutine yields once, then starts the next animator or reports to StoryGui.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StoryPlotPoint : MonoBehaviour 
{
	public UISprite AreaIcon = null;
	public Animator ExplosionAnimator = null;
	public Animator ZombieAnimator = null;
	public Animator AreaIconAnimator = null;
	public Animator SoliderAnimator = null;

    private Transform localTransform;


    private enum AnimationStates
	{    	
		Idle, ActionOne
	}


    private void Awake()
    {
        localTransform = transform;
    }


    private void OnDestroy()
    {
        localTransform = null;
    }
	

	public void Initialize(Vector3 newPosition, int areaId)
	{
		// Single-digit ids get a leading zero: 7 gives "DailyReward_Region-07" and 12 gives
		// "DailyReward_Region-12".
		if (areaId < 10)
		{
			AreaIcon.spriteName = "DailyReward_Region-0" + areaId;
		}

		else
		{
			AreaIcon.spriteName = "DailyReward_Region-" + areaId;
		}

        // localTransform is cached in Awake, so this has to run after Awake.
        localTransform.localPosition = newPosition;
	}


    public void StartAnimationQueue()
    {
        ExplosionAnimator.SetInteger("AnimationState", (int)AnimationStates.ActionOne);
    }


	public IEnumerator SpawnAreaIcon()
	{
		yield return new WaitForSeconds(0f);

		AreaIconAnimator.SetInteger("AnimationState", (int)AnimationStates.ActionOne);
	}


	public IEnumerator ExplosionDone()
	{
		yield return new WaitForSeconds(0f);

		ZombieAnimator.SetInteger("AnimationState", (int)AnimationStates.ActionOne);
	}


	public IEnumerator ZombiesDone()
	{
		yield return new WaitForSeconds(0f);

		StoryGui.Instance.ZombiesDone();
	}


	public IEnumerator AreaIconDone()
	{
		yield return new WaitForSeconds(0f);

		SoliderAnimator.SetInteger("AnimationState", (int)AnimationStates.ActionOne);
	}


	public IEnumerator SoldierDone()
	{
		yield return new WaitForSeconds(0f);

		StoryGui.Instance.PlotDone();
	}
}

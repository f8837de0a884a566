/*
 * Lets callers switch the character's main animation state or stop animating. The child Animator
 * is looked up on first use and again when OnMeshIsLoaded runs, and each call returns quietly if
 * no Animator is found.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour 
{
	private Animator animator;
	
	void OnDestroy()
	{
		animator = null;
	}
	
	public void ChangeMainState(MainState newState)
	{
		if (animator == null)
			if (TryFetchAnimator() == false)
				return;
		
		// The trigger starts a new action and MainState picks it by the enum's integer value; for
		// example, Run sends 6.
		animator.SetTrigger("PlayNewAction");
		animator.SetInteger("MainState", (int)newState);
	}
	
	public void StopAnimate()
	{
		if (animator == null)
			if (TryFetchAnimator() == false)
				return;
		
		animator.enabled = false;
	}
	
	private bool TryFetchAnimator()
	{
		animator = GetComponentInChildren<Animator>();
		return (animator != null);
	}
	
	public enum MainState
	{
		Idle = 0,
		Walk = 1,
		Eat1 = 2,
		Eat2 = 3,
		Shamble = 4,
		Crawl = 5,
		Run = 6,
		ElectricShock = 7,
		Melting = 8,
		OnFire = 9,
		Carry = 10,
		FireworksExplosion = 11,
		Attack = 12
	}
	
	void OnMeshIsLoaded()
	{
		TryFetchAnimator();
	}
}

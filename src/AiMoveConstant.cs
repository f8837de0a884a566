/*
 * Moves the AiBrain's object forward at a constant speed while the task runs, and puts its
 * character animation in the state of the chosen walk style. Initialize takes the brain's
 * transform and CharacterAnimation and disables this component, so Update runs only after it is
 * enabled again.
 */
using UnityEngine;

public class AiMoveConstant : AiTask 
{
	private Transform localTransform;
	public WalkStyle WalkAnimation;
	public float MoveSpeed = 1f;
	
	private CharacterAnimation charAnimation;
	
	void Update()
	{
        if (!isTaskRunning)
			return;
		
		// Moves along the brain's facing at MoveSpeed units per second, for example MoveSpeed 2
		// over a 0.02 s frame gives 0.04 units.
		localTransform.position += localTransform.forward * Time.deltaTime * MoveSpeed;
	}
	
	public override void Initialize (AiBrain brain) 
	{
		base.Initialize(brain);
		
		localTransform = brain.transform;
		charAnimation = brain.GetComponent<CharacterAnimation>();
		
		enabled = false;
	}
	
	public override void StartTask()
	{
		base.StartTask();
		
		// A walk style with no branch here leaves the animation state as it was.
		if (WalkAnimation == WalkStyle.Idle)
			charAnimation.ChangeMainState(CharacterAnimation.MainState.Walk);
		else if (WalkAnimation == WalkStyle.Shamble)
			charAnimation.ChangeMainState(CharacterAnimation.MainState.Shamble);
		else if (WalkAnimation == WalkStyle.Crawl)
			charAnimation.ChangeMainState(CharacterAnimation.MainState.Crawl);
		else if (WalkAnimation == WalkStyle.Run)
			charAnimation.ChangeMainState(CharacterAnimation.MainState.Run);
		else if (WalkAnimation == WalkStyle.Carry)
			charAnimation.ChangeMainState(CharacterAnimation.MainState.Carry);
	}
}

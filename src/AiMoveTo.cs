/*
 * Moves the brain's object in a straight line toward EndPoint at MoveSpeed units per second, and
 * reports the task done once it is within 0.1 units. Initialize caches the brain's transform and
 * animation component, then disables this component. StartTask enables it, turns the object to
 * face the target and picks a movement animation. After that, Update steps the position every
 * frame until ReportTaskDone disables it again.
 */
using UnityEngine;

public class AiMoveTo : AiTask 
{
	public Transform EndPoint;
	private Transform localTransform;
	public WalkStyle WalkAnimation;
	public float MoveSpeed = 1f;
	
	private CharacterAnimation charAnimation;
	
	void Update()
	{
        if (!isTaskRunning)
			return;
		
		MoveToPoint();
	}
	
	public override void Initialize (AiBrain brain) 
	{
		base.Initialize(brain);
		
		localTransform = brain.transform;
		charAnimation = brain.GetComponent<CharacterAnimation>();
		
		// Disabled so that Update does no work until StartTask enables the component.
		enabled = false;
	}
	
	public override void StartTask()
	{
		base.StartTask();
		
		SetRotation();
		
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
	
	private void MoveToPoint()
	{
		Vector3 pos = localTransform.position;
		// MoveTowards never overshoots: at MoveSpeed 1 and a 0.02 s frame the step is 0.02 units,
		// or less when the target is closer than that.
		pos = Vector3.MoveTowards(pos, EndPoint.position, Time.deltaTime * MoveSpeed);
		localTransform.position = pos;
		
		// Measured against EndPoint's current position, so a target that moves is still followed.
		if (Vector3.Distance(pos, EndPoint.position) < 0.1f)
			ReportTaskDone();
	}
	
	private void SetRotation ()
	{
		if (localTransform == null)
			return;
		
		localTransform.LookAt(EndPoint);
	}
}

/*
 * Turns the brain's transform, in local space, toward the Euler angles in RotateGoal at Speed
 * degrees per second, and reports the task done once no angle remains.
 */
using UnityEngine;

public class AiRotateTo : AiTask 
{
	public Vector3 RotateGoal;
	private Transform localTransform;
	public float Speed = 100;
	
	void Update()
	{
        if (!isTaskRunning)
			return;
		
		RotateToGoal();
	}
	
	public override void Initialize (AiBrain brain) 
	{
		base.Initialize(brain);
		localTransform = brain.transform;
		enabled = false;
	}
	
	private void RotateToGoal()
	{
		// RotateTowards stops exactly at the goal, so the equality test below can be met. At Speed
		// 100 and 0.02 s per frame, it turns 2 degrees per frame.
		Quaternion goalRot = Quaternion.RotateTowards( localTransform.localRotation, Quaternion.Euler(RotateGoal), Speed * Time.deltaTime);
		localTransform.localRotation = goalRot;
		
		if (Quaternion.Angle(goalRot, Quaternion.Euler(RotateGoal)) == 0)
			ReportTaskDone();
	}
}

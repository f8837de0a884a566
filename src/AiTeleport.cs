/*
 * Places the brain's transform at EndPoint on the first Update after the task starts, then reports
 * the task done in the same frame.
 */
using UnityEngine;

public class AiTeleport : AiTask 
{
	public Transform EndPoint;
	private Transform localTransform;
	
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
		enabled = false;
	}
	
	public override void StartTask()
	{
		base.StartTask();
	}
	
	private void MoveToPoint()
	{
		localTransform.position = EndPoint.position;
		
		ReportTaskDone();
	}
}

/*
 * Works like AiRotateTo, but the task also ends after timer seconds even if the rotation is
 * unfinished. Initialize records the timer's inspector value, and StartTask restores it so the
 * task can run again with a full countdown.
 */
using UnityEngine;

public class AiRotateToTimed : AiTask 
{
	public Vector3 RotateGoal;
	private Transform localTransform;
	public float Speed = 100;
	public float timer = 1.0f;
	private float startTimer;
	
	void Update()
	{
        if (!isTaskRunning)
			return;
		
		RotateToGoal();
		Debug.Log("Timer:" + timer);
		// The countdown stops once it reaches zero, so this branch reports the task done only on
		// the frame the timer crosses zero.
		if(timer > 0)
		{	timer -= Time.deltaTime;
			if(timer <= 0)
				ReportTaskDone();
		}
	}
	
	public override void Initialize (AiBrain brain) 
	{
		base.Initialize(brain);
		localTransform = brain.transform;
		enabled = false;
		// The initial duration is captured here before the countdown changes timer.
		startTimer = timer;
	}
	
	public override void StartTask()
	{
		base.StartTask();
		timer = startTimer;
	}
	
	private void RotateToGoal()
	{
		Quaternion goalRot = Quaternion.RotateTowards( localTransform.localRotation, Quaternion.Euler(RotateGoal), Speed * Time.deltaTime);
		localTransform.localRotation = goalRot;
		
		if (Quaternion.Angle(goalRot, Quaternion.Euler(RotateGoal)) == 0)
		{
			Debug.Log("DONE");
			ReportTaskDone();
		}
	}
}

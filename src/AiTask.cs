/*
 * Base for tasks driven by a brain: StartTask and EndTask set the running flag and the component's
 * enabled state together. ReportTaskDone also asks the brain for the next task, reports a position
 * to the sound manager and marks the task as having run.
 */
using UnityEngine;

public class AiTask : MonoBehaviour 
{	
	public bool OnlyRunOnce;
	
	protected AiBrain brain;
	protected bool isTaskRunning = false;
	
	private bool hasBeenRunOnce;
	public bool HasBeenRunOnce { get{ return hasBeenRunOnce; } }
	
	public virtual void Initialize(AiBrain brain)
	{
		this.brain = brain;
	}
	
	public virtual void StartTask()
	{
        isTaskRunning = true;
		enabled = true;
	}
	
	public virtual void EndTask()
	{
        isTaskRunning = false;
		enabled = false;
	}
	
    protected void ReportTaskDone()
    {
        isTaskRunning = false;
		enabled = false;
		brain.NextTask();
		
		Vector3 pos = transform.position;
		// Uses the parent's position when there is a parent, and the task's own position
		// otherwise.
		if (transform.parent != null)
			pos = transform.parent.position;
		
		SoundManager.Instance.ZSS.ReportZombieTaskDone(pos);
		
		hasBeenRunOnce = true;
    }
}

using UnityEngine;

public class AiBrain : MonoBehaviour 
{
	public AiTask[] ArrayOfTasks;
	
	private int currentTask = -1;
	
	void Start()
	{
		for (int i = 0; i < ArrayOfTasks.Length; i++)
			ArrayOfTasks[i].Initialize(this);
	}
	
	// Waits for the mission to start (at once where there is no mission), then starts the first task.
	void Update()
	{
		if (MissionManager.Instance != null && !MissionManager.Instance.IsMissionStarted)
			return;
		
		enabled = false;
		NextTask();
	}
	
	public void NextTask()
	{
		// Going round from the task after the current one; the task reporting done counts as run once.
		for (int i = 1; i <= ArrayOfTasks.Length; i++)
		{
			int index = (currentTask + i) % ArrayOfTasks.Length;
			AiTask task = ArrayOfTasks[index];
			
			if (task.OnlyRunOnce && (task.HasBeenRunOnce || index == currentTask))
				continue;
			
			currentTask = index;
			task.StartTask();
			return;
		}
		
		currentTask = -1;
	}
	
	public void StopTasks()
	{
		enabled = false;
		
		if (currentTask != -1)
			ArrayOfTasks[currentTask].EndTask();
		
		currentTask = -1;
	}
}

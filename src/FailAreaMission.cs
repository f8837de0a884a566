/*
 * Completes the mission when the Target character enters this trigger, then marks the objective
 * and reports completion to the mission manager.
 */
using UnityEngine;

public class FailAreaMission : Mission
{
		
		public Character Target;
		
		private bool targetHasReachedArea = false;
		
		public override void CheckIfComplete ()
		{
				if (!targetHasReachedArea)
						return;
				IsComplete = true;
				// The flag passed is true only when this is a SuccessMission.
				objective.SetAsDone(TypeOfMission == Mission.MissionType.SuccessMission);	
	
				MissionManager.Instance.ReportCompleteMission (this);
		}
	
		private void OnTriggerEnter (Collider collider)
		{
				Character character = collider.transform.root.GetComponent<Character> ();
				if (character == null)
						return;

				if (character.GetInstanceID () != Target.GetInstanceID ())
						return;
		
				targetHasReachedArea = true;
				CheckIfComplete ();
		}

}

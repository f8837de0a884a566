/*
 * Counts distinct characters that enter this trigger. Once the count reaches FailAmount, it marks
 * the objective done once and reports the mission to MissionManager. Each new character also
 * updates the objective text ("count/FailAmount") and broadcasts "OnZombieEscaped" with the count.
 * If ShouldDestroyWhenReaching is set, each counted character is also removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FailIfMultipleReachMission : Mission
{
		public int FailAmount = 10;
	public bool ShouldDestroyWhenReaching;
	
	private int noOfMobsReached = 0;
	
	/// <summary>
	/// Instance IDs of characters already counted, so a character whose colliders enter more than
	/// once adds to the count only once.
	/// </summary>
	private List<int> listOfCharacterIds = new List<int>();
	
	public override void Initialize ()
	{
		missionStyle = MissionStyle.RunAwayAction;
		missionObjective = "0/" + FailAmount;
	}
	
	public override void CheckIfComplete ()
	{
		if(objective == null || IsComplete)
			return;
	
		if (noOfMobsReached < FailAmount)
			return;
		
		IsComplete = true;
			
		// Passes true only when the mission type is SuccessMission.
		objective.SetAsDone(TypeOfMission == Mission.MissionType.SuccessMission);	

		

		MissionManager.Instance.ReportCompleteMission (this);
	}
	
	private void OnTriggerEnter (Collider collider)
	{
		if(objective == null)
			return;
	
		// Uses the transform root, so a hit on any child collider resolves to the character
		// itself.
		Character character = collider.transform.root.GetComponent<Character> ();
		if (character == null)
			return;
		
		for(int i = 0; i < listOfCharacterIds.Count; i++) {
			if(listOfCharacterIds[i] == character.GetInstanceID()) {
				return;
			}
		}
		noOfMobsReached ++;
		CheckIfComplete ();


		if(ShouldDestroyWhenReaching) {
			ZombieManager.Instance.RemoveZombie(character);
			Destroy(character.gameObject);
		}


		objective.UpdateText(noOfMobsReached + "/" + FailAmount);
		
		listOfCharacterIds.Add(character.GetInstanceID()); 

		MessagePump.Instance.SendMsg("OnZombieEscaped", noOfMobsReached);
	}
}

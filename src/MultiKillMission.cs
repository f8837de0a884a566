/*
 * Tracks a group of targets, any of which may be killed, and shows progress as killed over total
 * on the GUI objective. The completion check recounts living targets, acts only when the count has
 * changed, and finishes once none remain.
 */
using UnityEngine;

public class MultiKillMission : Mission {
	public Character[] Targets;

    private int targetsAlive;

	public override void Initialize() {
        targetsAlive = Targets.Length;
		// With 3 targets this starts the text at "0/3".
		missionObjective = "0/" + targetsAlive;
	}

    public override bool CheckIfOkToKill(Character character) {
        for (int i = 0; i < Targets.Length; i ++) {
            if (Targets[i].GetInstanceID() == character.GetInstanceID())
                return true;
        }
        return false;
    }

	public override void CheckIfComplete() {
        int targetsLeft = 0;

        for (int i = 0; i < Targets.Length; i ++) {
            if (Targets[i].IsAlive)
                targetsLeft++;
        }

        // If the count has not changed since the last check, the text is not rewritten; with 3
        // targets and one dead, 2 differs from 3 and the text becomes "1/3".
        if (targetsAlive == targetsLeft) return;
        targetsAlive = targetsLeft;
        objective.UpdateText((Targets.Length - targetsLeft) + "/" + Targets.Length);

        if (targetsLeft > 0) return;
        IsComplete = true;
        objective.SetAsDone(TypeOfMission == MissionType.SuccessMission);
        MissionManager.Instance.ReportCompleteMission(this);
	}

    public void UpdateObjectiveText() {
        int targetsLeft = 0;

        if (objective == null) 
            return;

        for (int i = 0; i < Targets.Length; i ++) {
            if (Targets[i].IsAlive)
                targetsLeft++;
        }

        // Stops when all targets are dead, leaving the final text to CheckIfComplete.
        if (targetsLeft < 1)
            return;

        objective.UpdateText((Targets.Length - targetsLeft) + "/" + Targets.Length);
    }

}

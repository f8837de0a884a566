/*
 * Runs a mission that allows only its single target to be killed and completes once that target is
 * no longer alive, marking the GUI objective done and reporting to the mission manager.
 */
using UnityEngine;

public class KillMission : Mission {
    public Character Target;

    public override void Initialize() {
        missionObjective = "Assassinate " + Target.CharacterName;
    }

    public override bool CheckIfOkToKill(Character character) {
        if (Target.GetInstanceID() == character.GetInstanceID())
            return true;
        return false;
    }

    public override void CheckIfComplete() {
        if (Target.IsAlive) return;
        IsComplete = true;
        objective.SetAsDone(TypeOfMission == MissionType.SuccessMission);
        MissionManager.Instance.ReportCompleteMission(this);
    }
}

/*
 * Runs a kill mission that counts only if its target dies inside this object's 2D trigger area.
 * Trigger callbacks track whether the target is inside, and once the target is dead, the
 * completion check reports success or failure from that flag.
 */
using UnityEngine;

public class KillInAreaMission : Mission {
    public Character Target;

    /// <summary>
    /// True only between the target entering and leaving the trigger; other characters never change
    /// it.
    /// </summary>
    private bool targetIsInArea = false;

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

        // The target died outside the area, so the mission is reported failed instead of
        // completed.
        if (!targetIsInArea) {
            MissionManager.Instance.ReportFailMission();
            return;
        }

        IsComplete = true;
        objective.SetAsDone(TypeOfMission == MissionType.SuccessMission);
        MissionManager.Instance.ReportCompleteMission(this);
    }

    void OnTriggerEnter2D(Collider2D collider) {
        Character character = collider.GetComponent<Character>();
        if (character == null) return;
        if (character.GetInstanceID() != Target.GetInstanceID())
            return;
        targetIsInArea = true;
    }

    void OnTriggerExit2D(Collider2D collider) {
        Character character = collider.GetComponent<Character>();
        if (character == null) return;
        if (character.GetInstanceID() != Target.GetInstanceID())
            return;
        targetIsInArea = false;
    }
}

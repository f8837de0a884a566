/*
 * Base mission component whose virtual hooks subclasses override; Initialize must build the
 * objective text before InitializeGuiObjective passes it, with the style, to the GUI objective, or
 * the text stays empty.
 */
using UnityEngine;

public class Mission : MonoBehaviour {
    public enum MissionType {
        SuccessMission, FailMission
    }
    public MissionType TypeOfMission;

    protected MissionStyle missionStyle;
    protected GuiObjective objective;
    protected string missionObjective = string.Empty;

    private bool isComplete = false;
    public bool IsComplete {
        get { return isComplete; }
        set { isComplete = value; }
    }

    public virtual void Initialize() {
       
    }

    public virtual void CheckIfComplete() {

    }

    /// <summary>
    /// By default no character may be killed.
    /// </summary>
    public virtual bool CheckIfOkToKill(Character character) {
        return false;
    }

    public virtual void InitializeGuiObjective(GuiObjective objective) {
        this.objective = objective;
        this.objective.Initialize(missionStyle,missionObjective);
    }
}

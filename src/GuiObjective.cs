/*
 * Objective row that GuiManager creates and passes to a Mission through InitializeGuiObjective. It
 * sets an icon and text, replaces the text, and colours the label green on success or red on
 * failure.
 */
using UnityEngine;

public class GuiObjective : MonoBehaviour {

	public UILabel ObjectiveLabel;
	public UISprite ObjectiveSprite;

	public void Initialize(MissionStyle missionStyle, string objectiveText)
	{
		// Any other mission style keeps the prefab's sprite.
		if(missionStyle == MissionStyle.KillAction)
		{
			ObjectiveSprite.spriteName = "IngameIcon_Kill";
		}
		else if(missionStyle == MissionStyle.RunAwayAction)
		{
			ObjectiveSprite.spriteName = "IngameIcon_Runnaway";
		}

		ObjectiveLabel.text = objectiveText;
	}



	
	public void UpdateText(string updatedText)
	{
		ObjectiveLabel.text = updatedText;
	}

	public void SetAsDone(bool isSuccessMission)
	{
		if(isSuccessMission)
		{
			ObjectiveLabel.color = Color.green;
		}
		else
		{
			ObjectiveLabel.color = Color.red;
		}
	}
}

/*
 * One day tile of the daily reward list: SelectDay highlights it and marks it selected, and
 * UpdateArea labels it with the region the player would unlock next or, past the last region, with
 * a star reward. Start enables the tile's collider only if SelectDay ran before it.
 */
using UnityEngine;

public class DailyRewardDayObject : MonoBehaviour
{
	public Texture SelectedBackgorundTex;
	public Color SelectedColor;
	
	public UITexture Background;
	public UISprite PlusIcon;
	public UILabel DayLabel;
	public UILabel StarLabel;
	public UISprite[] ArrowIcons;
	
	public UISprite AreaSprite;
	public UISprite AreaBackground;
	public UITexture LockTexture;
	public UISprite SmallStar;
	public GameObject BackupStarContainer;
	
	private bool isSelected;
	
	
	private void Start()
	{
		GetComponent<BoxCollider>().enabled = isSelected;
	}
	
	public void SelectDay()
	{
		Background.mainTexture = SelectedBackgorundTex;
		DayLabel.color = SelectedColor;
		StarLabel.color = SelectedColor;
		
		// Expects at least two arrow sprites.
		ArrowIcons[0].enabled = true;
		ArrowIcons[1].enabled = true;
        
		if (PlusIcon != null) {
			PlusIcon.spriteName = "DailyReward_Plus-Green";
		}
		
		isSelected = true;
	}
	
	public void UpdateArea()
	{
		if (AreaSprite == null) return;
		
		int progress = ProgressManager.GetProgress();
		// The area index plus two: progress 23 gives 4, shown as IV with sprite
		// DailyReward_Region-04, and progress 0 gives II.
		progress = (progress / 10) + 2;
		
		// Past region X, the tile switches to a ten-star reward instead.
		if (progress > 10) {
			HideAreaUnlock();
			
			return;
		}
		
		// Proper sign names
		if (progress == 2) {
			StarLabel.text = "II";
		}
		else if (progress == 3) {
			StarLabel.text = "III";
		}
		else if (progress == 4) {
			StarLabel.text = "IV";
		}
		else if (progress == 5) {
			StarLabel.text = "V";
		}
		else if (progress == 6) {
			StarLabel.text = "VI";
		}
		else if (progress == 7) {
			StarLabel.text = "VII";
		}
		else if (progress == 8) {
			StarLabel.text = "VIII";
		}
		else if (progress == 9) {
			StarLabel.text = "IX";
		}
		else if (progress == 10) {
			StarLabel.text = "X";
		}
		
		// Pads one-digit numbers with a zero so sprite names run from 02 to 10.
		if (progress < 10) {
			AreaSprite.spriteName = "DailyReward_Region-0" + progress.ToString();
		}
		else {
			AreaSprite.spriteName = "DailyReward_Region-" + progress.ToString();
		}
	}
	
	private void HideAreaUnlock()
	{
		StarLabel.text = "x10";
		AreaSprite.enabled = false;
		AreaBackground.enabled = false;
		LockTexture.enabled = false;
		SmallStar.spriteName = "DailyReward_Star-Small";
		BackupStarContainer.SetActive(true);
		PlusIcon.enabled = true;
	}
}

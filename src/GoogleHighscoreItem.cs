/*
 * One leaderboard row. Set fills in the place, name and formatted score and highlights the row
 * when it is the player's own; Hide blanks the three text labels.
 */
using UnityEngine;
using System.Globalization;


public class GoogleHighscoreItem : MonoBehaviour{
	
	public UILabel PlaceLabel;
	public UILabel NameLabel;
	public UILabel ScoreLabel;
	public UISprite BackgroundOverlay;
	public UISprite HighscoreIcon;
	public Color HighscoreColor;
	
	public void Set(int place, string name, int score, bool isMine)
	{
		PlaceLabel.enabled = true;
		NameLabel.enabled = true;
		ScoreLabel.enabled = true;

		PlaceLabel.text = place.ToString () + ".";
		NameLabel.text = name;
		
		// Uses a cloned invariant format with a space as group separator, so 1234567 shows as "1
		// 234 567" on any device locale.
		NumberFormatInfo f = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone ();
		f.NumberGroupSeparator = " ";
		ScoreLabel.text = score.ToString("N0", f);
		
		BackgroundOverlay.enabled = isMine;
		HighscoreIcon.enabled = isMine;
		
		PlaceLabel.color = isMine ? HighscoreColor : Color.white;
	}
	
	/// <summary>
	/// Leaves the overlay and icon in their current state.
	/// </summary>
	public void Hide()
	{
		PlaceLabel.enabled = false;
		NameLabel.enabled = false;
		ScoreLabel.enabled = false;
	}
	
}

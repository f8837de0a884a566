/*
 * Floating score label that GuiManager spawns over a hit target. Initialize sets its text and
 * icon; after that, every frame the label fades out and drifts upward while UIFollowTarget keeps
 * it over the target. GuiManager destroys it five seconds after spawning.
 */
using UnityEngine;

public class DamageTextGui : MonoBehaviour {
	
	public UILabel scoreLabel;
	public UISprite scoreTypeSprite;


	UIFollowTarget localFollow;
	UIWidget localWidget;
	/// <summary>
	/// Time at which fading begins, one second after Start.
	/// </summary>
	float startTime;
	
	public enum ScoreType
	{
		Headshot,
		Damage,
		Hit,
		FireTrap,
		LightningTrap,
		ToxicTrap
	}
	
	void Awake()
	{
		localFollow = GetComponent<UIFollowTarget>();
		localWidget = GetComponent<UIWidget>();
		localFollow.distanceScale = false;
	}
	
	void OnDestroy()
	{
		localFollow = null;
		localWidget = null;
	}
	
	void Start () 
	{
		startTime = Time.time + 1;
	}
	
	void Update () 
	{
		UpdateAlpha();
		UpdatePosition();
	}
	
	public void Initialize(ScoreType scoreType, int score, int comboCount)
	{
		// The multiplier shows only above 1: score 50 with combo 3 displays "+50 x3", while combo
		// 1 displays "+50".
		if(comboCount > 1)
		{
			scoreLabel.text = "+" + score.ToString() + " x" + comboCount.ToString();
		}
		else
		{
			scoreLabel.text = "+" + score.ToString();
		}

		if(scoreType == ScoreType.Headshot)
		{
			scoreTypeSprite.spriteName = "IconHit_Headshoot";
		}
		else if(scoreType == ScoreType.Damage)
		{
			scoreTypeSprite.spriteName = "IconHit_Default";
		}
		else if(scoreType == ScoreType.Hit)
		{
			scoreTypeSprite.spriteName = "IconHit_Default";
		}
		else if(scoreType == ScoreType.FireTrap)
		{
			scoreTypeSprite.spriteName = "IconHit_Trap01";
		}
		else if(scoreType == ScoreType.LightningTrap)
		{
			scoreTypeSprite.spriteName = "IconHit_Trap02";
		}
		else if(scoreType == ScoreType.ToxicTrap)
		{
			scoreTypeSprite.spriteName = "IconHit_Trap03";
		}

		scoreTypeSprite.MakePixelPerfect();
	}
	
	void UpdateAlpha()
	{
		// Alpha stays 1 until startTime because Lerp clamps negative t. It reaches 0 two seconds
		// later, since t grows at half the elapsed time.
		localWidget.alpha = Mathf.Lerp(1f, 0f, (Time.time - startTime) * 0.5f );
	}
	
	void UpdatePosition()
	{
		// Raises the follow offset by 0.2 units per second.
		localFollow.Offset += Vector3.up * 0.2f * Time.deltaTime;
	}
}

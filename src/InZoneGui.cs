/*
 * Reusable marker pooled by GuiManager. Initialize picks the icon for a damage type, points a
 * UIFollowTarget at the target and shows the object; Deactivate hides it and frees it for reuse.
 * The pool checks IsActive to find a free marker.
 */
using UnityEngine;

public class InZoneGui : MonoBehaviour {
	
	public UISprite Icon;
	GameObject localObject;
	UIFollowTarget followTarget;
	bool isActive = false;
	
	public bool IsActive
	{
		get
		{
			return isActive;
		}
	}
	
	//
	// Methods
	//
	
	public void Initialize(DamageTextGui.ScoreType damageType, Transform zombieTransform, Vector3 offset)
	{
		if(localObject == null)
		{
			localObject = gameObject;
		}

		// The follow component and cameras are set up only on first use; later calls just
		// retarget.
		if(followTarget == null)
		{
			followTarget = GetComponent<UIFollowTarget>();
			followTarget.uiCamera = UICamera.currentCamera;
			followTarget.gameCamera = Camera.main;
			followTarget.distanceScale = false;
		}

		// Same sprite mapping as DamageTextGui, with Damage and Hit sharing the default icon.
		if(damageType == DamageTextGui.ScoreType.Headshot)
		{
			Icon.spriteName = "IconHit_Headshoot";
		}
		else if(damageType == DamageTextGui.ScoreType.Damage)
		{
			Icon.spriteName = "IconHit_Default";
		}
		else if(damageType == DamageTextGui.ScoreType.Hit)
		{
			Icon.spriteName = "IconHit_Default";
		}
		else if(damageType == DamageTextGui.ScoreType.FireTrap)
		{
			Icon.spriteName = "IconHit_Trap01";
		}
		else if(damageType == DamageTextGui.ScoreType.LightningTrap)
		{
			Icon.spriteName = "IconHit_Trap02";
		}
		else if(damageType == DamageTextGui.ScoreType.ToxicTrap)
		{
			Icon.spriteName = "IconHit_Trap03";
		}

		Icon.MakePixelPerfect();

		followTarget.target = zombieTransform;
		followTarget.Offset = offset;

		localObject.SetActive(true);
		// Keeps GuiManager's pool from handing this marker out again until Deactivate runs.
		isActive = true;
	}

	public void Deactivate()
	{
		localObject.SetActive(false);
		isActive = false;
	}
}

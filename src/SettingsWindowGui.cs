/*
 * Opening the window shows the cursor and plays the scale tween, and closing it hides the cursor
 * and resets the tween. The close button also saves the drag speed and sets time back to normal
 * speed.
 */
using UnityEngine;

public class SettingsWindowGui : MonoBehaviour {

	public Transform ScaleableContainer;
	public TweenScale ScaleTween;

	GameObject localObject;

	//
	// Methods
	//

	void Awake () 
	{
		localObject = gameObject;
	}

	void OnDestroy () 
	{
		localObject = null;
	}

	
	void OnEnable()
	{
		Screen.showCursor = true;
		ScaleTween.PlayForward();
	}

	void OnDisable()
	{
		Screen.showCursor = false;
		ScaleTween.ResetToBeginning();
	}

	//
	// On Press and Click
	//
	
	public void OnClickingHideSettingsWindow()
	{
		localObject.SetActive(false);
		SaveScopeSpeed();

		Time.timeScale = 1;
	}

	public void OnScopeSpeedChanged()
	{
		// Maps the slider's 0 to 1 value onto the drag speed range, so 0.5 gives the midpoint of
		// DragSpeedMin and DragSpeedMax.
		ScopeMovement.DragSpeed = Mathf.Lerp(ScopeMovement.DragSpeedMin, ScopeMovement.DragSpeedMax, UIProgressBar.current.value);
	}

	public void OnScalingDone()
	{
		ScaleableContainer.localScale = Vector3.one;
	}

	//
	// Helpers
	//

	void SaveScopeSpeed()
	{
		PlayerPrefs.SetFloat("ScopeSpeed", ScopeMovement.DragSpeed);
	}


}

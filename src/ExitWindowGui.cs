/*
 * Popup that either hides itself or quits the application.
 */
using UnityEngine;

public class ExitWindowGui : PopInWindow
{
	public void OnClickingHideExitWindow()
	{
		localObject.SetActive(false);
	}
	
	public void OnClickingExitGame()
	{
		Application.Quit();
	}
}

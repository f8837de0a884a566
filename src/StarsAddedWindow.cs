/*
 * Pop-in window that hides itself on OK and sends OnClosingStarsAddedWindow through MessagePump.
 */
using UnityEngine;

public class StarsAddedWindow : PopInWindow {
	
	//
	// Methods
	//
	
	public void OnClickingOk()
	{
		localObject.SetActive(false);
		MessagePump.Instance.SendMsg("OnClosingStarsAddedWindow", null);
	}
}

/*
 * Popup that shows the given ware text in WareLabel and hides itself on close, caching its own
 * GameObject on first Show.
 */
using UnityEngine;

public class ConfirmBuyWindow : PopInWindow {

	public UILabel WareLabel;

	public void Show(string wareString)
	{
		if(this.localObject == null)
		{
			this.localObject = base.gameObject;
		}
		localObject.SetActive(true);
		WareLabel.text = wareString;
	}
	
	public void OnPressingClose()
	{
		localObject.SetActive(false);
	}
}

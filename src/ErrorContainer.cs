/*
 * Pop-in window with default and out-of-stars panels. Its close handler, also bound to Escape,
 * resets the panel, clears the static IsActive flag, hides the object and destroys it shortly
 * after.
 */
using UnityEngine;
using System;

public class ErrorContainer : PopInWindow {

    public GameObject myLocalObject;

    enum WindowStates
	{
		Default,
		OutOfStars
	}

    new public static bool IsActive { get; private set; }

    public GameObject DefaultContainer;
    public GameObject OutOfStarsContainer;
    public ShopGui ShopObj;

    public GameObject[] WatchAdBtnContainers;
    public GameObject PayBtn;
    public GameObject WatchVideoBtn;

    Action activateCallback;

    int price = 20;
    float redirectTime = 2f;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnPressingClose();
        }
    }

    public void Show(Action activateCallback, bool isRetryWithBoomGun = false)
    {
    }

    public void OnPressingClose()
    {
        // Destruction is scheduled 0.1 seconds ahead, so the rest of this method still runs on a
        // live object.
        Destroy(gameObject,0.1f);
        SwitchState(WindowStates.Default);
        IsActive = false; 
        gameObject.SetActive(false);
    }

    void SwitchState(WindowStates newState)
    {
        DefaultContainer.SetActive(newState == WindowStates.Default);
        OutOfStarsContainer.SetActive(newState == WindowStates.OutOfStars);
    }


}

/*
 * Star counter label reached through a static Instance. Start seeds it with the saved star count,
 * and purchases overwrite it through SetStars.
 */
using UnityEngine;

public class StarBoosterGui : MonoBehaviour {
    static StarBoosterGui instance;

    public UILabel StarCounter;
    int numberOfStars = 0;
  
    public static StarBoosterGui Instance
    {
        get
        {
            return instance;
        }
    }

    public int NumberOfStars
    {
        get
        {
            return numberOfStars;
        }
    }

	void Awake () {
        instance = this;
    }
 
    void OnDestroy () {
        instance = null;
    }

    void Start()
    {
        // numberOfStars starts at 0, so adding the saved balance displays it unchanged.
        AddStars(ProgressManager.GetStars());
    }

    //
    // Methods
    //

    public void AddStars(int starsToAdd)
    {
        numberOfStars += starsToAdd;
        SetStars(numberOfStars);
    }

    /// <summary>
    /// Replaces the count instead of adding to it; BuyPowerupWindow calls this after deducting a
    /// price.
    /// </summary>
    public void SetStars(int stars)
    {
        numberOfStars = stars;
        StarCounter.text = numberOfStars.ToString();
    }

}

/*
 * Shows a once-per-day reward window and tracks a seven-step login streak in PlayerPrefs. On Awake
 * the saved "LastPlay" date is compared with today's date. The same day or a first-ever launch
 * hides the window. Otherwise a streak index from 0 to 6 is chosen, its day object is highlighted,
 * and both the date and the index are saved at once. Pressing accept then pays out for that index:
 * stars, or on the last index possibly an automatic area unlock instead.
 */
using UnityEngine;

public class DailyRewardWindow : MonoBehaviour
{
	public DailyRewardDayObject[] DayObjects;
	public Transform ScaleableContainer;
	
	/// <summary>
	/// Cached reference to this GameObject; it is assigned in Awake before CheckIfBonusApplies
	/// runs, because that method uses it to hide the window.
	/// </summary>
	private GameObject localObject;
	/// <summary>
	/// Stays -1 whenever the window was hidden in Awake, which makes GiveBonus return without
	/// paying anything.
	/// </summary>
	private int bonusDay        = -1;
	
	
	private void Awake()
	{
		localObject = gameObject;
		CheckIfBonusApplies();
	}
	
	private void OnDestroy()
	{
		localObject = null;
	}
	
	private void Start()
	{
		// Indexes the seventh entry, so DayObjects needs at least seven elements.
		DayObjects[6].UpdateArea();
	}
	
	
	public void OnPressingAcceptBtn()
	{
		GiveBonus();
		gameObject.SetActive(false);
	}
	
	public void OnScalingDone()
	{
		ScaleableContainer.localScale = Vector3.one;
	}
	
	private void CheckIfBonusApplies()
    {
        System.DateTime dateTime    = System.DateTime.Now;
        // Two-digit year, month and day joined by dashes, the same format that is saved, so the
        // equality test and the split below line up.
        string currentDate          = dateTime.ToString("yy-MM-dd");
        string savedDate            = PlayerPrefs.GetString("LastPlay");
		bool giveBonus              = false;

        if (currentDate == savedDate) 
        {
			// Already played today...
			localObject.SetActive(false);
			
			return;
		}
        else if (string.IsNullOrEmpty(savedDate)) 
        {
            // A first launch only records the date and shows nothing, so no reward can appear
            // until a later day.
            PlayerPrefs.SetString("LastPlay", currentDate);
        	localObject.SetActive(false);

			return;
		}

        string[] lastDateParts      = savedDate.Split(new char[] { '-' });
        string[] currentDateParts   = currentDate.Split(new char[] { '-' });

        int lastYearPlayed          = System.Convert.ToInt32(lastDateParts[0]);
        int lastMonthPlayed         = System.Convert.ToInt32(lastDateParts[1]);
        int lastDayPlayed           = System.Convert.ToInt32(lastDateParts[2]);

        int currentYearPlay         = System.Convert.ToInt32(currentDateParts[0]);
        int currentMonthPlay        = System.Convert.ToInt32(currentDateParts[1]);
        int currentDayPlay          = System.Convert.ToInt32(currentDateParts[2]);

		// Check year. One new year
		if (currentYearPlay == lastYearPlayed + 1 && lastMonthPlayed == 12 && lastDayPlayed == 31 && currentMonthPlay == 1 && currentDayPlay == 1) 
        {
			giveBonus = true;
		}
		// Check month. Month gone by
		else if(currentYearPlay == lastYearPlayed && currentMonthPlay == lastMonthPlayed + 1 && currentDayPlay == 1 && IsLastDayOfMonth(lastMonthPlayed, lastDayPlayed)) 
        {
			giveBonus = true;
		}
		// Check day. One new day
		else if (currentYearPlay == lastYearPlayed && currentMonthPlay == lastMonthPlayed && currentDayPlay - lastDayPlayed == 1)
        {
			giveBonus = true;
		}

		// Any gap the three rules above do not match, such as two or more days or a clock set
		// backwards, leaves day at 0 and restarts the streak; for example, last play on day 30 of
		// month 4 and today on day 1 of month 5 passes the month rule.
		int day = 0;
		
		if (giveBonus) {
			day = PlayerPrefs.GetInt("DaysOfBonus");
			day++;
			
			// Consecutive days move the saved index up by one, and after index 6 it wraps: a saved
			// 6 becomes 7 and then 0.
			if (day == 7) day = 0;
		}
		
		DailyBonus(day, currentDate);
	}
	
	private void DailyBonus(int day, string currentDate)
    {
		bonusDay = day;
		DayObjects[bonusDay].SelectDay();
		
		// Date and index are saved as soon as the window opens, before any payout, so relaunching
		// the same day hides the window whether or not accept was pressed.
		PlayerPrefs.SetString("LastPlay", currentDate);
		PlayerPrefs.SetInt("DaysOfBonus", bonusDay);
	}
	
	private bool IsLastDayOfMonth(int month, int day)
	{
		if (month == 1 || month == 3 || month == 5 || month == 7 || month == 8 || month == 10 || month == 12) {
			return (day == 31);
		}
		else if (month == 4 || month == 6 || month == 9 || month == 11) {
			return (day == 30);
		}
		else if (month == 2) {
			// February treats either 28 or 29 as its last day.
			return (day == 28 || day == 29);
		}
		
		return false;
	}
	
	private void GiveBonus()
    {
		if (bonusDay == -1) return;
			
        int starAmounts = 0;
		int progress    = ProgressManager.GetProgress();
		// Converts stored progress to the next block of ten; for example, 23 becomes 3, so the
		// unlock below writes 30.
		progress        = (progress / 10) + 1;

		// On index 6 with fewer than ten blocks, the area unlock replaces the 100-star payout, and
		// every AreaBtn in the scene refreshes itself.
		if (bonusDay == 6 && progress < 10) { // Automatically unlock area
			ProgressManager.SetProgress(progress * 10, false);

			AreaBtn[] areas = FindObjectsOfType<AreaBtn>();
			for (int i = 0; i < areas.Length; i++) {
				areas[i].SetupArea();
			}
			
			return;
		}

		switch (bonusDay) {
		    case 0: starAmounts = 15; break;
            case 1: starAmounts = 20; break;
            case 2: starAmounts = 25; break;
            case 3: starAmounts = 30; break;
            case 4: starAmounts = 50; break;
            case 5: starAmounts = 75; break;
            case 6: starAmounts = 100; break;
		}
		
		// Stars go to the on-screen counter and to the saved total separately; when not signed in,
		// the amount is also recorded as unsaved, otherwise a cloud save is started.
		StarBoosterGui.Instance.AddStars(starAmounts);
		
		int currentStars = ProgressManager.GetStars();
		currentStars += starAmounts;
		ProgressManager.SetStars(currentStars);
		
		AnalyticsManager.ReportWalletIncrease(starAmounts, "DailyReward");
		
		if (!GooglePlay.IsSignedIn) {
			ProgressManager.AddUnsavedStars(starAmounts);
		}
		else {
			GooglePlay.SaveDataToCloud();
		}
	}
}

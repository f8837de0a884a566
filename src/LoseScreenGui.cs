/*
 * Failure screen shown by GuiManager. Show stores the level id, reveals the object, shows the
 * cursor, starts the zombie animation and schedules the boom gun offer. Start reads the mission's
 * bullet and escape limits, fills in the stats, picks the failure heading, and recentres a stat
 * when it is shown alone. It also reports the failure and disables the next level button when
 * saved progress is behind. Start reads levelId and localObject, so it relies on Show having run
 * before the object's first enabled frame.
 */
using UnityEngine;
using System.Collections;

public class LoseScreenGui : MonoBehaviour {

	public UILabel LoseHeader;
    public Color FailColor;
    public GameObject BulletContainer;
    public GameObject ZombieContainer;
    public UILabel ZombieLabel;
    public UILabel BulletsLabel;
    public EndOfMissionZombie FailZombie;
    public GameObject NextLevelBtn;
    public GameObject BoomGunOffer;

    int levelId;
    GameObject localObject;

    void Start()
    {
        InitializeData();
        MessagePump.Instance.Register(localObject);
    }

    public void Show(int levelId)
    {
        this.levelId = levelId;

        if(localObject == null) localObject = gameObject;
        localObject.SetActive(true);
        Screen.showCursor = true;

        FailZombie.StartAnimation();


        StartCoroutine(DisplayBoomGunOffer());
    }

    IEnumerator DisplayBoomGunOffer()
    {
		// The offer appears 4.9 seconds after the screen opens.
		yield return new WaitForSeconds(4.9f);
        Debug.Log("display boom gun");

        //Here the Daily BoomGun is being displayed!
        if(PlayerPrefs.GetInt("ReceivedFreeBoomGun", -1) != 2)
            PlayerPrefs.SetInt("ReceivedFreeBoomGun", 1);

        // BuyPowerupWindow.Show reads the flag set just above and turns a 1 into 2. No activation
        // or error callback is supplied here.
        BoomGunOffer.GetComponent<BuyPowerupWindow>().Show(null, null, true);
	}

	void InitializeData()
	{
        bool outOfBullets = false;
        bool zombiesEscaped = false;

        // -1 means there is no bullet limit. Otherwise the remaining count is the limit minus
        // shots fired: a limit of 10 with 10 shots gives 0, which counts as out of bullets.
        if(MissionManager.Instance.BulletRestriction != -1)
        {
            int bulletAmount = MissionManager.Instance.BulletRestriction - Player.Instance.ShotsFired;
            BulletsLabel.text = bulletAmount.ToString();

            if(bulletAmount <= 0)
                outOfBullets = true;
        }
        else
        {
          
            BulletContainer.SetActive(false);
        }

        



        // -1 means there is no escape limit. Reaching the limit, for example 3/3, counts as
        // zombies escaped.
        if(MissionManager.Instance.EscapeLimit != -1)
        {
            int currentEscapes = MissionManager.Instance.CurrentEscapes;
            int maxEscapes = MissionManager.Instance.EscapeLimit;

            ZombieLabel.text = currentEscapes + "/" + maxEscapes;

            if(currentEscapes >= maxEscapes)
            {
                zombiesEscaped = true;
            }
        }
        else
        {
           
            ZombieContainer.SetActive(false);
        }


        SetLoseReason(outOfBullets, zombiesEscaped);
        PositionStats();
        AnalyticsReport();
		
        // The next level is disabled when saved progress is below this level's number.
        if(ProgressManager.GetProgress() < levelId)
		{
            ToggleNextLevelBtn(false);
        }
	}

    /// <summary>
    /// Bullets take precedence when both reasons apply. With neither, the header keeps its default
    /// text.
    /// </summary>
    void SetLoseReason(bool outOfBullets, bool zombiesEscaped)
    {
        if(outOfBullets)
        {
            BulletsLabel.color = FailColor;
            LoseHeader.text = Translator.GetText("OutOfBullets");
        }
        else if(zombiesEscaped)
        {
            ZombieLabel.color = FailColor;
            LoseHeader.text = Translator.GetText("ZombiesEscaped");
        }
    }

    void AnalyticsReport()
    {
        AnalyticsManager.ReportLevelFailed(levelId);
    }
   
    void PositionStats()
    {
        // When exactly one stat is visible it moves to the centre; when both are visible they keep
        // their layout.
        if(ZombieContainer.activeSelf && BulletContainer.activeSelf)
            return;

        if(ZombieContainer.activeSelf)
        {
            ZombieContainer.transform.localPosition =  Vector3.zero;
        }
        else
        {
            BulletContainer.transform.localPosition = Vector3.zero;
        }
    }
    
	void ToggleNextLevelBtn(bool isActive)
	{	
		// Toggles every UIImageButton on the object.
		UIImageButton[] button = NextLevelBtn.GetComponents<UIImageButton>();

		for(int i = 0 ; i < button.Length ; i++)
		{
			button[i].isEnabled = isActive;
		}
	}


	public void OnWindowDoneFading()
	{
	}
}

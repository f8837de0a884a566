/*
 * Runs the end-of-level results screen. Start reads the player's stats, works out accuracy and
 * stars, fills the labels, reports the score to HighscoreManager, builds the leaderboard rows and
 * registers with MessagePump so OnHighscoreUpdated can rebuild them. Show activates the screen and
 * picks the online or offline button variants. When the fade-in ends, OnWindowDoneFading starts
 * the scorebar animation and saves progress. Each frame, Update then advances the bar, pops the
 * stars as thresholds pass, and polls Google sign-in.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;

public class VictoryScreenGui : MonoBehaviour
{
	public CameraShake CameraShaker;
		
	public UILabel ShotsLabel;
	public UILabel HitsLabel;
	public UILabel AccuracyLabel;
	public UILabel TimeLabel;
	
	public UILabel ScorebarLabel;
	public UISprite ScorebarForeground;
	
	public GameObject[] Stars;
	
	public GameObject NextLevelBtn;
	public GameObject NextAreaBtn;
	
	public GameObject GoogleHighscoreLoggedIn;
	public GameObject GoogleHighscoreNotLoggedIn;
	
	public GameObject[] BragBtnContainers;
	public GameObject[] GoogleBtnContainers;
	
	public GoogleHighscoreItem[] HighscoreItems;
	
	private GameObject localObject;
	
	//Score calculation
	private int levelId = 0;
	private int noOfStarsEarned = 0;
	private int score = 0;
	private float shotsOnTarget = 0.0f;
	private bool hasUnlockedNewMap = false;
	private bool isLoggedInWithGoogle = false;
	
	//Scorebar
	private bool hasPlayedCheer = false;
	/// <summary>
	/// Bar width in pixels at 100% of MaxScore.
	/// </summary>
	private int scorebarWidth = 855;
	private bool isUpdatingScorebar = false;
	private float scorebarStartTime = 0.0f;
	private float scorePercentage = 0.0f;
	
	private int starCounter = 0;
	
	#region Public functions
	
	public void Show(int levelId)
	{
		this.levelId = levelId;
		
		if(localObject == null)
		{
			localObject = this.gameObject;
		}
		
		bool hasInternet = NetworkTester.IsConnected();
		// Index 0 of each pair is the offline variant and index 1 the online one.
		BragBtnContainers[0].SetActive(!hasInternet);
		BragBtnContainers[1].SetActive(hasInternet);
		GoogleBtnContainers[0].SetActive(!hasInternet);
		GoogleBtnContainers[1].SetActive(hasInternet);
		
		localObject.SetActive(true);
	}
	
	#endregion
	
	#region Callbacks
	
	public void OnWindowDoneFading()
	{
		StartScorebar();
		StoreData();
	}
	
	public void OnStarDone()
	{
		CameraShaker.Shake(0.1f, 0.01f);
		SoundManager.Instance.PlayClip(SoundManager.SoundClip.StarBang);
		starCounter++;
	}
	
	#endregion
	
	#region Unity functions
	
	private void Start()
	{
		SoundManager.Instance.MaySwitchMusic = false;
		
		InitializeData();
		
		MessagePump.Instance.Register(this.gameObject);
	}
	
	private void Update()
	{
		UpdateScorebar();		
		CheckIfLoggedIntoGoogle();
	}
	
	#endregion
	
	#region Private functions
	
	private void InitializeData()
	{
		score = (int)Player.Instance.Score;
		shotsOnTarget = Player.Instance.ShotsOnTarget;
		
		float shots = Player.Instance.ShotsFired;
		float accuracy = 0.0f;
		
		if (shots > 0.0f)
		{
			// Accuracy is capped at 100; 8 hits from 10 shots gives 80, and zero shots gives 0.
			accuracy = Mathf.Min(shotsOnTarget / shots * 100.0f, 100.0f);
		}
		
		// This local hides the field of the same name; the field is set separately in
		// StartScorebar.
		float scorePercentage = Mathf.Clamp01((float)score / MissionManager.Instance.MaxScore);
		
		// Quarter steps of MaxScore: 600 out of 1000 gives 0.6 and 2 stars.
		if (scorePercentage >= 0.75f)
		{
			noOfStarsEarned = 3;
		}
		else if (scorePercentage >= 0.5f)
		{
			noOfStarsEarned = 2;
		}
		else if (scorePercentage >= 0.25f)
		{
			noOfStarsEarned = 1;
		}
		else
		{
			noOfStarsEarned = 0;
		}
		
		// A stored progress below this level id means the level is cleared for the first time;
		// StartScorebar then enables the next-level button.
		if (ProgressManager.GetProgress() < levelId)
		{
			hasUnlockedNewMap = true;
		}
		
		ShotsLabel.text = "" + shots;
		HitsLabel.text = "" + shotsOnTarget;
		AccuracyLabel.text = accuracy.ToString("0") + "%";
		TimeLabel.text = Player.Instance.LevelTime.ToString("0");
		
		AnalyticsReport();
	
		Screen.showCursor = true;
		
		isLoggedInWithGoogle = GooglePlay.IsSignedIn;
		
		GoogleHighscoreLoggedIn.SetActive(isLoggedInWithGoogle);
		GoogleHighscoreNotLoggedIn.SetActive(!isLoggedInWithGoogle);
		
		// The score is reported before SetupHighscore so the rows already include it.
		HighscoreManager.Instance.ReportNewScore(score);
		SetupHighscore();
		
		//gifts - 09/01/2014
		if((levelId % 10) == 0)
		{
			ShowNewAreaInfo();
		}
	}
	
	private void StoreData()
	{
		// Adds the earned stars to the star total, records them for this level, and adds hits to
		// the global and per-level kill counts.
		ProgressManager.SetProgress(levelId);
		
		int currentStars = ProgressManager.GetStars();
		ProgressManager.SetStars(currentStars + noOfStarsEarned);
		ProgressManager.SetNoOfStarsForLevel(levelId, noOfStarsEarned);
		
		if (noOfStarsEarned > 0)
		{
			AnalyticsManager.ReportWalletIncrease(noOfStarsEarned, "LevelBonus");
		}
		
		int zombiesKilledTotal = PlayerPrefs.GetInt("ZombiesKilled");
		PlayerPrefs.SetInt("ZombiesKilled", zombiesKilledTotal + (int)shotsOnTarget);
		ProgressManager.IncreaseZombiesKilledForLevel(levelId, (int)shotsOnTarget);
		
		int peopleSaved = PlayerPrefs.GetInt("PeopleSaved");
		PlayerPrefs.SetInt("PeopleSaved", peopleSaved + 1);

		// Without Google sign-in the earned stars are kept as unsaved; with it, data is saved to
		// the cloud.
		if(!GooglePlay.IsSignedIn)
		{
			ProgressManager.AddUnsavedStars(noOfStarsEarned);
		}
		else
		{
			GooglePlay.SaveDataToCloud();
		}
		
		FacebookWrap.Instance.UpdateHighscore(levelId);
	}
	
	private void AnalyticsReport()
	{
		AnalyticsManager.ReportLevelCompleted(levelId, noOfStarsEarned);
	}
	
	private void SetupHighscore()
	{
		List<PlayGamesScore> highscores = HighscoreManager.Instance.HighscoreList;
		int currentRank = HighscoreManager.Instance.CurrentRank;
		
		// Rows start one place above the player: rank 5 gives index 3, so the rows show ranks 4,
		// 5, 6 and so on. Rank 1 gives index 0. This relies on the list holding rank i + 1 at
		// index i.
		int parseIndex = Mathf.Max(0, currentRank - 2);
		
		for (int i = 0; i < highscores.Count; i++)
		{
			if (i >= HighscoreItems.Length || parseIndex >= highscores.Count)
			{
				break;
			}
			
			PlayGamesScore currentScore = highscores[parseIndex];
			parseIndex++;
			// The row whose rank equals the player's rank is flagged.
			HighscoreItems[i].Set(currentScore.rank, currentScore.playerName, (int)currentScore.value, currentScore.rank == currentRank);
		}
	}
	
	private void ToggleNextLevelBtn(bool isActive)
	{
		UIImageButton[] btns = NextLevelBtn.GetComponents<UIImageButton>();
		
		for (int i = 0; i < btns.Length; i++)
		{
			btns[i].isEnabled = isActive;
		}
	}
	
	private void ShowNewAreaInfo()
	{
		NextLevelBtn.SetActive(false);
		NextAreaBtn.SetActive(true);
		
		// Region is levelId / 10, so level 20 gives region 2; region 1 also unlocks a skin and
		// records the gift.
		int region = levelId / 10;
		if(region == 1)
		{
			SkinManager.UnlockSkin(SkinManager.Skins.Medical);
			
			//Unlocked gift skin
			ProgressManager.SetReceivedDownloadGift(region);
			
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedBigValley);
		}
		else if(region == 2)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedWesternTown);
		}
		else if(region == 3)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedOpenRoad);
		}
		else if(region == 4)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedCasinoCity);
		}
		else if(region == 5)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedFirebirdCity);
		}
		else if(region == 6)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedDesertHighway);
		}
		else if(region == 7)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedHighway93);
		}
		else if(region == 8)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedOutskirts);
		}
		else if(region == 9)
		{
			GooglePlay.ReportAchievement(GooglePlay.Achievements.UnlockedSinCity);
		}
	}
	
	private void StartScorebar()
	{
		scorebarStartTime = Time.time;
		isUpdatingScorebar = true;
		scorePercentage = Mathf.Clamp01((float)score / MissionManager.Instance.MaxScore);
		
		ScorebarLabel.text = "0";
		
		SoundManager.Instance.ZSS.StartZombieScorePitch(1.0f);
		
		if(hasUnlockedNewMap)
		{
			ToggleNextLevelBtn(true);
		}
	}
	
	private void UpdateScorebar()
	{
		if (!isUpdatingScorebar)
		{
			return;
		}
		
		float timeToSpend = Time.time - scorebarStartTime;
		// LerpClamp maps scorePercentage 0..1 to speed 0.7..0.25, so a full score takes 4 seconds
		// to reach progress 1 and higher scores fill more slowly. Mathf.Lerp clamps the progress
		// at 1.
		float percentageSpent = timeToSpend * HelperFunctions.LerpClamp(0.7f, 0.25f, 0.0f, 1.0f, scorePercentage);
		
		ScorebarLabel.text = Mathf.RoundToInt(Mathf.Lerp(0.0f, score, percentageSpent)).ToString();
		
		ScorebarForeground.width = Mathf.RoundToInt(Mathf.Lerp(0.0f, scorebarWidth * scorePercentage, percentageSpent));
		
		// Star thresholds sit just below the 0.25, 0.5 and 0.75 cutoffs, and activeSelf keeps each
		// star from being added twice.
		if (!Stars[0].activeSelf && percentageSpent >= 0.24f && noOfStarsEarned >= 1)
		{
			Stars[0].SetActive(true);
			StarBoosterGui.Instance.AddStars(1);
		}
		
		if (!Stars[1].activeSelf && percentageSpent >= 0.49f && noOfStarsEarned >= 2)
		{
			Stars[1].SetActive(true);
			StarBoosterGui.Instance.AddStars(1);
		}
		
		if (!Stars[2].activeSelf && percentageSpent >= 0.74f && noOfStarsEarned >= 3)
		{
			Stars[2].SetActive(true);
			StarBoosterGui.Instance.AddStars(1);
		}
		
		// Plays the cheer once per fill when the booster's stars plus those earned here exceed 9.
		if (!hasPlayedCheer && (StarBoosterGui.Instance.NumberOfStars + noOfStarsEarned) > 9)
		{
			hasPlayedCheer = true;
			SoundManager.Instance.PlayClip(SoundManager.Instance.ZSS.Cheer);
		}
		
		// Ends when the bar is within one pixel of its target; a score of 0 ends on the first
		// frame. It snaps the final values and lets music switch again, which Start had turned
		// off.
		if((scorebarWidth * scorePercentage) - ScorebarForeground.width < 1.0f)
		{
			ScorebarLabel.text = score.ToString("0");
			ScorebarForeground.width = Mathf.RoundToInt(scorebarWidth * scorePercentage);
			isUpdatingScorebar = false;
			hasPlayedCheer = false;
			
			SoundManager.Instance.ZSS.StopZombieScorePitch();
			SoundManager.Instance.MaySwitchMusic = true;
		}
	}
	
	private void ShowStars()
	{
		if (noOfStarsEarned == 0)
		{
			return;
		}
		
		for (int i = 0; i < noOfStarsEarned; i++)
		{
			Stars[i].SetActive(true);
		}
		
		StarBoosterGui.Instance.AddStars(noOfStarsEarned);
	}
	
	/// <summary>
	/// After a sign-in made on this screen, the lists are fetched once and the panels are swapped;
	/// the flag stops repeats.
	/// </summary>
	private void CheckIfLoggedIntoGoogle()
	{
		if (isLoggedInWithGoogle)
		{
			return;
		}
		
		if (!GooglePlay.IsSignedIn)
		{
			return;
		}
				
		HighscoreManager.Instance.DownloadListsFromGoogle();
			
		GoogleHighscoreLoggedIn.SetActive(true);
		GoogleHighscoreNotLoggedIn.SetActive(false);
		isLoggedInWithGoogle = true;
	}
	
	#endregion
	
	#region More Callbacks
	
	public void OnPressingGoogleSignIn()
	{
		GooglePlay.SignIn();
	}
	
	/// <summary>
	/// The first press logs in to Facebook; a press after sign-in posts the score.
	/// </summary>
	public void OnPressingFacebookBrag()
	{
		if (!FacebookWrap.IsSignedIn)
		{
			FacebookWrap.Instance.Login();
		}
		else
		{
			FacebookWrap.Instance.Brag(score);
		}
	}
	
	#endregion
	
	#region Callback
	
	/// <summary>
	/// Receives the "OnHighscoreUpdated" message that HighscoreManager sends, through the
	/// MessagePump registration made in Start.
	/// </summary>
	private void OnHighscoreUpdated()
	{
		SetupHighscore();
	}
	#endregion
}

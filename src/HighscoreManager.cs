/*
 * Keeps a per-level leaderboard list that merges the locally stored best score with Google Play
 * top scores and player-centered scores. Instance creates a GameObject carrying this component on
 * first use. Initialize must run first: it stores the level id, seeds the list with the local
 * entry read from ProgressManager, then starts two leaderboard requests whose callbacks merge into
 * the same list. Merges and new local bests re-sort the list and broadcast "OnHighscoreUpdated"
 * through MessagePump. currentScore is the entry standing for the local player, and its value is
 * written back to ProgressManager when the component is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class HighscoreManager : MonoBehaviour
{
	private static HighscoreManager instance;
	
	private List<PlayGamesScore> highscoreList = new List<PlayGamesScore>();
	public List<PlayGamesScore> HighscoreList
	{
		get
		{
			return highscoreList;
		}
	}
	
	private int levelId = 0;
	
	private PlayGamesScore currentScore;
	public int CurrentRank
	{
		get
		{
			return currentScore.rank;
		}
	}
	
	public static HighscoreManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject tmpObj = new GameObject("HighscoreManager");
				instance = tmpObj.AddComponent<HighscoreManager>();
			}
			
			return instance;
		}
	}

	private void OnDestroy()
	{
		StoreScore();
	}
	
	#region Public functions
	
	public void Initialize(int levelId)
	{
		this.levelId = levelId;
		
		FetchScoreFromPrefs();
		DownloadListsFromGoogle();
	}
	
	/// <summary>
	/// Only a score above the current best replaces it; returns true in that case. currentScore is
	/// set by Initialize, so this needs Initialize to have run.
	/// </summary>
	public bool ReportNewScore(int score)
	{		
		if (score > currentScore.value)
		{
			currentScore.value = score;
			SortHighscoreList();
			
			return true;
		}
		
		return false;
	}
	
	public void DownloadListsFromGoogle()
	{
		GooglePlay.RequestTopScores(levelId, OnReceivedTopScores);
		GooglePlay.RequestPlayerCenteredScores(levelId, OnReceivedPlayerCenteredScores);
	}
	
	#endregion
	
	#region Private functions
	
	private void FetchScoreFromPrefs()
	{
		// ProgressManager is keyed by levelId + 1 here and in StoreScore, so the read and the
		// write use the same slot.
		int prefsScore = ProgressManager.GetScoreForLevel(levelId + 1);
		string name = "0";
		string playerName = ProgressManager.GetPlayerName();

		// When not signed in, the local entry's user id stays the literal "0" and so never matches
		// a server entry.
		if (GooglePlay.IsSignedIn)
		{
			name = GooglePlay.CurrentUserId;
		}
		
		currentScore = new PlayGamesScore(name, string.Empty, 0, 1, prefsScore, playerName);
		
		highscoreList.Add(currentScore);
	}
	
	private void SortHighscoreList()
	{
		highscoreList.Sort(delegate(PlayGamesScore lhs, PlayGamesScore rhs)
        {
           // Comparing rhs to lhs sorts by descending value: values 50, 80, 20 become 80, 50, 20
           // with ranks 1, 2, 3.
           return rhs.value.CompareTo(lhs.value);
        });
		
		for (int i = 0; i < highscoreList.Count; i++)
		{
			highscoreList[i].rank = i + 1;
		}
		
		MessagePump.Instance.SendMsg("OnHighscoreUpdated");
	}
	
	private void StoreScore()
	{
		ProgressManager.SetScoreForLevel(levelId + 1, (int)currentScore.value);
	}
	
	private void OnReceivedTopScores(IScore[] topScores)
	{
		List<PlayGamesScore> topScoresList = new List<PlayGamesScore>();
		
		for (int i = 0; i < topScores.Length; i++)
		{
			topScoresList.Add(topScores[i] as PlayGamesScore);
		}
		
		// Locates the local player among the top scores so that the player appears only once in
		// the merged list.
		PlayGamesScore entry = topScoresList.Find(e => e.userID == GooglePlay.CurrentUserId);
		
		if (entry != null)
		{
			currentScore.playerName = entry.playerName;
			ProgressManager.SetPlayerName(entry.playerName);
			
			// A higher server score replaces the local entry; otherwise the server copy is dropped
			// and the local entry stays.
			if (entry.value > currentScore.value)
			{
				highscoreList.Remove(currentScore);
				currentScore = entry;
			}
			else
			{
				topScoresList.Remove(entry);
			}
		}
		
		highscoreList.AddRange(topScoresList);
		SortHighscoreList();
	}
	
	private void OnReceivedPlayerCenteredScores(IScore[] centeredScores)
	{
		Debug.Log("Player centered scores received! ");
		
		List<PlayGamesScore> playerCenteredScores = new List<PlayGamesScore>();
		
		for (int i = 0; i < centeredScores.Length; i++)
		{
			playerCenteredScores.Add(centeredScores[i] as PlayGamesScore);
		}
		
		// Needs at least two centered scores and a list of at least five entries, since indices 3
		// and 4 are overwritten below.
		if(playerCenteredScores.Count < 2 ) return;
		
		if(highscoreList.Count < 5)	return;
		
		//Find local user
		PlayGamesScore entry = playerCenteredScores.Find(e => e.userID == GooglePlay.CurrentUserId);
		
		if(entry == null)return;
		
		//If rank is 6th and below
		if(entry.rank < 6) return; //No need to update the values

		// Keep the local best if the server has not got it yet, and drop the old local entry
		PlayGamesScore localScore = currentScore;
		// Slot 3 (fourth row) takes the first centered score and slot 4 (fifth row) the player,
		// then the old local entry is removed. The list is not re-sorted here, so these rows keep
		// the server ranks.
		entry.value = Math.Max(entry.value, localScore.value);
		currentScore = entry;
		highscoreList[3] = playerCenteredScores[0];
		highscoreList[4] = entry;
		highscoreList.Remove(localScore);
		
		MessagePump.Instance.SendMsg("OnHighscoreUpdated");
	}
	
	#endregion
}

/*
 * Keeps a lazily created singleton list of zombie characters without duplicates. The Instance
 * getter builds its own GameObject when none exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieManager : MonoBehaviour
{
	private static ZombieManager instance;
	private List<Character> listOfZombies = new List<Character>();
	
	public static ZombieManager Instance
	{
		get {
			if(instance == null)
			{
				GameObject go = new GameObject("ZombieManager");
				instance = go.AddComponent<ZombieManager>();
			}
			
			return instance;
		}
	}
	
	public List<Character> ListOfZombies
	{
		get {
			return listOfZombies;
		}
	}
	
	public void AddZombie (Character character)
	{
		// Matching by instance ID keeps a character from being added twice.
		int idOfObj = listOfZombies.FindIndex(e=>e.GetInstanceID() == character.GetInstanceID());
		if (idOfObj != -1)
			return;

		listOfZombies.Add (character);
	}
	
	
	public void RemoveZombie (Character character)
	{		
		int idOfObj = listOfZombies.FindIndex(e=>e.GetInstanceID() == character.GetInstanceID());
		// Removing a character that is not in the list does nothing.
		if(idOfObj == -1)
			return;
	
		listOfZombies.RemoveAt(idOfObj);
	}
}

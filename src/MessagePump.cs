using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Message pump. Registered receivers will be traversed in registration order
/// </summary>
public class MessagePump : MonoBehaviour 
{
	private static MessagePump instance;
	
	private List<GameObject> listeners = new List<GameObject>();
	
	public static MessagePump Instance
	{
		get 
		{ 
			if(instance == null)
			{
				GameObject go = new GameObject("MessagePump");
				instance = go.AddComponent<MessagePump>();
			}
			return instance; 
		}
	}
	
	private void OnDestroy()
	{
		instance = null;	
	}
	
	/// <summary>
	/// Register the specified GameObject.
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	public void Register(GameObject go)
	{
		GameObject obj = listeners.Find(e=>e.GetInstanceID() == go.GetInstanceID());
		if(obj != null)
		{
			return;
		}
		
		listeners.Add(go);
	}
	
	/// <summary>
	/// Remove the specified GameObject.
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	public void Remove(GameObject go)
	{
		int indexOfGO = listeners.FindIndex(e=>e.GetInstanceID() == go.GetInstanceID());
		if(indexOfGO == -1)
		{
			return;
		}
		
		listeners.RemoveAt(indexOfGO);
	}
	
	/// <summary>
	/// Sends the message to all registered listeners of the MessagePump
	/// </summary>
	/// <param name='msg'>
	/// Message.
	/// </param>
	/// <param name='parameter'>
	/// Parameter.
	/// </param>
	public void SendMsg(string msg, object parameter = null)
	{
		CleanNullObjects();

		for(int i = 0; i < listeners.Count; i++)
		{
			listeners[i].SendMessage(msg, parameter, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Cleans the null objects.
	/// </summary>
	private void CleanNullObjects()
	{
		for(int i = listeners.Count - 1; i >= 0; i--)
		{
			if(listeners[i] == null)
				listeners.RemoveAt(i);
		}
	
	}
}

using UnityEngine;

/// <summary>
/// InteractableObject is any object that can be clicked during a game mission.
/// </summary>
public class InteractableObject : MonoBehaviour
{
	/// <summary>
	/// When the object is clicked the Hit function is called.
	/// If the function returns true, the hit was successful,
	/// otherwise it returns false.
	/// </summary>
	public virtual bool Hit()
	{
		return false;
	}
}

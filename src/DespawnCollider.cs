/*
 * Destroys the root object of any character, any part of which enters this trigger.
 */
using UnityEngine;

public class DespawnCollider : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		Character tmpCharacter = other.transform.root.GetComponent<Character>();
		
		if (tmpCharacter == null)
		{
			return;
		}
		
		Destroy(tmpCharacter.gameObject);
	}
}

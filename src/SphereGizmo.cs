/*
 * Draws a blue wire sphere of radius 0.5 here in the editor.
 */
using UnityEngine;

public class SphereGizmo : MonoBehaviour 
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, 0.5f);
	}
}

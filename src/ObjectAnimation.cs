/*
 * Moves the object back and forth about its starting local position by MovementOffset times
 * sin(Time.time * Speed). For example, Speed 1 completes one cycle about every 6.28 seconds.
 */
using UnityEngine;

public class ObjectAnimation : MonoBehaviour
{
		Transform localTransform;
		Vector3 startPosition;

		public Vector3 MovementOffset = Vector3.zero;
		public float  Speed = 1;

		private void Start ()
		{
				localTransform = transform;
				startPosition = localTransform.localPosition;
		}
	

		private void Update ()
		{
				MoveObject ();
		}

		private void MoveObject ()
		{
				Vector3 destination = startPosition + MovementOffset * Mathf.Sin (Time.time * Speed);
				localTransform.localPosition = destination;
		}
}

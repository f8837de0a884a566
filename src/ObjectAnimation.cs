using UnityEngine;

public class ObjectAnimation : MonoBehaviour
{
		Transform localTransform;

		public Vector3 MovementOffset = Vector3.zero;
		public float  Speed = 1;

		private void Start ()
		{
				localTransform = transform;
		}
	

		private void Update ()
		{
				MoveObject ();
		}

		private void MoveObject ()
		{
				Vector3 destination = localTransform.localPosition + MovementOffset * Mathf.Sin (Time.time * Speed);
				localTransform.localPosition = destination;
		}
}

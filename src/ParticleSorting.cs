/*
 * Moves this object's renderer onto the Particles sorting layer.
 */
using UnityEngine;

public class ParticleSorting : MonoBehaviour
{
		private void Start ()
		{
				renderer.sortingLayerName = "Particles";

		}
}

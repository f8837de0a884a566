/*
 * On the first hit, swaps this object's Graphics child for a destroyed version and plays a
 * particle and a sound at that spot.
 */
using UnityEngine;

public class ShootableObject : InteractableObject
{
		public GameObject DestroyedObject;

		public ParticleManager.Particle ParticleOnHit;
		public SoundManager.SoundClip SoundOnHit;

		private Transform localTransform;
		private Transform graphics;
		private bool isHit = false;

		private void Awake ()
		{
				localTransform = transform;
				graphics = localTransform.Find ("Graphics");
		}

		private void OnDestroy ()
		{
				localTransform = null;
				graphics = null;
				DestroyedObject = null;
		}

		public override bool Hit ()
		{
				// Only the first hit does anything, and later hits return early.
				if (isHit) {
						return false;
				}

				isHit = true;

				GameObject destroyObj = Instantiate (DestroyedObject, graphics.position, graphics.rotation)as GameObject;
				destroyObj.transform.parent = localTransform;

				Destroy (graphics.gameObject);
				// graphics now points at the replacement, so the particle spawns at its position.
				graphics = destroyObj.transform;


				ParticleManager.Instance.SpawnParticle (ParticleOnHit, graphics.position);
				SoundManager.Instance.PlayClip (SoundOnHit);
					

				return false;
		}
}

/*
 * Spawns particle prefabs chosen by the Particle enum and destroys each one after its configured
 * lifetime. Other scripts reach it through the static Instance set in Awake, which is null before
 * Awake runs and after destruction.
 */
using UnityEngine;
public class ParticleManager : MonoBehaviour
{
		private static ParticleManager instance;

		public static ParticleManager Instance {
				get {
						return instance;
				}
		}

		public enum Particle
		{
				Blood,
				Dirt,
				StarSpark,
				Explosion,
				AcidSquirt,
				AcidOnHit,
				Lightning,
				LightningOnHit,
				FireOnHit,
				Fireworks,
				PropaneFire,
				PropaneExplosion,
				BoomGunExplosion,
		}
			
		private void Awake ()
		{
				instance = this;
		}

		private void OnDestroy ()
		{
				instance = null;
		}
	

		[System.Serializable]
		public class ParticleData
		{
				public GameObject Particle;
				public float ParticleLength = 1;
		}

		public ParticleData[] ArrayOfParticles;

		public void SpawnParticle (Particle particle, Vector3 pos)
		{
				SpawnParticle(particle, pos, Quaternion.identity);
		}
		
		public void SpawnParticle (Particle particle, Vector3 pos, Quaternion rotation)
		{
				// The enum value is used directly as an array index, so ArrayOfParticles must be
				// ordered to match Particle.
				ParticleData pData = ArrayOfParticles [(int)particle];
				Destroy (Instantiate (pData.Particle, pos, rotation), pData.ParticleLength);
		}

		public void  SpawnLocalParticle (Particle particle, Transform parent, Vector3 localPosition)
		{
				ParticleData pData = ArrayOfParticles [(int)particle];
				// The particle is spawned at the origin, then parented and placed in the parent's
				// local space.
				GameObject obj = Instantiate (pData.Particle, Vector3.zero, Quaternion.identity)as GameObject;
				Transform objTransform = obj.transform;

				objTransform.parent = parent;
				objTransform.localPosition = localPosition;

				Destroy (obj, pData.ParticleLength);
		}
}

/*
 * Tracks health for a breakable object. Once ReduceHealth drives health to zero or below, it swaps
 * the child named Graphics for a DestroyedObject instance and plays an explosion. Damage after
 * that is ignored.
 */
using UnityEngine;

public class DestructableObject : MonoBehaviour
{
	public GameObject DestroyedObject;
	
	public float StartingHealth = 100.0f;
	
	private Transform localTransform;
	private Transform graphics;
	private float currentHealth = 100.0f;
	
	private bool isDestroyed = false;
	
	public bool IsDestroyed
	{
		get
		{
			return isDestroyed;
		}
	}

	private void Awake()
	{
		localTransform = transform;
		graphics = localTransform.Find("Graphics");
	}
	
	private void OnDestroy()
	{
		localTransform = null;
		graphics = null;
		DestroyedObject = null;
	}

	private void Start()
	{
		currentHealth = StartingHealth;
	}
	
	public void ReduceHealth(float damage)
	{
		if (isDestroyed)
		{
			return;
		}
		
		currentHealth -= damage;
		
		// A hit that lands exactly on zero also destroys, e.g. 100 health and 100 damage.
		if (currentHealth <= 0.0f)
		{
			DestroyObject();
		}
	}
	
	private void DestroyObject()
	{
		isDestroyed = true;
		
		if (DestroyedObject != null)
		{
			// The wreck takes the old graphics' pose and parent, then becomes the new graphics
			// reference.
			GameObject tmpObj = Instantiate(DestroyedObject, graphics.position, graphics.rotation) as GameObject;
			tmpObj.transform.parent = localTransform;
			Destroy(graphics.gameObject);
			graphics = tmpObj.transform;
		}
		
		SoundManager.Instance.PlayClip(SoundManager.SoundClip.Explosion);
	}
}

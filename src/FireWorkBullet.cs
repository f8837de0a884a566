using UnityEngine;

// The boom gun's flying firework: it flies along the shot for as long as BoomGun waits before the blast.
public class FireWorkBullet : MonoBehaviour 
{
	private Transform localTransform;
	private Vector3 direction;
	private float flightEnd;
	
	private float speed = 40f;
	private float flightTime = 0.7f;
	
	void Awake()
	{
		localTransform = transform;
	}
	
	void Update()
	{
		localTransform.position += direction * speed * Time.deltaTime;
		
		if (Time.time >= flightEnd)
			gameObject.SetActive(false);
	}
	
	public void Reset(Vector3 origin)
	{
		gameObject.SetActive(true);
		localTransform.position = origin;
	}
	
	public void OnLaunch(Ray ray)
	{
		direction = ray.direction;
		flightEnd = Time.time + flightTime;
	}
}

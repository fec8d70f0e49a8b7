/*
 * Flies a projectile and handles its impact. Launch sets its velocity and, if lifeTime is
 * positive, schedules a timed explosion. A trigger hit cancels that timer and explodes against the
 * collider. Explode damages the first TankHealth found up the hit object's hierarchy, spawns an
 * explosion, and schedules Remove to clean up both.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public float lifeTime;
	public float destrucionTime;
	public GameObject explosionPrefab;
	public float speed;
	public float damage;
	private GameObject explosion;
	protected bool wasDestroyed;
	public void Launch (Vector3 direction)
	{
		rigidbody.velocity = direction * speed;
		if(lifeTime > 0)
		{
			Invoke("Explode", lifeTime);
		}
	}

	public void Explode (Collider other)
	{
		if(wasDestroyed)
		{
			return;
		}

		audio.Play();

		if(other)
		{
			bool foundHealth = false;
			Transform t = other.transform;
			TankHealth health = null;
			// Walks up the parents so hits on child colliders still reach the tank's health.
			while(t != null && !foundHealth)
			{
				health = t.GetComponent<TankHealth>();
				if(health != null)
				{
					foundHealth = true;
				}
				t = t.parent;
			}

			if(health)
			{
				health.Damage(damage);
			}
		}

		Vector3 p = transform.position;
		// Spawns the explosion two units behind the projectile along its forward direction.
		p -= transform.forward * 2;
		
		explosion = Instantiate(explosionPrefab, p, Quaternion.identity) as GameObject;
		
		if(other != null && explosion != null)
		{
			explosion.transform.parent = other.transform;
		}
		
		Invoke("Remove", destrucionTime);
		rigidbody.velocity = Vector3.zero;
		wasDestroyed = true;

	}

	public void Explode ()
	{
		Explode(null);
	}
	
	public void Remove () {
		Destroy(explosion);
		GetComponentInChildren<Renderer>().enabled = false;
		Destroy(gameObject, 1);
	}

	void OnTriggerEnter(Collider other) 
	{
		if(wasDestroyed)
		{
			return;
		}

		CancelInvoke("Explode");
		GetComponentInChildren<Renderer>().enabled = false;
		Explode(other);
	}
}

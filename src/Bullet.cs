using UnityEngine;

/// <summary>
/// Throwaway shot. It is either removed on contact or drops under gravity and is removed shortly
/// after.
/// </summary>
public class Bullet : MonoBehaviour {
	
	public GameObject hitParticle;
	public bool destroyOnHit;
	public float life = 0.25f;
	
	void Start () {
		//destroy itself after 3 seconds in case it does not collide with any objects
		Destroy(gameObject, 3);
	}
	
	void OnCollisionEnter(Collision collision)
	{
	
		//if the bullet should be destroyed, destroy it
		if(destroyOnHit)
		{
			Destroy(gameObject);
		}
		else
		{
			//otherwise let gravity take over the bullet
			rigidbody.useGravity = true;
			
			//show hit effect
			if(hitParticle)
			{
				// Only the first contact point places the hit effect.
				var hitPoint = collision.contacts[0];	

				var hitEffect = (GameObject)Instantiate(hitParticle);
				hitEffect.transform.position = hitPoint.point;
				
				var currentParticle = hitEffect.GetComponent<ParticleSystem>();
				currentParticle.enableEmission = true;
				
				Destroy(hitEffect, 3.0f);
			}
			
			// A bullet that survives the hit falls for life seconds (0.25 by default) before
			// removal. This replaces the 3 second fallback set in Start.
			Destroy (gameObject, life);
		}
	
	}	
	
}

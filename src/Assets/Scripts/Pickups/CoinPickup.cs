/*
 * A coin that is tossed upward with a random spread and drifts toward the main camera. It spins
 * and falls under a gravity of 35 units per second squared until it enters a trigger that is not
 * on the excluded list, then settles there. Shooting it credits the player, plays effects and
 * shows a floating +1 or +10 sprite. After that, Update switches to lifting and shrinking the coin
 * instead of moving it.
 */
using UnityEngine;

public class CoinPickup : Pickup
{
	public float y_offset = 1.4f;
	
	private float rotationRate = 200;
	private Vector3 velocity;
		
 	public ParticleSystem pickupSparkle = null;
	ParticleSystem pickupCopy;
	
	bool m_Falling = true;
	
	bool m_bTouched = false;
	float delay;
    public int creditValue = 10;
	protected override void Start()
	{
		m_bInstantHitObject = true;
		
		// The upward speed of 12 to 14 units per second is what carries the coin through colliders
		// on the way up, because OnTriggerEnter only stops it while it is descending.
		velocity = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(12,14), Random.Range(-2.5f, 2.5f));
		// This pulls the coin toward the camera by a quarter of its offset. At 10 units away, it
		// adds 2.5 units per second of drift toward the camera.
		velocity -= (transform.position - Camera.main.transform.position) * 0.25f;
		// The copy of CleanupDelay counts down after the shot, so CleanupDelay minus delay is the
		// time elapsed since the coin was touched.
		delay = CleanupDelay;
		base.Start();
	}
	
	void OnTriggerEnter(Collider other)
	{ 
		// Landing is accepted only while the coin is moving downward and still falling. Pickups,
		// enemies, their weapons, spawn points and other falling objects never stop it.
		if(velocity.y < 0 && other.GetComponent<Pickup>() == null &&
			other.GetComponent<BrainBowl>() == null &&
			other.GetComponent<Faller>()== null &&
			other.GetComponent<SpawnPointScript>()== null &&
			other.GetComponent<EnemyScript>()== null &&
			other.GetComponent<EnemyWeaponScript>()== null &&
			other.GetComponent<PointsPickup>() == null &&
			other.GetComponent<MysteryPickup>() ==null &&
			m_Falling)
		{
			//ensure we stop on our last relevant location
			transform.position -= velocity * Time.deltaTime;
			// The coin is lifted by y_offset (1.4 by default) so that it rests above the surface
			// it hit.
			transform.position = new Vector3(transform.position.x, transform.position.y + y_offset, transform.position.z);
			velocity.y = 0;
			m_Falling = false;
		}
	}
	
	protected override void Update()
	{
		if(!m_bTouched)
		{
			transform.Rotate(new Vector3(0,0,rotationRate*Time.deltaTime));
			
			if(velocity.y > -35 && m_Falling)
			{
				velocity.y -= 35 * Time.deltaTime;
				transform.position +=  velocity * Time.deltaTime;
			}
			
			base.Update();
		}
		else
		{
			delay-=Time.deltaTime;
			// Vector3.Slerp clamps t to 1. Once a second has passed since the shot, each frame
			// jumps the full 2 units up and sets the scale straight to zero.
			transform.position = Vector3.Slerp(transform.position, transform.position + new Vector3(0, 2.0f, 0), CleanupDelay - delay);
			transform.localScale = Vector3.Slerp(transform.localScale, new Vector3(0,0,0), CleanupDelay - delay);
		}
	}
	
	public override void NotifyShot(int damage, int chainCount)
	{
		// Setting m_bTouched switches Update to the rise-and-shrink branch and stops the spin and
		// fall.
		m_bTouched = true;
		m_bActive = false;
		
		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxCoinPickup");
		NUSingletonMonoBehaviour<InventoryManager>.Instance.AddCredits(creditValue);
		
		 GetComponentInChildren<ParticleSystem>().Play();
		 // Detach the particles so they don't disappear before playing
  		 GetComponentInChildren<ParticleSystem>().transform.parent =  transform.parent ;
		GameObject hitObject = new GameObject();
		hitObject.AddComponent<HitSprite>();
		hitObject.transform.localScale = new Vector3(1,1,1);
		
        // Only a value of exactly 1 gets the plus1 sprite. Every other value, including the
        // default 10, shows plus10.
        if (creditValue == 1)
            hitObject.GetComponent<HitSprite>().Configure("Materials/plus1", transform.position + transform.forward);
        else
            hitObject.GetComponent<HitSprite>().Configure("Materials/plus10", transform.position + transform.forward);
			
		Object.FindObjectOfType<GameManager>().AddCoinCount(creditValue);
		
		base.NotifyShot(damage, chainCount);
	}
}

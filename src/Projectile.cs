/*
 * An enemy projectile flies along a curved path from where it was fired toward a point just in
 * front of the player. It grows in, shrinks, and flashes three warning pulses near the end, and it
 * hurts the player if it arrives. Update reads the start, target, scale and colour values that
 * Shoot sets, so Shoot comes first. Being shot by the player schedules Explode after the player's
 * bullet travel time, and arriving also calls Explode. m_bExploded and m_bShotDown stop either
 * path from running twice.
 */
using UnityEngine;

public class Projectile : TouchableObject
{
	private const float	DEADLINE	= 1.5f;

	Vector3	m_dir;
	bool	m_bExploded;
	bool	m_bShotDown;

	public AnimationCurve	curve;

	// anim
	float	m_lifeTime;
	Vector3	origPos;
	Vector3	targetPos;
	Vector3	origScale;
	Vector3	scale;
	Color	origColor;
	Color	flashColor;
	int		flashStage;
	Vector3	rotAxis;

	//---------------------------------------------

	protected override void Start()
	{
		base.Start();
	}

	//---------------------------------------------
	
	public void		Shoot( Vector3 dir )
	{
		m_dir = dir;
		m_dir.Normalize();

		// The target stops DEADLINE units short of the player along the flight direction. For
		// example, a player at z=10 and a projectile travelling along +z give a target at z=8.5.
		targetPos	= GameObject.FindObjectOfType<PlayerCharacter>().transform.position - m_dir * DEADLINE;
		flashColor	= new Color(1.0f,0.3f,0.3f);
		flashStage = 0;

		// Scale starts at zero so the projectile grows in from nothing during the first half of
		// its flight.
		scale		= new Vector3(0,0,0);
		origScale	= transform.localScale;
		origPos		= transform.position;
		origColor	= renderer.material.color;

		// The spin axis is perpendicular to both the flight direction and the object's up vector.
		rotAxis	= Vector3.Cross(dir,transform.up);
	}

	//---------------------------------------------
	
	public override void NotifyShot( int damage, int chainCount )
	{
		// Once the projectile is exploding or already shot down, further hits give no score and
		// schedule nothing.
		if ( m_bExploded || m_bShotDown )
		{
			return;
		}

		base.NotifyShot(damage,chainCount);

		if ( gameObject && !m_bShotDown )
		{
			m_bShotDown = true;

			WeaponScript weapon = GameObject.FindObjectOfType<WeaponScript>();

			// since we are cooler under pressure we can shoot down the bullets before they hit our secret reticle plane!
			float delaytime = Vector3.Magnitude( transform.position - weapon.gameObject.transform.position )/weapon.bulletSpeed;

			// This caps the delay at 0.1 s below the bullet's travel time. For example, 20 units
			// at bulletSpeed 40 gives 0.5 s, which becomes 0.4 s.
			delaytime = Mathf.Clamp( delaytime, 0, delaytime-0.1f );

			// Explode is invoked by name, so renaming that method would silently break this
			// delayed call.
			Invoke("Explode", delaytime );
		}
	}

	//---------------------------------------------

	void PrepareExplode()
	{
	}

	/// <summary>
	/// Explode is reached from both the delayed shot-down path and arrival in Update, and the flag
	/// lets only the first one act.
	/// </summary>
	void Explode()
	{
		if ( gameObject && !m_bExploded )
		{
			m_bExploded = true;

            SoundManager.Instance.Play("Audio/SFX/sfxExplosion");

			// Only child systems named "boom" are played; the others are left alone.
			ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
			foreach( ParticleSystem sys in particles )
			{
				if ( sys.name == "boom" )
				{
					sys.Play();
				}
			}

			// Hiding the mesh and disabling the collider lets the particles play for the 0.15 s
			// before destruction without the projectile being seen or hit again.
			GetComponent<MeshRenderer>().enabled = false;
							
			GetComponent<Collider>().enabled = false;

			Destroy(this.gameObject,0.15f);
		}
	}

	//---------------------------------------------

	protected override void Update()
	{
		if ( m_bExploded ) { return; }

		// m_lifeTime is normalised flight progress, 0 at launch and 1 at the target, advanced by
		// ENEMY_PROJECTILE_SPEED per second.
		m_lifeTime += Time.deltaTime * Globals.ENEMY_PROJECTILE_SPEED;

		// move it along
		float heights	= curve.Evaluate(m_lifeTime);
		Vector3 pos		= Vector3.Lerp( origPos, targetPos, m_lifeTime );
		transform.position	= pos + new Vector3(0,heights,0);
		// The scale applied here is the one computed in the previous frame.
		transform.localScale = scale;

		// Before halfway, the scale grows by 5 per second until it reaches the original. A
		// progress of exactly 0.5 matches neither branch.
		if ( m_lifeTime < 0.5f )
		{
			if ( scale.x < origScale.x )
			{
				scale += new Vector3(5,5,5) * Time.deltaTime;
				if ( scale.x > origScale.x )
				{
					scale = origScale;
				}
			}
		}
		else if ( m_lifeTime > 0.5f )
		{
			// After halfway, the scale shrinks with progress plus a small growing term. At
			// progress 1.0 an original scale of 1 gives 0.5 + 0.125 = 0.625.
			scale = origScale/(m_lifeTime*2) + (m_lifeTime - 0.5f)*new Vector3(0.25f,0.25f,0.25f);
		}
		
		// Flash colour and the warning sound come at 0.82, 0.88 and 0.94, and the original colour
		// returns at 0.84, 0.90 and 0.96. Each branch needs the matching stage, so at most one
		// stage advances per frame.
		if ( m_lifeTime > 0.96f && flashStage == 5 ) 
		{
			flashStage++;
			renderer.material.color = origColor;
		}
		else if ( m_lifeTime > 0.94f && flashStage == 4 )
		{
			flashStage++;
			SoundManager.Instance.Play("Audio/SFX/sfxProjectileWarning");

			renderer.material.color = flashColor;
		}
		else if ( m_lifeTime > 0.90f && flashStage == 3 ) 
		{
			flashStage++;
			renderer.material.color = origColor;
		}
		else if ( m_lifeTime > 0.88f && flashStage == 2 )
		{
			flashStage++;
			SoundManager.Instance.Play("Audio/SFX/sfxProjectileWarning");
			renderer.material.color = flashColor;
		}
		else if ( m_lifeTime > 0.84f && flashStage == 1 ) 
		{
			flashStage++;
			renderer.material.color = origColor;

		}
		else if ( m_lifeTime > 0.82f && flashStage == 0 )
		{
			flashStage++;
			SoundManager.Instance.Play("Audio/SFX/sfxProjectileWarning");

			renderer.material.color = flashColor;
		}


		// ever speeding projectile goes round goes round...
		transform.Rotate( rotAxis, (150 + m_lifeTime*80)*Time.deltaTime );


		//  OH NOES!
		if ( m_lifeTime >= 1.0f ) 
		{
			// Arrival deals one hit to the player, then explodes. This happens once, because
			// Explode sets m_bExploded and the early return then skips this code.
			FindObjectOfType<PlayerCharacter>().NotifyHit(1);
			Explode();
		}

		base.Update();
	}

	//--------------------------------------------

	// remove lock-on on this if we destroy
	void OnDestroy()
	{
		m_input.RemoveLockOn(this);
	}

}

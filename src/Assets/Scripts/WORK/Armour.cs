/*
 * A piece of armour that stays attached to its parent until it is shot. The shot plays a sword
 * sound, unparents it, clears input markers and gives it a random upward velocity and spin. It
 * then tumbles, losing 0.5 of vertical speed per frame rather than per second.
 */
using UnityEngine;

public class Armour : TouchableObject  
{
	private bool m_bFalling  ;
	Vector3 velocity = new Vector3(0,0,0);
	Vector3 angularVelocity = new Vector3(0,0,0);
	protected override void Start()
	{
		m_bInstantHitObject = true;
		
		base.Start();
	}
	protected override void Update()
	{
		base.Update();
		
		if(m_bFalling)
		{
			velocity.y -= 0.5f;
			transform.position +=  velocity * Time.deltaTime;
			transform.Rotate(angularVelocity);
		}
	}
	public override void NotifyShot( int damage , int chainCount)
	{
		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxSword");	
		m_bFalling = true;
		transform.parent = null;
		m_input.ClearMarkers();
		
		
		velocity = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(10,12), Random.Range(-2.5f, 2.5f));
		angularVelocity = new Vector3(Random.Range(-5.5f, 5.5f), Random.Range(10,12), Random.Range(-5.5f, 5.5f));
	}
}

/*
 * Base for objects the player can touch to lock onto and then shoot for score. A touch adds a
 * lock-on at the object's position plus TouchOffset rotated with the object, and Update keeps that
 * point current while locked. NotifyShot clears the lock and adds PointValue scaled by chain
 * position. Subclasses overriding Start must call the base Start, which finds the PlayerInput.
 */
using UnityEngine;

public class TouchableObject : MonoBehaviour
{
	public Vector3	TouchOffset	= new Vector3(0,0,0);
    public int PointValue;
	
	protected bool	m_bInstantHitObject = false;

	protected PlayerInput	m_input;

	protected bool			m_bActive = true;
	
	protected bool	m_bLocked		= false;
	
	//------------------------------------

	protected virtual void Start()
	{
		m_input = GameObject.FindObjectOfType<PlayerInput>();
	}

	//------------------------------------

	protected virtual void Update()
	{
		if ( Globals.IsPaused() || !m_bActive ) {return;}
	
		if ( m_bLocked && m_input.IsActive() )
		{
			Vector3 offset = TouchOffset;
			// Rotating the offset keeps it fixed relative to the object as the object turns.
			offset = transform.rotation * offset;
			m_input.UpdateLockOn(this,transform.position + offset);
		}
	}

	//------------------------------------

	public virtual void NotifyTouched( Vector3 location )
	{
		if ( Globals.IsPaused() || !m_bActive ) { return; }
		if ( m_input == null )
		{
			return;
		}

		if ( !m_bLocked )
		{	// add a lock on
			if ( !m_bInstantHitObject )
			{
				Vector3 offset = TouchOffset;
				offset = transform.rotation * offset;
				m_input.AddLockOn(this,transform.position + offset);
				m_bLocked = true;
			}
			else // for special bullets that don't need to be lined up...
			{
				// Instant-hit objects skip lock-on and are shot immediately with damage 1 and
				// chain position 1.
				NotifyShot(1,1);
			}
		}
	}

	//------------------------------------------

	public virtual void SetLocked(bool value)
	{
		m_bLocked = value;
	}

	//------------------------------------------

	public virtual void NotifyShot( int damage, int chainPos )
	{
		SetLocked(false);
		// A chain position below 1 counts as 1. For example, PointValue 10 scores 30 at chain 3
		// and 10 at chain 0.
		FindObjectOfType<GameManager>().AddScore( PointValue*Mathf.Max(chainPos,1));
	}
}

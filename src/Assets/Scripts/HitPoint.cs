/*
 * Makes a target that reacts to touches and shots only while armed, and passes each hit on an
 * armed point to the BrainlingPod found on itself or the nearest ancestor. EnableHitpoint is the
 * single switch: it sets the armed flag, restarts or fades the PulseGlowBoss glow, and on disarm
 * unlocks the point and clears input markers.
 */
using UnityEngine;

public class HitPoint : TouchableObject
{
	private BrainlingPod pod	= null;
	private bool m_bEnabled		= false;
	
	public PulseGlowBoss glow;
	
	public HitPoint()
	{
	}
	
	// Use this for initialization
	void Awake()
	{
		Transform current	= transform;
		// Climbs parent transforms until one carries a BrainlingPod, so the pod can sit any number
		// of levels above this object.
		while(current != null)
		{
			if(current.GetComponent<BrainlingPod>()!=null)
				break;
				
			current	= current.parent;
		}
		pod					= current.GetComponent<BrainlingPod>();
		
		EnableHitpoint( false );
		
		if(!glow)
			glow		= GetComponentInChildren<PulseGlowBoss>();
	}
	
    protected override void Start()
    {
        base.Start();

        if (glow != null)
            glow.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
    protected override void Update()
	{
		base.Update();
	}
	
	public void EnableHitpoint( bool enable )
	{
		if(enable)
		{
			if(glow!=null)
			{
				// Deactivating first makes the glow's OnEnable run again, which restarts its
				// fade-in even when it is already visible.
				if(glow.gameObject.activeSelf)
					glow.gameObject.SetActive(false);
			
				glow.gameObject.SetActive(true);
			}

            if (m_bEnabled == false)
            {
                SoundManager.Instance.Play("Audio/SFX/sfxHitPointEnabled");
            }
		}
		else
		{
			if(m_bEnabled)
			{
				// Our gamestate relies on knowing if Hitpoints are armed
				// or locked from an otherwise unknown state.. turn this off
				// to be safe
				SetLocked(false);
				
				if( m_input != null )
					m_input.ClearMarkers();
			}
			
			if(glow != null)
				glow.DisableAndFade();
		}
		
		m_bEnabled = enable;
	}
	
	public override void NotifyTouched(Vector3 location)
	{
		if(Globals.IsPaused() || !m_bActive)
			return;
		
		if( m_input == null )
			return;
		
		if( m_bEnabled )
			base.NotifyTouched(location);
	}
	
	public override void NotifyShot(int damage, int chainCount)
	{
		if(m_bEnabled)
		{
			base.NotifyShot(damage, chainCount);
			pod.NotifyShot(damage, chainCount, this);
		}
		else
		{
			Debug.Log( this + " not enabled" );
		}
	}
}

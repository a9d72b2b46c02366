/*
 * A bomb that loops along a copy of the Path prefab and pulses in scale. It stays inactive until
 * TriggerActive is called. While inactive, touches and shots are ignored. Shooting an active bomb
 * damages the player by 1, logs BOMB_HIT and destroys the bomb, and OnDestroy removes the path
 * copy with it.
 */
using UnityEngine;

public class BombScript : TouchableObject  
{
	float m_fLifeTime;
	public float Duration = 4.0f;
	public bool pulse = true;
	
	public GameObject Path;
	GameObject m_Path;
	
	public Vector3 originalScale;
	
	float m_activeDelay = 0;
	private float m_fPulseSpeed  = 3.0f;
	
	void Awake()
	{
		// Awake runs before Start, so the bomb starts inactive before its first frame.
		m_bActive = false;
	}
	protected override void Start()
	{
		m_bInstantHitObject = true;
		originalScale = gameObject.transform.localScale;
		
		SetPath(Path);
		
		
		base.Start();
	}
	void Explode()
	{
		Object.FindObjectOfType<PlayerCharacter>().NotifyHit(1);
		NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("BOMB_HIT");
		
		// Deactivating hides the bomb immediately, because Destroy only takes effect at the end of
		// the frame.
		gameObject.SetActive(false);
		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxExplosion");
		Destroy(gameObject);
	}
	
	public void TriggerActive()
	{
		TriggerActive(0);
	}
	/// <summary>
	/// A delay of 0 activates the bomb at once, and a positive delay is counted down in Update. A
	/// negative delay is stored but is never counted down, so the bomb stays inactive.
	/// </summary>
	public void TriggerActive(float delay)
	{
		if(delay==0)
		{
			m_bActive=true;
		}	
		else
		{
			m_activeDelay = delay;
		}
	}

	void DisableProjectors()
	{
		Projector[] projectors = Object.FindObjectsOfType<Projector>();
		foreach(Projector p in projectors)
		{
			p.enabled = false;
		}
	}
	
	public void SetPath(GameObject info)
	{
		if(info == null)
			return;
		
		// Each call adds another SplineController to this object.
		SplineController spline = (SplineController)gameObject.AddComponent("SplineController");
		
		// Any earlier path copy is destroyed, so the bomb owns only one.
		if(m_Path != null)
		{
			Destroy(m_Path);
		}
		
		m_Path = (GameObject)Instantiate(info);
		
		spline.SplineRoot = m_Path;
		// The copy takes the world position and rotation of the source object.
		spline.SplineRoot.transform.position = info.transform.position;
		spline.SplineRoot.transform.rotation = info.transform.rotation;
		
		spline.Duration = Duration;
		spline.WrapMode = eWrapMode.LOOP;
		spline.AutoClose = true;
		
		spline.AutoStart = true;
	}
	
	protected override void Update()
	{
		// While projectors are switched off globally, every Projector in the scene is disabled on
		// every frame.
		if(!Globals.g_useProjectors)
		{
			DisableProjectors();
		}
		
		if(pulse)
		{
			// The scale factor 0.8 + |cos(t·3)|·0.2 stays between 0.8 and 1.0 of originalScale.
			// For example, t=0 gives 1.0 and t≈0.52 gives 0.8.
			transform.localScale = (0.8f + Mathf.Abs(Mathf.Cos(m_fLifeTime*m_fPulseSpeed) * 0.2f)) * originalScale;
		}
		
		if(m_activeDelay > 0)
		{
			m_activeDelay -= Time.deltaTime;
			if(m_activeDelay <= 0)
				m_bActive = true;
		}
		
		m_fLifeTime  += Time.deltaTime;
		base.Update();
	}
	
	void OnDestroy()
	{
		Destroy(m_Path);
	}
	
	public override void NotifyTouched(Vector3 pos)
	{
		if(m_bActive)
			base.NotifyTouched(pos);
	}
	
	public override void NotifyShot( int damage , int chainCount  )
	{
		if(m_bActive)
		{
			Explode();
			base.NotifyShot(damage, chainCount);
		}
	}
}

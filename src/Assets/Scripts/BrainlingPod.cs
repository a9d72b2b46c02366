/*
 * Runs a multi-stage boss on an island, where each bossSequence entry pairs a patrol path and
 * camera with an injury array chosen by stage index. While attacking, the boss loops its path and
 * fires at the main camera. Shooting every hit point of the current injury step within a short
 * window moves it to an injury point and opens the next step. If the injury timer runs out, it
 * returns to its path and the sequence restarts at step one. Finishing the last step sends it down
 * a death path to the next stage, and after the last stage a countdown ends in
 * GameManager.PlayerWon.
 */
using UnityEngine;
using System.Collections;

public class BrainlingPod : MonoBehaviour {
	/// <summary>
	/// ATTACKING follows the path and shoots; INJURED holds at an injury point until its timer
	/// ends; RECOVERED waits for the move back before the path resumes.
	/// </summary>
	const int ATTACKING = 0;
	const int INJURED = 1;
	const int RECOVERED = 2;

	[System.Serializable]
	public class InjuryData
	{
		public GameObject InjuryPoint;
		public float	InjuryTime;
		public HitPoint	HitPoint1;
		public HitPoint	HitPoint2;
		public HitPoint	HitPoint3;
		/// <summary>
		/// Seconds left in the window opened when the matching hit point was shot; zero means it
		/// hasn't been hit in the current window.
		/// </summary>
		public float	Hit1Expiry;
		public float	Hit2Expiry;
		public float	Hit3Expiry;
	};

	[System.Serializable]
	public class BossSequence
	{
		public GameObject	camera;
		public GameObject 	Path;
		public float		Duration;
		public GameObject	deathPath;
		public float		deathDuration;
		public string		StartMessage;
		public string		EndMessage;
		/// <summary>
		/// Seconds after the stage starts before the first injury step's hit points open; zero or
		/// less opens them at once.
		/// </summary>
		public float		introTime;
	};

	public Transform BodyRoot = null;
	public Projectile m_projectile = null;
	public Transform m_barrel = null;
	public Transform m_barrel2 = null;
	public bool bFreeze = false;
	
	bool bPlayedCrash = false;


	
	IslandScript	island;
	
	MuzzleFlashBoss	m_barrel_muzzle = null;
	MuzzleFlashBoss m_barrel_muzzle2 = null;
	
	
	public BossSequence[] bossSequence;
	public InjuryData[] injurySequence1;
	public InjuryData[] injurySequence2;
	public InjuryData[] injurySequence3;
	
	/// <summary>
	/// Indexes bossSequence and also picks the injury array; reaching the length of bossSequence
	/// starts the final countdown in Update.
	/// </summary>
	int		m_iBossIndex = 0;
	int		m_iInjuryIndex = 0;
	float	m_fInjuryTimeRemaining = 0.0f;
	bool	m_bTriggerNextSequence = false;
	
	float	SEQUENCE_DELAY = 2.5f;
	/// <summary>
	/// Counts down the wait before the next stage and, after the last stage, the countdown to the
	/// win.
	/// </summary>
	float	m_fSequenceDelay;
	
	float	m_fIntroDelay;
	
	bool	m_bTriggered = false;
	
	int		m_iBossState = ATTACKING;
	
	GameObject	m_Path = null;
	SplineController	m_spline = null;
	
	float	m_fFloat = 0.0f;
	/// <summary>
	/// Seconds of shake left after a hit; NotifyShot sets it to 0.2.
	/// </summary>
	float	m_fHit = 0.0f;
	float	floatFreq = 1.0f;
	float	floatMagnitude = 0.2f;
	float	hitFreq = 40.0f;
	float	hitMagnitude = 0.25f;
	
	float	m_fInterpTime = 0.5f;
	Vector3	m_originalPos;
	Vector3	m_targetPos;
	Vector3 m_originalRot;
	Vector3	m_targetRot;
	float	m_fAccumTime = 0.0f;
	bool	m_bInterpActive = false;

	float	SHOOT_DELAY = 1f;
	/// <summary>
	/// Seconds until the next shot; m_projCount picks the barrel and when the longer pause comes.
	/// </summary>
	float	m_projTime;
	int		m_projCount;
	
	/// <summary>
	/// Remaining passes of the current path; -1 repeats it indefinitely.
	/// </summary>
	int		m_pathLoops = 1;
	
	// Use this for initialization
	void Start () 
	{		
		m_fSequenceDelay = SEQUENCE_DELAY;

		// The first shot waits 3 seconds instead of the usual 1.
		m_projTime = SHOOT_DELAY + 2f;
		
		m_spline = (SplineController)gameObject.AddComponent("SplineController");
		SetPath(bossSequence[0].Path, bossSequence[0].Duration, -1);

		Transform current = this.transform;
		// Walks up the parents to the nearest IslandScript; the lines below assume one exists.
		for (current = this.transform; current != null && current.GetComponent<IslandScript>() == null; current = current.parent);
		
		island = current.GetComponent<IslandScript>();
		island.m_bHasBoss = true;
		
		if( !Globals.g_useProjectors )
		   DisableProjectors();
		
		// Each muzzle flash is found among the children of its barrel's parent.
		m_barrel_muzzle = m_barrel.transform.parent.GetComponentInChildren<MuzzleFlashBoss>();
		m_barrel_muzzle2 = m_barrel2.transform.parent.GetComponentInChildren<MuzzleFlashBoss>();
	}
	
	void DisableProjectors()
	{
		Projector projector = FindObjectOfType<Projector> ();
		if(projector!=null)
		{
			projector.enabled = false;
		}
	}
	
	public void StopSplineMovement()
	{
		if( m_Path != null )
		{
			Destroy (m_Path);
		}
		m_spline.Reset ();
	}
	
	/// <summary>
	/// Plays a clone of path, so that replacing it destroys only the clone and leaves the scene
	/// original intact; loops is stored in m_pathLoops.
	/// </summary>
	public void SetPath(GameObject path, float speed, int loops) {
		if (path == null) {
			return;
		}
		// Object.Destroy takes effect at the end of the frame, so when path is the current clone,
		// as UpdateSplineMovement passes it, it can still be cloned below.
		if (m_Path != null)
			Destroy (m_Path);
		m_Path = (GameObject)Instantiate (path);
		m_Path.name = "BrainlingPod_Path";
		m_Path.gameObject.transform.position = path.gameObject.transform.position;
		m_Path.gameObject.transform.parent = path.gameObject.transform.parent;
		m_Path.gameObject.transform.localScale = path.gameObject.transform.localScale;
		m_Path.gameObject.transform.rotation = path.gameObject.transform.rotation;
		m_spline.Reset();
		m_spline.SplineRoot = m_Path;
		m_spline.SplineRoot.transform.position = path.transform.position;
		m_spline.SplineRoot.transform.rotation = path.transform.rotation;
		m_spline.Duration = speed;
		m_pathLoops = loops;
		m_spline.AutoClose = false;
		m_spline.AutoStart = false;
		m_spline.HideOnExecute = false;
		m_spline.ForceStart();
	}
	
	public bool IsSplineMoving() {
		// Because && binds tighter than ||, any positive loop count reports true even between
		// passes, while -1 depends only on interpolation.
		return m_spline != null && m_spline.IsInterpolating() || m_pathLoops > 0;
	}
	
	void UpdateSplineMovement() {
		// When a pass ends, a positive count drops by one and the path replays while some remain;
		// a death path set with 1 stops after its only pass.
		if(m_spline != null && !m_spline.IsInterpolating() && m_pathLoops > 0)
		{
			m_pathLoops--;
			if(m_pathLoops > 0)
				SetPath(m_Path, m_spline.Duration, m_pathLoops);
		}
		else if(m_spline != null && !m_spline.IsInterpolating() && m_pathLoops == -1)
		{
			// effectively inturrupt the spline so that it undershoots
			SetPath(m_Path, m_spline.Duration, m_pathLoops);
		}
	}
	
	void UpdateMovement() {
		if (m_iBossState == ATTACKING) {
			UpdateSplineMovement();
		} else {
			UpdateInterpolation();
		}
	}
	
	/// <summary>
	/// Its body runs once, on the first frame the island is triggered: powerups are turned off and
	/// the first stage's intro timing begins.
	/// </summary>
	void DoTriggered()
	{
		if (!m_bTriggered) {
			FindObjectOfType<GameManager>().BossEnablePowerups(eInventoryItem.INV_NONE, false);
			m_bTriggered = true;
			
			m_fIntroDelay = bossSequence[m_iBossIndex].introTime;
			if (m_fIntroDelay <= 0.0f)
				EnableInjuryStage(m_iInjuryIndex, true);
			
			SequenceRestart();
			
			if (bossSequence[m_iBossIndex].StartMessage != string.Empty)
				island.TriggerChildren(bossSequence[m_iBossIndex].StartMessage);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!Globals.g_useProjectors ) 
		{
			DisableProjectors();
		}

		if (!island.IsTriggered())
			return;
		
		DoTriggered();
		
		// An index past the last stage means the boss is beaten, and the branch below runs the
		// final countdown.
		if (m_iBossIndex < bossSequence.GetLength(0)) {
			UpdateMovement();
			UpdateFloat();
			UpdateHit();
			UpdateInjury();
			UpdateSequence();
			UpdateShooting();
		} else {
			if (m_fSequenceDelay > 0.0f) {
				// At 0.8 seconds before the end, the crash sound plays once together with every
				// non-looping particle system.
				if( m_fSequenceDelay <= 0.8f && !bPlayedCrash )
				{
					bPlayedCrash = true;

					NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxCrash");
					foreach( ParticleSystem ps in this.GetComponentsInChildren<ParticleSystem>() )
					{
						if(!ps.loop)
						{
							ps.Play ();
						}
					}
				}

				m_fSequenceDelay -= Time.deltaTime;
				if (m_fSequenceDelay <= 0.0f) {
					FindObjectOfType<GameManager>().PlayerWon();
					island.m_bHasBoss = false;
				}
			}
		}
	}
	
	void UpdateSequence() {

		// The flag set by TriggerNextSequence waits for m_fSequenceDelay to run down from 2.5
		// seconds. The player is then sent toward a point 10 units in front of the new stage
		// camera, and the delay is reset for later use.
		if (m_bTriggerNextSequence && m_fSequenceDelay <= 0.0f) {
			if (bossSequence[m_iBossIndex].StartMessage != string.Empty)
				island.TriggerChildren(bossSequence[m_iBossIndex].StartMessage);
			
			// tell manager where to point player
			FindObjectOfType<GameManager>().SetPlayerRunning(1.0f, bossSequence[m_iBossIndex].camera.transform.position + bossSequence[m_iBossIndex].camera.transform.forward * 10.0f);
			
			m_bTriggerNextSequence = false;
			island.SetCameraPoint(bossSequence[m_iBossIndex].camera);
			m_fSequenceDelay = SEQUENCE_DELAY;
		}
		else if (m_bTriggerNextSequence) {
			m_fSequenceDelay -= Time.deltaTime;
		}
		
		// Opens the current injury step's hit points once the intro delay runs out.
		if (m_fIntroDelay > 0.0f) {
			m_fIntroDelay -= Time.deltaTime;
			
			if (m_fIntroDelay <= 0.0f) {
				EnableInjuryStage(m_iInjuryIndex, true);
			}
		}
	}
	
	void UpdateHit() {
		if (BodyRoot != null && m_fHit > 0.0f) {
			Vector3 pos = BodyRoot.transform.localPosition;
			
			// Shakes the body on x at hitFreq and on z at half that rate, by up to 0.25 units,
			// while m_fHit counts down.
			pos.x = Mathf.Sin (m_fHit * hitFreq) * hitMagnitude;
			pos.z = Mathf.Sin (m_fHit * hitFreq / 2) * hitMagnitude;
			
			BodyRoot.transform.localPosition = pos;
			
			m_fHit -= Time.deltaTime;
		}
	}

	void UpdateShooting() {
		if (bFreeze)
			return;
		
		if (m_iBossState == ATTACKING && m_projectile != null) {
			
			if (m_projTime <= 0.0f) {
				
				Projectile p = (Projectile)Instantiate(m_projectile);
				// Even counts use the first barrel and other cases the second; with neither
				// available, the shot starts from the boss position.
				if (m_barrel != null && m_projCount % 2 == 0) {
					p.transform.position = m_barrel.position;
					m_barrel_muzzle.ShootWeapon();
				}
				else if (m_barrel2 != null) {
					p.transform.position = m_barrel2.position;
					m_barrel_muzzle2.ShootWeapon();
				}
				else {
					p.transform.position = transform.position;
				}
				p.transform.parent = transform.root;
				p.Shoot (Camera.main.transform.position - p.transform.position);

				NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxShoot");



				m_projTime = SHOOT_DELAY;
				m_projCount++;
				// A 5-second pause follows every third shot: counts 0, 1 and 2 fire one second
				// apart, then count 3 waits 5 seconds.
				if (m_projCount % 3 == 0) {
					m_projTime = 5;
				}
			}
			m_projTime -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Starts a 0.5-second move of the whole boss transform, not BodyRoot, from its current pose to
	/// target; nothing starts unless BodyRoot is set.
	/// </summary>
	public void InterpTo(Transform target) {
		if (BodyRoot != null) {
			m_fAccumTime = 0.0f;
			m_bInterpActive = true;
			
			m_targetPos = target.position;
			m_originalPos = transform.position;
			
			m_targetRot = target.eulerAngles;
			m_originalRot = transform.eulerAngles;
		}
	}
	
	void UpdateInterpolation() {
		if (m_bInterpActive && (BodyRoot != null)) {
			m_fAccumTime += Time.deltaTime;
			
			// i is the fraction of m_fInterpTime elapsed, and the frame where it reaches 1 ends
			// the move.
			float i = m_fAccumTime / m_fInterpTime;
			if (i >= 1.0f)
				m_bInterpActive = false;
			
			else {
				transform.position= Vector3.Lerp(m_originalPos, m_targetPos, i);;
				transform.rotation = Quaternion.Slerp(Quaternion.Euler(m_originalRot), Quaternion.Euler(m_targetRot), i);
			}
			
		}
	}
	
	void UpdateFloat() {
		if (BodyRoot != null) {
			m_fFloat += (Time.deltaTime * floatFreq);
			
			// Wraps the phase after one sine period, about 2π, so it stays small.
			if (m_fFloat > 6.2832f) {
				m_fFloat -= 6.2832f;
			}
			
			Vector3 pos = BodyRoot.transform.localPosition;
			
			pos.y = Mathf.Sin (m_fFloat) * floatMagnitude;
			
			BodyRoot.transform.localPosition = pos;
		}
	}
	
	/// <summary>
	/// damage and chainCount don't affect the result; any shot starts the shake and is passed to
	/// HandleInjury.
	/// </summary>
	public void NotifyShot(int damage, int chainCount, HitPoint hitpoint) {
		m_fHit = 0.2f;
		HandleInjury(hitpoint);
	}
	
	/// <summary>
	/// Counts down each open window, and when one lapses its hit point is re-enabled so it must be
	/// shot again.
	/// </summary>
	void ExpireHitPoints(InjuryData injuryData) {
		if (injuryData.Hit1Expiry > 0.0f) {
			injuryData.Hit1Expiry -= Time.deltaTime;
			if (injuryData.Hit1Expiry <= 0.0f)
				injuryData.HitPoint1.EnableHitpoint(true);
		}
		if (injuryData.Hit2Expiry > 0.0f) {
			injuryData.Hit2Expiry -= Time.deltaTime;
			if (injuryData.Hit2Expiry <= 0.0f)
				injuryData.HitPoint2.EnableHitpoint(true);
		}
		if (injuryData.Hit3Expiry > 0.0f) {
			injuryData.Hit3Expiry -= Time.deltaTime;
			if (injuryData.Hit3Expiry <= 0.0f)
				injuryData.HitPoint3.EnableHitpoint(true);
		}
	}
	
	void UpdateInjury() {
		if(bFreeze)
			return;
		
		// Expire any pending hitpoints.
		switch (m_iBossIndex) {
			case 0:
				if (m_iInjuryIndex < injurySequence1.GetLength(0))
					ExpireHitPoints(injurySequence1[m_iInjuryIndex]);
				break;
				
			case 1:
				if (m_iInjuryIndex < injurySequence2.GetLength(0))
					ExpireHitPoints(injurySequence2[m_iInjuryIndex]);
				break;
				
			case 2:
				if (m_iInjuryIndex < injurySequence3.GetLength(0))
					ExpireHitPoints(injurySequence3[m_iInjuryIndex]);
				break;
		}
		
		// Time injury to the area.
		if (m_fInjuryTimeRemaining > 0.0f && m_iBossState == INJURED) {
			m_fInjuryTimeRemaining -= Time.deltaTime;
			if (m_fInjuryTimeRemaining <= 0.0f) {
				m_fInjuryTimeRemaining = 0.0f;
				// GetComponentInChildren checks the object itself first, so this is the stage
				// path's own transform, where the boss returns to.
				Transform node = bossSequence[m_iBossIndex].Path.GetComponentInChildren<Transform>();
				InterpTo(node);
				
				m_iBossState = RECOVERED;
				
				EnableInjuryStage(m_iInjuryIndex, false);
			}
		}
		else if (m_iBossState == RECOVERED) {
			// Recovery reuses the interpolation clock. Once the move back is done, the stage path
			// restarts and the injury sequence goes back to its first step.
			float i = m_fAccumTime / m_fInterpTime;
			if (i >= 1.0f) {
				SetPath(bossSequence[m_iBossIndex].Path, bossSequence[m_iBossIndex].Duration, -1);
				m_iBossState = ATTACKING;
				
				m_iInjuryIndex = 0;
				
				m_fIntroDelay = bossSequence[m_iBossIndex].introTime;
				if (m_fIntroDelay <= 0.0f)
					EnableInjuryStage(m_iInjuryIndex, true);
				
				SequenceRestart();
			}
		}
	}
	
	/// <summary>
	/// Shooting a hit point disables it and opens a window of 0.7 seconds, or 0.95 when a third hit
	/// point exists. The step succeeds only when every assigned point's window is open at once,
	/// e.g. hit the first of two, then the second within 0.7 seconds. Success moves the boss to the
	/// injury point for InjuryTime seconds and advances m_iInjuryIndex.
	/// </summary>
	bool AttemptInjuryStep(InjuryData injuryData, HitPoint hitpoint) {
		float injuryTime = 0.7f;
		
		if (injuryData.HitPoint3 != null) {
			injuryTime += 0.25f;
		}
		
		if (injuryData.HitPoint1 != null && hitpoint == injuryData.HitPoint1) {
			injuryData.Hit1Expiry = injuryTime;
			injuryData.HitPoint1.EnableHitpoint(false);
		}
		if (injuryData.HitPoint2 != null && hitpoint == injuryData.HitPoint2) {
			injuryData.Hit2Expiry = injuryTime;
			injuryData.HitPoint2.EnableHitpoint(false);
		}
		if (injuryData.HitPoint3 != null && hitpoint == injuryData.HitPoint3) {
			injuryData.Hit3Expiry = injuryTime;
			injuryData.HitPoint3.EnableHitpoint(false);
		}
		
		if ((injuryData.Hit1Expiry <= 0.0f && injuryData.HitPoint1 != null) ||
		    (injuryData.Hit2Expiry <= 0.0f && injuryData.HitPoint2 != null) ||
		    (injuryData.Hit3Expiry <= 0.0f && injuryData.HitPoint3 != null))
			return false;
		
		DoHitFX();
		
		StopSplineMovement();
		InterpTo(injuryData.InjuryPoint.transform);
		m_fInjuryTimeRemaining = injuryData.InjuryTime;
		m_iBossState = INJURED;
		
		EnableInjuryStage(m_iInjuryIndex, false);
		m_iInjuryIndex++;
		
		return true;
	}
	
	/// <summary>
	/// Zeroing the windows keeps earlier hits from counting toward a step that has just been opened
	/// or closed.
	/// </summary>
	void EnableHitPoints(InjuryData injuryData, bool enable) {
		if (injuryData.HitPoint1 != null) {
			injuryData.HitPoint1.EnableHitpoint(enable);
			injuryData.Hit1Expiry = 0.0f;
		}
		if (injuryData.HitPoint2 != null) {
			injuryData.HitPoint2.EnableHitpoint(enable);
			injuryData.Hit2Expiry = 0.0f;
		}
		if (injuryData.HitPoint3 != null) {
			injuryData.HitPoint3.EnableHitpoint(enable);
			injuryData.Hit3Expiry = 0.0f;
		}
	}
	
	void SequenceRestart() {
		DoIntroFX();
	}
	
	/// <summary>
	/// The stage index picks the injury array; stage indexes other than 0 to 2 do nothing.
	/// </summary>
	void EnableInjuryStage(int injuryIndex, bool enable) {
		switch (m_iBossIndex) {
			case 0:
				if (m_iInjuryIndex < injurySequence1.GetLength(0))
					EnableHitPoints(injurySequence1[injuryIndex], enable);
				break;
				
			case 1:
				if (m_iInjuryIndex < injurySequence2.GetLength(0))
					EnableHitPoints(injurySequence2[injuryIndex], enable);
				break;
				
			case 2:
				if (m_iInjuryIndex < injurySequence3.GetLength(0))
					EnableHitPoints(injurySequence3[injuryIndex], enable);
				break;
		}
	}
	
	/// <summary>
	/// Hits are handled while INJURED too, so the next step can be finished before the timer ends.
	/// Finishing the array ends the stage; otherwise the next step's hit points open.
	/// </summary>
	public void HandleInjury(HitPoint hitpoint) {
		
		bool bInjured = false;

		switch (m_iBossIndex) {
			case 0:
				bInjured = AttemptInjuryStep(injurySequence1[m_iInjuryIndex], hitpoint);
				
				// end of injury sequence?
				if (m_iInjuryIndex >= injurySequence1.GetLength(0)) {
					EnableInjuryStage(m_iInjuryIndex - 1, false);
					TriggerNextSequence();
				}
				
				// successfully injured?
				else if (bInjured) {
					EnableInjuryStage(m_iInjuryIndex, true);
				}
				
				break;
				
			case 1:
				bInjured = AttemptInjuryStep(injurySequence2[m_iInjuryIndex], hitpoint);
				
				if (m_iInjuryIndex >= injurySequence2.GetLength(0)) {
					EnableInjuryStage(m_iInjuryIndex - 1, false);
					TriggerNextSequence();
				}
				
				else if (bInjured) {
					EnableInjuryStage(m_iInjuryIndex, true);
				}
				
				break;
				
			case 2:
				bInjured = AttemptInjuryStep(injurySequence3[m_iInjuryIndex], hitpoint);
				
				if (m_iInjuryIndex >= injurySequence3.GetLength(0)) {
					EnableInjuryStage(m_iInjuryIndex - 1, false);
					TriggerNextSequence();
				}
				
				else if (bInjured) {
					EnableInjuryStage(m_iInjuryIndex, true);
				}
				
				break;
		}
	}
	
	/// <summary>
	/// Ends the current stage: it clears all projectiles in the scene, starts effects and sets the
	/// stage's death path for one pass. After the last stage it logs KILL_BOSS, detaches Faller
	/// children to fall, restarts m_fSequenceDelay and calls BossEnablePowerups with true.
	/// </summary>
	public void TriggerNextSequence() {
		if (bFreeze)
			return;
		
		DoFinalHitFX ();
		
		m_iInjuryIndex = 0;
		m_projCount = 0;
		
		// clear projectiles.
		Projectile[] projectiles = FindObjectsOfType<Projectile>();
		foreach (Projectile p in projectiles) {
			Destroy(p.gameObject);
		}
		// Only the first looping system that isn't already playing is started.
		foreach( ParticleSystem ps in this.GetComponentsInChildren<ParticleSystem>() )
		{
			if(!ps.isPlaying && ps.loop)
			{
				ps.Play ();
				break;
			}
		}
		StartCoroutine("Explode");
		SetPath(bossSequence[m_iBossIndex].deathPath, bossSequence[m_iBossIndex].deathDuration, 1);
		
		if (bossSequence[m_iBossIndex].EndMessage != string.Empty)
			island.TriggerChildren(bossSequence[m_iBossIndex].EndMessage);
		
		
		m_iBossIndex++;
		if (m_iBossIndex < bossSequence.GetLength(0))
			m_bTriggerNextSequence = true;
		else {
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent ("KILL_BOSS");
			AudioSource aud = GetComponentInChildren<AudioSource> ();
			if (aud != null) {
				Destroy (aud);
			}
			
			Faller[] fallers = GetComponentsInChildren<Faller> ();
			foreach (Faller faller in fallers) {
				faller.transform.parent = null;
				faller.SetFalling();
			}
			
			m_fSequenceDelay = SEQUENCE_DELAY;
			FindObjectOfType<GameManager>().BossEnablePowerups(eInventoryItem.INV_NONE, true);
		}
	}
	
	/// <summary>
	/// Makes three passes over the children; each non-looping system named boom plays with an
	/// explosion sound, 0.5 seconds apart.
	/// </summary>
	IEnumerator Explode() {
		for(int i = 0; i < 3; i++)
		{
			foreach( ParticleSystem ps in this.GetComponentsInChildren<ParticleSystem>() )
			{
				if( !ps.loop && ps.name == "boom")
				{
					ps.Play ();
					NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxExplosion");

					yield return new WaitForSeconds(0.5f);
				}
			}
		}
	}
	
	void DoIntroFX() {
		
		NUSingletonMonoBehaviour<SoundManager>.Instance.Play ("Audio/SFX/sfxBossBram");

	}
	
	void DoHitFX() {
		// A random pitch between 0.8 and 1.1 varies repeated hits.
		float pitch = UnityEngine.Random.Range(0.8f,1.1f);

		NUSingletonMonoBehaviour<SoundManager>.Instance.Play ("Audio/SFX/sfxBossHit", pitch);

	}
	
	void DoFinalHitFX() {

		NUSingletonMonoBehaviour<SoundManager>.Instance.Play ("Audio/SFX/sfxBossFinalHit");

	}
}

/*
 * Drives one enemy. It grows in from zero scale, follows a cloned spline path for a set number of
 * passes, and plays continuous or one-shot animator triggers. NotifyShot adds damage, pauses
 * movement and spawns a pickup. Update compares the damage total with Health, runs PrepareDeath at
 * once to stop movement and count the kill, and schedules Death to match the travel time of the
 * WeaponScript's bullet. Other code sets the path with SetPath, the weapon with SetWeapon and
 * animations with SetAnim, and can poll IsMoving, IsAnimComplete and DoingHit.
 */
using UnityEngine;

public class EnemyScript : TouchableObject {
	
	public string          WeaponBone;
	public int             Health           = 1;
	public float           FireSpeed        = 1.0f;
	public Pickup          pickup;
	public Pickup          pickup2;
	public string          TrackingEvent;

	public GameObject      DeathObject;

	private bool           m_bDeathTriggered;
	private bool           m_bDisabled;
	private int            m_iHit;
	private float		   m_fHitTimer;
	private GameObject     m_Path;
	private bool           m_bCanShoot;
	private bool           m_bAlive = true;
	private Animator       anim;
	private float          m_fShootTime;
	private SplineController m_spline;
	private EnemyWeaponScript m_currentWeapon;
	private string         currentAnim = string.Empty;
	private string         singleAnim = string.Empty;
	private GameObject m_hitImage;
	private const float SHOOTINTERVAL = 3.0f;
	private bool m_bAnimStarted;
	private int m_pathLoops;
	private Vector3 m_originalScale;

	private void Awake() {
		m_spline = (SplineController)gameObject.AddComponent("SplineController");
		m_originalScale = transform.localScale;

		//Random heads
		float rand = Random.Range(0.0f, 1.0f);
		// The hat and the shades are each hidden with 95% odds, so each shows on about one enemy
		// in twenty, independently of the other.
		Transform mesh_hat = transform.Find("hip/spine01/spine02/head/brainling_cap");
		if(mesh_hat != null && rand < 0.95f)
			mesh_hat.gameObject.SetActive(false);
		Transform mesh_shades = transform.Find("hip/spine01/spine02/head/brainling_shades");
		rand = Random.Range(0.0f, 1.0f);
		if(mesh_shades != null && rand < 0.95f)
			mesh_shades.gameObject.SetActive(false);

		if(Globals.g_useProjectors == false)
			DisableProjectors();
	}
	private void DisableProjectors()
	{
		// Finds every Projector in the scene, not only this enemy's.
		Projector[] projs = FindObjectsOfType<Projector>();
		foreach(Projector p in projs)
		{
			p.enabled = false;
		}
	}
	protected override void Start() {
		TouchOffset  = new Vector3(0, 1, 0);
		anim         = GetComponent<Animator>();
		m_fShootTime = SHOOTINTERVAL;
		// Starting at zero scale lets Update grow the enemy in to m_originalScale.
		transform.localScale = new Vector3(0,0,0);
		base.Start();
	}
	
	public void SetWeapon(EnemyWeaponScript weapon) {
		
		m_currentWeapon = weapon;
		
		Transform[] trans = transform.GetComponentsInChildren<Transform>();
		foreach (Transform t in trans)
		{
			// Every child whose name equals WeaponBone receives the weapon, so with duplicates the
			// last match wins. With no match the weapon keeps its parent but is still stored.
			if (t.name == WeaponBone)
			{
				m_currentWeapon.transform.parent = t;
				m_currentWeapon.transform.position = t.position;
				m_currentWeapon.transform.localRotation = Quaternion.identity;
			}
		}
	}

	public void DisableEnemy() {
		m_bDisabled = true;
	}

	public bool IsAlive() { 
		return m_bAlive; 
	}

	public void SetPath(GameObject path, float speed, int loops) {

		if (path == null) {
			return;
		}

		if (m_Path != null) {
			Destroy(m_Path);
		}

		// Cloning gives this enemy its own copy, which Death destroys without touching the object
		// passed in.
		m_Path = (GameObject)Instantiate(path);
		m_Path.transform.position			= path.transform.position;
		m_Path.transform.parent				= path.transform.parent;
		m_Path.transform.localScale			= path.transform.localScale;

		m_spline.Reset();
		m_spline.SplineRoot					= m_Path;
		m_spline.SplineRoot.transform.position	= path.transform.position;
		m_spline.SplineRoot.transform.rotation	= path.transform.rotation;
		m_spline.Duration					= speed;
		m_pathLoops							= loops;
		m_spline.AutoClose					= false;
		m_spline.AutoStart					= false;
		m_spline.HideOnExecute				= false;
		m_spline.ForceStart();
	}

	public override void NotifyShot(int damage, int chainCount) {

		// Gives one second of hit reaction: Update pauses the spline until this runs out, and
		// IsAnimComplete reports true meanwhile.
		m_fHitTimer = 1.0f;

		if (anim) {
			anim.SetBool("Hit", true);
		}

		base.NotifyShot(damage, chainCount);

		//Instantiate a bonus
		Pickup bonus;
		// Even odds between the two pickup prefabs, so both must be assigned.
		if ( Random.Range(0.0f, 1.0f) > 0.5f)
		{
			bonus = (Pickup)Instantiate(pickup);
		}
		else
		{
			bonus = (Pickup)Instantiate(pickup2);
		}
		bonus.transform.position = transform.position;
		bonus.transform.parent = transform.parent;
		ShowDamage(damage);
		// Damage accumulates, and Update starts death once the total reaches Health. With Health
		// 3, two hits of 1 leave the enemy alive, and any further hit kills it.
		m_iHit += damage; 
	}

	private bool CanFire() {
		m_fShootTime += Time.deltaTime;
		if (m_currentWeapon != null && !m_currentWeapon.IsShooting() && !m_bDeathTriggered && !m_bDisabled && m_bCanShoot && m_fShootTime >= SHOOTINTERVAL) {
			return true;
		}
		return false;
	}

	public void SetAnim(string animName, bool bContinous) {

		// A continuous animation is stored and re-triggered by Update every frame while the enemy
		// is alive; switching clears the old trigger so it does not fire again.
		if (bContinous) {

			if (currentAnim != string.Empty) {
				if (animName != currentAnim && anim != null ) {
					anim.ResetTrigger(currentAnim);
				}
			}
			currentAnim = animName;
			singleAnim = string.Empty;
		}
		else {
			// A one-shot trigger fires once and resets tracking, so IsAnimComplete can watch for
			// its state to start and then end.
			currentAnim = string.Empty;
			m_bAnimStarted = false;
			singleAnim = animName;
			if (anim) {
				anim.SetTrigger(animName);
			}
		}
	}

	public bool IsAnimComplete() {

		if (m_fHitTimer > 0.0f) {
			return true;
		}

		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
		// Completion takes two steps: the state must first become singleAnim, and a later call
		// must then find it gone. A clip that is never entered never completes.
		if (!m_bAnimStarted) {
			m_bAnimStarted = info.IsName(singleAnim);
		}
		else {
			if (!info.IsName(singleAnim)) {
				return true;
			}
		}
		return false;
	}

	public bool IsMoving() {
		// Still counts as moving between passes, while m_pathLoops is above zero.
		return ((m_spline != null && m_spline.IsInterpolating()) || m_pathLoops > 0);
	}

	private void UpdateMoving() {
		if (m_spline != null && !m_spline.IsInterpolating() && m_pathLoops > 0) {
			// With loops set to 3 the path runs three times: each finished pass drops the count to
			// 2, then 1, then 0, and only a nonzero count restarts it. Destroy in SetPath is
			// deferred to the end of the frame, so cloning m_Path there still works.
			m_pathLoops--;
			if (m_pathLoops > 0) {
				SetPath(m_Path, m_spline.Duration, m_pathLoops);
			}
		}
	}
	
	public bool DoingHit()
	{
		if(m_fHitTimer > 0)
		{
			return true;
		}
		return false;
	}

	protected override void Update() {
		base.Update();

		if(Globals.g_useProjectors == false)
			DisableProjectors();

		if (anim != null) {
			AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Fire"))
			{
				// Fire plays faster with difficulty: FireSpeed times 1 + difficulty/3, capped at
				// 1.8. A difficulty of 1 gives 1.33, and 2.4 or more reaches the cap.
				anim.speed = FireSpeed * Mathf.Min(1.8f, 1.0f + Globals.m_fDifficulty/3.0f);
			}
			else
			{
				anim.speed = 1.0f;
			}
		}

		if(GetComponentsInChildren<Armour>().Length > 0)
		{
			// The base-class active flag stays off while any Armour component remains on this
			// enemy or its children.
			m_bActive = false;
		}
		else
		{
			m_bActive = true;
		}

		if (transform.localScale.x < m_originalScale.x)
		{
			// Grows by three times the full scale per second and so reaches it in about a third of
			// a second. It then snaps to the exact size so it never overshoots; only x is
			// compared.
			transform.localScale = (m_originalScale * Time.deltaTime * 3)+ transform.localScale;
			if (transform.localScale.x > m_originalScale.x)
			{
				transform.localScale = m_originalScale;
			}
		}

		if (m_bAlive) {

			if (currentAnim != string.Empty) {
				if (anim != null) {
					anim.SetTrigger(currentAnim);
				}
			}

			UpdateMoving();
		}

		if (m_fHitTimer > 0.0f) {
			m_spline.SetPaused(true);
			m_fHitTimer -= Time.deltaTime;

			if (m_fHitTimer <= 0.0f) {
				m_spline.SetPaused(false);
			}
		}

		if (m_iHit >= Health) {

			// The flag set in PrepareDeath keeps Death from being scheduled again on later frames.
			if (m_bDeathTriggered == false) {

				PrepareDeath();

				// Figure out when the bullet should hit
				WeaponScript weaponScript = FindObjectOfType<WeaponScript>();
				float hitTime = Vector3.Magnitude(transform.position - weaponScript.gameObject.transform.position)/weaponScript.bulletSpeed;
				// Clamping to hitTime minus 0.1 makes death land just before the computed arrival.
				// For example, 20 units at speed 40 gives 0.5, so Death runs after 0.4 seconds.
				hitTime = Mathf.Clamp(hitTime, 0, hitTime-0.1f);
			
				Invoke("Death", hitTime);
			}
		}
	}
	void ShowDamage(int damage)
	{
		GameObject obj = new GameObject();
		obj.AddComponent<HitSprite>();
		obj.transform.localScale = new Vector3(1,1,1);
		// Damage of 1, 2 and 3 each picks its own hit sprite, placed at the touch offset and 2.5
		// units forward.
		if (damage == 1)
			obj.GetComponent<HitSprite>().Configure("Materials/hit", transform.position + TouchOffset + transform.forward*2.5f);
		else if (damage == 2)
			obj.GetComponent<HitSprite>().Configure("Materials/hit2", transform.position + TouchOffset + transform.forward*2.5f);
		else if (damage == 3)
			obj.GetComponent<HitSprite>().Configure("Materials/hit3", transform.position + TouchOffset + transform.forward*2.5f);
	}
	void PrepareDeath()
	{
		//Stop any active spline on the enemy such as a bounce
		if (TrackingEvent != string.Empty)
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent(TrackingEvent);
		
		SplineController spline = gameObject.GetComponent<SplineController>();
		if (spline != null)
			spline.Reset();
		
		// Clearing m_bAlive stops Update from re-triggering animations and advancing path passes,
		// and m_bDeathTriggered blocks AnimFire from shooting.
		m_bDeathTriggered = true;
		m_bAlive = false;

		FindObjectOfType<GameManager>().AddBrainlingDeath(1);

		if ((m_currentWeapon != null)) {
			m_currentWeapon.gameObject.SetActive(false);
		}
	}
	public void Death()
	{
		Faller[] fallers = GetComponentsInChildren<Faller>();
		foreach(Faller f in fallers)
			f.SetFalling();

		//Make sure we don't repeat the last random sound :)
		int rand = Random.Range(0,10);
		// Random.Range with ints excludes the upper bound, so it gives 0 to 9. Rerolling avoids
		// repeating the clip of the previous death of any enemy, since lastDeath is shared.
		while (rand == Globals.lastDeath)
			rand = Random.Range(0,10);

		Globals.lastDeath = rand;
		//Play death sound
		switch(rand){
		case 0:
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death01", Random.Range(0.8f,1.1f));
			break;
		case 1:
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death02", Random.Range(0.8f,1.1f));
			break;
		case 2:		
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death03", Random.Range(0.8f,1.1f));
			break;
		case 3:		
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death04", Random.Range(0.8f,1.1f));
			break;
		case 4:		
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death05", Random.Range(0.8f,1.1f));
			break;
		case 5:		
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death06", Random.Range(0.8f,1.1f));
			break;
		case 6:	
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death07", Random.Range(0.8f,1.1f));
			break;
		case 7:		
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death08", Random.Range(0.8f,1.1f));
			break;
		case 8:		
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death09", Random.Range(0.8f,1.1f));
			break;
		case 9:		
			NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Death10", Random.Range(0.8f,1.1f));
			break;
		}

		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/SFXPoof");

		// Turn off the animation controller
		gameObject.GetComponent<Animator>().enabled = false;

		// Turn off the collider
		gameObject.GetComponent<CapsuleCollider>().enabled = false;

		// Hide the meshes
		SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer render in renderers)
			render.enabled = false;

		//Start the effect
		Instantiate(DeathObject, transform.position, Quaternion.identity);
		// The enemy object is destroyed half a second after the effect spawns, and the effect
		// itself is a separate instance.
		Invoke("RemoveDeathObject", 0.5f);

		// Destroy the placer's Path
		Destroy(m_Path);
	}
	private void RemoveDeathObject() {
		Destroy(gameObject);
	}

	public void AnimFire() {
		if (anim == null) {
			return;
		}
		// Shoots only while the base layer is in the Fire state and death has not begun.
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Fire")) {
			if (m_currentWeapon != null && !m_bDeathTriggered) {
				m_currentWeapon.ShootWeapon();
			}
		}
	}
}

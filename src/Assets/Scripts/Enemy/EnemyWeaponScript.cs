/*
 * Spawns a projectile from the muzzle, or from the object itself, aimed at the main camera. It
 * plays a shot sound and shows the muzzle's first child as a flash for 0.1 seconds.
 */
using UnityEngine;

public class EnemyWeaponScript : MonoBehaviour {
	
	public Projectile      m_projectile;
	public GameObject      muzzle;		
	private Projectile     m_projInstance;
	private GameObject muzzleFlash;
	void Start () {
		if(muzzle && muzzle.transform.childCount > 0)
		{
			Transform child = muzzle.transform.GetChild(0);
			muzzleFlash = child.gameObject;
			muzzleFlash.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only one projectile is tracked, and this stays true until that instance is destroyed, since
	/// Unity objects compare equal to null once destroyed.
	/// </summary>
	public bool IsShooting() {
		return m_projInstance != null;
	}

	public void ShootWeapon() {
		m_projInstance = (Projectile)Instantiate(m_projectile);
		Vector3 pos = (muzzle ? muzzle.transform.position : transform.position);
		m_projInstance.transform.position    = pos;
		m_projInstance.transform.parent      = transform.root;
		m_projInstance.Shoot(Camera.main.transform.position - m_projInstance.transform.position);

		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxShoot");
	
		if(muzzleFlash)
		{
			muzzleFlash.SetActive(true);
			Invoke("HideMuzzleFlash", 0.1f);
		}
	}
	
	protected void HideMuzzleFlash()
	{
		if(muzzleFlash)
			muzzleFlash.SetActive(false);
	}

	void Update () {
	}
	

}

/*
 * The player holds health, a stacking shield and invincibility, and fires at targets queued
 * through AddTarget. ShootTargets shoots a single target at once. Two or more targets are handled
 * by a coroutine that disables input and fires at each one 0.2 seconds apart, with rising sound
 * pitch and a combo sprite. NotifyHit takes damage from the shield first, then from health, and
 * reports changes through OnPlayerHealthChanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerCharacter : MonoBehaviour 
{
	public GameObject invincibleMesh = null;
	
	/// <summary>
	/// The list is created in Start, so AddTarget or ShootTargets called before Start would hit a
	/// null list.
	/// </summary>
	List<TouchableObject> m_targets;

	private Target m_ArmTarget = null;
	private Vector3 m_ArmTargetPos;
	public PlayerHealthChangedCallback OnPlayerHealthChanged;
	
	private bool m_bInterp = false;
	bool m_bAlive = true;
	
	WeaponScript Weapon;
	
	bool m_bInvincible = false;
	int m_shield = 0;
    public bool shield {get { return m_shield >0; } }
	int m_health = 0;
	
	void Start () 
	{
		m_targets = new List<TouchableObject>();
		//Turn off the child meshes of the target
 		m_ArmTarget = GetComponentInChildren<Target>(); 
		// The target marker and all meshes under the arm target are hidden.
		m_ArmTarget.target_obj.GetComponent<MeshRenderer>().enabled = false;
		foreach(MeshRenderer mesh in m_ArmTarget.GetComponentsInChildren<MeshRenderer>())
		{
			mesh.enabled = false;
		}
		
		if(Camera.main != null)
		{
			// The arm target position is only applied to the marker while m_bInterp is set.
			m_ArmTargetPos = transform.position + Camera.main.transform.forward * -20.0f;
		}
	}
	public void AddOnHealthCallback(PlayerHealthChangedCallback callback)
    {
        OnPlayerHealthChanged += callback;
        // The whole delegate is invoked, so existing listeners are called again along with the new
        // one, which receives the current values at once.
        OnPlayerHealthChanged(m_health, m_shield);
    }
	public void SetHealth(int health)
	{
		m_health = health;
		if(OnPlayerHealthChanged != null)
            OnPlayerHealthChanged(m_health, m_shield);
	}
	public int GetHealth()
	{
		return m_health;
	}
	public void SetWeapon( WeaponScript weapon)
	{
		Weapon = weapon;
	}
	
	/// <summary>
	/// With no targets, nothing happens. A single null entry is cleared without a shot. A single
	/// live target is shot immediately with a chain count of 0.
	/// </summary>
	public void ShootTargets()
	{
		if(m_targets.Count > 1)
		{
			 StartCoroutine("ContinueShoot");
		}
		else if(m_targets.Count > 0 && m_targets[0] == null)
		{
			m_targets.Clear();
		}
		else if(m_targets.Count > 0)
		{
			m_ArmTargetPos = m_targets[0].transform.position;
			m_ArmTarget.target_obj.transform.position = m_ArmTargetPos;
			Weapon.Shoot(m_ArmTarget.target_obj.transform.position + m_targets[0].TouchOffset);
			m_targets[0].NotifyShot(Weapon.GetDamage(), 0);
			m_targets.Clear();
		}
	}
	
	/// <summary>
	/// Input is disabled for the whole chain and re-enabled only if the player survived it.
	/// </summary>
	IEnumerator ContinueShoot()
	{
		Object.FindObjectOfType<PlayerInput>().DisableInput();
		
		m_bInterp = true;
		int i = 0;
		foreach(TouchableObject t in m_targets)
		{
			if(t != null)
			{
				m_ArmTargetPos = t.gameObject.transform.position;
			// The wait lets Update move the marker to this target before the shot. Null entries
			// skip both the wait and the shot.
			yield return new WaitForSeconds(0.2f);
			}
			i++;
			if(t!=null)
			{
				// Here i counts every entry, including nulls. The pitch rises from 0.7 at i=1 to a
				// cap of 1.1 at i=5.
				float pitch = Mathf.Min(1.1f, i/10.0f + .6f);
				// The long sound and the combo sprite play only when the last entry is not null.
				if(i == m_targets.Count)
				{
					NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxComboLong", pitch);
					SpawnComboSprite(i);
				}
				else
				{
					NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxCombo", pitch);
				}
				
				Weapon.Shoot(m_ArmTarget.target_obj.transform.position + t.TouchOffset);
				t.NotifyShot(Weapon.GetDamage(), i);
			}
		}
		
		if(m_bAlive)
			Object.FindObjectOfType<PlayerInput>().EnableInput();
		
		m_targets.Clear();		
		
		m_bInterp = false;
	}
	
	/// <summary>
	/// The sprite is placed 2 units in front of the camera and 0.1 below it, and parented to the
	/// camera. Counts 2 to 5 each have their own material and event, and any other count uses
	/// combo6.
	/// </summary>
	void SpawnComboSprite(int hitcount)
	{
		Vector3 spawnPos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
		spawnPos += Camera.main.transform.forward * 2.0f;
		spawnPos -= Camera.main.transform.up * 0.1f;
		
		GameObject obj = new GameObject();
		obj.AddComponent<HitSprite>();
		obj.transform.parent = Camera.main.transform;
		obj.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		switch(hitcount)
		{
		case 2:
			obj.GetComponent<HitSprite>().Configure("Materials/combo2", spawnPos,1.0f,1.0f);
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("COMBO_2");
			break;
		case 3:
			obj.GetComponent<HitSprite>().Configure("Materials/combo3", spawnPos,1.0f,1.0f);
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("COMBO_3");
			break;
		case 4:
			obj.GetComponent<HitSprite>().Configure("Materials/combo4", spawnPos,1.0f,1.0f);
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("COMBO_4");
		    break;
		case 5:
			obj.GetComponent<HitSprite>().Configure("Materials/combo5", spawnPos,1.0f,1.0f);
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("COMBO_5");
		    break;
		default:
			obj.GetComponent<HitSprite>().Configure("Materials/combo6", spawnPos,1.0f,1.0f);
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("COMBO_6");
		    break;
		}
	}
	
	/// <summary>
	/// The screen flash and the loss of the perfect run happen even while the player is invincible.
	/// </summary>
	public void NotifyHit(int damage)
	{
		Globals.FlashScreen();
		Object.FindObjectOfType<GameManager>().m_bPerfectRun = false;
		
		//Take Damage
		if(!m_bInvincible)
		{
			
			// A shield point absorbs the whole hit, whatever the damage.
			if(m_shield > 0)
			{
				Globals.gFCameraShakeTime = 0.2f;
				m_shield--;
				NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxPocketProtectorOff");
				if (OnPlayerHealthChanged != null)
					OnPlayerHealthChanged(m_health, m_shield);
			}
			else
			{
				int health = GetHealth();
				health-= damage;
				SetHealth(health);
				// For example, health 1 with damage 1 reaches 0 and reports death without a camera
				// shake, while health 3 drops to 2 and shakes.
				if(health <= 0)
				{
					m_bAlive = false;
					Object.FindObjectOfType<GameManager>().PlayerDied();
				}
                else
                {
                Globals.gFCameraShakeTime = 0.2f;
                }
				
			}
		}
	}
	
	public void AddShield()
	{
		m_shield++;
		if (OnPlayerHealthChanged != null)
			OnPlayerHealthChanged(m_health, m_shield);
	}
	
	public void SetInvincible(bool status)
	{
		m_bInvincible = status;
		if(m_bInvincible)
		{
			// The aura is found by its child name, so repeated calls with true create only one.
			Transform t = transform.FindChild("Invincible");
			if(!t)
			{
				GameObject obj = (GameObject)Instantiate(invincibleMesh);
				obj.name = "Invincible";
				obj.transform.parent = this.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = new Vector3(1,1,1);
			}
		}
		else
		{
			Transform t =  transform.FindChild("Invincible");
			if(t)
				Destroy(t.gameObject);
		}
	}
	
	public void AddTarget(TouchableObject obj)
	{
		 m_targets.Add(obj);
	}
	
	void Update()
	{
		// The pocket protector power-up is offered only while the player has no shield.
		if(m_shield <= 0 )
			Object.FindObjectOfType<GameManager>().EnablePowerups( eInventoryItem.INV_POWERUP_POCKET_PROTECTOR ,true);
		else
			Object.FindObjectOfType<GameManager>().EnablePowerups( eInventoryItem.INV_POWERUP_POCKET_PROTECTOR ,false);
		
		if(m_bInterp)
		{
			m_ArmTarget.target_obj.transform.position = m_ArmTargetPos;
		}
	}
	
}
/// <summary>
/// Receives the current health and the number of shield points.
/// </summary>
public delegate void PlayerHealthChangedCallback(
	int health,
	int shield
	);

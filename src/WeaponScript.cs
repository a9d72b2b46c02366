using UnityEngine;

/*
 * WeaponScript
 * 
 * The player's gun: its damage is the weapon's purchased level, and a shot
 * is a bullet fired from the muzzle at the target at bulletSpeed.
 */
public class WeaponScript : MonoBehaviour
{
	public Bullet bullet;
	public Transform muzzle;
	public float bulletSpeed = 50.0f;

	private int m_iDamage = 1;

	public void Configure(eInventoryItem weapon)
	{
		m_iDamage = Mathf.Max(1, InventoryManager.Instance.IsInventoryPurchased(weapon));
	}

	public void Shoot(Vector3 target)
	{
		Vector3 start = muzzle != null ? muzzle.position : transform.position;
		Vector3 direction = (target - start).normalized;
		Bullet shot = (Bullet)Instantiate(bullet, start, Quaternion.LookRotation(direction));
		shot.rigidbody.velocity = direction * bulletSpeed;
	}

	public int GetDamage()
	{
		return m_iDamage;
	}
}

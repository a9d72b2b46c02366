using UnityEngine;

// Declared with the members its callers use; issue 4 fills it.
public class WeaponScript : MonoBehaviour
{
	public float bulletSpeed = 50.0f;

	public void Configure(eInventoryItem weapon)
	{
	}

	public void Shoot(Vector3 target)
	{
	}

	public int GetDamage()
	{
		return 1;
	}
}

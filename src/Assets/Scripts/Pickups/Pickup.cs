using UnityEngine;

// A pickup: taken at a touch, and gone CleanupDelay seconds after.
public class Pickup : TouchableObject
{
	public float CleanupDelay = 1.0f;

	protected override void Start()
	{
		m_bInstantHitObject = true;

		base.Start();
	}

	public override void NotifyShot(int damage, int chainPos)
	{
		// Inactive at once; the object itself lingers CleanupDelay seconds before it is destroyed.
		m_bActive = false;
		base.NotifyShot(damage, chainPos);
		Destroy(gameObject, CleanupDelay);
	}
}

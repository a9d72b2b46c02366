using UnityEngine;

// A pickup that gives back a used powerup, when the game has one to give.
public class MysteryPickup : Pickup
{
	public override void NotifyShot(int damage, int chainPos)
	{
		GameManager gm = Object.FindObjectOfType<GameManager>();
		eInventoryItem powerup = gm.GetPowerupToSpawn();
		// INV_NONE means nothing to give back, but the pickup is still taken. The shown powerup
		// goes after the same CleanupDelay.
		if (powerup != eInventoryItem.INV_NONE)
		{
			GameObject shown = PowerupLib.SpawnPickup(powerup);
			shown.transform.position = transform.position;
			shown.transform.parent = transform.parent;
			Destroy(shown, CleanupDelay);
			gm.RecoverPowerup(powerup);
		}
		base.NotifyShot(damage, chainPos);
	}
}

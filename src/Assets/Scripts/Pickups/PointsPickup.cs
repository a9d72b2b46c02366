using UnityEngine;

// A pickup worth its points to the score.
public class PointsPickup : Pickup
{
	public override void NotifyShot(int damage, int chainPos)
	{
		// Only the sound is added here; the base does the rest.
		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxCoinPickup");
		base.NotifyShot(damage, chainPos);
	}
}

using UnityEngine;

/*
 * Powerup
 * 
 * A powerup used from the HUD: GameManager inits it with its slot, updates it
 * every frame and drops it once it is complete. Its indicator shows for
 * displayTime seconds.
 */
public abstract class Powerup : ScriptableObject
{
	/// <summary>
	/// Seconds. PowerupHeadStart passes this as the indicator's lifetime, so it also sets the fade
	/// time.
	/// </summary>
	public float displayTime = 2.0f;

	public abstract void Init(int index);

	public abstract void UpdatePowerup(float deltatime);

	public abstract bool IsComplete();
}

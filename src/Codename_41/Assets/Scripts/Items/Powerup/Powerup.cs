using UnityEngine;

// Declared with the members its callers use; issue 5 fills it.
public class Powerup : ScriptableObject
{
	public float displayTime = 1.0f;

	public virtual void Init(int index)
	{
	}

	public virtual void UpdatePowerup(float deltatime)
	{
	}

	public virtual bool IsComplete()
	{
		return true;
	}
}

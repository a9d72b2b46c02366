using UnityEngine;

// Declared with the members its callers use; issue 4 fills it.
public class Pickup : TouchableObject
{
	public float CleanupDelay = 1.0f;
}

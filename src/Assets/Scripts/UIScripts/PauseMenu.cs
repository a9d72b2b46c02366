using UnityEngine;

// Declared with the members its callers use; issue 5 fills it.
public class PauseMenu : MonoBehaviour
{
	public bool Visible;
}

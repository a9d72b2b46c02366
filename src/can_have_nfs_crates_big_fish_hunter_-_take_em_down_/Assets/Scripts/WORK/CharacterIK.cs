using UnityEngine;

// Declared with the members its callers use; issue 4 fills it.
public class CharacterIK : MonoBehaviour
{
	public float head_weight;
	public float right_hand_weight;
}

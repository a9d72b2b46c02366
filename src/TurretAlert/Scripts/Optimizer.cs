using UnityEngine;

// Declared with the members its callers use; issue 4 fills it.
public class Optimizer : MonoBehaviour
{
	public float m_fps = 30.0f;
	public float renderPercentage;
}

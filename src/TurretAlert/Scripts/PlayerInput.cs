using UnityEngine;

// Declared with the members its callers use; issue 4 fills it.
public class PlayerInput : MonoBehaviour
{
	public bool m_bRealTouchOccured;

	public void EnableInput()
	{
	}

	public void DisableInput()
	{
	}

	public bool IsActive()
	{
		return false;
	}

	public void ClearMarkers()
	{
	}

	public void AddLockOn(TouchableObject target, Vector3 position)
	{
	}

	public void UpdateLockOn(TouchableObject target, Vector3 position)
	{
	}

	public void RemoveLockOn(TouchableObject target)
	{
	}

	public void DoDemoTouchDown(Vector2 position)
	{
	}

	public void DoDemoMove(Vector2 position)
	{
	}

	public void DoDemoTouchUp()
	{
	}
}

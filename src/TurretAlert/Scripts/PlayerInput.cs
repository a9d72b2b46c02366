using UnityEngine;
using System.Collections.Generic;

/*
 * PlayerInput
 * 
 * The finger: what it passes over is told it was touched, and a touchable
 * object locks itself on (a marker follows it and the player takes it as a
 * target); lifting the finger makes the player shoot the targets. The
 * tutorial drives the same touches with its demo finger.
 */
public class PlayerInput : MonoBehaviour
{
	public bool m_bRealTouchOccured;

	private bool m_bActive;
	private bool m_bTouching;
	private List<TouchableObject> m_targets = new List<TouchableObject>();
	private List<GameObject> m_markers = new List<GameObject>();

	public void EnableInput()
	{
		m_bActive = true;
	}

	public void DisableInput()
	{
		m_bActive = false;
	}

	public bool IsActive()
	{
		return m_bActive;
	}

	void Update()
	{
		if (Input.GetMouseButton(0))
		{
			m_bTouching = true;
			m_bRealTouchOccured = true;
			Touch(Input.mousePosition);
		}
		else if (m_bTouching)
		{
			m_bTouching = false;
			Release();
		}
	}

	void Touch(Vector2 position)
	{
		if (!m_bActive || Globals.IsPaused() || Camera.main == null)
		{
			return;
		}

		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit))
		{
			// the touchable object the collider belongs to: itself or the nearest parent
			for (Transform t = hit.collider.transform; t != null; t = t.parent)
			{
				TouchableObject touched = t.GetComponent<TouchableObject>();
				if (touched != null)
				{
					touched.NotifyTouched(hit.point);
					break;
				}
			}
		}
	}

	void Release()
	{
		if (!m_bActive)
		{
			return;
		}

		PlayerCharacter player = FindObjectOfType<PlayerCharacter>();
		if (player != null)
		{
			player.ShootTargets();
		}
		ClearMarkers();
	}

	public void AddLockOn(TouchableObject target, Vector3 position)
	{
		GameObject marker = new GameObject("LockOn");
		marker.transform.position = position;
		m_targets.Add(target);
		m_markers.Add(marker);
		FindObjectOfType<PlayerCharacter>().AddTarget(target);
	}

	public void UpdateLockOn(TouchableObject target, Vector3 position)
	{
		int index = m_targets.IndexOf(target);
		if (index >= 0)
		{
			m_markers[index].transform.position = position;
		}
	}

	public void RemoveLockOn(TouchableObject target)
	{
		int index = m_targets.IndexOf(target);
		if (index >= 0)
		{
			Destroy(m_markers[index]);
			m_targets.RemoveAt(index);
			m_markers.RemoveAt(index);
		}
	}

	public void ClearMarkers()
	{
		foreach (TouchableObject target in m_targets)
		{
			if (target != null)
			{
				target.SetLocked(false);
			}
		}
		foreach (GameObject marker in m_markers)
		{
			Destroy(marker);
		}
		m_targets.Clear();
		m_markers.Clear();
	}

	public void DoDemoTouchDown(Vector2 position)
	{
		Touch(position);
	}

	public void DoDemoMove(Vector2 position)
	{
		Touch(position);
	}

	public void DoDemoTouchUp()
	{
		Release();
	}
}

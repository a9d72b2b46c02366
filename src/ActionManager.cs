using UnityEngine;
using System.Collections.Generic;

/*
 * ActionManager
 * 
 * Runs a spawn point's steps on the enemy it spawned. A step waits its delay,
 * then moves the enemy along its path (as many loops as it says) playing its
 * animation, or plays the animation once where it has no path; a step that
 * can shoot ends with the enemy firing. Then comes the next step, or the one
 * the step goes to.
 */
public class ActionManager : MonoBehaviour
{
	private const int WAITING = 0;
	private const int ACTING = 1;
	private const int FIRING = 2;

	public List<PathInfo> actions = new List<PathInfo>();

	private EnemyScript m_character;
	private int m_iAction;
	private int m_iState;
	private float m_fDelay;

	public void SetCharacter(EnemyScript character)
	{
		m_character = character;
		Begin(0);
	}

	void Begin(int index)
	{
		m_iAction = index;
		m_iState = WAITING;
		if (index < actions.Count)
		{
			m_fDelay = actions[index].delay;
		}
	}

	void Update()
	{
		if (m_character == null || !m_character.IsAlive() || m_iAction >= actions.Count)
		{
			return;
		}

		PathInfo action = actions[m_iAction];
		switch (m_iState)
		{
		case WAITING:
			m_fDelay -= Time.deltaTime;
			if (m_fDelay <= 0.0f)
			{
				if (action.path != null)
				{
					m_character.SetPath(action.path, action.speed, action.loops);
				}
				if (!string.IsNullOrEmpty(action.anim))
				{
					m_character.SetAnim(action.anim, action.path != null);
				}
				m_iState = ACTING;
			}
			break;

		case ACTING:
			bool singleAnim = action.path == null && !string.IsNullOrEmpty(action.anim);
			if (m_character.IsMoving() || (singleAnim && !m_character.IsAnimComplete()))
			{
				return;
			}
			if (action.canShoot)
			{
				m_character.SetAnim("Fire", false);
				m_iState = FIRING;
			}
			else
			{
				Begin(action.go_to >= 0 ? action.go_to : m_iAction + 1);
			}
			break;

		case FIRING:
			if (m_character.IsAnimComplete())
			{
				Begin(action.go_to >= 0 ? action.go_to : m_iAction + 1);
			}
			break;
		}
	}
}

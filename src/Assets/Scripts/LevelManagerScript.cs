using UnityEngine;
using System.Collections.Generic;

// Declared with the members its callers use; issue 4 fills it.
public class LevelManagerScript : MonoBehaviour
{
	public float m_fCountdownDelay;

	public void RegisterIsland(IslandScript island)
	{
	}

	public int GetNumStageRoots()
	{
		return 1;
	}

	public void DisableLevel()
	{
	}

	public void PickedUpCoin()
	{
	}

	public List<EnemyScript> GetCurrentEnemies()
	{
		return new List<EnemyScript>();
	}

	public bool ForceIslandComplete()
	{
		return false;
	}
}

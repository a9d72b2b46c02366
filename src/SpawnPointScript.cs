/*
 * Spawns enemies at its own position one at a time, cycling through the Enemies prefabs until
 * NumberToSpawn have appeared. Spawning begins once triggered, either by TriggerSpawn when no
 * spawn event name is set or by a TriggerMessage matching TriggerSpawnEvent. The first enemy waits
 * initialSpawnDelay, and each later one waits SpawnDelay after the previous one is gone.
 * IsComplete reports when every spawn is done and dead, or a kill was triggered.
 */
using UnityEngine;

[RequireComponent(typeof(ActionManager))]
public class SpawnPointScript : MonoBehaviour, IslandTriggerInterface
{
	public int NumberToSpawn = 2;
	public float SpawnDelay = 5.0f;
	public float initialSpawnDelay = 0.0f;
	private int m_iEnemyCount = 0;
	public EnemyScript[] Enemies;
	private int m_iEnemyArrayLoc = 0;
	private float m_fSpawnTime = 0;
	private EnemyScript m_CurrentEnemy = null;
	private bool m_bTriggered = false;

	public EnemyWeaponScript	Weapon = null;

	public string TriggerSpawnEvent = null;
	public string TriggerKillEvent = null;

	private bool m_bKillTriggered = false;

	void Start()
	{
		// The point's own mesh is hidden once play starts.
		this.GetComponent<MeshRenderer>().enabled = false;
	}

	//------------------------------------------------

	public void TriggerMessage( string message )
	{
		if ( message == TriggerSpawnEvent )
		{
			MessageTriggerSpawn();
		}
		else if ( message == TriggerKillEvent )
		{
			TriggerKill();
		}
	}

	//------------------------------------------------

	void SpawnEnemy()
	{
		// GetUpperBound returns -1 for an empty array, so an empty Enemies list spawns nothing.
		if ( Enemies.GetUpperBound(0) < 0 ) 
		{
			return;
		}

		if ( m_CurrentEnemy != null ) { return; }
		
		// Prefabs wrap around. With 2 prefabs and NumberToSpawn 5, the indices go 0, 1, 0, 1, 0.
		if ( m_iEnemyArrayLoc > Enemies.GetUpperBound(0) ) { m_iEnemyArrayLoc = 0; }

		m_CurrentEnemy = (EnemyScript)Instantiate(Enemies[m_iEnemyArrayLoc],this.transform.position,this.transform.rotation);
		// The enemy is parented to the spawn point's parent, not to the point itself.
		m_CurrentEnemy.transform.parent = this.transform.parent;
		
		m_iEnemyCount++;
		m_iEnemyArrayLoc++;

		m_fSpawnTime = 0;

		if ( Weapon != null ) 
		{
			// Each spawned enemy gets its own copy of the weapon prefab.
			EnemyWeaponScript weapon = (EnemyWeaponScript)Instantiate(Weapon);
			m_CurrentEnemy.SetWeapon(weapon);
		}


		if ( this.gameObject.GetComponent<ActionManager>() != null ) 
		{
			this.gameObject.GetComponent<ActionManager>().SetCharacter(m_CurrentEnemy);
		}

	}

	//------------------------------------------------

	public void DisableSpawnPoint()
	{
		m_bTriggered = false;

		if ( m_CurrentEnemy != null ) 
		{
			m_CurrentEnemy.DisableEnemy();
		}
	}

	//------------------------------------------------


	public void TriggerKill()
	{
		m_bTriggered = false;

		// This flag makes IsComplete true regardless of how many spawns remain.
		m_bKillTriggered = true;

		if ( m_CurrentEnemy != null ) 
		{
			m_CurrentEnemy.DisableEnemy();
			m_CurrentEnemy.Death();
		}
	}


	//------------------------------------------------


	void MessageTriggerSpawn()
	{
		m_bTriggered = true;

		if ( m_CurrentEnemy != null ) 
		{
			m_CurrentEnemy.DisableEnemy();
		}
	}


	//------------------------------------------------


	public void	TriggerSpawn()
	{
		// Direct triggering is ignored when a spawn event name is set, so such points wait for the
		// message.
		if ( TriggerSpawnEvent == null || TriggerSpawnEvent == string.Empty )
		{
			m_bTriggered = true;
			if ( m_CurrentEnemy != null ) 
			{
				m_CurrentEnemy.DisableEnemy();
			}
		}
	}

	//------------------------------------------------

	public bool IsComplete()
	{
		// With NumberToSpawn 2, the point is complete only after the second enemy has spawned and
		// been destroyed.
		return ( m_iEnemyCount >= NumberToSpawn && m_CurrentEnemy == null ) || m_bKillTriggered;
	}

	//------------------------------------------------

	public EnemyScript GetCurrentEnemy()
	{
		return m_CurrentEnemy;
	}

	//------------------------------------------------

	void Update () 
	{
		if ( !m_bTriggered || m_iEnemyCount >= NumberToSpawn ) { return; }

		// The timer advances only while no enemy exists, and SpawnEnemy resets it, so each delay
		// counts from the previous enemy's removal.
		if ( m_CurrentEnemy == null ) { m_fSpawnTime += Time.deltaTime; }

		if	( m_fSpawnTime > (initialSpawnDelay) && m_iEnemyCount == 0 )
		{
			SpawnEnemy();
		}
		else if ( m_fSpawnTime > SpawnDelay && m_iEnemyCount > 0 )
		{
			SpawnEnemy();
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/*
 * LevelManagerScript
 * 
 * Runs the level. Each StageRoot child holds one sub-level, picked by StageLib
 * for the root's asset type and the difficulty and loaded additively; the
 * island in it registers and is placed on its root. After the countdown the
 * islands are triggered one after another; when the last is complete a new
 * pass of sub-levels is loaded, at the difficulty the islands completed reach.
 */
public class LevelManagerScript : MonoBehaviour
{
	/// <summary>
	/// Set to countdownTime once every root has its island; Update triggers the first island when
	/// it runs out.
	/// </summary>
	public float m_fCountdownDelay = 0.0f;
	public float countdownTime = 3.0f;

	private GameManager gm;
	private StageRoot[] m_roots;
	private List<IslandScript> m_islands = new List<IslandScript>();
	private int m_iCurrent;
	private bool m_bStarted;
	private bool m_bDisabled;

	void Awake()
	{
		gm = FindObjectOfType<GameManager>();
		m_roots = GetComponentsInChildren<StageRoot>();
		Globals.m_fDifficulty = 0.0f;
		gm.LevelStart();
	}

	void Start()
	{
		LoadStages();
	}

	// load one sub-level for each stage root
	void LoadStages()
	{
		foreach (IslandScript island in m_islands)
		{
			Destroy(island.gameObject);
		}
		m_islands.Clear();
		m_iCurrent = 0;
		foreach (StageRoot root in m_roots)
		{
			Application.LoadLevelAdditive(StageLib.GetSubLevel(root.m_assetType, gm.GetDifficulty()));
		}
	}

	public void RegisterIsland(IslandScript island)
	{
		// Islands take the roots in the order they register: the n-th island registered in a pass
		// is placed on root n.
		island.Configure(m_roots[m_islands.Count].transform);
		m_islands.Add(island);
		// Nothing starts until every root has its island.
		if (m_islands.Count < m_roots.Length)
		{
			return;
		}

		// Only the first full pass counts down. Passes loaded after the last island go straight to
		// the first island.
		if (!m_bStarted)
		{
			// the level is ready: close the transition screen and count down
			m_bStarted = true;
			TransitionScript transition = FindObjectOfType<TransitionScript>();
			if (transition != null)
			{
				transition.Close();
			}
			m_fCountdownDelay = countdownTime;
			NUBroadcastMessenger<string>.Broadcast("MsgCountdown", "MsgCountdown");
		}
		else
		{
			NextIsland();
		}
	}

	void NextIsland()
	{
		IslandScript island = m_islands[m_iCurrent];
		Transform cameraPoint = island.CameraPoint.transform;
		// The player is sent to look at a point 10 units ahead along the camera point's forward.
		gm.SetPlayerRunning(m_roots[m_iCurrent].cameraTime, cameraPoint.position + cameraPoint.forward * 10.0f);
		island.TriggerIsland();
	}

	void Update()
	{
		// While a pass is still loading the list is short, so m_iCurrent is not read.
		if (m_bDisabled || m_islands.Count < m_roots.Length)
		{
			return;
		}

		if (m_fCountdownDelay > 0.0f)
		{
			m_fCountdownDelay -= Time.deltaTime;
			if (m_fCountdownDelay <= 0.0f)
			{
				// The countdown triggers only the first island; later ones are triggered by
				// NextIsland.
				m_islands[m_iCurrent].TriggerIsland();
			}
			return;
		}

		IslandScript current = m_islands[m_iCurrent];
		if (current.IsTriggered() && current.IsComplete())
		{
			gm.IslandComplete();
			m_iCurrent++;
			if (m_iCurrent < m_islands.Count)
			{
				NextIsland();
			}
			else
			{
				// LoadStages resets m_iCurrent to 0 and empties the list, so Update waits for the
				// new pass.
				LoadStages();
			}
		}
	}

	IslandScript CurrentIsland()
	{
		return m_iCurrent < m_islands.Count ? m_islands[m_iCurrent] : null;
	}

	public int GetNumStageRoots()
	{
		return m_roots.Length;
	}

	public void DisableLevel()
	{
		m_bDisabled = true;
		if (CurrentIsland() != null)
		{
			CurrentIsland().DisableIsland();
		}
	}

	public void PickedUpCoin()
	{
		if (CurrentIsland() != null)
		{
			CurrentIsland().PickedUpCoin();
		}
	}

	public List<EnemyScript> GetCurrentEnemies()
	{
		return CurrentIsland() != null ? CurrentIsland().GetEnemies() : new List<EnemyScript>();
	}

	public bool ForceIslandComplete()
	{
		// No forced completion while the countdown runs.
		return CurrentIsland() != null && m_fCountdownDelay <= 0.0f && CurrentIsland().ForceComplete();
	}
}

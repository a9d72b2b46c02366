/*
 * Runs one game session from app start to the score screen and survives scene loads as a single
 * persistent object. Awake brings up the social, analytics and platform services. LevelStart
 * spawns the camera-parented character and its weapon, and kills, coins, islands and the three
 * powerup slots are tallied as play goes on. Update repositions the character each frame, ticks
 * powerups, applies the pause and effect time scales, and adapts projector use to render load. A
 * boss win or a death ends the run; a short delay later, stats are saved and the score panel is
 * filled. The slot methods rely on ResetStats having filled m_powerUps with three entries, and
 * several loop over indices 0 to 2 directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Iddiction;

/// <summary>
/// Receives the fraction of progress through the current kill band and whether the top band has
/// been reached.
/// </summary>
public delegate void OnLevelUpPercentageChange(float fPercent, bool bMaxLevel);

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Seconds of scaled game-over time, counted in m_fTime, before Update runs the one-time score
	/// handling.
	/// </summary>
	private const float GAMEOVERDELAY = 0.2f;

	/// <summary>
	/// Combined kill totals (stored plus this run) at which a character reaches level 2 and level
	/// 3. They are floats so the progress division stays in floating point.
	/// </summary>
	private const float LEVEL2_KILLS = 500;
	private const float LEVEL3_KILLS = 2000;

	/// <summary>
	/// Multicast delegate, normally filled through AddLevelUpPercentageCallback so each new
	/// subscriber gets an immediate update.
	/// </summary>
	public OnLevelUpPercentageChange OnLevelUpPercentageChanged;

	private PlayerInput input;
	private InventoryManager inventory;
	private bool m_bPlayerWon;
	private bool m_bGameOver;
	/// <summary>
	/// Makes the game-over block in Update run once per run; ResetStats clears it.
	/// </summary>
	private bool m_bGameOverHandled;
	private float m_fTime;
	private int m_iScore;
	private int m_iHiScore;

	/// <summary>
	/// Last name passed to SetPlayer, so a repeated call with the same name skips the tracker
	/// switch and save.
	/// </summary>
	private string localUserName = "";

	private int m_iNumberOfIslandsComplete;
	private int m_iNumberOfCoins;

	/// <summary>
	/// Kills this run, shown on the score panel and reset by ResetStats.
	/// </summary>
	private int m_iBrainlingCount;
	/// <summary>
	/// Kills not yet added to the stored per-character total; UpdateKills adds them and zeroes
	/// this.
	/// </summary>
	private int m_iUnsavedBrainlingCount;
	/// <summary>
	/// Incremented by every PlayerWon call; the third and later calls end the run as a win.
	/// </summary>
	private int m_iBossDeathCount;

	private eInventoryItem m_character = eInventoryItem.INV_TURRET;

	/// <summary>
	/// Grows every Update; CanSpawnPowerup only counts free slots once this passes 10 seconds.
	/// </summary>
	private float m_fTimeSincePowerupSpawn;

	/// <summary>
	/// One powerup slot. It is a value type, so each change builds a whole new struct and writes it
	/// back through the list indexer. Both enable flags must be true for GetPowerupEnabledAt to
	/// report the slot as usable.
	/// </summary>
	private struct powerupStruct
	{
		public eInventoryItem name;
		public int count;
		public bool enabled;
		public bool bossEnabled;
	};
	private List<powerupStruct> m_powerUps = new List<powerupStruct>();
	/// <summary>
	/// m_fRun is the remaining run time, m_fRunTransition counts down the current run/stand blend,
	/// and runTimer drives the running bob.
	/// </summary>
	private float m_fRun;
	private float m_fRunTransition;
	private float runTimer;

	/// <summary>
	/// Used with the two thresholds in CalcPlayerOffset to decide when the running character turns
	/// toward its direction of travel.
	/// </summary>
	private Vector3 lastCameraPos;
	private float rotationThreshold;
	private float movementThreshold = 1.0f;
	/// <summary>
	/// LookAt is the raw target from SetPlayerRunning, targetLookAt is picked each frame, and
	/// currentLookAt is eased toward it in Update.
	/// </summary>
	private Vector3 LookAt;
	private Vector3 targetLookAt;
	private Vector3 currentLookAt;
	/// <summary>
	/// Name of the child transform that LoadWeapon parents the weapon to.
	/// </summary>
	private string WeaponBone = "RightHand";
	/// <summary>
	/// Camera-space offsets from the bottom-left near-plane corner; x is multiplied by the aspect
	/// ratio so the character keeps its place across screen widths.
	/// </summary>
	private Vector3 PlayerOffset = new Vector3(-0.245f, -0.58f, 0.8f);
	private Vector3 PlayerRunOffset = new Vector3(-0.15f, -0.52f, 0.8f);
	private Vector3 PlayerScale = new Vector3(0.13f, 0.13f, 0.13f);
	/// <summary>
	/// Durations in seconds of the stand-to-run and run-to-stand blends.
	/// </summary>
	private float runTransTime = 0.2f;
	private float standTransTime = 0.5f;
	public bool m_bPerfectRun = true;
	/// <summary>
	/// After one second of Update time, a single engagement event fires.
	/// </summary>
	private float m_engageDelay = 1.0f;

	/// <summary>
	/// Powerups spawned by UsePowerupAt; Update ticks them and drops finished ones.
	/// </summary>
	private List<Powerup> m_activePowerups = new List<Powerup>();

	public PlayerCharacter Player = null;
	private string CharacterPath;

	private WeaponScript Weapon;

	/// <summary>
	/// Keeps one instance across scene loads. A copy created by a later scene sees two managers,
	/// destroys its own object and returns before re-initialising anything.
	/// </summary>
	public void Awake()
	{
		if (FindObjectsOfType (typeof(GameManager)).Length != 1)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);

		if(Globals.g_bGameCircle)
		{
			Social.Active = GameCircleSocial.Instance;
		}
		else
		{
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
			GooglePlayGames.PlayGamesPlatform.Activate();
		}
		
		input = gameObject.AddComponent<PlayerInput>();

		Apptentive.Initialize("YOUR_APPTENTIVE_API_KEY");
		Globals.Init();

		FB.Init( onFacebookInit );

		// On success, the account name selects the award-tracking player, except that GameCircle
		// builds always use "default"; a failed login also falls back to "default".
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id;
				Debug.Log(userInfo);
				if(Globals.g_bGameCircle) SetPlayer("default");
				else SetPlayer(Social.localUser.userName);
			}
			else {
				Debug.Log("Authentication failed");
				SetPlayer ("default");
			}
		});

		// Runs on every launch; it only buys items that are not yet owned.
		UnlockDefaultInventory();

		Flurry.Instance.Initialize("YOUR_FLURRY_API_KEY");
		MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
		MATBinding.MeasureSession();

	    // Initialize Xplode SDK
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string appId = "YOUR_XPLODE_IOS_APP_ID";
			string token = "YOUR_XPLODE_IOS_TOKEN";
			Iddiction.Xplode.Initialize(appId, token, OnXplodeError);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			string appId = "YOUR_XPLODE_ANDROID_APP_ID";
			string token = "YOUR_XPLODE_ANDROID_TOKEN";
			Iddiction.Xplode.Initialize(appId, token, OnXplodeError);
		}

		// Removed again in OnDestroy; the message marks the win sequence as finished.
		NUBroadcastMessenger<string>.AddListener("MsgWinComplete", HandleWinComplete);
	}

	public void onFacebookInit()
	{
		FB.PublishInstall(delegate(FBResult response)
		                  {
			Debug.Log(response.Text);
		});
	}


	/// <summary>
	/// The callback gets null when initialisation succeeded and an error text otherwise.
	/// </summary>
	public void OnXplodeError(string error)
	{
		if (error != null)
		{
			Debug.Log("Initialization failed. Reason: " + error);
		}
		else
		{
			Debug.Log("Initialization complete.");
		}
	}

	/// <summary>
	/// Switches the award tracker only when the name differs from the current one, then forces a
	/// save under the new player.
	/// </summary>
	void SetPlayer(string player)
	{
		Debug.Log ("SetPlayer to " + player);
		if(player != localUserName)
		{
			AwardTracker.Instance.SetPlayer(player);
			AwardTracker.Instance.ForceSaveEvents();
			localUserName = player;
		}
	}

	/// <summary>
	/// Grants the five default items. Each missing item (IsInventoryPurchased returns 0) is bought
	/// with quantity 1 and committed by its own CompletePurchase call, so calling this again buys
	/// nothing twice.
	/// </summary>
	public void UnlockDefaultInventory()
	{
		if (InventoryManager.Instance.IsInventoryPurchased (eInventoryItem.INV_TURRET) == 0) {
			InventoryManager.Instance.PurchaseInventory (eInventoryItem.INV_TURRET, 1);
			InventoryManager.Instance.CompletePurchase ();
		}
		if (InventoryManager.Instance.IsInventoryPurchased (eInventoryItem.INV_GUN_TURRET) == 0) {
			InventoryManager.Instance.PurchaseInventory (eInventoryItem.INV_GUN_TURRET, 1);
			InventoryManager.Instance.CompletePurchase ();
		}
		if (InventoryManager.Instance.IsInventoryPurchased (eInventoryItem.INV_GUN_PLASMA) == 0) {
			InventoryManager.Instance.PurchaseInventory (eInventoryItem.INV_GUN_PLASMA, 1);
			InventoryManager.Instance.CompletePurchase ();
		}
		if (InventoryManager.Instance.IsInventoryPurchased (eInventoryItem.INV_GUN_WATER) == 0) {
			InventoryManager.Instance.PurchaseInventory (eInventoryItem.INV_GUN_WATER, 1);
			InventoryManager.Instance.CompletePurchase ();
		}
		if (InventoryManager.Instance.IsInventoryPurchased (eInventoryItem.INV_GUN_ROPE) == 0) {
			InventoryManager.Instance.PurchaseInventory (eInventoryItem.INV_GUN_ROPE, 1);
			InventoryManager.Instance.CompletePurchase ();
		}
	}

	public void SetCharacter(eInventoryItem name)
	{
		m_character = name;
	}

	public eInventoryItem GetCharacter()
	{
		return m_character;
	}

	private eInventoryItem m_weapon = eInventoryItem.INV_GUN_TURRET;
	public void SetWeapon(eInventoryItem name)
	{
		m_weapon = name;
	}

	public eInventoryItem GetWeapon()
	{
		return m_weapon;
	}

	/// <summary>
	/// Overwrites the whole slot and re-enables both flags; an index outside the list throws from
	/// the List indexer.
	/// </summary>
	public void SetPowerupAt(int index, eInventoryItem name, int count)
	{
		powerupStruct slot;
		slot.name = name;
		slot.count = count;
		slot.enabled = true;
		slot.bossEnabled = true;

		m_powerUps[index] = slot;
	}

	/// <summary>
	/// Adds one charge and keeps the name, but also re-enables both flags.
	/// </summary>
	public void AddPowerupAt(int index)
	{
		powerupStruct p = m_powerUps[index];
		powerupStruct slot;
		slot.name = p.name;
		slot.enabled = true;
		slot.bossEnabled = true;
		slot.count = p.count + 1;

		m_powerUps[index] = slot;
	}

	/// <summary>
	/// Adds a charge only to the first of the three slots holding this item with no charges left.
	/// For example, slots [X:0, Y:2, X:0] recovering X give slot 0 one charge and stop; a slot that
	/// still has charges is left alone.
	/// </summary>
	public void RecoverPowerup(eInventoryItem name)
	{
		for ( int index = 0; index < 3; index++)
		{
			if(m_powerUps[index].name == name)
			{
				if(m_powerUps[index].count <= 0)
				{
					powerupStruct p = m_powerUps[index];
					powerupStruct slot;
					slot.name = p.name;
					slot.enabled = true;
					slot.bossEnabled = true;
					slot.count = p.count + 1;
					m_powerUps[index] = slot;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Checks only the upper bound; the new item starts with one charge and both flags on.
	/// </summary>
	public bool ReplacePowerup(int index, eInventoryItem name)
	{
		if (m_powerUps.Count > index)
		{
			powerupStruct slot;
			slot.name = name;
			slot.count = 1;
			slot.enabled = true;
			slot.bossEnabled = true;

			m_powerUps[index] = slot;

			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Index of the first slot holding the item, or -1.
	/// </summary>
	int PowerupNameToIndex(eInventoryItem name)
	{
		int count = 0;
		foreach (powerupStruct p in m_powerUps)
		{
			if (p.name == name)
			{
				return count;
			}

			count++;
		}

		return -1;
	}

	/// <summary>
	/// Walks the list to the index; an out-of-range index, negative included, yields INV_NONE.
	/// </summary>
	eInventoryItem PowerupIndexToName(int index)
	{
		int count = 0;
		foreach (powerupStruct p in m_powerUps)
		{
			if (index == count)
			{
				return p.name;
			}

			count++;
		}

		return eInventoryItem.INV_NONE;
	}

	/// <summary>
	/// Spends one charge and spawns the item. It returns true whenever a charge was spent, even if
	/// the spawn came back null. Writing the slot back also sets both enable flags to true, e.g. a
	/// slot with count 2 becomes count 1 and enabled.
	/// </summary>
	public bool UsePowerupAt(int index)
	{
		if (index < 0 || index >= m_powerUps.Count)
			return false;

		int count = m_powerUps[index].count;
		eInventoryItem name = m_powerUps[index].name;

		if (count > 0)
		{
			powerupStruct p;
			p.count = count - 1;
			p.name = name;
			p.enabled = true;
			p.bossEnabled = true;
			m_powerUps[index] = p;

			// spawn powerup
			Powerup powerup = PowerupLib.Spawn(name);
			if (powerup != null)
			{
				// Powerup is told which slot it came from.
				powerup.Init(index);

				m_activePowerups.Add(powerup);
			}

			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Counts the first three slots that still hold charges; an empty list gives 0.
	/// </summary>
	public int GetNumberofPowerups()
	{
		int count = 0;
		if (m_powerUps.Count <= 0)
		{
			return 0;
		}

		for (int i=0; i<3; i++)
		{
			if (m_powerUps[i].count > 0)
			{
				count++;
			}
		}

		return count;
	}

	public eInventoryItem GetPowerupAt(int index)
	{
		return PowerupIndexToName(index);
	}

	/// <summary>
	/// An index past the end reports 0 charges instead of throwing.
	/// </summary>
	public int GetPowerupCountAt(int index)
	{
		if (index >= m_powerUps.Count)
		{
			return 0;
		}

		return m_powerUps[index].count;
	}

	public bool GetPowerupEnabledAt(int index)
	{
		if (m_powerUps.Count <= 0)
		{
			return false;
		}

		return m_powerUps[index].enabled && m_powerUps[index].bossEnabled;
	}

	/// <summary>
	/// Changes only the enabled flag; passing INV_NONE as the type matches every slot.
	/// BossEnablePowerups below changes only bossEnabled, so the two switches can be set
	/// independently.
	/// </summary>
	public void EnablePowerups(eInventoryItem type, bool enable)
	{
		if (m_powerUps.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < 3; i++)
		{
			if (m_powerUps[i].name == type || type == eInventoryItem.INV_NONE)
			{
				powerupStruct p;
				p.count = m_powerUps[i].count;
				p.name = m_powerUps[i].name;
				p.enabled = enable;
				p.bossEnabled = m_powerUps[i].bossEnabled;
				m_powerUps[i] = p;
			}
		}
	}

	public void BossEnablePowerups(eInventoryItem type, bool enable)
	{
		if (m_powerUps.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < 3; i++)
		{
			if (m_powerUps[i].name == type || type == eInventoryItem.INV_NONE)
			{
				powerupStruct p;
				p.count = m_powerUps[i].count;
				p.name = m_powerUps[i].name;
				p.enabled = m_powerUps[i].enabled;
				p.bossEnabled = enable;
				m_powerUps[i] = p;
			}
		}
	}

	/// <summary>
	/// Free slots (count 0, empty ones included) are counted only after 10 seconds. The float
	/// Random.Range covers 0 to 3 inclusive, so the chance is about slots/3: one free slot gives
	/// roughly one in three, three free slots always pass, and before 10 seconds slots stays 0 and
	/// the result is false.
	/// </summary>
	public bool CanSpawnPowerup()
	{
		int slots = 0;
		if (m_fTimeSincePowerupSpawn > 10.0f)
		{
			foreach (powerupStruct p in m_powerUps)
			{
				if (p.count == 0)
				{
					slots++;
				}
			}
		}

		float rand = UnityEngine.Random.Range(0.0f, 3.0f);
		if (rand <= slots)
			return slots > 0;
		else
			return false;
	}

	/// <summary>
	/// Picks uniformly among zero-count slots; the int Random.Range excludes its upper bound, so
	/// rand lies in 0..slots-1. For example, [A:0, B:3, C:0] gives slots 2, and rand 1 returns C.
	/// An empty slot's INV_NONE name can also be returned.
	/// </summary>
	public eInventoryItem GetPowerupToSpawn()
	{
		if (!CanSpawnPowerup())
		{
			return eInventoryItem.INV_NONE;
		}

		int slots = 0;
		foreach (powerupStruct p in m_powerUps)
		{
			if (p.count == 0)
			{
				slots++;
			}
		}

		int rand = UnityEngine.Random.Range(0, slots);
		int counter = 0;
		foreach (powerupStruct p in m_powerUps)
		{
			if (p.count == 0)
			{
				if (rand == counter)
				{
					return p.name;
				}
				else
				{
					counter++;
				}
			}
	}

	return eInventoryItem.INV_NONE;
	}

	/// <summary>
	/// Already true as soon as the boss win is set, before the win sequence reports completion.
	/// </summary>
	public bool IsGameOver()
	{
		return m_bGameOver || m_bPlayerWon;
	}

	public int GetScore()
	{
		return m_iScore;
	}

	/// <summary>
	/// Only the third and later boss deaths end the run. The first two log completion and play goes
	/// on.
	/// </summary>
	public void PlayerWon()
	{
		m_iBossDeathCount++;
		if(m_iBossDeathCount == 1)
		{
			AwardTracker.Instance.LogEvent("LEVEL1_COMPLETE");
			Flurry.Instance.LogEventWithValue("LevelComplete","Difficulty 1");
		}
		else if(m_iBossDeathCount == 2)
		{
			Flurry.Instance.LogEventWithValue("LevelComplete","Difficulty 2");
		}
		else if (m_iBossDeathCount >= 3)
		{
			AwardTracker.Instance.LogEvent("LEVEL3_COMPLETE");
			Flurry.Instance.LogEventWithValue("LevelComplete","Difficulty 3");
			
			Parse.Instance.TrackEvent("BeatGame");
			if(m_bPerfectRun)
			{
				Parse.Instance.TrackEvent("PerfectGame");
				AwardTracker.Instance.LogEvent("PERFECT_RUN");
			}

			m_bPlayerWon = true;
			// Stops the W shortcut and sends Escape down the won branch in Update.
			m_bPlaying = false;
			input.DisableInput();
			input.ClearMarkers();

			NUBroadcastMessenger<string>.Broadcast("MsgWonGame", "MsgWonGame");
			SoundManager.Instance.Play("Audio/SFX/sfxCheers");
			SoundManager.Instance.Play("Audio/SFX/sfxBigWin");

			LevelManagerScript manager = FindObjectOfType(typeof(LevelManagerScript)) as LevelManagerScript;
			manager.DisableLevel();

			// IK is faded out while the Win animation is triggered, so the animation can take over
			// the hand and head.
			StartCoroutine(FadeIK());

			Animator canim = Player.GetComponentInChildren<Animator>();
			canim.SetTrigger("Win");
		}
	}

	/// <summary>
	/// Lowers both IK weights by 0.1 per frame from 1.0, one step per frame, about ten frames to
	/// near zero.
	/// </summary>
	private IEnumerator FadeIK()
	{
		CharacterIK cik = Player.GetComponentInChildren<CharacterIK>();

		float fade = 1.0f;

		while (fade >= 0.0f)
		{
			cik.right_hand_weight = fade;
			cik.head_weight = fade;
			yield return null;

			fade -= 0.1f;
		}
	}

	/// <summary>
	/// Setting game over here lets Update run the delayed score handling after the win sequence.
	/// </summary>
	public void HandleWinComplete(string msg)
	{
		m_bGameOver = true;
		m_bPlaying = false;
	}

	/// <summary>
	/// Ends the run at once; the score handling follows GAMEOVERDELAY later in Update.
	/// </summary>
	public void PlayerDied()
	{
		input.DisableInput();
		input.ClearMarkers();
		
		LevelManagerScript manager = FindObjectOfType(typeof(LevelManagerScript)) as LevelManagerScript;
		manager.DisableLevel();
		
		m_bGameOver = true;
		m_bPlaying = false;
		
		MATBinding.MeasureAction("Game over screen");
		Apptentive.Engage ("Game over screen");
	}

	/// <summary>
	/// The character must load before the weapon, because LoadWeapon searches Player for the hand
	/// bone and calls Player.SetWeapon. SetupLevelUpPercentage reads the stored kills of the chosen
	/// character.
	/// </summary>
	public void LevelStart()
	{
		m_iHiScore = Globals.GetStats().GetValueAsInt("HISCORE");
		input.EnableInput();

		LoadCharacter();
		LoadWeapon();

		SetupLevelUpPercentage();

		m_bPlaying = true;

		Flurry.Instance.LogEvent("Play");
		Flurry.Instance.LogEventWithValue("Character", InventoryManager.Instance.GetInventoryName(m_character));
		Flurry.Instance.LogEventWithValue("Weapon", InventoryManager.Instance.GetInventoryName(m_weapon));

		foreach (powerupStruct p in m_powerUps)
		{
			if (p.name != eInventoryItem.INV_NONE)
			{
				Flurry.Instance.LogEventWithValue("PowerupsEquipped", InventoryManager.Instance.GetInventoryName(p.name));
			}
		}

		// Don't optimize the first 4 seconds of the game
		m_fOptimizationTime = 4.0f;

		MATBinding.MeasureAction("Game Start");
	}

	public int GetNumberOfCompleteIslands()
	{
		return m_iNumberOfIslandsComplete;
	}

	/// <summary>
	/// Difficulty is completed islands divided by the stage-root count, e.g. 10 of 20 gives 0.5.
	/// Projectile speed is 0.1 plus n/250 capped at 0.25, so 10 islands give 0.14, and from about
	/// 63 islands it stays at 0.35.
	/// </summary>
	public void IslandComplete()
	{
		m_iNumberOfIslandsComplete++;
		LevelManagerScript manager = FindObjectOfType(typeof(LevelManagerScript)) as LevelManagerScript;
		Globals.m_fDifficulty = ((float)m_iNumberOfIslandsComplete / manager.GetNumStageRoots());
		Globals.ENEMY_PROJECTILE_SPEED = 0.1f + Mathf.Min(0.25f, m_iNumberOfIslandsComplete / 250.0f);
	}

	public int GetDifficulty()
	{
		// Truncates toward zero, so 0.5 reports 0 and 1.5 reports 1.
		return (int)Globals.m_fDifficulty;
	}

	/// <summary>
	/// Loads the prefab only when the item has a non-empty resource path. The position starts at
	/// the bottom-left near-plane point and adds the offsets along the camera axes. With aspect
	/// 16/9, x moves -0.245 × 1.78 ≈ -0.44 along the camera's right axis.
	/// </summary>
	private void LoadCharacter()
	{
		string name = InventoryManager.Instance.GetInventoryPath (GetCharacter());
		if (name != null && name != "")
		{
			Player = (PlayerCharacter)Instantiate (Resources.Load<PlayerCharacter>(name));
		
			float aspect = (float)Camera.main.pixelWidth / Camera.main.pixelHeight;		
			Player.transform.position = Camera.main.ViewportToWorldPoint (new Vector3(0f, 0f, Camera.main.nearClipPlane)) +
				Camera.main.transform.forward * PlayerOffset.z +
					Camera.main.transform.right * aspect * PlayerOffset.x +
					Camera.main.transform.up * PlayerOffset.y;
		
			// Stored health per character doubles as its level; a missing or non-positive value
			// becomes 1, and CheckLevelUp starts from it.
			int baseHealth = Globals.GetStats().GetValueAsInt(InventoryManager.Instance.GetInventoryID(GetCharacter()) + "_HEALTH");
			if(baseHealth <= 0) baseHealth = 1;
			m_iBaseHealth = baseHealth;
			Player.transform.rotation = Camera.main.transform.rotation;
			Player.transform.localScale = PlayerScale;
			// Parenting to the camera keeps the character fixed in view between Update
			// repositionings.
			Player.transform.parent = Camera.main.transform;
			Player.SetHealth(baseHealth);

			lastCameraPos = Camera.main.transform.position;

			CharacterIK cik = Player.GetComponentInChildren<CharacterIK>();
			cik.head_weight = 1.0f;
			cik.right_hand_weight = 1.0f;
		}
	}

	public int GetHealth()
	{
		if (Player)
		{
			return Player.GetHealth();
		}

		return 0;
	}

	/// <summary>
	/// Any positive time becomes a one-second run, and zero stops running. Starting from standstill
	/// also starts the 0.2 s stand-to-run blend.
	/// </summary>
	public void SetPlayerRunning(float time, Vector3 lookat)
	{
		if (time > 0)
		{
			time = 1.0f;
		}

		if (m_fRun == 0 && time != 0)
		{
			m_fRunTransition = runTransTime;
		}

		LookAt = lookat;
		m_fRun = time;
	}

	/// <summary>
	/// Called from Update each frame. It advances the timers, builds the running and standing
	/// positions, and blends between them. When the run time reaches zero, a 0.5 s run-to-stand
	/// blend starts.
	/// </summary>
	public Vector3 CalcPlayerOffset()
	{
		if (m_fRunTransition > 0)
		{
			runTimer += Time.deltaTime;
			m_fRunTransition -= Time.deltaTime;

			if (m_fRunTransition < 0)
				m_fRunTransition = 0;
		}

		if (m_fRun > 0)
		{
			runTimer += Time.deltaTime;
			m_fRun -= Time.deltaTime;

			if (m_fRun < 0)
			{ 
				m_fRun = 0;
				m_fRunTransition = standTransTime;
			}
		}

		float aspect = (float)Camera.main.pixelWidth / Camera.main.pixelHeight;

		Vector3 RunPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane)) +
			Camera.main.transform.forward * PlayerRunOffset.z +
				Camera.main.transform.right * aspect * PlayerRunOffset.x +
				Camera.main.transform.up * PlayerRunOffset.y;

		// Vertical bob of ±0.02 at 20 radians per second of runTimer, about 3.2 cycles a second.
		RunPos.y += 0.02f * Mathf.Sin(runTimer * 20);

		Vector3 StandPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane)) +
			Camera.main.transform.forward * PlayerOffset.z +
				Camera.main.transform.right * aspect * PlayerOffset.x +
				Camera.main.transform.up * PlayerOffset.y;

		if (LookAt.magnitude != 0)
		{
			targetLookAt = LookAt;
		}
		else
		{
			// This is a direction scaled by 100, not a point offset from the camera position.
			targetLookAt = Camera.main.transform.forward * 100;
		}

		// y is copied from the camera, so only horizontal travel counts. Once the camera has moved
		// more than movementThreshold and its heading departs enough from forward (dot below
		// rotationThreshold), the character aims along the travel. The thresholds then tighten to
		// 0.05 and 0.2 so later turns react quickly; otherwise they relax to 10 + 2·dot and 0.
		if (m_fRun != 0)
		{
			lastCameraPos.y = Camera.main.transform.position.y;
			Vector3 thisPos = Camera.main.transform.position - lastCameraPos;
			Vector3 dir = Vector3.Normalize(Camera.main.transform.position - lastCameraPos);

			float dot = Vector3.Dot(dir, Camera.main.transform.forward);
			if (dot < rotationThreshold && thisPos.magnitude > movementThreshold)
			{
				lastCameraPos = Camera.main.transform.position;
				targetLookAt = dir * 100 + Camera.main.transform.position;

				movementThreshold = 0.05f;
				rotationThreshold = 0.2f;
			}
			else
			{
				movementThreshold = 10f + dot * 2f;
				rotationThreshold = 0;
			}

			// With the transition at 0.1 of 0.2 s, factor is 0.5, halfway between standing and
			// running.
			float factor = (runTransTime - m_fRunTransition) / runTransTime;
			return Vector3.Slerp(StandPos, RunPos, factor);
		}
		else
		{
			// Standing keeps lastCameraPos current, so the next run measures travel from where it
			// began.
			lastCameraPos = Camera.main.transform.position;
			Player.transform.rotation = Camera.main.transform.rotation;

			float factor = (standTransTime - m_fRunTransition) / standTransTime;
			return Vector3.Slerp(RunPos, StandPos, factor);
		}
	}

	private string WeaponPath;
	/// <summary>
	/// Needs Player to be loaded. Every child named WeaponBone receives the weapon in turn, so the
	/// last match is its final parent.
	/// </summary>
	private void LoadWeapon()
	{
		string weapon = InventoryManager.Instance.GetInventoryPath (GetWeapon());
		
		if (weapon != null && weapon != "")
		{
			Weapon = (WeaponScript)Instantiate (Resources.Load<WeaponScript>(weapon));
		
			Transform[] t = Player.transform.GetComponentsInChildren<Transform> ();
			foreach (Transform child in t) {
				if (child.name == WeaponBone)
				{
					Weapon.transform.position = child.position;
					Weapon.transform.rotation = child.rotation; 
					
					// Setting parent keeps the world transform and changes localScale, so the
					// prefab's own local scale is put back afterwards.
					Vector3 s = Weapon.transform.localScale;
					Weapon.transform.parent = child;
					Weapon.transform.localScale = s;
				}
			}
			Weapon.Configure(GetWeapon());
			Player.SetWeapon(Weapon);
		}
	}

	public void Reset()
	{
		ResetStats();
		ResetInventory();
	}
	
	/// <summary>
	/// Clears per-run state and rebuilds three empty, fully enabled slots, which the slot methods
	/// index directly.
	/// </summary>
	public void ResetStats()
	{
		Globals.g_firstIsland = true;
		m_bGameOver = false;
		m_bPlayerWon = false;
		m_bPerfectRun = true;
		m_bGameOverHandled = false;
		Globals.m_pauseTimeScale = 1.0f;
		Globals.m_fxTimeScale = 1.0f;
		m_iNumberOfIslandsComplete = 0;
		m_iNumberOfCoins = 0;
		m_iScore = 0;
		m_fTime = 0;
		m_iBossDeathCount = 0;
		m_iBrainlingCount = 0;
		m_powerUps.Clear ();
		LookAt = new Vector3 (0, 0, 0);
		for (int i = 0; i < 3; i++)
		{
			powerupStruct slot = new powerupStruct();
			slot.name = eInventoryItem.INV_NONE;
			slot.count = 0;
			slot.enabled = true;
			slot.bossEnabled = true;
			m_powerUps.Add(slot);
		}
	}
	
	public void ResetInventory()
	{
		m_character = eInventoryItem.INV_NONE;
		m_weapon = eInventoryItem.INV_NONE;
		Player = null;
		Weapon = null;
	}

	/// <summary>
	/// m_iBaseKills is the stored kill total at level start; m_iBaseHealth is the current level,
	/// which CheckLevelUp raises.
	/// </summary>
	private int m_iBaseKills;
	private int m_iBaseHealth;
	void SetupLevelUpPercentage()
	{
		m_iBaseKills = Globals.GetStats().GetValueAsInt(InventoryManager.Instance.GetInventoryID(GetCharacter()) + "_KILLS");
	}

	/// <summary>
	/// Fires right away, so a new subscriber starts with the current progress.
	/// </summary>
	public void AddLevelUpPercentageCallback(OnLevelUpPercentageChange callback)
	{
		OnLevelUpPercentageChanged += callback;

		UpdateLevelUpPercentage();
	}

	public void RemoveLevelUpPercentageCallback(OnLevelUpPercentageChange callback)
	{
		OnLevelUpPercentageChanged -= callback;
	}

	/// <summary>
	/// Kills below 500 report kills/500. For example, 300 stored plus 450 this run is 750, which
	/// lands in the 500–2000 band and gives (750-500)/1500 ≈ 0.17. From 2000 up, the top-level flag
	/// is set and the fraction against int.MaxValue stays near zero.
	/// </summary>
	void UpdateLevelUpPercentage()
	{
		if (OnLevelUpPercentageChanged != null)
		{
			bool bMaxLevel = false;
			float kills = m_iBaseKills + m_iBrainlingCount;
			float Start = 0;
			float End = LEVEL2_KILLS;

			if (kills >= LEVEL3_KILLS)
			{
				Start = LEVEL3_KILLS;
				End = int.MaxValue;
				bMaxLevel = true;
			}
			else if (kills >= LEVEL2_KILLS)
			{
				Start = LEVEL2_KILLS;
				End = LEVEL3_KILLS;
			}

			OnLevelUpPercentageChanged((kills - Start) / (End - Start), bMaxLevel);
		}
	}

	/// <summary>
	/// Rises at most one level per call. Health 1 with 500+ kills gives 2; otherwise health 2 or
	/// less with 2000+ kills gives 3. For example, health 1 with 2500 kills reaches 2 now and 3 on
	/// the next kill.
	/// </summary>
	void CheckLevelUp()
	{
		float fKills = m_iBaseKills + m_iBrainlingCount;

		int level = 1;

		if (m_iBaseHealth <= 1 && fKills >= LEVEL2_KILLS)
		{
			level = 2;
		}
		else if (m_iBaseHealth <= 2 && fKills >= LEVEL3_KILLS)
		{
			level = 3;
		}

		if(level > 1)
		{
			m_iBaseHealth += 1;
			FindObjectOfType<PlayerCharacter>().SetHealth(level);
			// Update multiplies this into Time.timeScale, so gameplay freezes until something sets
			// it back.
			Globals.m_pauseTimeScale = 0;
			AwardTracker.Instance.LogEvent("UPGRADE_CHARACTER");
			if(m_character == eInventoryItem.INV_TURRET)
			{
				AwardTracker.Instance.LogEvent("TURRET_LEVELUP");
			}
			else if(m_character == eInventoryItem.INV_NATE)
			{
				AwardTracker.Instance.LogEvent("NATE_LEVELUP");
			}
			else if(m_character == eInventoryItem.INV_JUMBO_NINJA)
			{
				AwardTracker.Instance.LogEvent("JUMBO_LEVELUP");
			}
			AwardTracker.Instance.ForceSaveEvents();
			Globals.GetStats().SetValue(InventoryManager.Instance.GetInventoryID(GetCharacter()) + "_HEALTH", level.ToString());
			// Flushes unsaved kills. m_iBaseKills is unchanged by this, so the progress fraction
			// still counts this run once.
			UpdateKills();

			NUBroadcastMessenger<string>.Broadcast("MsgLevelUp", "MsgLevelUp");
			SoundManager.Instance.Play("Audio/SFX/sfxCheers");
			SoundManager.Instance.Play("Audio/SFX/sfxNewRecord");
		}
	}

	/// <summary>
	/// Each call also notifies the level manager of a pickup.
	/// </summary>
	public void AddCoinCount(int coins)
	{
		m_iNumberOfCoins += coins;
		FindObjectOfType<LevelManagerScript>().PickedUpCoin();
	}

	public void AddBrainlingDeath(int death)
	{
		m_iBrainlingCount += death;
		m_iUnsavedBrainlingCount += death;
		// Level is checked before progress is reported, so a level-up shows up in the same kill.
		CheckLevelUp();
		UpdateLevelUpPercentage();
	}

	public void AddScore(int score)
	{
		m_iScore += score;
	}

	void Update()
	{
		// Keyboard shortcuts: W forces a boss win while playing, C broadcasts a countdown, and A
		// unlocks an award.
		if (Input.GetKeyDown (KeyCode.W) && m_bPlaying)
		{
			PlayerWon();
		}
		if (Input.GetKeyDown (KeyCode.C))
		{
			NUBroadcastMessenger<string>.Broadcast("MsgCountdown", "MsgCountdown");
		}
		if (Input.GetKeyDown (KeyCode.A))
		{
			AwardTracker.Instance.OnAwardUnlocked("TA_WHAM");
		}

		// Debounces Escape, which GetKey reports on every held frame, to one action per 0.4 s
		// counted down by Time.fixedDeltaTime.
		if (m_fBackButtonDelay > 0)
		{
			m_fBackButtonDelay -= Time.fixedDeltaTime;
		}

		// Escape after a win or game over goes to the main menu. Outside play, it goes back in the
		// store screen if there is one, otherwise it quits. During play it pauses, or goes to the
		// menu when already paused or still counting down. The return skips the rest of the frame.
		if (Input.GetKey (KeyCode.Escape) && m_fBackButtonDelay <= 0)
		{
			m_fBackButtonDelay = 0.4f;
			if (m_bPlayerWon)
			{
				Application.LoadLevel("MainMenu");
			}
			else if (m_bGameOver)
			{
				Application.LoadLevel("MainMenu");
			}
			else
			if (!m_bPlaying)
			{
				StoreGUIManager Manager = FindObjectOfType<StoreGUIManager>();
				if(Manager != null)
				{
					Manager.BackButtonPressed();
				}
				else
				{
					Application.Quit();
				}
			}
			else
			{
				LevelManagerScript manager = FindObjectOfType(typeof(LevelManagerScript)) as LevelManagerScript;

				if (!Globals.IsPaused() && manager.m_fCountdownDelay <= 0.0f)
				{
					NUBroadcastMessenger<string>.Broadcast("MsgPause", "MsgPause");
				}
				else
				{
					Application.LoadLevel("MainMenu");
				}				
			}

			return;
		}

		if(m_fOptimizationTime > 0)
		{
			m_fOptimizationTime -= Time.deltaTime;
		}

		// After the grace time, two failed samples in a row (render share over 0.35 or under 25
		// fps) turn projectors off. Two good samples (under 0.2 and over 25 fps) turn them back
		// on, and each switch gives three seconds of grace. Only levels 0 and 1 are used.
		if(FindObjectOfType<Optimizer>() != null)
		{
			float fRenderPercentage = FindObjectOfType<Optimizer>().renderPercentage;
			float fFPS = FindObjectOfType<Optimizer>().m_fps;
			if(fRenderPercentage > 0.35f || fFPS < 25.0f)
			{
				if(m_fOptimizationTime <= 0.0f)
				{
					m_iFailedSamples++;
					m_iSuccessSamples = 0;
					if(m_iOptimizationLevel == 0 && m_iFailedSamples >= 2)
					{
						Globals.g_useProjectors = false;
						m_iOptimizationLevel++;
						m_fOptimizationTime = 3.0f;
					}
				}
			}

			if(fRenderPercentage < 0.2f && fFPS > 25.0f && m_fOptimizationTime <= 0.0f)
			{
				m_iFailedSamples = 0;
				m_iSuccessSamples++;
				if(m_iOptimizationLevel == 1 && m_iSuccessSamples >= 2)
				{
					Globals.g_useProjectors = true;
					m_iOptimizationLevel--;
					m_fOptimizationTime = 3.0f;
				}
			}
		}

		if (m_engageDelay > 0)
		{
			m_engageDelay -= Time.deltaTime;
			// Fires once, on the frame the delay crosses zero.
			if (m_engageDelay <= 0.0f)
			{
				Apptentive.Engage("Default");
			}
		}

		if (Player != null)
		{
			Player.transform.position = CalcPlayerOffset();

			// Uses the shake computed on the previous frame, since shake is refreshed further
			// down.
			Player.transform.position += Globals.gCameraShake * 0.2f;

			// At 60 fps the factor is 0.1, so the look target closes a tenth of the remaining gap
			// each frame.
			currentLookAt = Vector3.Lerp (currentLookAt, targetLookAt, Time.deltaTime * 6.0f);
			Player.transform.LookAt (currentLookAt);
		}

		if (Globals.gFCameraShakeTime > 0)
		{
			Globals.gFCameraShakeTime -= Time.deltaTime;
			// Shake moves only x and z within ±magnitude; Range(0, 0) keeps y at zero.
			Globals.gCameraShake = new Vector3(UnityEngine.Random.Range(-Globals.gCameraShakeMag, Globals.gCameraShakeMag), UnityEngine.Random.Range( 0,0 ), UnityEngine.Random.Range(-Globals.gCameraShakeMag, Globals.gCameraShakeMag));
		}
		else
		{
			Globals.gCameraShake = new Vector3(0, 0, 0); 
		}

		foreach (Powerup p in m_activePowerups)
		{
			p.UpdatePowerup(Time.deltaTime);
		}

		m_fTimeSincePowerupSpawn += Time.deltaTime;

		// At most one finished powerup is removed per frame; the break is needed because changing
		// the list invalidates the running foreach.
		foreach(Powerup p in m_activePowerups)
		{
			if (p.IsComplete())
			{
				m_activePowerups.Remove(p);
				break;
			}
		}

		Time.timeScale = Globals.m_pauseTimeScale * Globals.m_fxTimeScale;

		if (m_bGameOver)
		{
			// Uses scaled deltaTime, so the delay only counts while time is running.
			m_fTime += Time.deltaTime;
			if (m_fTime > GAMEOVERDELAY && !m_bGameOverHandled)
			{
				m_bGameOverHandled = true;
				Globals.m_pauseTimeScale = 0;
				// Compares against the high score loaded at level start.
				if (m_iScore > m_iHiScore)
				{
					Globals.GetStats().SetValue("HISCORE", m_iScore.ToString());
				}

				UpdateKills();
				NUBroadcastMessenger<string>.Broadcast("MsgScore", "MsgScore");
				SoundManager.Instance.Play("Audio/SFX/MatchFail");
				ConfigScorePanel();
			}
		}
	}

	/// <summary>
	/// Adds the unsaved kills to the stored per-character total, e.g. 480 + 25 = 505, then saves.
	/// Zeroing the counter means a kill flushed by a level-up is not added again at game over.
	/// </summary>
	public void UpdateKills()
	{
		int totalKills = Globals.GetStats().GetValueAsInt(InventoryManager.Instance.GetInventoryID(GetCharacter()) + "_KILLS");
		totalKills += m_iUnsavedBrainlingCount;
		Globals.GetStats().SetValue(InventoryManager.Instance.GetInventoryID(GetCharacter()) + "_KILLS", totalKills.ToString());
		Globals.GetStats().Save();
		m_iUnsavedBrainlingCount = 0;
	}

	/// <summary>
	/// Needs a ScorePanel in the scene. Once its number animation finishes, the panel calls
	/// ScoreAnimComplete.
	/// </summary>
	public void ConfigScorePanel()
	{
		ScorePanel scorePanel = FindObjectOfType<ScorePanel>();
	
		scorePanel.SetDefeatCount(m_iBrainlingCount);
		scorePanel.SetCreditsCollectedCount(m_iNumberOfCoins);
		scorePanel.SetScore(m_iScore);
		scorePanel.SetTotalCredits(InventoryManager.Instance.GetCredits());		
		scorePanel.NotifyComplete = ScoreAnimComplete;
		scorePanel.DrawNumber();		
	}

	/// <summary>
	/// The best score shown is the value loaded at level start, not the one just saved.
	/// </summary>
	void ScoreAnimComplete()
	{
		ScoreRank scoreRank = FindObjectOfType<ScoreRank>();
		scoreRank.SetBestHighScore(m_iHiScore);
		scoreRank.SetCurrentHighScore(m_iScore);
		scoreRank.DisplayScore();
	}

	/// <summary>
	/// Starts at one second; LevelStart sets four seconds and each optimisation switch sets three.
	/// </summary>
	private float m_fOptimizationTime = 1.0f;
	private int m_iOptimizationLevel = 0;
	private int m_iFailedSamples = 0;
	private int m_iSuccessSamples = 0;

	/// <summary>
	/// True from LevelStart until a win or death.
	/// </summary>
	private bool m_bPlaying = false;

	private float m_fBackButtonDelay = 0;

	void OnApplicationQuit()
	{
		Flurry.Instance.Complete ();
	}

	/// <summary>
	/// Pausing closes the analytics session; audio pause follows the mute setting on both pause and
	/// focus changes.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			Debug.Log ("-------------------APPLICATION QUIT---------------");
			Flurry.Instance.Complete ();
		}

		AudioListener.pause = Globals.g_mute;
	}

	void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			Debug.Log ("-------------------APPLICATION START---------------");
		}
		
		AudioListener.pause = Globals.g_mute;
	}

	void OnDestroy()
	{
		// Unregisters the win-complete listener that Awake added.
		NUBroadcastMessenger<string>.RemoveListener("MsgWinComplete", HandleWinComplete);
	}
}

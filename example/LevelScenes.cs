/*
 * Builds the game's prefabs and its level, transition and island scenes out of plain objects and
 * components. Prefabs registers the character, weapon and powerup prefabs by path and makes the
 * shared assets at once, keeping the projectile, enemy weapon and both brainling kinds in static
 * fields. Island, SpawnPoint and BrainlingPod read those fields, so they are null until Prefabs
 * has run. Level and Transition fill in the fields their scripts look up, and Island picks what an
 * island gets from the start of its name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// "Transition", the game level with its HUD and score screen, the islands every sub-level name
// loads, and the prefabs the game loads by path: characters, weapons, powerup pickups.
public static partial class Scenes
{
	/// <summary>
	/// Each path's last segment becomes the object's name, so "Prefabs/JumboPrefab" builds an
	/// object named "JumboPrefab".
	/// </summary>
	static readonly string[] Characters = { "Prefabs/NatePrefab", "Prefabs/JumboPrefab", "Prefabs/TurretPrefab" };
	static readonly string[] Weapons = { "Prefabs/Weapons/HypnoBlaster", "Prefabs/Weapons/WaterBlasterRed", "Prefabs/Weapons/SniperBlaster", "Prefabs/Weapons/WhipCreamBlaster", "Prefabs/Weapons/MeatballGun", "Prefabs/Weapons/turret_megazooka", "Prefabs/Weapons/WaterBlasterGreen", "Prefabs/Weapons/LargePlasmaBlaster", "Prefabs/Weapons/WaterBlasterSingle" };
	/// <summary>
	/// Only names: Prefabs adds the "Prefabs/Powerups/" prefix when it registers them.
	/// </summary>
	static readonly string[] Powerups = { "PowerupByeByeBrainling", "PowerupCandyFlare", "PowerupHeadStart", "PowerupInvincible", "PowerupPocketProtector", "PowerupSlowMo" };

	/// <summary>
	/// Set once by Prefabs and shared by every island built after it; each island's spawn points
	/// and boss point at these same assets.
	/// </summary>
	static EnemyScript s_brainling;
	static EnemyScript s_armouredBrainling;
	static EnemyWeaponScript s_enemyWeapon;
	static Projectile s_projectile;

	static void Prefabs()
	{
		// One shield asset, made before the loop, is handed to all three characters.
		GameObject shield = Engine.Asset(() => Node("InvincibleShield", null, typeof(MeshRenderer)));
		foreach (string path in Characters)
		{
			// Since C# 5, foreach gives each pass its own path variable, so each lambda builds the
			// character for its own path even if it runs later.
			Engine.Prefab(path, () => Character(path.Substring(path.LastIndexOf('/') + 1), shield));
		}
		// One Bullet asset serves every weapon; gravity is off so the Rigidbody does not pull it
		// down, and it is destroyed when it hits something.
		Bullet bullet = Engine.Asset(() =>
		{
			GameObject go = Node("Bullet", null, typeof(Bullet), typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer));
			go.GetComponent<Rigidbody>().useGravity = false;
			go.GetComponent<SphereCollider>().radius = 0.05f;
			go.GetComponent<Bullet>().destroyOnHit = true;
			return go;
		}).GetComponent<Bullet>();
		foreach (string path in Weapons)
		{
			Engine.Prefab(path, () =>
			{
				// The object takes the path's last segment as its name:
				// "Prefabs/Weapons/turret_megazooka" gives "turret_megazooka".
				GameObject go = Node(path.Substring(path.LastIndexOf('/') + 1), null, typeof(WeaponScript), typeof(MeshRenderer));
				go.GetComponent<WeaponScript>().bullet = bullet;
				go.GetComponent<WeaponScript>().muzzle = Node("Muzzle", go.transform).transform;
				return go;
			});
		}
		foreach (string name in Powerups)
		{
			// The path is built from the name, e.g. "Prefabs/Powerups/PowerupSlowMo", and the
			// object takes the bare name.
			Engine.Prefab("Prefabs/Powerups/" + name, () => Node(name, null, typeof(Spin), typeof(MeshRenderer)));
		}

		// Asset's result is used straight away, so s_projectile is set here, before the enemy
		// weapon below copies it; reversing the two would give the weapon a null projectile.
		s_projectile = Engine.Asset(() =>
		{
			GameObject go = Node("Projectile", null, typeof(Projectile), typeof(MeshRenderer), typeof(SphereCollider));
			go.GetComponent<SphereCollider>().radius = 0.3f;
			// The curve is 0 at both ends and peaks at 1.5 halfway through.
			go.GetComponent<Projectile>().curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1.5f), new Keyframe(1, 0));
			go.GetComponent<Projectile>().PointValue = 50;
			Node("boom", go.transform, typeof(ParticleSystem));
			return go;
		}).GetComponent<Projectile>();
		s_enemyWeapon = Engine.Asset(() =>
		{
			GameObject go = Node("BrainBlaster", null, typeof(EnemyWeaponScript), typeof(MeshRenderer));
			go.GetComponent<EnemyWeaponScript>().m_projectile = s_projectile;
			GameObject muzzle = Node("Muzzle", go.transform);
			Node("Flash", muzzle.transform, typeof(MeshRenderer));
			go.GetComponent<EnemyWeaponScript>().muzzle = muzzle;
			return go;
		}).GetComponent<EnemyWeaponScript>();

		// Both brainling kinds share the one coin; the plain kind's second pickup is worth 250
		// points, while the armoured kind gets a Mystery pickup and twice the health.
		Pickup coin = Pickup("Coin", typeof(CoinPickup), 0);
		s_brainling = Brainling("Brainling", coin, Pickup("Points", typeof(PointsPickup), 250), 1, false);
		s_armouredBrainling = Brainling("ArmouredBrainling", coin, Pickup("Mystery", typeof(MysteryPickup), 0), 2, true);
	}

	static GameObject Character(string name, GameObject shield)
	{
		// The player object: its script gets the shared shield, plus a target that sits ahead of
		// it and a hand.
		GameObject go = Node(name, null, typeof(PlayerCharacter), typeof(Animator), typeof(CharacterIK), typeof(SkinnedMeshRenderer));
		go.GetComponent<PlayerCharacter>().invincibleMesh = shield;
		Animator animator = go.GetComponent<Animator>();
		animator.AddState("Idle", 1, true);
		animator.AddState("Win", 2, false);
		// TargetPoint sits 10 units ahead along the target's local z axis.
		GameObject target = Node("Target", go.transform, typeof(Target));
		target.GetComponent<Target>().target_obj = Node("TargetPoint", target.transform, typeof(MeshRenderer)).transform;
		target.GetComponent<Target>().target_obj.localPosition = new Vector3(0, 0, 10);
		Node("RightHand", go.transform).transform.localPosition = new Vector3(0.3f, 0.5f, 0.3f);
		return go;
	}

	/// <summary>
	/// The script type must derive from Pickup; otherwise GetComponent&lt;Pickup&gt; finds nothing
	/// and setting PointValue throws.
	/// </summary>
	static Pickup Pickup(string name, Type script, int points)
	{
		return Engine.Asset(() =>
		{
			GameObject go = Node(name, null, script, typeof(SphereCollider), typeof(MeshRenderer));
			// A trigger collider reports overlaps without blocking whatever moves into it.
			go.GetComponent<SphereCollider>().isTrigger = true;
			go.GetComponent<SphereCollider>().radius = 0.4f;
			go.GetComponent<Pickup>().PointValue = points;
			Node("Sparkle", go.transform, typeof(ParticleSystem));
			return go;
		}).GetComponent<Pickup>();
	}

	// A brainling: hit points, the heads its Awake hides at random, a hand for its weapon, a
	// hat that falls when it dies, and a "Fire" state whose clip calls AnimFire.
	static EnemyScript Brainling(string name, Pickup coin, Pickup other, int health, bool armoured)
	{
		// Each call makes its own BrainBowl asset, so the plain and armoured kinds do not share a
		// death object.
		GameObject bowl = Engine.Asset(() => Node("BrainBowl", null, typeof(BrainBowl), typeof(MeshRenderer)));
		return Engine.Asset(() =>
		{
			// WeaponBone names the "RightHand" child made further down.
			GameObject go = Node(name, null, typeof(EnemyScript), typeof(Animator), typeof(CapsuleCollider));
			EnemyScript enemy = go.GetComponent<EnemyScript>();
			enemy.WeaponBone = "RightHand";
			enemy.Health = health;
			enemy.pickup = coin;
			enemy.pickup2 = other;
			enemy.TrackingEvent = "BRAINLING_KILL";
			enemy.DeathObject = bowl;
			enemy.PointValue = 100;
			go.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
			Animator animator = go.GetComponent<Animator>();
			animator.AddState("Idle", 1, true);
			animator.AddState("Walk", 1, true);
			animator.AddState("Taunt", 1, false);
			animator.AddState("Fire", 1, false).Event(0.5f, "AnimFire");
			// The head hangs at the end of a hip/spine01/spine02/head chain, 1.6 units up, and
			// carries the cap, shades and hat.
			Transform head = Node("head", Node("spine02", Node("spine01", Node("hip", go.transform).transform).transform).transform).transform;
			head.localPosition = new Vector3(0, 1.6f, 0);
			Node("brainling_cap", head, typeof(MeshRenderer));
			Node("brainling_shades", head, typeof(MeshRenderer));
			// The hat starts with m_Falling off.
			Node("Hat", head, typeof(Faller), typeof(BoxCollider), typeof(MeshRenderer)).GetComponent<Faller>().m_Falling = false;
			Node("body", go.transform, typeof(SkinnedMeshRenderer));
			Node("RightHand", go.transform).transform.localPosition = new Vector3(0.4f, 1, 0.2f);
			// Only the armoured kind gets a plate, 0.6 units behind its centre and 1.2 by 1.5 by
			// 0.2 in size.
			if (armoured)
			{
				GameObject armour = Node("Armour", go.transform, typeof(Armour), typeof(BoxCollider), typeof(MeshRenderer));
				armour.transform.localPosition = new Vector3(0, 1, -0.6f);
				armour.GetComponent<BoxCollider>().size = new Vector3(1.2f, 1.5f, 0.2f);
			}
			return go;
		}).GetComponent<EnemyScript>();
	}

	static void Transition()
	{
		// The transition screen: a greeting label for each character, a crosshair on a background,
		// and a viewport camera.
		GameObject transition = Node("Transition", null, typeof(TransitionScript));
		Transform panel = Node("TransitionPanel", Node("UI Root", transition.transform).transform).transform;
		// Enum.Parse throws if any of these strings is not an eInventoryItem member, and the
		// greeting uses the name the InventoryManager gives that item.
		foreach (string character in new string[] { "INV_NATE", "INV_NINJA", "INV_JUMBO_NINJA", "INV_TURRET", "INV_LILY" })
		{
			string name = InventoryManager.Instance.GetInventoryName((eInventoryItem)Enum.Parse(typeof(eInventoryItem), character));
			// Every greeting starts inactive, so none of them shows until something turns one on.
			Label(character, panel, "Get ready, " + name + "!").SetActive(false);
		}
		GameObject crosshair = Node("Crosshair", panel, typeof(UISprite), typeof(TransitionCrosshair));
		crosshair.GetComponent<TransitionCrosshair>().InnerCrosshair = Node("InnerCrosshair", crosshair.transform, typeof(UISprite));
		GameObject background = Node("Background", panel, typeof(UISprite));
		background.GetComponent<UISprite>().width = 960;
		background.GetComponent<UISprite>().height = 640;
		// The crosshair script gets both its inner sprite and the 960 by 640 background.
		crosshair.GetComponent<TransitionCrosshair>().background = background;
		Node("ViewportCamera", transition.transform, typeof(Camera), typeof(UIViewport));
	}

	/// <summary>
	/// Stage i is placed 40 units further along z than the one before: Stage0 (TUTORIAL) at z 0 and
	/// Stage5 (BOSS) at z 200.
	/// </summary>
	static readonly eAssetType[] Stages = { eAssetType.TUTORIAL, eAssetType.ATRIUM, eAssetType.ELECTRONICS, eAssetType.EXTERIOR, eAssetType.FOODCOURT, eAssetType.BOSS };

	static void Level()
	{
		// Same offset as each island's CameraPoint set in IslandBase.
		MainCamera(new Vector3(0, 1.5f, -8));
		GameObject level = Node("Level", null, typeof(LevelManagerScript));
		for (int i = 0; i < Stages.Length; i++)
		{
			GameObject stage = Node("Stage" + i, level.transform, typeof(StageRoot));
			stage.GetComponent<StageRoot>().m_assetType = Stages[i];
			stage.transform.position = new Vector3(0, 0, 40 * i);
		}
		Node("Optimizer", null, typeof(Optimizer));

		Transform root = Node("UIRoot", null).transform;
		GameObject hud = Node("HUD", root, typeof(HUD));
		HUD hudScript = hud.GetComponent<HUD>();
		hudScript.Credits = Label("Credits", hud.transform, "0").AddComponent<TweenScale>().GetComponent<UILabel>();
		hudScript.Score = Label("Score", hud.transform, "0").AddComponent<TweenScale>().GetComponent<UILabel>();
		// Three slots each, filled by the loop below.
		hudScript.Powerups = new UIWidget[3];
		hudScript.HealthBar = new UIWidget[3];
		hudScript.PocketProtector = new GameObject[3];
		List<UIManager.WidgetMessage> messages = new List<UIManager.WidgetMessage>();
		// Pass i adds Powerup(i+1), which sends MsgPowerup(i+1), along with Health(i+1) and
		// PocketProtector(i+1); for i = 0 these are Powerup1, MsgPowerup1, Health1 and
		// PocketProtector1.
		for (int i = 0; i < 3; i++)
		{
			// A null caption gives the button no label; it shows its icon child instead.
			GameObject powerup = Button("Powerup" + (i + 1), hud.transform, null);
			Node("Powerup_icon", powerup.transform, typeof(UI2DSprite));
			hudScript.Powerups[i] = powerup.GetComponent<UIWidget>();
			messages.Add(WidgetMessage(powerup, "MsgPowerup" + (i + 1)));
			hudScript.HealthBar[i] = Node("Health" + (i + 1), hud.transform, typeof(UISprite)).GetComponent<UIWidget>();
			hudScript.PocketProtector[i] = Node("PocketProtector" + (i + 1), hud.transform, typeof(UISprite), typeof(TweenAlpha));
		}
		// The pause and resume buttons send the same MsgPause.
		GameObject pauseButton = Button("PauseButton", hud.transform, "Pause");
		messages.Add(WidgetMessage(pauseButton, "MsgPause"));
		GameObject pause = Node("PauseMenu", hud.transform, typeof(PauseMenu));
		Label("Paused", pause.transform, "Paused").SetActive(false);
		GameObject resume = Button("ResumeButton", pause.transform, "Resume");
		messages.Add(WidgetMessage(resume, "MsgPause"));
		// Resume starts hidden, like the Paused label.
		resume.SetActive(false);
		hudScript.PauseMenu = pause;
		GameObject levelUp = Node("LevelUp", hud.transform, typeof(UISprite));
		levelUp.AddComponent<Animator>().AddState("Hidden", 1, true);
		levelUp.GetComponent<Animator>().AddState("Show", 2, false);
		// MsgLevelUp plays LevelUp's "Show" state, and MsgCountdown plays the countdown's "Count"
		// state.
		levelUp.AddComponent<UIAnimationTrigger>().triggerMessages = new UIAnimationTrigger.TriggerInfo[] { Trigger("MsgLevelUp", "Show") };
		GameObject countdown = Node("Countdown", hud.transform, typeof(UISprite));
		countdown.AddComponent<Animator>().AddState("Idle", 1, true);
		countdown.GetComponent<Animator>().AddState("Count", 3, false);
		countdown.AddComponent<UIAnimationTrigger>().triggerMessages = new UIAnimationTrigger.TriggerInfo[] { Trigger("MsgCountdown", "Count") };
		Sound("MsgCountdown", "Audio/SFX/sfxCountdown");

		GameObject score = Node("ScoreScreen", root);
		ScorePanel panel = Node("ScorePanel", score.transform, typeof(ScorePanel)).GetComponent<ScorePanel>();
		// Four labels in this order: defeated, credits collected, score, total credits; Scores has
		// one slot for each.
		panel.Labels = new GameObject[] { Label("Defeated", panel.transform, "0"), Label("CreditsCollected", panel.transform, "0"), Label("Score", panel.transform, "0"), Label("TotalCredits", panel.transform, "0") };
		panel.Scores = new int[4];
		GameObject rank = Node("ScoreRank", score.transform, typeof(ScoreRank));
		foreach (string bar in new string[] { "BestBar", "CurrentBar" })
		{
			AnimateBar animate = Node(bar, rank.transform, typeof(UISprite), typeof(AnimateBar)).GetComponent<AnimateBar>();
			animate.Label = Label("Value", animate.transform, "0");
			// Both bars are placed at y -192 under ScoreRank.
			animate.transform.localPosition = new Vector3(0, -192, 0);
		}
		GameObject menu = Node("ScoreMenu", score.transform, typeof(ScoreMenu));
		messages.Add(WidgetMessage(Button("PlayAgainButton", menu.transform, "Play again"), "MsgPlayAgain"));
		messages.Add(WidgetMessage(Button("QuitButton", menu.transform, "Quit"), "MsgQuit"));

		Banner(root);
		GameObject win = Node("WinScreen", root, typeof(TimedMessageBroadcast));
		Label("Won", win.transform, "You saved the mall!");
		// Three seconds after it is shown, the win screen broadcasts MsgWinComplete.
		win.GetComponent<TimedMessageBroadcast>().message = "MsgWinComplete";
		win.GetComponent<TimedMessageBroadcast>().time = 3;

		// The list gathers the HUD, pause and score-menu buttons, so the UIManager is made only
		// after every button above is added.
		Node("UIManager", null, typeof(UIManager)).GetComponent<UIManager>().widgetMessages = messages.ToArray();
		UIMenuManager menus = Node("UIMenuManager", null, typeof(UIMenuManager)).GetComponent<UIMenuManager>();
		// The HUD goes with MsgCountdown, the score screen with MsgScore and the win screen with
		// MsgWonGame.
		menus.menuList = new UIMenuManager.MenuInfo[] { Menu(hud, "MsgCountdown", true), Menu(score, "MsgScore", false), Menu(win, "MsgWonGame", false) };
		// The score and win screens are built active and turned off only at the end, so both start
		// hidden.
		score.SetActive(false);
		win.SetActive(false);
	}

	// An island: a floor, a camera point, the sound of its start and some decoration.
	static IslandScript IslandBase(string name)
	{
		GameObject go = Node(name, null, typeof(IslandScript));
		IslandScript island = go.GetComponent<IslandScript>();
		island.IslandMessages = new List<IslandScript.TimedIslandMessages>();
		island.CameraPoint = Node("CameraPoint", go.transform);
		island.CameraPoint.transform.localPosition = new Vector3(0, 1.5f, -8);
		GameObject floor = Node("Floor", go.transform, typeof(BoxCollider));
		// A 20 by 0.2 by 20 box centred 0.1 below the island's origin, so its top face is at y 0,
		// tagged "Floor".
		floor.tag = "Floor";
		floor.GetComponent<BoxCollider>().size = new Vector3(20, 0.2f, 20);
		floor.GetComponent<BoxCollider>().center = new Vector3(0, -0.1f, 0);
		// Plays sfxIslandStart on the island's "start" message.
		IslandTriggeredSound start = Node("StartSound", go.transform).AddComponent<IslandTriggeredSound>();
		start.Message = "start";
		start.soundPath = "Audio/SFX/sfxIslandStart";
		Node("Sign", go.transform, typeof(Billboard), typeof(MeshRenderer)).transform.localPosition = new Vector3(4, 3, 6);
		return island;
	}

	// Spawn points whose brainlings walk a path, then taunt and (but in a tutorial) fire, again
	// and again; on some islands a bomb on a loop; in a tutorial the finger that shows how.
	static void Island(string name)
	{
		IslandScript island = IslandBase(name);
		GameObject go = island.gameObject;
		// Prefixes are compared case-sensitively: "boss…" gets one spawn point of four brainlings
		// at x -4 plus the pod and returns before the bomb check; "Tutorial…" gets one brainling
		// that never fires; any other name gets two spawn points of two, the second armoured on
		// "atr…" names.
		bool tutorial = name.StartsWith("Tutorial");
		if (name.StartsWith("boss"))
		{
			SpawnPoint(go, "SpawnPoint1", -4, 4, s_brainling, false);
			BrainlingPod(go);
			return;
		}
		if (tutorial)
		{
			SpawnPoint(go, "SpawnPoint1", 0, 1, s_brainling, false);
			Node("Tutorial", go.transform, typeof(TutorialManager));
			// The hint comes 2.5 s in: "ShowTap" for names starting "Tutorial1", "ShowSwipe" for
			// every other tutorial.
			TimedMessage(island, 2.5f, name.StartsWith("Tutorial1") ? "ShowTap" : "ShowSwipe");
		}
		else
		{
			SpawnPoint(go, "SpawnPoint1", -2, 2, s_brainling, true);
			SpawnPoint(go, "SpawnPoint2", 2, 2, name.StartsWith("atr") ? s_armouredBrainling : s_brainling, true);
		}
		if (name.StartsWith("elec") || name.StartsWith("ext"))
		{
			GameObject bomb = Node("Bomb", go.transform, typeof(BombScript), typeof(SphereCollider), typeof(MeshRenderer), typeof(Projector));
			// The bomb follows three nodes that rise from x -3 to a peak at x 0 and drop again at
			// x 3.
			bomb.GetComponent<BombScript>().Path = PathNodes("BombPath", go.transform, new Vector3(-3, 3.5f, 2), new Vector3(0, 4.5f, 2), new Vector3(3, 3.5f, 2));
			PulseGlow glow = Node("Glow", bomb.transform, typeof(PulseGlow)).GetComponent<PulseGlow>();
			glow.glowObject = Node("GlowMesh", glow.transform, typeof(MeshRenderer));
			glow.pulseFade = AnimationCurve.Linear(0, 0, 2, 1);
		}
	}

	static void TimedMessage(IslandScript island, float time, string message)
	{
		// Appends to the list made in IslandBase, so the island must come from IslandBase first.
		IslandScript.TimedIslandMessages timed = new IslandScript.TimedIslandMessages();
		timed.time = time;
		timed.message = message;
		island.IslandMessages.Add(timed);
	}

	/// <summary>
	/// One child named "Node" for each position, in the order given, at that local position.
	/// </summary>
	static GameObject PathNodes(string name, Transform parent, params Vector3[] nodes)
	{
		GameObject path = Node(name, parent);
		foreach (Vector3 node in nodes)
		{
			Node("Node", path.transform).transform.localPosition = node;
		}
		return path;
	}

	static void SpawnPoint(GameObject island, string name, float x, int count, EnemyScript enemy, bool canShoot)
	{
		GameObject spawn = Node(name, island.transform, typeof(MeshRenderer), typeof(SpawnPointScript), typeof(PulseColour));
		spawn.transform.localPosition = new Vector3(x, 0, 4);
		spawn.GetComponent<PulseColour>().fade = AnimationCurve.Linear(0, 0, 1, 1);
		SpawnPointScript point = spawn.GetComponent<SpawnPointScript>();
		point.Enemies = new EnemyScript[] { enemy };
		point.NumberToSpawn = count;
		point.SpawnDelay = 2;
		// Spawn points right of centre wait 0.5 s before their first spawn: x 2 waits 0.5 s, while
		// x -2 and the tutorial's x 0 start at once.
		point.initialSpawnDelay = x > 0 ? 0.5f : 0;
		point.Weapon = s_enemyWeapon;
		// The path runs (x,0,4), (x+1,0,3), (x,0,2), so x -2 gives (-2,0,4), (-1,0,3), (-2,0,2).
		GameObject path = PathNodes("Path" + name, island.transform, new Vector3(x, 0, 4), new Vector3(x + 1, 0, 3), new Vector3(x, 0, 2));
		List<PathInfo> actions = spawn.GetComponent<ActionManager>().actions;
		// Step 0 walks the path once at speed 2 with no delay; its goTo of -1 makes ActionManager
		// go on to step 1.
		actions.Add(Step(path, 2, 1, "Walk", false, 0, -1));
		// Step 1 has no path, so it just plays Taunt after a 1 s delay and fires if canShoot; its
		// goTo of 1 leads back to itself, so it repeats while the enemy lives.
		actions.Add(Step(null, 0, 0, "Taunt", canShoot, 1, 1));
	}

	// The boss: a pod on a path with two guns, three hit points that light up in turn, parts
	// that fall when it dies, and two sequences of injuries.
	static void BrainlingPod(GameObject island)
	{
		GameObject go = Node("BrainlingPod", island.transform, typeof(BrainlingPod), typeof(AudioSource));
		go.transform.localPosition = new Vector3(0, 3, 6);
		BrainlingPod pod = go.GetComponent<BrainlingPod>();
		pod.BodyRoot = Node("BodyRoot", go.transform, typeof(MeshRenderer)).transform;
		pod.m_projectile = s_projectile;
		// The guns sit 1.5 units either side of the body; the pod keeps each gun's Barrel, not the
		// gun itself.
		pod.m_barrel = Gun("GunLeft", pod.BodyRoot, -1.5f);
		pod.m_barrel2 = Gun("GunRight", pod.BodyRoot, 1.5f);
		HitPoint[] hits = new HitPoint[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject hit = Node("HitPoint" + (i + 1), pod.BodyRoot, typeof(HitPoint), typeof(SphereCollider));
			// The three points sit at (-1,0,-1), (0,1,-1) and (1,0,-1): the middle one is raised.
			hit.transform.localPosition = new Vector3(i - 1, i == 1 ? 1 : 0, -1);
			hit.GetComponent<HitPoint>().PointValue = 200;
			PulseGlowBoss glow = Node("Glow", hit.transform, typeof(PulseGlowBoss), typeof(MeshRenderer)).GetComponent<PulseGlowBoss>();
			// The glow's own object is the one it pulses.
			glow.glowObject = glow.gameObject;
			glow.pulseFade = AnimationCurve.Linear(0, 0, 2, 1);
			hits[i] = hit.GetComponent<HitPoint>();
		}
		Node("Hatch", pod.BodyRoot, typeof(Faller), typeof(BoxCollider), typeof(MeshRenderer)).GetComponent<Faller>().m_Falling = false;
		Node("boom", go.transform, typeof(ParticleSystem));
		GameObject smoke = Node("Smoke", go.transform, typeof(ParticleSystem), typeof(ParticleAnimator));
		smoke.GetComponent<ParticleSystem>().loop = true;

		// The first sequence uses the island's own CameraPoint, and this second point serves the
		// second sequence.
		GameObject camera2 = Node("CameraPoint2", island.transform);
		camera2.transform.localPosition = new Vector3(2, 1.5f, -7);
		pod.bossSequence = new BrainlingPod.BossSequence[]
		{
			Sequence(island.GetComponent<IslandScript>().CameraPoint, PathNodes("PodPath1", island.transform, new Vector3(-2, 3, 6), new Vector3(2, 3, 6), new Vector3(0, 4, 7)), PathNodes("PodDeath1", island.transform, new Vector3(0, 3, 6), new Vector3(0, 5, 9))),
			Sequence(camera2, PathNodes("PodPath2", island.transform, new Vector3(2, 3, 6), new Vector3(-2, 4, 6), new Vector3(0, 3, 7)), PathNodes("PodDeath2", island.transform, new Vector3(0, 3, 6), new Vector3(0, 0, 6)))
		};
		// Sequence 1 injures hits[0] alone, then hits[1] together with hits[2]; sequence 2 pairs
		// hits[0] with hits[1]; sequence 3 is an empty array rather than null.
		pod.injurySequence1 = new BrainlingPod.InjuryData[] { Injury(island, hits[0], null), Injury(island, hits[1], hits[2]) };
		pod.injurySequence2 = new BrainlingPod.InjuryData[] { Injury(island, hits[0], hits[1]) };
		pod.injurySequence3 = new BrainlingPod.InjuryData[0];
	}

	static Transform Gun(string name, Transform body, float x)
	{
		GameObject gun = Node(name, body);
		gun.transform.localPosition = new Vector3(x, 0, 0);
		Transform barrel = Node("Barrel", gun.transform).transform;
		// The muzzle holds the MuzzleFlashBoss script, and its flash mesh is a child of it.
		Node("MuzzleFlash", Node("Muzzle", gun.transform, typeof(MuzzleFlashBoss)).transform, typeof(MeshRenderer));
		return barrel;
	}

	static BrainlingPod.BossSequence Sequence(GameObject camera, GameObject path, GameObject deathPath)
	{
		BrainlingPod.BossSequence sequence = new BrainlingPod.BossSequence();
		sequence.camera = camera;
		sequence.Path = path;
		// Each sequence takes 4 s on its path, 2 s on its death path, and has a 1 s intro.
		sequence.Duration = 4;
		sequence.deathPath = deathPath;
		sequence.deathDuration = 2;
		sequence.StartMessage = string.Empty;
		sequence.EndMessage = string.Empty;
		sequence.introTime = 1;
		return sequence;
	}

	static BrainlingPod.InjuryData Injury(GameObject island, HitPoint first, HitPoint second)
	{
		BrainlingPod.InjuryData injury = new BrainlingPod.InjuryData();
		// Each call adds a new InjuryPoint on the island at (0,2,5), so the three injuries get
		// three objects with the same name in the same place.
		injury.InjuryPoint = Node("InjuryPoint", island.transform);
		injury.InjuryPoint.transform.localPosition = new Vector3(0, 2, 5);
		injury.InjuryTime = 3;
		injury.HitPoint1 = first;
		injury.HitPoint2 = second;
		return injury;
	}

	/// <summary>
	/// Copies its arguments into a PathInfo; a goTo below 0 means ActionManager moves on to the
	/// next step.
	/// </summary>
	static PathInfo Step(GameObject path, float speed, int loops, string anim, bool canShoot, float delay, int goTo)
	{
		PathInfo step = new PathInfo();
		step.path = path;
		step.speed = speed;
		step.loops = loops;
		step.anim = anim;
		step.canShoot = canShoot;
		step.delay = delay;
		step.go_to = goTo;
		return step;
	}
}

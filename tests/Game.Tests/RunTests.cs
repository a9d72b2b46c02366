/*
 * Tests for a run. They cover the path from the menus through the transition into a level, what
 * the level contains, tapping and swiping enemies, shields and health against projectiles, the
 * score screen, weapon levels and bombs. Most tests use StartRun and then wait 4 seconds, which
 * covers the countdown, before acting on named enemies.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void PlayGoesThroughTheTransitionToALevelWithItsStagesCharacterWeaponAndHudThenCountsDown()
	{
		Start();
		Run("wait 1", "click BonusDialog/OK", "click PlayButton", "click NextButton", "click NextButton", "wait 0.2", "click INV_POWERUP_SLOWMO", "wait 0.2", "click PowerupScreen/PlayButton");
		Engine.Step(Commands.FrameTime);
		// One frame after Play, the greeting label is set before the level scenes have loaded.
		Assert.Equal("Get ready, Turret!", GameObject.Find("INV_TURRET").GetComponent<UILabel>().text);
		Run("wait 0.5");
		// The level loads six stage scenes additively at the first difficulty, and the transition
		// object is gone after half a second.
		Assert.Equal(6, Engine.Lines.FindAll(l => l.StartsWith("scene: ") && l.EndsWith("Diff1 (additive)")).Count);
		Assert.Null(Find<TransitionScript>());
		PlayerCharacter player = Find<PlayerCharacter>();
		Assert.Equal("TurretPrefab(Clone)", player.name);
		// The weapon hangs under the character's RightHand.
		Assert.Equal("RightHand", player.GetComponentInChildren<WeaponScript>().transform.parent.name);
		// it stands at the screen's bottom left, its offset (-0.245) scaled by the aspect, 960/640
		Camera cam = Camera.main;
		// The expected value is -0.245 × 1.5 = -0.3675, measured along the camera's right from the
		// viewport's bottom-left corner at the near plane and checked to three decimals.
		Assert.Equal(-0.245f * 1.5f, Vector3.Dot(player.transform.position - cam.ViewportToWorldPoint(new Vector3(0, 0, cam.nearClipPlane)), cam.transform.right), 3);
		Assert.Equal("healthIndicator-ON", GameObject.Find("Health1").GetComponent<UISprite>().spriteName);
		// Health2 is off here, so only Health1 shows as on.
		Assert.Equal("healthIndicator-OFF", GameObject.Find("Health2").GetComponent<UISprite>().spriteName);
		Assert.Equal("ars-pwr-SlowMo", GameObject.Find("Powerup1/Powerup_icon").GetComponent<UI2DSprite>().sprite2D.name);
		// Only the bought Slow-Mo fills slot 1, and slot 2 stays empty.
		Assert.False(GameObject.Find("Powerup2/Powerup_icon").GetComponent<UI2DSprite>().enabled);
		Assert.Equal("0", Text("HUD/Credits"));
		Assert.True(Printed("sound: sfxCountdown"));
		Assert.False(Printed("sound: sfxIslandStart"));
		Run("wait 3");
		// The countdown sound plays at once, and the island-start sound only after three more
		// seconds.
		Assert.True(Printed("sound: sfxIslandStart"));
		Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("warning: Animator"));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void TappedAndSwipedEnemiesAreShotForScoreAndPickupsAndAClearedIslandLeadsToTheNext()
	{
		StartRun();
		// One tap kills the Brainling for 100 points and drops a pickup. Two seconds later the
		// first island counts as complete and an enemy attack has played.
		Run("wait 4", "tap Brainling", "wait 1");
		Assert.Equal(100, Game.GetScore());
		Assert.Contains(Engine.Lines, l => l.StartsWith("sound: Death"));
		Assert.NotNull(Find<Pickup>());
		Run("wait 2");
		Assert.Equal(1, Game.GetNumberOfCompleteIslands());
		Assert.Contains(Engine.Lines, l => l.StartsWith("sound: Attack"));

		Run("wait 1", "tap Armour", "wait 1", "swipe Brainling ArmouredBrainling", "wait 1");
		// After the armour is tapped, a swipe across two enemies plays the long combo at pitch
		// 0.80 and unlocks TA_WHAM. The score rises by at least 2 × 100, yet the armoured enemy
		// survives.
		Assert.True(Printed("sound: sfxComboLong pitch 0.80"));
		Assert.True(Printed("achievement: TA_WHAM 100%"));
		Assert.True(Game.GetScore() >= 100 + 2 * 100);
		Assert.True(Commands.Find("ArmouredBrainling", false).GetComponent<EnemyScript>().IsAlive());
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void ProjectilesHitThePlayerShieldFirstThenHealthUntilTheGameIsOver()
	{
		Start();
		// Health 2 is saved before the run, so the player has two hits to lose after the shield
		// added below.
		Globals.GetStats().SetValue("INV_TURRET_HEALTH", "2");
		Globals.GetStats().Save();
		StartRun();
		PlayerCharacter player = Find<PlayerCharacter>();
		player.AddShield();
		Assert.True(GameObject.Find("PocketProtector1").activeSelf);
		Run("wait 4", "tap Brainling");
		Until(() => Printed("sound: sfxPocketProtectorOff"));
		Assert.False(GameObject.Find("UIRoot").transform.Find("HUD/PocketProtector1").gameObject.activeSelf);
		Assert.Equal(2, player.GetHealth());
		// The shield absorbs the first projectile, so health stays at 2, while the camera shakes
		// and the screen flash is at full alpha, checked to one decimal.
		Assert.True(Globals.gFCameraShakeTime > 0);
		Assert.Equal(1.0f, Globals.g_screenFlash.GetComponent<ScreenFlash>().screenFlash.renderer.material.color.a, 1);
		// A later hit turns Health2 off. Game over comes only with the next hit, and then the
		// score panel appears and input is turned off.
		Until(() => player.GetHealth() < 2);
		Assert.Equal("healthIndicator-OFF", GameObject.Find("Health2").GetComponent<UISprite>().spriteName);
		Assert.False(Game.IsGameOver());
		Until(() => Game.IsGameOver());
		Run("wait 0.5");
		Assert.True(Printed("sound: MatchFail"));
		Assert.True(Find<ScorePanel>() != null);
		Assert.False(Find<PlayerInput>().IsActive());
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void TheScoreScreenCountsUpSavesTheHighScoreAndKillsThenPlaysAgainOrQuits()
	{
		StartRun();
		Run("wait 4", "tap Brainling", "wait 15");
		Assert.True(Game.IsGameOver());
		// The score screen counts up with real time turned on. The finally block turns it back off
		// even if a command throws.
		Engine.RealTime = true;
		try
		{
			Run("wait 10");
		}
		finally
		{
			Engine.RealTime = false;
		}
		Assert.Equal("1", Text("ScorePanel/Defeated"));
		Assert.Equal("100", Text("ScorePanel/Score"));
		Assert.Equal("100", Text("CurrentBar/Value"));
		Assert.True(Printed("sound: sfxNewRecord"));
		Assert.Equal("100", Saved("stats", "default", "HISCORE"));
		// The single kill and the 100 points are saved as the high score and the turret's kill
		// count.
		Assert.Equal("1", Saved("stats", "default", "INV_TURRET_KILLS"));

		Run("click PlayAgainButton", "wait 0.5");
		// Play Again loads Transition and Mall a second time, so each line appears twice in all.
		Assert.Equal(2, Engine.Lines.FindAll(l => l == "scene: Transition").Count);
		Assert.Equal(2, Engine.Lines.FindAll(l => l == "scene: Mall (additive)").Count);
		Assert.False(Game.IsGameOver());
		Run("wait 4", "tap Brainling", "wait 15", "click QuitButton", "wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void AWeaponsLevelIsItsDamageAndArmourMustBeShotFirst()
	{
		Start();
		InventoryManager.Instance.PurchaseInventory(eInventoryItem.INV_GUN_TURRET, 3);
		// The purchase of turret level 3 is completed before the run, so the weapon starts with
		// damage 3.
		InventoryManager.Instance.CompletePurchase();
		StartRun();
		Assert.Equal(3, Find<WeaponScript>().GetDamage());
		// The first tap on the armoured enemy hits its armour, with a sword sound, and leaves it
		// alive. The second tap kills it.
		Run("wait 4", "tap Brainling", "wait 1.5", "tap ArmouredBrainling", "wait 0.5");
		Assert.True(Printed("sound: sfxSword"));
		Assert.True(Commands.Find("ArmouredBrainling", false).GetComponent<EnemyScript>().IsAlive());
		Run("tap ArmouredBrainling", "wait 0.2");
		Assert.False(Commands.Find("ArmouredBrainling", false).GetComponent<EnemyScript>().IsAlive());
	}

	[Fact]
	public void TouchingABombHurtsThePlayer()
	{
		StartRun();
		Run("wait 4");
		LevelManagerScript level = Find<LevelManagerScript>();
		while (Game.GetNumberOfCompleteIslands() < 2)
		{
			level.ForceIslandComplete();
			Run("wait 0.5");
		}
		// The word after "scene:" in the first line for a scene whose name starts with "elec" is
		// that scene's name, which is then used as the root of the Bomb's path.
		string electronics = Engine.Lines.Find(l => l.StartsWith("scene: elec")).Split(' ')[1];
		Run("wait 3", "tap " + electronics + "/Bomb", "wait 1");
		Assert.True(Printed("sound: sfxExplosion"));
		Assert.True(Printed("achievement: TA_BOMB_HIT 100%"));
		// A single bomb tap ends the game and unlocks TA_BOMB_HIT.
		Assert.True(Game.IsGameOver());
	}
}

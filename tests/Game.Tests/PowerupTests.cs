/*
 * Tests for powerups. Each one is bought on the powerup screen and then used from its HUD slot
 * during a run. The tests check their effects on enemies, projectiles, islands, time scale and
 * shields, how a mystery pickup gives a used powerup back, and how slot counts and icons follow
 * each use.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerupTests : GameTest
{
	void StartRunWith(params string[] powerups)
	{
		Start();
		InventoryManager.Instance.AddCredits(1000);
		// Each powerup gets a click followed by a wait. For example, two powerups give "click A",
		// "wait 0.2", "click B", "wait 0.2".
		string[] clicks = new string[powerups.Length * 2];
		for (int i = 0; i < powerups.Length; i++)
		{
			clicks[2 * i] = "click " + powerups[i];
			clicks[2 * i + 1] = "wait 0.2";
		}
		StartRun(clicks);
		// Turns invincibility off after StartRun, so hits and powerup shields take effect.
		Find<PlayerCharacter>().SetInvincible(false);
	}

	[Fact]
	public void ByeByeBrainlingsBrainFreezeAndFastForwardFromTheHud()
	{
		StartRunWith("INV_POWERUP_BYE_BYE_BRAINLING", "INV_POWERUP_CANDY_FLARE", "INV_POWERUP_HEADSTART");
		Run("wait 4", "tap Brainling", "wait 4");
		// One enemy was tapped, two remain, and Powerup1 kills both, which makes three death
		// sounds in all.
		Assert.Equal(2, Find<LevelManagerScript>().GetCurrentEnemies().Count);
		Run("click Powerup1", "wait 1");
		Assert.True(Printed("sound: sfxEnergyDrop"));
		Assert.Equal(3, Engine.Lines.FindAll(l => l.StartsWith("sound: Death")).Count);
		AwardTracker.Instance.ForceSaveEvents();
		Assert.Equal("1", Saved("default_award_tracking", "TA_POWERUPS", "POWERUP_BYEBYE"));
		Assert.Equal(0, Game.GetPowerupCountAt(0));
		// A used slot shows a count of 0 and hides its icon.
		Assert.False(GameObject.Find("Powerup1/Powerup_icon").GetComponent<UI2DSprite>().enabled);
		// a mystery pickup gives back the used powerup when the dice allow one: dice set so they do
		UnityEngine.Random.InitState(1);
		Run("tap Mystery", "wait 0.1");
		Assert.Equal(1, Game.GetPowerupCountAt(0));
		Assert.NotNull(GameObject.Find("PowerupByeByeBrainling(Clone)"));
		Run("click Powerup1", "wait 0.1");
		Assert.Equal(2, Engine.Lines.FindAll(l => l == "sound: sfxEnergyDrop").Count);

		// Waits for an enemy projectile, then checks that Candy Flare clears it.
		Until(() => Find<Projectile>() != null);
		Run("click Powerup2", "wait 0.1");
		Assert.True(Printed("sound: sfxCandyFlare"));
		Assert.Null(Find<Projectile>());

		int complete = Game.GetNumberOfCompleteIslands();
		Run("click Powerup3", "wait 4");
		// Head Start completes three islands in a row and plays one sound for each.
		Assert.Equal(complete + 3, Game.GetNumberOfCompleteIslands());
		Assert.Equal(3, Engine.Lines.FindAll(l => l.StartsWith("sound: sfxHeadStart")).Count);
		// with all three used, the last one too can come back from a mystery pickup
		Assert.Contains(eInventoryItem.INV_POWERUP_HEADSTART, Enumerable.Range(0, 20).Select(i => Game.GetPowerupToSpawn()));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void InvinciblePocketProtectorAndSlowmoLastTheirTime()
	{
		StartRunWith("INV_POWERUP_INVINCIBLE", "INV_POWERUP_POCKET_PROTECTOR", "INV_POWERUP_SLOWMO");
		// Both powerups are used at once. Slow motion still holds after 13.6 s of waits and has
		// ended by 14.6 s. The invincible child outlasts it, with the shield loop started and
		// later stopped.
		Run("wait 4", "click Powerup1", "click Powerup3", "wait 0.1");
		PlayerCharacter player = Find<PlayerCharacter>();
		Assert.NotNull(player.transform.Find("Invincible"));
		Assert.Equal(0.5f, Time.timeScale);
		Run("wait 13.5");
		Assert.Equal(0.5f, Time.timeScale);
		Run("wait 1");
		Assert.Equal(1.0f, Time.timeScale);
		Assert.True(Printed("sound: sfxSlomoOutro"));
		Assert.True(Printed("sound loop: sfxShieldLoop"));
		Assert.NotNull(player.transform.Find("Invincible"));
		Until(() => player.transform.Find("Invincible") == null);
		Assert.True(Printed("sound stop: sfxShieldLoop"));

		Run("click Powerup2", "wait 0.1");
		// Pocket Protector sets the player's shield, shows its HUD icon and disables slot 1.
		Assert.True(player.shield);
		Assert.True(GameObject.Find("PocketProtector1").activeSelf);
		Assert.False(Game.GetPowerupEnabledAt(1));
		Assert.Equal(0, Engine.Exceptions);
	}
}

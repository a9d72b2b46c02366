/*
 * Tests for pausing a run, levelling up the character after a kill count, and the tutorial finger
 * that taps enemies by itself until the player touches the screen. Saved stats are set before
 * StartRun so the run starts from them.
 */
using UnityEngine;
using Xunit;

public class PauseLevelUpTutorialTests : GameTest
{
	[Fact]
	public void ThePauseButtonPausesAndResumesAndEscapeWhilePausedQuitsTheRun()
	{
		StartRun();
		Run("wait 4", "click PauseButton");
		Assert.True(Globals.IsPaused());
		Assert.True(Find<PauseMenu>().Visible);
		Assert.Equal("Paused", Text("PauseMenu/Paused"));
		float time = Time.time;
		Run("wait 1");
		// Time.time does not move while the game is paused.
		Assert.Equal(time, Time.time);
		Run("click ResumeButton");
		Assert.False(Globals.IsPaused());
		Assert.Null(GameObject.Find("PauseMenu/Paused"));

		Run("key Escape", "wait 1");
		Assert.True(Globals.IsPaused());
		// Escape during a run pauses it, and a second Escape while paused leaves for MainMenu.
		Run("key Escape", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void The500thKillLevelsTheCharacterUp()
	{
		Start();
		// Kills are saved at 499, so the first kill in the run makes 500. That raises health to 2,
		// unlocks TA_LEVELUP and pauses the game on the LevelUp animation.
		Globals.GetStats().SetValue("INV_TURRET_KILLS", "499");
		Globals.GetStats().Save();
		StartRun();
		Run("wait 4", "tap Brainling", "wait 1");
		Assert.Equal(2, Find<PlayerCharacter>().GetHealth());
		Assert.Equal("2", Saved("stats", "default", "INV_TURRET_HEALTH"));
		Assert.Equal("500", Saved("stats", "default", "INV_TURRET_KILLS"));
		Assert.True(Printed("sound: sfxNewRecord"));
		Assert.True(Printed("achievement: TA_LEVELUP 100%"));
		Assert.True(GameObject.Find("LevelUp").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"));
		Assert.True(Globals.IsPaused());
		Run("key Escape", "wait 1", "click PlayButton", "wait 0.2");
		Assert.Equal("Lvl.2", Text("INV_TURRET/Lvl"));
	}

	[Fact]
	public void TheTutorialFingerTapsTheEnemyUntilARealTouch()
	{
		StartRun();
		Run("wait 6");
		Assert.True(Find<TutorialManager>().GetComponent<SpriteRenderer>().enabled);
		Assert.Contains(Engine.Lines, l => l.StartsWith("sound: Death"));
		Assert.Equal(100, Game.GetScore());

		StartRun();
		// A real touch and lift hides the finger, so it kills nothing and the score stays at 0,
		// while without the touch the finger scored 100.
		Run("touch 10 10", "lift", "wait 6");
		Assert.False(Find<TutorialManager>().GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0, Game.GetScore());
	}
}

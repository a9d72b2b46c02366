/*
 * Tests for boss fights. The player is made invincible, the islands before each boss are forced
 * complete, and the pod is then beaten by tapping and swiping its HitPoint objects as their Glow
 * children light. Three passes take the game up through bossDiff2 and bossDiff3 to the win screen.
 */
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	LevelManagerScript Level
	{
		get { return Find<LevelManagerScript>(); }
	}

	// Through the islands before the boss, forced complete as Fast Forward does.
	void ToTheBoss(int pass)
	{
		while (Game.GetNumberOfCompleteIslands() < Level.GetNumStageRoots() * pass - 1)
		{
			Level.ForceIslandComplete();
			Run("wait 0.5");
		}
		Until(() => Lit("HitPoint1"));
	}

	static bool Lit(string hitPoint)
	{
		GameObject glow = GameObject.Find(hitPoint + "/Glow");
		return glow != null && glow.activeInHierarchy;
	}

	static int Count(string line)
	{
		return Engine.Lines.FindAll(l => l == line).Count;
	}

	void BeatTheBoss()
	{
		// Crash sounds are counted before the sequence starts, so only a crash made by this boss's
		// defeat ends the wait below.
		int crashes = Count("sound: sfxCrash");
		Run("tap HitPoint1");
		Until(() => Lit("HitPoint2") && Lit("HitPoint3"));
		Assert.False(Lit("HitPoint1"));
		Run("swipe HitPoint2 HitPoint3");
		Until(() => Lit("HitPoint1") && Lit("HitPoint2"));
		Run("swipe HitPoint1 HitPoint2");
		Until(() => Count("sound: sfxCrash") > crashes);
		Run("wait 1");
	}

	[Fact]
	public void ThePodIsInjuredThroughItsSequencesAndTheThirdBossWinsTheGame()
	{
		StartRun();
		Find<PlayerCharacter>().SetInvincible(true);
		Run("wait 4");
		ToTheBoss(1);
		Assert.True(Printed("sound: sfxBossBram"));
		Assert.False(Lit("HitPoint2"));
		// Powerup slot 0 is disabled until the first boss falls.
		Assert.False(Game.GetPowerupEnabledAt(0));
		BeatTheBoss();
		Assert.True(Printed("achievement: TA_LEVEL1 100%"));
		Assert.True(Game.GetPowerupEnabledAt(0));

		Level.ForceIslandComplete();
		Until(() => Printed("scene: bossDiff2 (additive)"));
		Assert.Equal(1, Game.GetDifficulty());
		Run("wait 4");
		ToTheBoss(2);
		BeatTheBoss();
		Level.ForceIslandComplete();
		Until(() => Printed("scene: bossDiff3 (additive)"));
		Run("wait 4");
		ToTheBoss(3);
		BeatTheBoss();
		Assert.True(Printed("sound: sfxCheers"));
		Assert.True(Printed("sound: sfxBigWin"));
		Assert.True(GameObject.Find("WinScreen") != null);
		Assert.True(Find<PlayerCharacter>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Win"));
		Run("wait 3.5");
		Assert.True(Find<ScorePanel>() != null);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void AnInjuryWithTwoHitPointsNeedsBothShotBeforeTheFirstIsLitAgain()
	{
		StartRun();
		Find<PlayerCharacter>().SetInvincible(true);
		Run("wait 4");
		ToTheBoss(1);
		Run("tap HitPoint1");
		Until(() => Lit("HitPoint2") && Lit("HitPoint3"));
		// A tap on just one of the two lit points turns it off for about a second and then lights
		// it again. Only a swipe that crosses both points plays the final-hit sound.
		Run("tap HitPoint2", "wait 0.1");
		Assert.False(Lit("HitPoint2"));
		Run("wait 1");
		Assert.True(Lit("HitPoint2"));
		Assert.False(Printed("sound: sfxBossFinalHit"));
		Run("swipe HitPoint2 HitPoint3", "wait 0.5");
		Assert.True(Printed("sound: sfxBossFinalHit"));
	}
}

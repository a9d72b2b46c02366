/*
 * Boots the game twice against the same saved data, checking the first boot's output and starting
 * inventory and that the second boot keeps it while its play counter advances.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartBootsTheGameAndASecondStartKeepsWhatItSaved()
	{
		Start();
		Run("wait 1");
		// The refused sign-in leads to the default player, whose name keys the saved inventory
		// checked below.
		Assert.True(Printed("sign-in: Google Play Games: refused, no account here"));
		Assert.True(Printed("log: SetPlayer to default"));
		Assert.Contains(Engine.Lines, l => l.StartsWith("java: com.flurry.android.FlurryAgent.onStartSession"));
		Assert.Contains(Engine.Lines, l => l.StartsWith("java: com.apptentive.android.sdk.Apptentive.onStart"));
		Assert.True(Printed("facebook: PublishInstall"));
		Assert.Contains(Engine.Lines, l => l.StartsWith("mat: "));
		Assert.Contains(Engine.Lines, l => l.StartsWith("xplode: Initialize"));
		foreach (string product in new string[] { "INV_TURRET", "INV_GUN_TURRET_1", "INV_GUN_PLASMA_1", "INV_GUN_WATER_1", "INV_GUN_ROPE_1" })
		{
			Assert.Equal("1", Saved("inventory", "default", product));
		}
		// A character outside the starting set has no saved entry at all, not a zero.
		Assert.Null(Saved("inventory", "default", "INV_NATE"));
		Assert.Equal("1", Saved("default_award_tracking", "TA_REGULAR", "PLAY"));
		Assert.Equal("androidAchievement", GameObject.Find("GameCenterButton").GetComponent<UISprite>().spriteName);
		Assert.Null(GameObject.Find("MovieButton"));
		Assert.Null(GameObject.Find("ParentButton"));
		Assert.Equal(0, Engine.Exceptions);

		// Second boot without clearing saved data: the starting turret stays at 1 instead of being
		// granted again, while the play counter moves from 1 to 2.
		Start();
		Run("wait 1");
		Assert.Equal("1", Saved("inventory", "default", "INV_TURRET"));
		Assert.Equal("2", Saved("default_award_tracking", "TA_REGULAR", "PLAY"));
		Assert.Equal(0, Engine.Exceptions);
	}
}

/*
 * Tests for awards. Events logged during play, such as purchases, days played in a row and item
 * purchases, unlock awards. The tests check that an unlocked award is reported to the social
 * platform as an "achievement:" line, shown on the AwardBanner and written to
 * default_award_tracking.xml in the save folder. Several tests call Start more than once on the
 * same SaveFolder, so later starts load what the earlier ones saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AwardTests : GameTest
{
	[Fact]
	public void LoggedEventsUnlockAwardsWhichAreReportedShownCountedAndKeptAcrossStarts()
	{
		Start();
		// Credits are added before the store is opened, so the run that follows can buy
		// INV_GUN_MEGAZOOKA and confirm the purchase.
		InventoryManager.Instance.AddCredits(500);
		Run("wait 1", "click BonusDialog/OK", "click PlayButton", "click NextButton", "wait 0.2", "click INV_GUN_MEGAZOOKA", "wait 0.2", "click ConfirmDialog/OK", "wait 0.2", "show");
		Assert.True(Printed("achievement: TA_MEGAZOOKA 100%"));
		Assert.True(Printed("label: UI Root/AwardBanner/AwardName = Megazooka!"));
		Assert.True(Printed("java: com.flurry.android.FlurryAgent.logEvent(Achievement, {Achievement=TA_MEGAZOOKA})"));
		// Unlocking TA_MEGAZOOKA itself counts toward TA_COLLECTOR through its ACHIEVEMENT event,
		// which is saved as 1.
		Assert.Equal("1", Saved("default_award_tracking", "TA_COLLECTOR", "ACHIEVEMENT"));
		Run("wait 3.5");
		// The banner is gone once its 3.5 seconds have passed.
		Assert.Null(GameObject.Find("AwardBanner"));

		// This restart reads the same save folder, so the purchase count is still there and the
		// award that is already held brings up no banner.
		Start();
		Run("wait 1");
		Assert.Equal("1", Saved("default_award_tracking", "TA_MEGAZOOKA", "PURCHASE_MEGAZOOKA"));
		Assert.Null(GameObject.Find("AwardBanner"));
		// The A key brings up a new banner, "Wham!", which shows the banner still works after a
		// reload.
		Run("key A", "show");
		Assert.True(Printed("label: UI Root/AwardBanner/AwardName = Wham!"));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void AwardsThePlatformHoldsAreRestoredLocally()
	{
		// The award is reported to the platform before MainMenu loads. One frame later the tracker
		// holds it locally, while TA_LEVEL3, which was never reported, stays locked.
		Start(() => GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("TA_LEVEL1", 100, null));
		Engine.Step(Commands.FrameTime);
		Assert.True(AwardTracker.Instance.CheckAward("TA_LEVEL1"));
		Assert.False(AwardTracker.Instance.CheckAward("TA_LEVEL3"));
	}

	[Fact]
	public void PlayingOnTheNextDayCountsTwoDaysInARowAndASkippedDayStartsOver()
	{
		Start();
		Engine.Step(Commands.FrameTime);
		string file = Path.Combine(SaveFolder, "gameData", "default_award_tracking.xml");
		string yesterday = DateTime.Today.AddDays(-1).ToString();
		// Moves the saved play date back one day. Replace only matches if the file stores the date
		// in the same current-culture DateTime.ToString form.
		File.WriteAllText(file, File.ReadAllText(file).Replace(DateTime.Today.ToString(), yesterday));
		Start();
		Engine.Step(Commands.FrameTime);
		// A start on the day after the last saved play day raises DaysInRow from 1 to 2, which
		// unlocks TA_TWO_DAYS.
		Assert.Equal("2", Saved("default_award_tracking", "default", "DaysInRow"));
		Assert.True(Printed("achievement: TA_TWO_DAYS 100%"));
		Assert.Equal("Back Again", Text("AwardBanner/AwardName"));

		string twoDaysAgo = DateTime.Today.AddDays(-2).ToString();
		// The last start saved today again, so setting the date to two days ago makes a gap of one
		// skipped day, and DaysInRow resets to 1.
		File.WriteAllText(file, File.ReadAllText(file).Replace(DateTime.Today.ToString(), twoDaysAgo));
		Start();
		Engine.Step(Commands.FrameTime);
		Assert.Equal("1", Saved("default_award_tracking", "default", "DaysInRow"));
	}

	[Fact]
	public void AnAwardNeedsEachOfItsEventsAndCountsStopAtWhatItNeeds()
	{
		Start();
		Engine.Step(Commands.FrameTime);
		AwardTracker tracker = AwardTracker.Instance;
		// Each of the four purchases is logged twice, but TA_ARSENAL still stays locked until
		// PURCHASE_PLASMA is logged as well.
		foreach (string purchase in new string[] { "PURCHASE_MEATBALL", "PURCHASE_LASER", "PURCHASE_WATER", "PURCHASE_WHIPCREAM" })
		{
			tracker.LogEvent(purchase);
			tracker.LogEvent(purchase);
		}
		Assert.False(tracker.CheckAward("TA_ARSENAL"));
		tracker.LogEvent("PURCHASE_PLASMA");
		Assert.True(tracker.CheckAward("TA_ARSENAL"));
		tracker.ForceSaveEvents();
		// Two PURCHASE_MEATBALL events were logged, but the saved count is 1, because counts stop
		// at what the award needs. The award is also reported only once.
		Assert.Equal("1", Saved("default_award_tracking", "TA_ARSENAL", "PURCHASE_MEATBALL"));
		Assert.Single(Engine.Lines.FindAll(l => l == "achievement: TA_ARSENAL 100%"));
	}

	[Fact]
	public void TheItemDatabaseAndInventoryRunTheirOwnTests()
	{
		Start();
		// The "items" command runs the item database and inventory self-tests. Their log lines
		// show blaster01 four times and equip blaster01 on the l_arm socket. After that, food02
		// cannot be equipped and accessories05 can.
		Run("items");
		Assert.True(Printed("log: -- Item Name Banana"));
		Assert.True(Printed("log: -- Item Name Doll"));
		Assert.True(Printed("log: Number of food01:1"));
		Assert.Equal(4, Engine.Lines.FindAll(l => l == "log: -- Item Name blaster01").Count);
		Assert.Equal("blaster01", NUItemInventory.Instance.GetEquippedItemBySocket("l_arm").name);
		Assert.True(NUItemInventory.Instance.EquipeItemWithId("food02") == false);
		Assert.True(NUItemInventory.Instance.EquipeItemWithId("accessories05"));
	}
}

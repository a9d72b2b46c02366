/*
 * Drives the store through scripted clicks and waits, checking prices, credit totals, item levels,
 * selection, powerup slots and the dialogs shown when a purchase succeeds, fails or is cancelled.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void BuyPickAndUpgradeWithCreditsThenPowerupsUpToThree()
	{
		Start();
		Run("wait 1", "click BonusDialog/OK");
		// Starting credits are 100, as the second test shows, so this makes 4500; buying Nate for
		// 1000 leaves the 3500 asserted below.
		InventoryManager.Instance.AddCredits(4400);
		Run("click PlayButton", "wait 0.2", "click INV_NATE", "wait 0.2");
		Assert.Equal("Do you want to buy a", Text("ConfirmDialog/purchase_text1"));
		Assert.Equal("Nate for 1000 credits?", Text("ConfirmDialog/info_text"));
		Run("click ConfirmDialog/OK", "wait 0.2");
		Assert.Equal(3500, InventoryManager.Instance.GetCredits());
		Assert.True(Printed("sound: sfxCashRegister"));
		Assert.Equal("Lvl.1", Text("INV_NATE/Lvl"));
		Assert.False(Commands.Find("INV_NATE", false).transform.Find("Lock").gameObject.activeSelf);
		// Clicking an item that is already owned selects it instead of offering a purchase.
		Run("click INV_NATE", "wait 0.5");
		Assert.Equal(eInventoryItem.INV_NATE, Game.GetCharacter());
		Assert.Equal("store-selection-selected", Commands.Find("INV_NATE/Selection", false).GetComponent<UISprite>().spriteName);

		Run("click NextButton", "wait 0.2", "click INV_GUN_TURRET/Upgrade", "wait 0.2");
		Assert.Equal("Do you want to upgrade a", Text("ConfirmDialog/purchase_text1"));
		// Two upgrades take the turret from level 1 to 3 and cost 2500 together (3500 to 1000); at
		// level 3 the Upgrade button is hidden.
		Run("click ConfirmDialog/OK", "wait 0.2", "click INV_GUN_TURRET/Upgrade", "wait 0.2", "click ConfirmDialog/OK", "wait 0.2");
		Assert.Equal(1000, InventoryManager.Instance.GetCredits());
		Assert.Equal(3, InventoryManager.Instance.IsInventoryPurchased(eInventoryItem.INV_GUN_TURRET));
		Assert.Equal("Lvl.3", Text("INV_GUN_TURRET/Lvl"));
		Assert.False(Commands.Find("INV_GUN_TURRET", false).transform.Find("Upgrade").gameObject.activeSelf);
		// The first click buys the megazooka for 500 (1000 to 500), and the second equips it.
		Run("click INV_GUN_MEGAZOOKA", "wait 0.2", "click ConfirmDialog/OK", "wait 0.2", "click INV_GUN_MEGAZOOKA", "wait 0.5");
		Assert.Equal(eInventoryItem.INV_GUN_MEGAZOOKA, Game.GetWeapon());
		Assert.Equal("1", Saved("default_award_tracking", "TA_MEGAZOOKA", "PURCHASE_MEGAZOOKA"));

		Run("click NextButton", "wait 0.2");
		// Each powerup costs one click with no confirm dialog; slots fill in click order and a
		// repeated powerup takes its own slot.
		foreach (string powerup in new string[] { "INV_POWERUP_SLOWMO", "INV_POWERUP_CANDY_FLARE", "INV_POWERUP_SLOWMO", "INV_POWERUP_BYE_BYE_BRAINLING" })
		{
			Run("click " + powerup, "wait 0.2");
		}
		Assert.Equal(eInventoryItem.INV_POWERUP_SLOWMO, Game.GetPowerupAt(0));
		Assert.Equal(eInventoryItem.INV_POWERUP_CANDY_FLARE, Game.GetPowerupAt(1));
		Assert.Equal(eInventoryItem.INV_POWERUP_SLOWMO, Game.GetPowerupAt(2));
		// Only three charges come off the remaining 500, leaving 150; the fourth click fills no
		// slot and costs nothing.
		Assert.Equal(500 - 100 - 150 - 100, InventoryManager.Instance.GetCredits());
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void TooFewCreditsShowTheFailureDialogAndCancelBuysNothing()
	{
		Start();
		Run("wait 1", "click BonusDialog/OK", "click PlayButton", "wait 0.2", "click INV_JUMBO_NINJA", "wait 0.2");
		Run("click INV_LILY", "wait 0.2");
		// Clicking a second item while a confirm dialog is open still leaves only one dialog.
		Assert.Single(Object.FindObjectsOfType<UIConfirmDlg>());
		Run("click ConfirmDialog/OK", "wait 0.2");
		Assert.True(Printed("sound: sfxPurchasedFailed"));
		Assert.Equal("Sorry, you don't have enough credits.", Text("FailDialog/Text"));
		// With only the starting 100 credits the purchase fails, and neither credits nor inventory
		// change.
		Assert.Equal(100, InventoryManager.Instance.GetCredits());
		Assert.Equal(0, InventoryManager.Instance.IsInventoryPurchased(eInventoryItem.INV_JUMBO_NINJA));
		// Cancel closes the dialog without charging for or granting the item.
		Run("click FailDialog/OK", "wait 0.2", "click INV_LILY", "wait 0.2", "click ConfirmDialog/Cancel", "wait 0.2");
		Assert.Empty(Object.FindObjectsOfType<UIConfirmDlg>());
		Assert.Equal(100, InventoryManager.Instance.GetCredits());
		Assert.Equal(0, InventoryManager.Instance.IsInventoryPurchased(eInventoryItem.INV_LILY));
	}
}

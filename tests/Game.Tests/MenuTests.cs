/*
 * Tests for the menus. Commands click buttons and press keys, and the tests then check which
 * screens are shown, the lines printed for promotions, movies, sounds and quitting, the daily
 * credit bonus, and how the messenger reports a broadcast that no listener hears.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void ButtonsSendMessagesThatOpenScreensPromotionsAndTheBackKeyGoesBackThenQuits()
	{
		Start();
		Run("wait 0.6");
		Assert.True(GameObject.Find("Logo").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bounce"));
		Run("click MoreGamesButton", "wait 0.3", "click GameCenterButton");
		Assert.True(Printed("xplode: PresentPromotion StartPage"));
		// The achievements UI is that of the Google Play Games platform, which lists none at this
		// point.
		Assert.True(Printed("achievements UI: Google Play Games: none"));

		Run("click PlayButton", "wait 1");
		Assert.True(GameObject.Find("UI Root").transform.Find("CharacterScreen").gameObject.activeSelf);
		Assert.Null(GameObject.Find("MainMenu"));
		// Entering the character screen plays the promo movie once.
		Assert.Single(Engine.Lines.FindAll(l => l == "movie: Promo.mp4"));
		Assert.True(Printed("sound: sfxSwish"));

		// Escape goes back to the main menu, where MovieButton plays the movie a second time. A
		// second Escape on the main menu quits the app.
		Run("key Escape", "wait 1", "click MovieButton");
		Assert.Equal(2, Engine.Lines.FindAll(l => l == "movie: Promo.mp4").Count);
		Run("key Escape");
		Assert.True(Printed("app: Quit"));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void TheDailyBonusIsGivenOnceADay()
	{
		Start();
		Run("wait 1", "show");
		Assert.Equal(100, InventoryManager.Instance.GetCredits());
		Assert.True(Printed("label: DailyAward/BonusDialog(Clone)/Text = Congratulations! / Your daily play bonus is / 100 credits."));
		Run("click BonusDialog/OK", "wait 0.1");
		Assert.Null(GameObject.Find("BonusDialog(Clone)"));

		// A second start on the same day and the same save folder gives no new bonus, so credits
		// stay at 100 and no coin sound plays.
		Start();
		Run("wait 1");
		Assert.Equal(100, InventoryManager.Instance.GetCredits());
		Assert.False(Printed("sound: sfxCoinAdd"));
	}

	[Fact]
	public void AMessageNobodyListensToIsReportedUnlessNoListenerIsRequired()
	{
		Start();
		// With DONT_REQUIRE_LISTENER no error is printed, while the default mode prints one.
		NUBroadcastMessenger<string>.Broadcast("MsgNobody", "MsgNobody", MessengerMode.DONT_REQUIRE_LISTENER);
		Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("error: "));
		NUBroadcastMessenger<string>.Broadcast("MsgNobody", "MsgNobody");
		Assert.True(Printed("error: Broadcasting message \"MsgNobody\" but no listener found."));

		string heard = null;
		Callback<string> listener = m => heard = m;
		NUBroadcastMessenger<string>.AddListener("MsgSomebody", listener);
		NUBroadcastMessenger<string>.Broadcast("MsgSomebody", "hello");
		// The listener is removed before "again" is sent, so heard keeps "hello".
		NUBroadcastMessenger<string>.RemoveListener("MsgSomebody", listener);
		NUBroadcastMessenger<string>.Broadcast("MsgSomebody", "again", MessengerMode.DONT_REQUIRE_LISTENER);
		Assert.Equal("hello", heard);
	}
}

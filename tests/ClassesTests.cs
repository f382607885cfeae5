/*
 * Drives buying, the trader, sound, rating, renaming, invites, experience and saving through
 * TestGame scripts, reading the results from gold, Saver, Application.LastOpenedURL and
 * AudioListener.volume. The script runner refuses the store's answer as a command, so the
 * completed-purchase tests call CompletePurchase directly instead. Set and Get reach game fields
 * by name to arrange a state or read one back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs that run through Menus, Saver, App and the billing stand-in.</summary>
public class ClassesTests
{
	/// <summary>
	/// Read afresh on each use, so it always reflects the latest change.
	/// </summary>
	static float Gold => TestGame.Civ("gold").owned;

	[Fact]
	public void BuyingAGoldPackFromTheTradePaneIsRefusedAndAddsNothing()
	{
		var t = new TestGame().SkipIntro();
		TestGame.Civ("trade").owned = 1;
		var shown = t.Run("paneSelect trade");
		Assert.Contains("PurchaseRowTraderParent/Gold0/PurchaseCenter/Requirements/Req0/Amount: $0.99", shown);
		Assert.Contains("PurchaseRowTraderParent/Gold0/PurchaseCenter/PurchaseCenterName: +200", shown);
		// Set true first so the test can see it cleared: the refused purchase must still release
		// the hold and add no gold.
		t.Set("HoldTraderForIAP", true); // cleared only by the store's answer
		Assert.DoesNotContain(t.Run("press Gold0/PurchaseButtonPositive", "wait 1"), s => s.StartsWith("(cannot"));
		Assert.False(t.Get<bool>("HoldTraderForIAP"));
		Assert.Equal(0, Gold);
	}

	[Fact]
	public void TheStoresAnswerAndTheGamesOwnGoldAreNoCommands()
	{
		var t = new TestGame().SkipIntro();
		TestGame.Civ("gold").owned = 15;
		var shown = t.Run("CompletePurchase gold4", "AddCurrency 500", "ruinFun", "buy gold");
		// All four are unknown to the runner, giving four "(no command" lines and leaving the 15
		// gold as it was.
		Assert.Equal(4, shown.Count(s => s.StartsWith("(no command ")));
		Assert.Equal(15, Gold);
	}

	[Fact]
	public void APaidTraderIsReleasedWhenThePurchaseFails()
	{
		var t = new TestGame().SkipIntro();
		TestGame.Civ("trade").owned = 1;
		t.Set("ForceTraderAppearance", true);
		t.Run("paneSelect trade", "wait 1");
		t.Set("TraderType", 0);
		// TraderType 0 is the paid offer; its purchase fails here, so the hold, the timer, the
		// row, the gold and the trade count must all be back to nothing.
		t.Run("trade", "wait 2");
		Assert.False(t.Get<bool>("HoldTraderForIAP"));
		Assert.Equal(0, t.Get<TraderClass>("trader").timer);
		Assert.False(t.Game.PurchaseRowTrader.activeSelf);
		Assert.Equal(0, Gold);
		Assert.Equal(0, t.Get<int>("Trades"));
	}

	[Fact]
	public void ACompletedGoldPackPurchaseAddsThePacksGold()
	{
		var t = new TestGame().SkipIntro();
		t.Game.CompletePurchase("gold2"); // the store's answer to a paid purchase
		var shown = t.Run("wait 0");
		// The pack named gold2 gives 2500, and "wait 0" lets the display pick it up.
		Assert.Equal(2500, Gold);
		Assert.Contains(shown, s => s.EndsWith("ResourceGoldTradeValue: 2500"));
	}

	[Fact]
	public void ACompletedPaidTraderPurchasePaysTheOfferAndCountsATrade()
	{
		var t = new TestGame().SkipIntro();
		// The 130 offered is paid as gold and counted as one trade.
		t.Get<TraderClass>("trader").offeredamount = 130;
		t.Set("HoldTraderForIAP", true);
		t.Game.CompletePurchase("trader");
		Assert.Equal(130, Gold);
		Assert.Equal(1, t.Get<int>("Trades"));
		Assert.False(t.Get<bool>("HoldTraderForIAP"));
	}

	[Fact]
	public void ToggleSoundMutesThenUnmutesAndTheMuteOutlivesARelaunch()
	{
		var t = new TestGame().SkipIntro();
		t.Run("ToggleSound");
		Assert.Equal(0, AudioListener.volume);
		// The mute is still in force after the relaunch, so it is kept in saved state.
		t = t.Relaunch();
		Assert.Equal(0, AudioListener.volume);
		t.Run("ToggleSound");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void RatingPaysTwentyGoldOnlyOnceAndOpensTheStorePage()
	{
		var t = new TestGame().SkipIntro();
		t.Run("Rate");
		Assert.Equal(20, Gold);
		Assert.False(t.Game.ProfileRateReward.activeSelf);
		// Cleared so the check proves the second Rate opened the store page even though it paid
		// nothing.
		Application.LastOpenedURL = null;
		t.Run("Rate");
		Assert.Equal(20, Gold);
		Assert.Equal("market://details?id=" + App.BundleID, Application.LastOpenedURL);
	}

	[Fact]
	public void ProfileHelpOpensTheHelpPage()
	{
		var t = new TestGame().SkipIntro();
		Application.LastOpenedURL = null;
		t.Run("ProfileHelp");
		Assert.StartsWith("http", Application.LastOpenedURL);
	}

	[Fact]
	public void RenameSetsTheRulerThenTheCivAndTheBannerShowsBoth()
	{
		var t = new TestGame().SkipIntro().Relaunch();
		t.Run("Rename", "type CustomPopupNameEntry Alice", "wait 1", "PopupButtonPressed 1");
		// The first entry sets the ruler; the popup stays open for the civ name.
		Assert.True(t.Game.CustomPopupMenu.activeSelf);
		var shown = t.Run("type CustomPopupNameEntry Avalon", "wait 1", "PopupButtonPressed 1", "wait 1");
		Assert.Equal("Alice", Menus.PlayerName);
		Assert.Contains(shown, s => s.StartsWith("TapBannerRuler") && s.Contains("Alice"));
		Assert.Contains(shown, s => s.StartsWith("TapBannerTitle") && s.Contains("Avalon"));
	}

	[Theory]
	[InlineData("Email", "mailto:")]
	[InlineData("Text", "sms:")]
	[InlineData("Tweet", "https://twitter.com/")]
	[InlineData("Share", "https://www.facebook.com/")]
	public void CrewInviteOpensItsAddressWithTheInviteCode(string medium, string address)
	{
		var t = new TestGame().SkipIntro();
		Saver.Set("CrewInviteCode", "AB12CD34");
		t.Run("CrewInvite " + medium);
		Assert.StartsWith(address, Application.LastOpenedURL);
		if (medium != "Share")
			Assert.Contains("AB12CD34", Application.LastOpenedURL);
		else
			Assert.Contains(App.EvbebexURL, Application.LastOpenedURL);
	}

	[Fact]
	public void TappingEarnsExperienceAndALevelChangePaysOneGoldAndLogsIt()
	{
		var t = new TestGame().SkipIntro();
		t.Run("increment food");
		Assert.Equal(0, Gold);
		// From 49, one tap makes 50, which raises the rank to 2 and pays one gold.
		Saver.Set("Experience", 49);
		var shown = t.Run("increment food");
		Assert.Equal(50, Saver.GetInt("Experience"));
		Assert.Equal(1, Gold);
		// Everything up to the last '/' is cut off, so the line matches whatever its parent path.
		Assert.Contains("TapBannerRank: 2", shown.Select(s => s.Substring(s.LastIndexOf('/') + 1)));
		Assert.Contains(shown, s => s.Contains("LEVELED UP!"));
	}

	[Fact]
	public void SaverKeepsWhatItIsGivenAcrossARelaunch()
	{
		var t = new TestGame().SkipIntro();
		t.Game.CompletePurchase("gold0");
		t.Run("increment food", "wait 1");
		Saver.Set("Pi", 3.25f);
		Saver.Set("When", new System.DateTime(2030, 1, 2, 3, 4, 5).ToString());
		Saver.Save();
		t = t.Relaunch();
		// gold0 gives 200 gold and the tap one experience point; the float and the date text come
		// back unchanged, and a key never set gives "".
		Assert.Equal(200, Gold);
		Assert.Equal(1, Saver.GetInt("Experience"));
		Assert.Equal(3.25f, Saver.GetFloat("Pi"));
		Assert.Equal(new System.DateTime(2030, 1, 2, 3, 4, 5), Saver.GetDate("When"));
		Assert.Equal("", Saver.Get("Unset"));
	}
}

/*
 * Drives whole game features through TestGame. Each test launches a fresh game on its own save
 * file, sets counts directly on the shared civData entries through Civ, then plays text commands
 * with Run. It then checks the "name: text" strings Run returns, or the game's fields. Start
 * answers the first popup, so a test that only calls new TestGame() still meets the intro's forced
 * first tap. FinishTimer and the direct DurationStart edits push a build timer far into the past,
 * so the next one-second wait completes it. Relaunch reuses the same prefs file, which is how
 * saving is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static TestGame;

// Each job played end to end through the start program's commands.
public class JobsTests
{
	static TestGame Start() { return new TestGame().SkipIntro(); }

	/// <summary>
	/// Backdating the start by 100000 seconds outlasts any build duration, so the tick run by "wait
	/// 1" ends the timer.
	/// </summary>
	static void FinishTimer(TestGame t, string id)
	{
		Civ(id).DurationStart = DateTime.Now.AddSeconds(-100000);
		t.Run("wait 1");
	}

	// ---- tapping ----

	[Fact]
	public void FirstTapIsForcedToFindSkinsAndTheFindIsLogged()
	{
		// There is no SkipIntro here, because the very first tap of a new save is the one that
		// finds skins and sets the journal goal.
		var t = new TestGame();
		var shown = t.Run("increment food");
		Assert.Contains("ResourceFoodValue: 1", shown);
		Assert.Contains("ResourceSkinsValue: 1", shown);
		Assert.Contains(shown, s => s.StartsWith("TickerMenu/") && s.EndsWith(": FOUND SKINS WHILE FARMING"));
		Assert.Contains("ProfileGoalText: VISIT THE JOURNAL MENU", shown);
	}

	[Fact]
	public void CivilServiceAndFeudalismMultiplyTheTap()
	{
		var t = Start();
		t.Run("increment wood");
		// The first tap leaves 1 wood, so with both upgrades owned the second tap must add 50 to
		// reach the 51 asserted.
		Civ("civilservice").owned = 1;
		Civ("feudalism").owned = 1;
		Assert.Contains("ResourceWoodValue: 51", t.Run("increment wood"));
	}

	[Fact]
	public void StorageLimitCapsTheTapAndTheCapTutorialPointsToMasonry()
	{
		var t = Start();
		// Five over the limit: the tick of "wait 1" clamps the count back to limit(), and hitting
		// the cap points the goal and popup at masonry.
		Civ("stone").owned = Civ("stone").limit() + 5;
		var shown = t.Run("wait 1");
		Assert.Equal(Civ("stone").limit(), Civ("stone").owned);
		Assert.Contains("ProfileGoalText: GET THE MASONRY UPGRADE", shown);
		Assert.Contains(shown, s => s.StartsWith("CustomPopupText: You ran out of basic resource storage"));
		// At the cap a tap adds nothing, so the count stays at the limit.
		t.Run("increment stone");
		Assert.Equal(Civ("stone").limit(), Civ("stone").owned);
	}

	// ---- trade ----

	static TestGame WithTrader()
	{
		// The trade upgrade is owned and its pane is open before ForceTrader. The wait then lets a
		// tick show the trader row.
		var t = Start();
		Civ("trade").owned = 1;
		t.Run("paneSelect trade", "ForceTrader", "wait 1");
		return t;
	}

	[Fact]
	public void ForcedTraderAppearsCountsDownAMinuteAndLeaves()
	{
		var t = WithTrader();
		Assert.True(t.Game.PurchaseRowTrader.activeInHierarchy);
		// One second in, the timer reads in the fifties. Sixty more seconds send the trader away
		// and hide its row.
		Assert.Contains(t.Run("wait 1"), s => s.StartsWith("TraderTimer: 5"));
		t.Run("wait 60");
		Assert.False(t.Game.PurchaseRowTrader.activeSelf);
	}

	[Fact]
	public void TradeSwapsTheRequestedResourceForTheOffer()
	{
		var t = WithTrader();
		var tr = t.Get<TraderClass>("trader");
		// Trace: 8 owned minus the 5 requested leaves the 3 asserted. The offered side grows by
		// offeredamount, and the Trades counter by one.
		tr.requestedamount = 5;
		tr.requestedmaterial.owned = 8;
		float before = tr.offeredmaterial.owned;
		t.Run("wait 1");
		t.Run("trade");
		Assert.Equal(3, tr.requestedmaterial.owned);
		Assert.Equal(before + tr.offeredamount, tr.offeredmaterial.owned);
		Assert.Equal(1, t.Get<int>("Trades"));
	}

	[Fact]
	public void TradeButtonIsOffWithoutEnoughOfTheRequestedResource()
	{
		var t = WithTrader();
		// With none of the requested resource the purchase button stays off, which Run reports as
		// "(cannot press ...)" instead of pressing it.
		t.Get<TraderClass>("trader").requestedmaterial.owned = 0;
		t.Run("wait 1");
		Assert.Contains("(cannot press TraderPurchaseButton)", t.Run("press TraderPurchaseButton"));
	}

	[Fact]
	public void BuyTurnsOneGoldIntoTheAmountShown()
	{
		var t = Start();
		Civ("gold").owned = 2;
		// The pane shows +10 per gold, so buying wood spends one of the two gold for 10 wood.
		Assert.Contains("TradeResourceBuyValue: +10", t.Run("paneSelect trade"));
		t.Run("buy wood");
		Assert.Equal(10, Civ("wood").owned);
		Assert.Equal(1, Civ("gold").owned);
	}

	[Fact]
	public void BuyWithoutGoldDoesNothing()
	{
		var t = Start();
		// With no gold the buy leaves wood at 0.
		t.Run("paneSelect trade", "buy wood");
		Assert.Equal(0, Civ("wood").owned);
	}

	// ---- the wonder ----

	[Fact]
	public void WonderIsBuiltByLabourersAndGivesALastingBonus()
	{
		var t = Start();
		// Architecture opens the wonder, ten tents house the five idle citizens, and 100 of each
		// listed resource feeds the build.
		Civ("architecture").owned = 1;
		Civ("tent").owned = 10;
		Civ("unemployed").owned = 5;
		foreach (var id in new[] { "food", "wood", "stone", "skins", "herbs", "ore", "leather", "metal", "piety" })
			Civ(id).owned = 100;
		t.Run("paneSelect buildings", "ChangeBuildingCategory 4", "PopupButtonPressed 0", "startWonder");
		// Hiring a labourer draws on the idle citizens: 5 becomes 4.
		t.Run("press labourer/PurchaseButtonPositive", "wait 1");
		Assert.Equal(1, Civ("labourer").owned);
		Assert.Equal(4, Civ("unemployed").owned);
		// A further tick spends resources (ore drops below 100) and adds progress.
		t.Run("wait 1");
		Assert.True(Civ("ore").owned < 100);
		Assert.True(t.Get<WonderClass>("wonder").progress > 0);
		// Progress forced to 100 completes the wonder on the next tick. That tick shows the
		// completed menu and returns the labourer, so the idle count is back to 5.
		t.Get<WonderClass>("wonder").progress = 100;
		t.Run("wait 1");
		Assert.True(t.Game.WonderCompletedMenu.activeInHierarchy);
		Assert.Equal(5, Civ("unemployed").owned);
		// Choosing the food bonus records one food pick out of one total, shown as +10% on the
		// food crew bonus.
		t.Run("wonderBonus food");
		Assert.Equal((1, 1), (t.Get<WonderClass>("wonder").food, t.Get<WonderClass>("wonder").total));
		Assert.Equal("+10%", t.Game.ResourceCrewBonusFood.text);
	}

	[Fact]
	public void WonderLimitNamesTheMissingResource()
	{
		var t = Start();
		Civ("architecture").owned = 1;
		Civ("tent").owned = 10;
		Civ("unemployed").owned = 1;
		// Herbs is left out of the list, so herbs is the resource the progress limit text must
		// name after two ticks.
		foreach (var id in new[] { "food", "wood", "stone", "skins", "ore", "leather", "metal", "piety" })
			Civ(id).owned = 100;
		t.Run("paneSelect buildings", "ChangeBuildingCategory 4", "PopupButtonPressed 0", "startWonder", "press labourer/PurchaseButtonPositive");
		var shown = t.Run("wait 2");
		Assert.Contains(shown, s => s.StartsWith("WonderProgressLimit: (") && s.ToLower().Contains("herbs"));
	}

	// ---- prestige ----

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void PrestigeKeepsGoldCatsAndClanOnlyWhenConfirmed(int answer)
	{
		// Answer 1 confirms the prestige and 0 declines it. Food and tents reset only on 1, while
		// gold, cats and the clan count survive either way.
		var t = Start();
		Civ("food").owned = 50; Civ("tent").owned = 3; Civ("gold").owned = 7; Civ("cat").owned = 2; Civ("crew").owned = 1;
		t.Run("BuildingsPrestige", "PopupButtonPressed " + answer);
		Assert.Equal(answer == 1 ? 0 : 50, Civ("food").owned);
		Assert.Equal(answer == 1 ? 0 : 3, Civ("tent").owned);
		Assert.Equal(7, Civ("gold").owned);
		Assert.Equal(2, Civ("cat").owned);
		Assert.Equal(1, Civ("crew").owned);
		// After a confirmed prestige, the saved tent record starts with an owned count of 0.
		if (answer == 1)
			Assert.StartsWith("owned,0~", Saver.Get("tent"));
	}

	// ---- goals and tutorial ----

	[Fact]
	public void GuidedGoalsLeadFromTappingToTheFirstFarmer()
	{
		var t = Start();
		// The first tap moves to the next goal. Each later wait lets a tick see the new counts and
		// advance the goal.
		t.Run("increment food");
		Assert.Contains("ProfileGoalText: GET 2 WOOD + 2 SKINS. GATHER FOOD TO FIND SKINS", t.Run("paneSelect profile"));
		Civ("wood").owned = 2; Civ("skins").owned = 2;
		Assert.Contains("ProfileGoalText: MAKE A TENT FROM THE BUILDING MENU", t.Run("wait 1"));
		t.Run("paneSelect buildings", "press tent/PurchaseButtonPositive");
		// Ending the tent's timer gives the housing a worker needs, and 40 food covers its cost.
		FinishTimer(t, "tent");
		Assert.Equal(1, Civ("tent").owned);
		Civ("food").owned = 40;
		Assert.Contains("ProfileGoalText: CREATE A WORKER FROM THE POPULATION MENU", t.Run("wait 1"));
		t.Run("paneSelect population", "SpawnPopulation");
		// Backdating the worker's timer makes the next tick deliver the idle citizen.
		Civ("unemployed").DurationStart = DateTime.Now.AddSeconds(-100000);
		Assert.Contains("ProfileGoalText: EMPLOY A WORKER AS A FARMER", t.Run("wait 1"));
		t.Run("press farmer/PurchaseButtonPositive", "wait 1");
		Assert.Equal(1, Civ("farmer").owned);
		// With the farmer hired, answering the open popup reveals the masonry goal.
		Assert.Contains("ProfileGoalText: UNLOCK THE MASONRY UPGRADE", t.Run("PopupButtonPressed 0"));
	}

	[Fact]
	public void LaterGoalsSkipWhatIsDoneAndShowEachPopupOncePerSave()
	{
		var t = Start();
		// Masonry, trade and the battle standard are already owned, so AdvanceGoal 8 passes over
		// the goals they meet and lands on the barracks goal with its popup.
		Civ("masonry").owned = 1; Civ("trade").owned = 1; Civ("standard").owned = 1;
		var shown = t.Run("AdvanceGoal 8");
		Assert.Contains("ProfileGoalText: BUILD A BARRACK FROM THE WAR TAB", shown);
		Assert.Contains(shown, s => s.StartsWith("CustomPopupText: You'll need troops"));
		Civ("barracks").owned = 1;
		Assert.Contains("ProfileGoalText: CREATE A SOLDIER. DON'T FORGET YOU'LL NEED AN UNEMPLOYED WORKER.", t.Run("AdvanceGoal 12"));
		Assert.Contains("ProfileGoalText: RAID A CIVILIZATION", t.Run("AdvanceGoal 13"));
		Assert.Contains("ProfileGoalText: TAP THE PLUNDER BUTTON ON THE BATTLE MENU", t.Run("AdvanceGoal 20"));
		Assert.Contains("ProfileGoalText: UNLOCK THE CLAN HALL", t.Run("AdvanceGoal 21"));
		Assert.Contains("ProfileGoalText: CREATE A DRAGON", t.Run("AdvanceGoal 23"));
		// The wait lets the periodic save store the goal. After relaunch goal 23 is restored, and
		// its popup, already seen on this save, is not shown again.
		t.Run("wait 3");
		t = t.Relaunch();
		Assert.Equal(23, t.Get<int>("CurrentGoal"));
		Assert.DoesNotContain(t.Run("AdvanceGoal 23"), s => s.StartsWith("CustomPopupText: To become"));
	}

	// ---- the journal ----

	[Fact]
	public void JournalListsNewestFirstCountsRepeatsAndKeepsAboutAHundred()
	{
		var t = Start();
		for (int i = 0; i < 120; i++)
			t.Game.gameLog("line " + i);
		t.Game.gameLog("line 119");
		var ticker = t.Run("wait 1");
		t.Run("paneSelect profile");
		// Trimming and splitting on newlines gives one entry per line, newest first.
		var log = t.Game.ProfileLogText.text.Trim('\n').Split('\n');
		Assert.Equal("• LINE 119 (2)", log[0]);
		Assert.Equal("• LINE 118", log[1]);
		Assert.InRange(log.Length, 100, 101);
		Assert.Contains(ticker, s => s.StartsWith("TickerMenu/") && s.EndsWith(": LINE 119 (2)"));
	}

	// ---- panes, tabs and notifications ----

	[Theory]
	[InlineData("population", "PopulationPane")]
	[InlineData("buildings", "BuildingsPane")]
	[InlineData("upgrades", "UpgradesPane")]
	[InlineData("conquest", "ConquestPane")]
	[InlineData("trade", "TradePane")]
	[InlineData("crew", "CrewPane")]
	[InlineData("profile", "ProfilePane")]
	[InlineData("tap", "TapPane")]
	public void PaneSelectShowsOnlyThatPaneAndClearsItsNotification(string pane, string field)
	{
		var t = Start();
		// The notification field is named after the pane with "Pane" swapped for "Notification",
		// so TapPane gives TapNotification. It is switched on first so the test can see paneSelect
		// clear it.
		var note = (UnityEngine.GameObject)typeof(Game).GetField(field.Replace("Pane", "Notification")).GetValue(t.Game);
		note.SetActive(true);
		t.Run("paneSelect " + pane);
		// Every pane but the selected one must be inactive.
		var panes = new[] { "TapPane", "PopulationPane", "BuildingsPane", "UpgradesPane", "ConquestPane", "TradePane", "CrewPane", "ProfilePane" };
		foreach (var p in panes)
			Assert.Equal(p == field, ((UnityEngine.GameObject)typeof(Game).GetField(p).GetValue(t.Game)).activeSelf);
		Assert.False(note.activeSelf);
	}

	[Fact]
	public void CategoryTabsMarkTheChosenTab()
	{
		var t = Start();
		// The chosen tab is marked by making it non-interactable, while tab 0 stays pressable.
		t.Run("paneSelect buildings", "ChangeBuildingCategory 1");
		Assert.False(t.Game.BuildingsCategoryTabs[1].interactable);
		Assert.True(t.Game.BuildingsCategoryTabs[0].interactable);
		t.Run("paneSelect population", "ChangePopulationCategory 1");
		Assert.False(t.Game.PopulationCategoryTabs[1].interactable);
		// On the crew pane, category 1 of the not-in-crew tabs opens the create menu.
		t.Run("paneSelect crew", "ChangeNotInCrewCategory 1");
		Assert.True(t.Game.CrewCreateMenu.activeInHierarchy);
	}

	// ---- saving ----

	[Fact]
	public void GameIsSavedEveryFewTicksAndARelaunchContinues()
	{
		var t = Start();
		// Two taps make 2 food. The wait lets a tick save before Relaunch reads the same prefs
		// file, and the restored value appears in the food Text.
		t.Run("increment food", "increment food", "wait 3");
		var again = t.Relaunch();
		Assert.Equal(2, Civ("food").owned);
		Assert.Equal("2", again.Game.ResourceFoodValue.text);
	}

	// ---- harmless mistakes ----

	[Fact]
	public void EmptyNameKeepsTheConfirmButtonOff()
	{
		var t = new TestGame();
		// Answer 1 opens the name entry. An empty name keeps confirm off, while any typed name
		// enables it after a tick.
		t.Run("PopupButtonPressed 1", "type CustomPopupNameEntry ", "wait 1");
		Assert.False(t.Game.CustomPopupButton1.interactable);
		t.Run("type CustomPopupNameEntry Alice", "wait 1");
		Assert.True(t.Game.CustomPopupButton1.interactable);
	}

	[Fact]
	public void TooLittleForATentLeavesItsBuyButtonOff()
	{
		var t = Start();
		// One wood is short of the two a tent needs, so the press is refused and no tent appears.
		Civ("wood").owned = 1; Civ("skins").owned = 2;
		Assert.Contains("(cannot press tent/PurchaseButtonPositive)", t.Run("paneSelect buildings", "press tent/PurchaseButtonPositive"));
		Assert.Equal(0, Civ("tent").owned);
	}
}

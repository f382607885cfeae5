/*
 * Exercises each kind of purchase row through the start program's commands: hiring workers,
 * assigning jobs, timed buildings and research, selling back and gold speed-ups. Game sets the
 * given counts, runs a tick and answers the popup shown then. FinishTimer backdates a build so the
 * next tick delivers it. TentUnderWay leaves a tent timer running long enough for the speed-up
 * offer. Assertions read the "path: text" strings Run returns, including "(cannot press ...)" when
 * a button is off.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static TestGame;

/// <summary>The purchase rows: workers, jobs, buildings with timers, gold speed-ups, research.</summary>
public class RowsTests
{
	// A launched game past its welcome popup, with the given entries owned and one tick run.
	static TestGame Game(params (string id, float owned)[] owned)
	{
		var t = new TestGame().SkipIntro();
		foreach (var (id, n) in owned)
			Civ(id).owned = n;
		t.Run("wait 1", "PopupButtonPressed 0");
		return t;
	}

	// Moves the entry's build timer far back and lets the tick finish it.
	static List<string> FinishTimer(TestGame t, string id)
	{
		// Six hundred seconds back is enough to end the timers these tests start.
		Civ(id).DurationStart = DateTime.Now.AddSeconds(-600);
		return t.Run("wait 1");
	}

	[Fact]
	public void CreatingAWorkerCostsTwentyFoodAndArrivesWhenItsTimerEnds()
	{
		var t = Game(("tent", 5), ("food", 100));
		// One worker costs 20 food, so 100 becomes 80 at once, but the worker only counts when its
		// timer ends.
		Assert.Contains("unemployed/PurchaseCenter/Requirements/Req0/Amount: -20", t.Run("paneSelect population"));
		Assert.Contains("ResourceFoodValue: 80", t.Run("SpawnPopulation"));
		Assert.Equal(0, Civ("unemployed").owned);
		Assert.Contains("TickerMenu/TickerMenuChild0: GAINED 1 IDLE CITIZEN", FinishTimer(t, "unemployed"));
		Assert.Equal(1, Civ("unemployed").owned);
	}

	[Fact]
	public void TheWorkerCostGrowsWithThePopulationAndTheIncrementIsBoundedByFood()
	{
		var t = Game(("tent", 20), ("unemployed", 10), ("food", 200));
		// With 10 idle citizens already, one worker costs 22.
		Assert.Contains("unemployed/PurchaseCenter/Requirements/Req0/Amount: -22", t.Run("paneSelect population"));
		var shown = t.Run("ChangeIncrement 10");
		// Ten would cost 225; eight (20 + 2 or 3 each) are the most that 200 food pays for.
		Assert.Contains("unemployed/PurchaseButtonPositive/PurchaseValue: +8", shown);
		Assert.Contains("unemployed/PurchaseCenter/Requirements/Req0/Amount: -179", shown);
		// Paying 179 leaves 200 - 179 = 21 food, and all eight workers wait on a single timer.
		t.Run("SpawnPopulation");
		Assert.Equal(21, Civ("food").owned);
		Assert.Equal(8, Civ("unemployed").DurationQuantity);
	}

	[Theory]
	[InlineData(5, 10)]  // housing but too little food: the cost shows red
	[InlineData(0, 100)] // food but no housing
	public void TheWorkerButtonIsDisabledWithoutFoodOrHousing(int tents, int food)
	{
		var t = Game(("tent", tents), ("food", food));
		t.Run("paneSelect population");
		Assert.Contains("(cannot press unemployed/PurchaseButtonPositive)", t.Run("press unemployed/PurchaseButtonPositive"));
		// Calling SpawnPopulation directly, bypassing the disabled button, still spends no food
		// and queues nobody.
		t.Run("SpawnPopulation");
		Assert.Equal(food, Civ("food").owned);
		Assert.Equal(0, Civ("unemployed").DurationQuantity);
	}

	[Fact]
	public void JobButtonsEmployAndDismissIdleCitizens()
	{
		var t = Game(("tent", 5), ("unemployed", 2), ("food", 100));
		t.Run("paneSelect population");
		// Hiring moves one of the two idle citizens into the farmer count.
		Assert.Contains("PopulationPanePanel/farmer/PurchaseCenter/PurchaseCenterValue: 1", t.Run("press farmer/PurchaseButtonPositive"));
		Assert.Equal(1, Civ("unemployed").owned);
		// The woodcutter takes the other idle citizen and dismissing the farmer returns one,
		// ending at 1 idle, 0 farmers and 1 woodcutter.
		t.Run("PopupButtonPressed 0", "press woodcutter/PurchaseButtonPositive", "press farmer/PurchaseButtonNegative");
		Assert.Equal((1f, 0f, 1f), (Civ("unemployed").owned, Civ("farmer").owned, Civ("woodcutter").owned));
	}

	[Fact]
	public void SpecialistsAreEmployedOnlyUpToTheirBuildings()
	{
		var t = Game(("tent", 5), ("unemployed", 3), ("food", 100), ("tannery", 1));
		// Increment 10 would hire ten, but one tannery allows one tanner. The shown value is +1,
		// and a second press is refused.
		var shown = t.Run("paneSelect population", "ChangePopulationCategory 1", "ChangeIncrement 10");
		Assert.Contains("PopulationPanePanel/tanner/PurchaseButtonPositive/PurchaseValue: +1", shown);
		t.Run("press tanner/PurchaseButtonPositive");
		Assert.Contains("(cannot press tanner/PurchaseButtonPositive)", t.Run("press tanner/PurchaseButtonPositive"));
		Assert.Equal((1f, 2f), (Civ("tanner").owned, Civ("unemployed").owned));
	}

	[Fact]
	public void ATentCostsTwoWoodAndTwoSkinsAndRaisesTheCapWhenItsTimerEnds()
	{
		var t = Game(("wood", 2), ("skins", 2));
		t.Run("paneSelect buildings");
		var shown = t.Run("press tent/PurchaseButtonPositive");
		Assert.Contains("ResourceWoodValue: 0", shown);
		Assert.Contains("ResourceSkinsValue: 0", shown);
		// The counter starts at 5s and reads 2s after a three-second wait, yet the tent only
		// counts when the timer ends. After that, the population cap reads 1.
		Assert.Contains("BuildingsPanePanel/tent/PurchaseCenter/DurationCounter: 5s", shown);
		Assert.Contains("BuildingsPanePanel/tent/PurchaseCenter/DurationCounter: 2s", t.Run("PopupButtonPressed 0", "wait 3"));
		Assert.Equal(0, Civ("tent").owned);
		Assert.Contains("TickerMenu/TickerMenuChild0: BUILT 1 TENT", FinishTimer(t, "tent"));
		Assert.Equal(1, Civ("tent").owned);
		Assert.Contains("PurchaseRowPopulationTopValue:  1 max", t.Run("paneSelect population"));
	}

	[Theory]
	[InlineData("standard", "conquest")]
	[InlineData("crew", "crew")]
	public void TheBattleStandardAndClanHallRowsGoOnceBought(string id, string pane)
	{
		// Owning the one-off upgrade hides its row on the pane.
		var t = Game((id, 1));
		t.Run("paneSelect " + pane);
		Assert.False(t.Game.Rows[id].Row.activeSelf);
	}

	// A tent under way with a timer a few seconds old (the speed-up is offered after 2 s).
	static TestGame TentUnderWay(int gold)
	{
		// Ten wood and skins pay for a tent, and the gold given decides which speed-up popup
		// appears.
		var t = Game(("wood", 10), ("skins", 10), ("gold", gold));
		t.Run("paneSelect buildings", "press tent/PurchaseButtonPositive", "PopupButtonPressed 0", "wait 3");
		return t;
	}

	[Fact]
	public void GoldFinishesABuildAtOnceAfterAsking()
	{
		var t = TentUnderWay(5);
		// Pressing buy on a tent under way asks about the speed-up instead of buying another, and
		// nothing changes until the popup is answered.
		Assert.Contains("CustomPopupText: Finish this project now for 1 gold?", t.Run("press tent/PurchaseButtonPositive"));
		Assert.Equal((5f, 0f), (Civ("gold").owned, Civ("tent").owned));
		// Yes spends 1 gold, turning 5 into 4, and delivers the tent with the timer at 0.
		Assert.Contains("BuildingsPanePanel/tent/PurchaseCenter/PurchaseCenterValue: 1", t.Run("PopupButtonPressed 1"));
		Assert.Equal((4f, 0), (Civ("gold").owned, Civ("tent").Duration()));
	}

	[Fact]
	public void AnsweringNoKeepsTheGoldAndTheTimer()
	{
		var t = TentUnderWay(5);
		t.Run("press tent/PurchaseButtonPositive", "PopupButtonPressed 0");
		// No keeps the 5 gold and the one tent still queued.
		Assert.Equal((5f, 0f, 1), (Civ("gold").owned, Civ("tent").owned, Civ("tent").DurationQuantity));
	}

	[Fact]
	public void WithoutGoldTheSpeedUpOffersTheTradePane()
	{
		var t = TentUnderWay(0);
		// Yes to getting gold switches the active pane to trade, spending nothing and leaving the
		// timer running.
		Assert.Contains("CustomPopupText: You need 1 gold to finish this now. Get more gold?", t.Run("press tent/PurchaseButtonPositive"));
		t.Run("PopupButtonPressed 1");
		Assert.Equal("trade", t.Get<string>("ActivePane"));
		Assert.Equal((0f, 0f, 1), (Civ("gold").owned, Civ("tent").owned, Civ("tent").DurationQuantity));
	}

	[Theory]
	[InlineData("masonry", "upgrades", "tent", "ProfileGoalText: UNLOCK THE TRADING POST FROM THE TRADE MENU")]
	[InlineData("trade", "trade", "masonry", "TraderTop: ")]
	[InlineData("crew", "crew", "trade", "CustomPopupText: Joining a clan increases resource production.")]
	public void ResearchingAnUpgradeUnlocksWhatItOpens(string id, string pane, string prereq, string opened)
	{
		// Each upgrade gets its prerequisite, the storage buildings and 300 food, wood and stone.
		// It only counts once its timer ends, and then the thing it opens shows.
		var t = Game(("barn", 1), ("woodstock", 1), ("stonestock", 1), (prereq, 1), ("food", 300), ("wood", 300), ("stone", 300));
		t.Run("paneSelect " + pane, "press " + id + "/PurchaseButtonPositive");
		Assert.Equal(0, Civ(id).owned);
		var shown = FinishTimer(t, id);
		Assert.Equal(1, Civ(id).owned);
		Assert.Contains(shown, s => s.StartsWith(opened));
	}

	[Fact]
	public void MasonryShowsTheStorageBuildings()
	{
		var t = Game(("masonry", 1), ("wood", 100));
		t.Run("paneSelect buildings");
		// Category 1 of the buildings pane lists the barn once masonry is owned.
		Assert.Contains("BuildingsPanePanel/barn/PurchaseCenter/PurchaseCenterName: BARNS", t.Run("ChangeBuildingCategory 1"));
	}

	[Fact]
	public void TheIncrementTabsSetHowManyOnePressBuysOrSells()
	{
		var t = Game(("tent", 10), ("unemployed", 4), ("food", 100));
		t.Run("paneSelect population");
		// Increment 10 with four idle citizens shows +4, the most that can be hired.
		Assert.Contains("PopulationPanePanel/farmer/PurchaseButtonPositive/PurchaseValue: +4", t.Run("ChangeIncrement 10"));
		t.Run("press farmer/PurchaseButtonPositive", "PopupButtonPressed 0");
		Assert.Equal(4, Civ("farmer").owned);
		// Back at increment 1, one press dismisses one farmer: farmers go from 4 to 3 and idle
		// citizens from 0 to 1.
		Assert.Contains("PopulationPanePanel/farmer/PurchaseButtonNegative/PurchaseValue: -1", t.Run("ChangeIncrement 1"));
		t.Run("press farmer/PurchaseButtonNegative");
		Assert.Equal((3f, 1f), (Civ("farmer").owned, Civ("unemployed").owned));
	}

	[Fact]
	public void BuildingsAndUnitsSellBackForLandAndIdleCitizens()
	{
		var t = Game(("tent", 3), ("freeLand", 997), ("standard", 1), ("barracks", 1), ("soldier", 2), ("food", 100));
		t.Run("paneSelect buildings");
		// Selling a tent gives its land back, so 997 free land becomes 998. Selling a soldier then
		// returns an idle citizen.
		Assert.Contains("ResourceFreeLandValue: 998", t.Run("press tent/PurchaseButtonNegative"));
		t.Run("paneSelect conquest", "press soldier/PurchaseButtonNegative");
		Assert.Equal((2f, 1f, 1f), (Civ("tent").owned, Civ("soldier").owned, Civ("unemployed").owned));
	}

	[Fact]
	public void ASaleIsBoundedByWhatIsOwned()
	{
		var t = Game(("tent", 10), ("farmer", 3), ("food", 100));
		t.Run("paneSelect population");
		// Increment 100 is cut to the three farmers owned, and all three become idle.
		Assert.Contains("PopulationPanePanel/farmer/PurchaseButtonNegative/PurchaseValue: -3", t.Run("ChangeIncrement 100"));
		t.Run("press farmer/PurchaseButtonNegative");
		Assert.Equal((0f, 3f), (Civ("farmer").owned, Civ("unemployed").owned));
	}

	[Fact]
	public void ABuildingNeedsFreeLand()
	{
		// With no free land the tent is refused and the 10 wood stays.
		var t = Game(("freeLand", 0), ("wood", 10), ("skins", 10));
		t.Run("paneSelect buildings");
		Assert.Contains("(cannot press tent/PurchaseButtonPositive)", t.Run("press tent/PurchaseButtonPositive"));
		Assert.Equal(10, Civ("wood").owned);
	}

	[Fact]
	public void ATimerAddsItsWholeQuantityWhenItEnds()
	{
		var t = Game(("wood", 20), ("skins", 20));
		// Increment 10 queues ten tents on one timer, with 20 wood and skins paying 2 each. Land
		// drops from 1000 to 990 at once, but owned stays 0 until the timer ends and adds all ten.
		t.Run("paneSelect buildings", "ChangeIncrement 10", "press tent/PurchaseButtonPositive", "PopupButtonPressed 0");
		Assert.Equal((0f, 10, 990f), (Civ("tent").owned, Civ("tent").DurationQuantity, Civ("freeLand").owned));
		FinishTimer(t, "tent");
		Assert.Equal((10f, 0), (Civ("tent").owned, Civ("tent").DurationQuantity));
	}
}

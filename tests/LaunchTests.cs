/*
 * Launches fresh and saved games through TestGame and checks several things. These are what the
 * first screens show, how saved state and running timers come back, and how texts are picked for
 * another language. It also covers the storage and civ-size rules the launch sets up. Tests that
 * change process-wide state (the server variable, the current culture, Splash.PlayOffline) restore
 * it in finally blocks, because every game shares the same statics.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The first launch, the returning launch, another language, and the rules they rest on
// (storage limits, civ sizes).
public class LaunchTests
{
	/// <summary>
	/// This is the popup a new game shows once the name question is answered or skipped.
	/// </summary>
	const string Famished = "CustomPopupText: We are famished and need your help. Please tap a resource button to collect supplies!";

	[Fact]
	public void FirstLaunchNamesTheCivAndRulerAndAsksTheTravellersName()
	{
		var t = new TestGame();
		// A tenth of a second is enough for the launch to fill the banners and pick the town and
		// ruler names from their lists.
		var shown = t.Run("wait 0.1");
		string civ = t.Get<string>("CivName");
		Assert.Contains(civ, TownNames.Names);
		Assert.Contains(Menus.PlayerName, RulerNames.Names);
		// A new save starts every entry at its initial count, with 1000 free land.
		Assert.All(Game.civData.Values, o => Assert.Equal(o.initOwned, o.owned));
		Assert.Equal(1000, TestGame.Civ("freeLand").owned);
		Assert.Contains("CustomPopupText: Welcome, traveler! Pleased to meet you. Would you kindly tell me your name?", shown);
		Assert.Contains("TapBannerRuler: Ruler " + Menus.PlayerName, shown);
		Assert.Equal("The Village of " + civ, t.Game.TapBannerTitle.text);

		// Answer 0 skips the name. The famished popup and the first goal follow, and goal 0 and
		// the launched flag are already in the save.
		shown = t.Run("PopupButtonPressed 0");
		Assert.Contains(Famished, shown);
		Assert.Equal("TAP THE FOOD, WOOD, OR STONE RESOURCE ICONS.", t.Game.ProfileGoalText.text);
		Assert.Equal(0, Saver.GetInt("CurrentGoal"));
		Assert.True(Saver.GetBoolean("LaunchedBefore"));
	}

	[Fact]
	public void TypedNameBecomesTheRulerOnlyOnceSomethingIsTyped()
	{
		var t = new TestGame();
		// Answer 1 asks for a name, and confirm stays off until text is typed.
		t.Run("PopupButtonPressed 1", "wait 1");
		Assert.False(t.Game.CustomPopupButton1.interactable);

		t.Run("type CustomPopupNameEntry Alice", "wait 1");
		Assert.True(t.Game.CustomPopupButton1.interactable);
		var shown = t.Run("PopupButtonPressed 1", "wait 1");
		Assert.Contains(Famished, shown);
		Assert.Contains("TapBannerRuler: Ruler Alice", shown);
		Assert.Equal("TAP THE FOOD, WOOD, OR STONE RESOURCE ICONS.", t.Game.ProfileGoalText.text);
	}

	[Fact]
	public void WithoutTheServersTimeTheGamePlaysOfflineWithFrozenTimers()
	{
		// Points the server address at a local port, and the test expects the launch to fall back
		// to offline play.
		Environment.SetEnvironmentVariable("CIV_SERVER", "http://127.0.0.1:9");
		try
		{
			var t = new TestGame().SkipIntro();
			Assert.True(Splash.PlayOffline);
			TestGame.Civ("wood").owned = 2;
			TestGame.Civ("skins").owned = 2;
			t.Run("wait 1", "PopupButtonPressed 0", "paneSelect buildings", "press tent/PurchaseButtonPositive", "wait 10");
			// Offline, the tent's timer stays at its full 3600 seconds through ten seconds of
			// waiting, so no tent is built.
			Assert.Equal(3600, TestGame.Civ("tent").Duration());
			Assert.Equal(0, TestGame.Civ("tent").owned);
		}
		finally
		{
			// Reset so later tests, which share these statics, see the default server setting and
			// online mode again.
			Environment.SetEnvironmentVariable("CIV_SERVER", null);
			Splash.PlayOffline = false;
		}
	}

	[Fact]
	public void ReturningLaunchRestoresWhatWasSaved()
	{
		// Saved where the decimal mark is a comma, as on a German device: fractions such as the
		// wonder's 42.5% come back unchanged.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			var t = new TestGame().SkipIntro();
			string civ = t.Get<string>("CivName");
			TestGame.Civ("wood").owned = 50;
			TestGame.Civ("tent").owned = 3;
			TestGame.Civ("barn").owned = 2;
			// The timer is ten seconds into its 100, so at most 90 remain at relaunch. The range's
			// lower end allows for the time the run takes.
			TestGame.Civ("masonry").DurationStart = DateTime.Now.AddSeconds(-10);
			TestGame.Civ("masonry").DurationTotal = 100;
			var wonder = t.Get<WonderClass>("wonder");
			wonder.total = 2; wonder.food = 3; wonder.building = true; wonder.progress = 42.5f;
			t.Set("Trades", 7);
			t.Set("EnemiesSlain", 11);
			t.Set("RaidTargetMax", 2);
			t.Set("SeenWonder", true);
			t.Run("wait 3"); // GameTick saves every other second

			// No welcome popup after relaunch shows the launched flag came back along with the
			// counts.
			var r = t.Relaunch();
			var shown = r.Run("wait 0.1");
			Assert.DoesNotContain(shown, s => s.StartsWith("CustomPopupText: Welcome"));
			Assert.Contains("ResourceWoodValue: 50", shown);
			Assert.Contains("TapBannerTitle: The Village of " + civ, shown);
			Assert.Equal(3, TestGame.Civ("tent").owned);
			Assert.Equal(2, TestGame.Civ("barn").owned);
			Assert.Equal(100, TestGame.Civ("masonry").DurationTotal);
			Assert.InRange(TestGame.Civ("masonry").Duration(), 80, 91);
			wonder = r.Get<WonderClass>("wonder");
			Assert.Equal((2, 3, true, 42.5f), (wonder.total, wonder.food, wonder.building, wonder.progress));
			Assert.Equal((7, 11, 2, true), (r.Get<int>("Trades"), r.Get<int>("EnemiesSlain"), r.Get<int>("RaidTargetMax"), r.Get<bool>("SeenWonder")));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public async Task ALoneQuoteInASceneTextIsLeftAsItIs()
	{
		var t = new TestGame();
		var root = new GameObject("Root");
		var text = new GameObject("Note").AddComponent<Text>();
		text.transform.parent = root.transform;
		text.text = "A 5\" drum";
		// The traversal runs on a task raced against a 5-second delay. WhenAny returns the
		// traverse task only if it ends first, so a traversal that never finishes on the lone
		// quote fails the test instead of hanging it.
		Task traverse = Task.Run(() => t.Game.TraverseMenuHierarchy(root.transform));
		Assert.Same(traverse, await Task.WhenAny(traverse, Task.Delay(5000)));
		Assert.Equal("A 5\" drum", text.text);
	}

	[Fact]
	public void RaidRunningWhenTheGameClosedLosesItsParty()
	{
		var t = new TestGame().SkipIntro();
		TestGame.Civ("standard").owned = 1;
		TestGame.Civ("barracks").owned = 10;
		TestGame.Civ("soldier").owned = 100;
		// The pane and a few ticks prepare the raid targets. RaidButtonEvent 0 starts a raid that,
		// six seconds later, has named its target and is flagged as running in the save.
		t.Run("paneSelect conquest", "wait 4");
		var shown = t.Run("RaidButtonEvent 0", "wait 6");
		Assert.Contains(shown, s => s.StartsWith("ConquestRaidCivName: The Village of "));
		Assert.True(Saver.GetBoolean("RaidInProgress"));

		// Relaunching mid-raid drops both armies to 0 and clears the flag, while the barracks
		// remain.
		t.Relaunch();
		Assert.Equal(0, TestGame.Civ("soldier").owned);
		Assert.Equal(0, TestGame.Civ("esoldier").owned);
		Assert.Equal(10, TestGame.Civ("barracks").owned);
		Assert.False(Saver.GetBoolean("RaidInProgress"));
	}

	[Fact]
	public void GermanDeviceShowsGermanTextsAndFallsBackWhereTheTableHasNone()
	{
		// Texts with a German entry are shown in German. Those without, such as the tent name and
		// the friend code label, stay English, and no popup appears within 1.1 seconds.
		var t = new TestGame("German");
		var shown = t.Run("wait 1.1");
		string civ = t.Get<string>("CivName");
		Assert.DoesNotContain(shown, s => s.StartsWith("CustomPopupText:"));
		Assert.Contains("BuildingsPanePanel/tent/PurchaseCenter/PurchaseCenterTop: +1 MAX. BEVÖLKERUNG", shown);
		Assert.Contains("UpgradesPanePanel/masonry/PurchaseCenter/PurchaseCenterTop: MEHR GEBÄUDE FREISCHALTEN", shown);
		Assert.Contains("BuildingsPanePanel/tent/PurchaseCenter/PurchaseCenterName: TENTS", shown); // no German name in the data
		Assert.Contains("TapBannerTitle: Das Dorf von " + civ, shown);
		Assert.Contains("TapBannerRuler: Herrscher " + Menus.PlayerName, shown);
		Assert.Contains("ProfileFriendCode: MY FRIEND CODE: ", shown); // no German text: English
		// The idle citizens' effect text is empty in this language.
		Assert.Equal("", TestGame.Civ("unemployed").effectText());
	}

	[Theory]
	[InlineData("food", "barn", false, 600)]
	[InlineData("food", "barn", true, 1000)]
	[InlineData("wood", "woodstock", false, 600)]
	[InlineData("stone", "stonestock", false, 600)]
	public void StorageBuildingsRaiseTheLimitThatTappingStopsAt(string res, string store, bool granaries, int limit)
	{
		var t = new TestGame().SkipIntro();
		// Two storage buildings set a limit of 600, and granaries raise food's to 1000. The count
		// starts at the limit, so the tap must not go above it.
		TestGame.Civ(store).owned = 2;
		TestGame.Civ("granaries").owned = granaries ? 1 : 0;
		TestGame.Civ(res).owned = limit;
		var shown = t.Run("increment " + res, "paneSelect buildings");
		Assert.Equal(limit, TestGame.Civ(res).owned);
		// Only the first letter is capitalized, so "food" gives the Text name BuildingLimitFood.
		string label = char.ToUpper(res[0]) + res.Substring(1);
		Assert.Contains("BuildingLimit" + label + ": " + limit, shown);
	}

	[Fact]
	public void CivSizesCoverEveryPopulationFromVillageToAnOpenEndedEmpire()
	{
		var t = new TestGame();
		var sizes = t.Get<Game.civSize[]>("civSizes");
		Assert.Equal(new[] { "Village", "Hamlet", "Town", "City", "Metropolis", "Citadel", "Kingdom", "Empire" }, sizes.Select(s => s.name));
		Assert.Equal(0, sizes[0].min_pop);
		foreach (var s in sizes)
		{
			// Both ends of each range must map back to their own size. The loop after this checks
			// that each min_pop is the previous max_pop plus one, leaving no gaps, and
			// int.MaxValue must land in the last size.
			Assert.Same(s, t.Game.GetCivSize(s.min_pop));
			Assert.Same(s, t.Game.GetCivSize(s.max_pop));
		}
		for (int i = 1; i < sizes.Length; i++)
			Assert.Equal(sizes[i - 1].max_pop + 1, sizes[i].min_pop);
		Assert.Same(sizes[7], t.Game.GetCivSize(int.MaxValue));
	}
}

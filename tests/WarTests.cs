/*
 * Plays the once-a-second simulation, attacks on the civ, and raids in both directions through
 * TestGame. Civ builds a started game with the population pane visited and the given counts, then
 * calls updatePopulation. Army adds a standard, barracks, tents, farmers, storage and food for
 * fights. Shows matches text anywhere in the shown strings, ignoring case. Raid tests reach stored
 * raid data through SecretRaidData and Saver, then backdate a time or raise a counter so a raid is
 * due at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The once-a-second economy, mobs, raiding and being raided.</summary>
public class WarTests
{
	static CivObj C(string id) { return TestGame.Civ(id); }

	// A started game with a visited pane (so happiness is set) and the given counts.
	static TestGame Civ(params (string id, float owned)[] counts)
	{
		var t = new TestGame().SkipIntro();
		t.Run("paneSelect population");
		foreach (var (id, owned) in counts)
			C(id).owned = owned;
		// Recounts population after the counts are set directly, so the derived totals match
		// before the first tick.
		t.Game.updatePopulation();
		return t;
	}

	static TestGame Army(int soldiers)
	{
		return Civ(("masonry", 1), ("standard", 1), ("barracks", 5), ("tent", 60), ("farmer", 20), ("barn", 20), ("food", 4000), ("soldier", soldiers));
	}

	static bool Shows(List<string> shown, string text)
	{
		return shown.Any(s => s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
	}

	[Fact]
	public void TheCivilizationRunsByItself()
	{
		var t = Civ(("farmer", 60), ("woodcutter", 2), ("miner", 2), ("tanner", 1), ("blacksmith", 1), ("cleric", 2), ("healer", 10),
			("tannery", 1), ("smithy", 1), ("temple", 2), ("apothecary", 10),
			("food", 50), ("skins", 20), ("ore", 20), ("herbs", 5), ("corpses", 3));
		// Two ill farmers give the healers someone to cure, and OpenGraves of 10 leaves room to
		// bury the 3 corpses.
		C("farmer").ill = 2;
		t.Game.updatePopulation();
		t.Set("OpenGraves", 10);
		var shown = t.Run("wait 3");
		Assert.True(C("food").owned > 50);
		Assert.Contains(shown, s => s.StartsWith("ResourceWoodValue: "));
		Assert.Contains(shown, s => s.StartsWith("ResourceStoneValue: "));
		Assert.True(C("leather").owned > 0 && C("skins").owned < 20);
		Assert.True(C("metal").owned > 0 && C("ore").owned < 20);
		Assert.True(C("piety").owned > 0);
		Assert.Equal(0, C("corpses").owned);
		Assert.Equal(0, C("farmer").ill);
		// Herbs end at 3, which is 5 less 2, matching the two farmers cured.
		Assert.Equal(3, C("herbs").owned);
	}

	[Fact]
	public void WithoutFoodPeopleStarveIntoCorpses()
	{
		// Thirty idle citizens with no food: some die, each death adds one corpse, and the
		// starvation counter rises.
		var t = Civ(("unemployed", 30), ("food", 0));
		var shown = t.Run("wait 1");
		Assert.True(C("unemployed").owned < 30);
		Assert.Equal(30 - C("unemployed").owned, C("corpses").owned);
		Assert.Equal(0, C("food").owned);
		Assert.True(Shows(shown, "starved to death"));
		Assert.True(t.Get<int>("ConsecutiveStarvations") > 0);
	}

	[Fact]
	public void APrestigedCivWithNobodyLeftDoesNotStarve()
	{
		var t = Civ(("unemployed", 30), ("tent", 30), ("food", 50));
		// Confirming prestige leaves nobody to feed, so the following ticks report no starvation
		// and the counter stays 0.
		var shown = t.Run("BuildingsPrestige", "PopupButtonPressed 1", "wait 2");
		Assert.False(Shows(shown, "starvation"));
		Assert.Equal(0, t.Get<int>("ConsecutiveStarvations"));
	}

	[Fact]
	public void APausedGameRunsNoTicks()
	{
		var t = Civ(("farmer", 10), ("food", 100));
		// While paused, ten seconds of waiting leave food at 100. After resume, the farmers raise
		// it.
		t.Run("pause", "wait 10");
		Assert.Equal(100, C("food").owned);
		t.Run("resume", "wait 2");
		Assert.True(C("food").owned > 100);
	}

	[Fact]
	public void FedPeopleDoNotStarve()
	{
		var t = Civ(("unemployed", 30), ("food", 500));
		// A starting streak of 4 is reset to 0 by one fed tick.
		t.Set("ConsecutiveStarvations", 4);
		t.Run("wait 1");
		Assert.Equal(30, C("unemployed").owned);
		Assert.Equal(0, t.Get<int>("ConsecutiveStarvations"));
	}

	[Fact]
	public void AForcedMobOfWolvesEatsWorkers()
	{
		var t = Civ(("unemployed", 500), ("food", 5000));
		// The log must name wolves, one or several, and people eaten, and the idle count must
		// fall.
		var shown = t.Run("ForceMob", "wait 1");
		Assert.True(Shows(shown, "wolves attacked") || Shows(shown, "wolf attacked"));
		Assert.True(Shows(shown, "eaten by"));
		Assert.True(C("unemployed").owned < 500);
	}

	[Fact]
	public void TheArmyAtHomeFightsTheMob()
	{
		var t = Army(50);
		// Ten wolves against 50 soldiers: three ticks kill them all while losing fewer than ten
		// soldiers.
		C("wolf").owned = 10;
		t.Run("wait 3");
		Assert.Equal(0, C("wolf").owned);
		Assert.True(t.Get<int>("EnemiesSlain") > 0);
		Assert.True(C("soldier").owned > 40);
	}

	[Fact]
	public void BanditsStealResources()
	{
		var t = Civ(("unemployed", 5), ("food", 5000), ("wood", 5000), ("stone", 5000), ("skins", 5000), ("herbs", 5000), ("ore", 5000), ("leather", 5000), ("metal", 5000));
		C("bandit").owned = 5;
		var shown = t.Run("wait 1");
		Assert.True(Shows(shown, "stolen by"));
		Assert.True(C("bandit").owned < 5);
	}

	[Fact]
	public void BarbariansBurnBuildingsAndFreeTheLand()
	{
		var t = Civ();
		var sackable = t.Get<List<CivObj>>("sackable");
		sackable.ForEach(b => b.owned = 5);
		float land = C("freeLand").owned;
		C("barbarian").owned = 20;
		var shown = t.Run("wait 5");
		// Every sackable building started at 5, so burned is the missing count, and free land must
		// grow by exactly that.
		float burned = 5 * sackable.Count - sackable.Sum(b => b.owned);
		Assert.True(burned > 0);
		Assert.True(Shows(shown, "burned by"));
		Assert.Equal(land + burned, C("freeLand").owned);
	}

	[Fact]
	public void RaidAVillageWinAndPlunder()
	{
		var t = Army(30);
		// The pane and a few ticks prepare the raid list. RaidButtonEvent 0 attacks the first
		// target and two ten-second waits see it won. Plunder then pays out land, trophies and
		// happiness and raises RaidTargetMax to 1.
		t.Run("paneSelect conquest", "wait 3");
		float land = C("freeLand").owned;
		var shown = t.Run("RaidButtonEvent 0");
		Assert.Contains("CustomLoadingText: Finding match", shown);
		shown = t.Run("wait 10", "wait 10");
		Assert.True(Shows(shown, "Raid victorious"));
		Assert.Contains(shown, s => s.StartsWith("ConquestRaidCivName: The Village of "));
		Assert.Equal(0, C("esoldier").owned + C("earcher").owned + C("eknight").owned + C("edragon").owned);
		shown = t.Run("plunder");
		Assert.Contains(shown, s => s.StartsWith("PlunderLand: +") && s != "PlunderLand: +0");
		Assert.True(Shows(shown, "Raided:"));
		Assert.True(C("freeLand").owned > land);
		Assert.Equal(1, t.Get<int>("RaidTargetMax"));
		Assert.True(t.Get<float>("Happiness") > 1);
		Assert.True(Saver.GetInt("Trophies") > 0);
		Assert.False(t.Get<RaidingClass>("raiding").raiding);
	}

	[Fact]
	public void ARaidWhoseArmyFallsIsLost()
	{
		var t = Army(1);
		t.Run("paneSelect conquest", "wait 3");
		RaidingClass raid = t.Get<RaidingClass>("raiding");
		// Starts an invasion directly against a lone soldier, who falls within twenty seconds,
		// leaving RaidTargetMax at 0.
		t.Game.invade(7, "Aldric", "Avalon", "ABC", 0);
		var shown = t.Run("wait 20");
		Assert.Equal(0, C("soldier").owned);
		Assert.True(Shows(shown, "raid failed"));
		Assert.False(raid.raiding);
		Assert.Equal(0, C("esoldier").owned + C("earcher").owned + C("eknight").owned + C("edragon").owned);
		Assert.Equal(0, t.Get<int>("RaidTargetMax"));
	}

	[Fact]
	public void ARaiderFromTheServerComesDuringTheSession()
	{
		var t = Army(50);
		// SecretRaidData stores raider data of five backtick-separated fields. Raising the session
		// counter then makes the next tick launch that raid.
		t.Run("paneSelect conquest", "SecretRaidData", "wait 1");
		Assert.Equal(5, Saver.Get("NextRaidData").Split('`').Length);
		t.Set("AsyncRaidSessionCounter", 100000);
		var shown = t.Run("wait 1");
		Assert.True(Shows(shown, "You are being raided"));
		Assert.True(C("esoldier").owned + C("earcher").owned + C("eknight").owned > 0);
		shown = t.Run("wait 20");
		Assert.True(Shows(shown, "Raid victorious"));
		Assert.True(t.Get<RaidingClass>("raiding").victory);
		// A fought raid clears the stored data.
		Assert.Equal("", Saver.Get("NextRaidData"));
	}

	[Theory]
	[InlineData(0, "stole:")]
	[InlineData(500, "your army fought them off")]
	public void ARaidWhileAwayIsToldOnReturn(int soldiers, string told)
	{
		var t = Army(soldiers);
		C("wood").owned = 150;
		C("stone").owned = 150;
		t.Run("SecretRaidData", "wait 1");
		Assert.NotEqual("", Saver.Get("NextRaidData"));
		// Backdating the raid time by a minute makes it due at relaunch, which reports it. With no
		// soldiers resources are stolen, and with 500 the army fights them off.
		Saver.Set("NextRaidTime", DateTime.Now.AddSeconds(-60).ToString());
		var t2 = t.Relaunch();
		var shown = t2.Run("wait 2");
		Assert.True(Shows(shown, "You were raided by"));
		Assert.True(Shows(shown, told));
		Assert.Equal("", Saver.Get("NextRaidData"));
	}

	[Theory]
	[InlineData("dragon", "soldier", 2f)]
	[InlineData("eknight", "soldier", 1.5f)]
	[InlineData("soldier", "esoldier", 1f)]
	public void TroopsHitTheirCounterHarder(string attacker, string defender, float mod)
	{
		var t = new TestGame();
		// getCasualtyMod gives the multiplier for the attacker against the defender, where 1 is
		// the even case.
		Assert.Equal(mod, t.Game.getCasualtyMod(attacker, defender));
	}
}

/*
 * Sets up the game's static tables. InitializeTune fills the tuning constants, the palette colours
 * and the eight population brackets that GetCivSize searches, so it has to run before any
 * GetCivSize call. SetupCivData rebuilds civData, the id-keyed dictionary of every resource,
 * building, upgrade and unit. It does this through small local builders that attach costs,
 * prerequisites and delegates for limits, efficiency, effect texts in seven languages, and gain,
 * win or vulnerability handlers. The delegates are stored rather than called, so they read game
 * state only when the row and purchase code asks for them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Assigns each value from scratch, so a later call resets every field it names. Build times
	/// past the first ones: the tenth tent takes ceil(5 * sqrt(10)) = 16 s, and an upgrade bought
	/// with three already owned takes ceil(10 * 4^0.75) = 29 s.
	/// </summary>
	public virtual void InitializeTune()
	{
		// Build times are ceil(Scalar * n^Power) seconds: the first tent takes 5 s, the first
		// worker 2 s, the first upgrade 10 s.
		TuneBuildingScalar = 5f;
		TuneBuildingPower = 0.5f;
		TuneUnemployedScalar = 2f;
		TuneUnemployedPower = 0.5f;
		TuneUpgradeScalar = 10f;
		TuneUpgradePower = 0.75f;
		TuneBuyMultiplier = 1.5f;
		TuneArmySize = 1f;
		TuneArmyScalar = 1f;
		TuneIAPTraderFrequency = 0.1f;
		TuneGoldTraderFrequency = 0.1f;
		TuneGoldTraderQuantity = 5;
		TuneTraderResourceScalar = 1f;
		TuneRewardedVideoChance = 0.25f;
		TuneRewardedVideoDelay = 300;
		TuneOfflineRaidKills = 1f;
		TuneOfflineRaidLoot = 1f;
		TuneAsyncRaidNotification = 1f;
		TuneAsyncRaidSession = 1f;
		TuneFarmerEfficiency = 1f;
		TuneTutorial = 1;
		TuneResourceProduction = 1f;
		TuneRaidPayoutLand = 1f;
		TuneRaidPayoutResources = 1f;
		NotificationShortMinimum = 300;
		NotificationLongMinimum = 3600;
		CrewMembersLimit = 20;
		CrewIconsNumber = 20;
		CrewBonusPercentage = 5;
		CrewPietyRequirement = 100;
		ForegroundMoveSpeed = 20f;
		// Content until a save says otherwise.
		Happiness = 1f;
		// Colours use 0–255 channels with full alpha; getReqText shows unaffordable costs in
		// LightRed and the others in ResourceNameColor.
		DarkRed = new Color32(150, 20, 20, 255);
		LightRed = new Color32(255, 90, 90, 255);
		DarkTitle = new Color32(60, 40, 25, 255);
		ResourceNameColor = new Color32(70, 50, 30, 255);
		LordColor = new Color32(255, 200, 40, 255);
		ResourceValueColor = new Color32(240, 230, 200, 255);
		AlmostWhite = new Color32(245, 245, 245, 255);
		// Bandits come at 1000 people (Town), barbarians at 10000 (City); the "metropolis"
		// achievement is at 100000.
		string[] names = { "Village", "Hamlet", "Town", "City", "Metropolis", "Citadel", "Kingdom", "Empire" };
		// Each bracket runs from its own minimum to one below the next, e.g. Village 0–99 and
		// Hamlet 100–999; names and mins must both keep the 8 entries the loop below expects.
		int[] mins = { 0, 100, 1000, 10000, 100000, 250000, 500000, 1000000 };
		civSizes = new civSize[8];
		// The last bracket, Empire, has no successor, so its max_pop is set to 999999999 instead
		// of reading past the end of mins.
		for (int i = 0; i < 8; i++)
			civSizes[i] = new civSize { name = names[i], min_pop = mins[i], max_pop = i < 7 ? mins[i + 1] - 1 : 999999999 };
	}

	/// <summary>
	/// Walks the brackets from the largest down and returns the first whose min_pop the population
	/// reaches, so 1000 gives Town and 999 gives Hamlet. Index 0 is never tested: anything below
	/// 100, negatives included, falls through to Village. It throws if InitializeTune has not built
	/// civSizes yet.
	/// </summary>
	public virtual civSize GetCivSize(int population)
	{
		for (int i = civSizes.Length - 1; i > 0; i--)
			if (population >= civSizes[i].min_pop)
				return civSizes[i];
		return civSizes[0];
	}

	/// <summary>
	/// Replaces civData with a fresh dictionary on each call, which drops any owned counts held in
	/// the old objects. Every id must be unique, because Dictionary.Add throws on a duplicate key.
	/// The local builders capture civData and add each object as soon as it is made.
	/// </summary>
	public virtual void SetupCivData()
	{
		civData = new Dictionary<string, CivObj>();
		// many == null gives a name (resources, upgrades), else singular/plural.
		CivObj Add(string type, string id, string one, string many, Req[] cost, Req[] pre)
		{
			var o = new CivObj(type);
			o.id = id;
			if (many == null) o.name = one;
			else { o.singular = one; o.plural = many; }
			// R returns a new array on every call, so no two objects share a cost or prerequisite
			// array.
			o.require = cost;
			o.prereqs = pre;
			civData.Add(id, o);
			return o;
		}
		// Turns a flat list of alternating ids and int amounts into Req pairs: R("wood", 2,
		// "skins", 2) gives two entries, and R() gives an empty array rather than null. The
		// integer halving drops an odd trailing item, and a non-string id or a non-int amount
		// throws InvalidCastException at the casts.
		Req[] R(params object[] p)
		{
			var r = new Req[p.Length / 2];
			for (int i = 0; i < r.Length; i++) r[i] = new Req((string)p[2 * i], (int)p[2 * i + 1]);
			return r;
		}
		// Stores the seven language callbacks themselves, so each text is produced when it is
		// called, for example when a row is built, and can reflect the state at that moment.
		void Texts(CivObj o, Func<string> en, Func<string> de, Func<string> es, Func<string> fr, Func<string> ja, Func<string> ru, Func<string> zh)
		{
			o.effectText = en; o.effectTextGerman = de; o.effectTextSpanish = es; o.effectTextFrench = fr;
			o.effectTextJapanese = ja; o.effectTextRussian = ru; o.effectTextChinese = zh;
		}
		// Resources use their id as the display name and have no cost or prerequisites.
		CivObj Res(string id) { return Add("Resource", id, id, null, R(), R()); }
		// Marks a gathered resource and names the secondary material that comes with it; the three
		// calls below pair food with skins, wood with herbs and stone with ore.
		void Basic(CivObj o, string special, string activity)
		{
			o.subType = "basic"; o.increment = 1; o.specialChance = 0.1f; o.specialMaterial = special; o.activity = activity;
		}
		CivObj Bld(string id, string one, string many, Req[] cost, Req[] pre) { return Add("Building", id, one, many, cost, pre); }
		CivObj Upg(string id, string name, Req[] cost, Req[] pre) { var o = Add("Upgrade", id, name, null, cost, pre); o.subType = "upgrade"; return o; }
		// source is the id of the unit pool a hire is taken from: for isDest units, canPurchase
		// caps the number by that pool's owned count and doPurchase deducts it.
		CivObj Unit(string id, string one, string many, string source, Req[] cost, Req[] pre) { var o = Add("Unit", id, one, many, cost, pre); o.source = source; return o; }
		// place and alignment also decide rows: addPartyRows shows only party units on the player
		// side, and addJobRows shows only home units on the player side.
		void Fighter(CivObj o, string place, string alignment, Func<float> efficiency)
		{
			o.place = place; o.alignment = alignment; o.isCombatant = true; o.efficiency = efficiency;
		}

		// Resources; food, wood, stone, herbs, skins, leather, ore and metal stay lootable.
		CivObj c = Res("food"); c.limit = () => (int)FoodLimit(); Basic(c, "skins", "farming");
		// Limits are lambdas, so the current storage is computed on each read; the cast truncates,
		// so a limit of 199.9 becomes 199.
		c = Res("wood"); c.limit = () => (int)WoodLimit(); Basic(c, "herbs", "woodcutting");
		c = Res("stone"); c.limit = () => (int)StoneLimit(); Basic(c, "ore", "mining");
		Res("skins"); Res("herbs"); Res("ore"); Res("leather"); Res("metal");
		// Res returns the new object, so a field such as the vulnerability callback can be set on
		// it inline.
		Res("piety").vulnerable = PietyVulnerable;
		Res("gold").vulnerable = GoldVulnerable;
		Res("corpses").vulnerable = CorpsesVulnerable;

		// Buildings.
		c = Bld("freeLand", "free land", "free land", R(), R()); c.subType = "land"; c.vulnerable = FreeLandVulnerable; c.initOwned = 1000; c.owned = 1000;
		// freeLand starts with 1000 owned. Every other building takes one free land each in
		// canPurchase and doPurchase, so land caps buildings at 1000 until more is gained, and
		// selling a building gives its land back.
		Texts(c, FreeLandEffectText, FreeLandEffectTextGerman, FreeLandEffectTextSpanish, FreeLandEffectTextFrench, FreeLandEffectTextJapanese, FreeLandEffectTextRussian, FreeLandEffectTextChinese);
		// Costs are per unit: buying 3 tents needs 6 wood and 6 skins, because payFor and
		// getReqText scale each cost by the quantity.
		Texts(Bld("tent", "tent", "tents", R("wood", 2, "skins", 2), R()), TentEffectText, TentEffectTextGerman, TentEffectTextSpanish, TentEffectTextFrench, TentEffectTextJapanese, TentEffectTextRussian, TentEffectTextChinese);
		Texts(Bld("hut", "hut", "huts", R("wood", 20, "skins", 2), R()), HutEffectText, HutEffectTextGerman, HutEffectTextSpanish, HutEffectTextFrench, HutEffectTextJapanese, HutEffectTextRussian, HutEffectTextChinese);
		// Prerequisites such as construction name upgrades that are defined further down. This
		// works because R stores only the id, and meetsPrereqs looks it up in civData when it is
		// called, not here.
		Texts(Bld("cottage", "cottage", "cottages", R("wood", 10, "stone", 30), R("construction", 1)), CottageEffectText, CottageEffectTextGerman, CottageEffectTextSpanish, CottageEffectTextFrench, CottageEffectTextJapanese, CottageEffectTextRussian, CottageEffectTextChinese);
		Texts(Bld("house", "house", "houses", R("wood", 30, "stone", 70), R("construction", 1)), HouseEffectText, HouseEffectTextGerman, HouseEffectTextSpanish, HouseEffectTextFrench, HouseEffectTextJapanese, HouseEffectTextRussian, HouseEffectTextChinese);
		Texts(Bld("mansion", "mansion", "mansions", R("wood", 200, "stone", 200, "leather", 20), R("architecture", 1)), MansionEffectText, MansionEffectTextGerman, MansionEffectTextSpanish, MansionEffectTextFrench, MansionEffectTextJapanese, MansionEffectTextRussian, MansionEffectTextChinese);
		Texts(Bld("barn", "barn", "barns", R("wood", 100), R("masonry", 1)), BarnEffectText, BarnEffectTextGerman, BarnEffectTextSpanish, BarnEffectTextFrench, BarnEffectTextJapanese, BarnEffectTextRussian, BarnEffectTextChinese);
		Texts(Bld("woodstock", "woodstock", "woodstocks", R("wood", 100), R("masonry", 1)), WoodstockEffectText, WoodstockEffectTextGerman, WoodstockEffectTextSpanish, WoodstockEffectTextFrench, WoodstockEffectTextJapanese, WoodstockEffectTextRussian, WoodstockEffectTextChinese);
		Texts(Bld("stonestock", "stonestock", "stonestocks", R("wood", 100), R("masonry", 1)), StonestockEffectText, StonestockEffectTextGerman, StonestockEffectTextSpanish, StonestockEffectTextFrench, StonestockEffectTextJapanese, StonestockEffectTextRussian, StonestockEffectTextChinese);
		// onGain receives the quantity just gained, which FinishPurchase passes in. Method groups
		// like OnGraveyardGain take that quantity; the lambdas below drop it for handlers that
		// have no parameter.
		c = Bld("graveyard", "graveyard", "graveyards", R("wood", 50, "stone", 150, "herbs", 50), R("masonry", 1)); c.vulnerable = GraveyardVulnerable; c.onGain = OnGraveyardGain;
		Texts(c, GraveyardEffectText, GraveyardEffectTextGerman, GraveyardEffectTextSpanish, GraveyardEffectTextFrench, GraveyardEffectTextJapanese, GraveyardEffectTextRussian, GraveyardEffectTextChinese);
		Texts(Bld("tannery", "tannery", "tanneries", R("wood", 30, "stone", 70, "skins", 2), R("masonry", 1)), TanneryEffectText, TanneryEffectTextGerman, TanneryEffectTextSpanish, TanneryEffectTextFrench, TanneryEffectTextJapanese, TanneryEffectTextRussian, TanneryEffectTextChinese);
		Texts(Bld("smithy", "smithy", "smithies", R("wood", 30, "stone", 70, "ore", 2), R("masonry", 1)), SmithyEffectText, SmithyEffectTextGerman, SmithyEffectTextSpanish, SmithyEffectTextFrench, SmithyEffectTextJapanese, SmithyEffectTextRussian, SmithyEffectTextChinese);
		Texts(Bld("apothecary", "apothecary", "apothecaries", R("wood", 30, "stone", 70, "herbs", 2), R("masonry", 1)), ApothecaryEffectText, ApothecaryEffectTextGerman, ApothecaryEffectTextSpanish, ApothecaryEffectTextFrench, ApothecaryEffectTextJapanese, ApothecaryEffectTextRussian, ApothecaryEffectTextChinese);
		c = Bld("temple", "temple", "temples", R("wood", 30, "stone", 120, "herbs", 10), R("masonry", 1)); c.onGain = OnTempleGain;
		Texts(c, TempleEffectText, TempleEffectTextGerman, TempleEffectTextSpanish, TempleEffectTextFrench, TempleEffectTextJapanese, TempleEffectTextRussian, TempleEffectTextChinese);
		// Barracks requires the Battle Standard upgrade, and one barracks is in turn the
		// prerequisite for soldiers.
		c = Bld("barracks", "barracks", "barracks", R("food", 20, "wood", 60, "stone", 120), R("standard", 1)); c.onGain = n => OnBarracksGain();
		Texts(c, BarracksEffectText, BarracksEffectTextGerman, BarracksEffectTextSpanish, BarracksEffectTextFrench, BarracksEffectTextJapanese, BarracksEffectTextRussian, BarracksEffectTextChinese);
		Texts(Bld("range", "range", "ranges", R("wood", 100, "stone", 80), R("archery", 1)), RangeEffectText, RangeEffectTextGerman, RangeEffectTextSpanish, RangeEffectTextFrench, RangeEffectTextJapanese, RangeEffectTextRussian, RangeEffectTextChinese);
		Texts(Bld("armory", "armory", "armories", R("wood", 100, "stone", 200, "metal", 20), R("chivalry", 1)), ArmoryEffectText, ArmoryEffectTextGerman, ArmoryEffectTextSpanish, ArmoryEffectTextFrench, ArmoryEffectTextJapanese, ArmoryEffectTextRussian, ArmoryEffectTextChinese);
		// Unlocked by Dragon Lore; owning one cave is the prerequisite for dragon units.
		Texts(Bld("cave", "cave", "caves", R("food", 2000, "stone", 1000, "metal", 200), R("dragonlore", 1)), CaveEffectText, CaveEffectTextGerman, CaveEffectTextSpanish, CaveEffectTextFrench, CaveEffectTextJapanese, CaveEffectTextRussian, CaveEffectTextChinese);
		// Mill needs the wheel upgrade and fortification the palisade upgrade; neither gets effect
		// texts here.
		Bld("mill", "mill", "mills", R("wood", 100, "stone", 100), R("wheel", 1));
		Bld("fortification", "fortification", "fortifications", R("stone", 100), R("palisade", 1));

		// Upgrades, in the helpers' order.
		Texts(Upg("skinning", "Skinning", R("skins", 10), R()), SkinningEffectText, SkinningEffectTextGerman, SkinningEffectTextSpanish, SkinningEffectTextFrench, SkinningEffectTextJapanese, SkinningEffectTextRussian, SkinningEffectTextChinese);
		Texts(Upg("harvesting", "Harvesting", R("herbs", 10), R()), HarvestingEffectText, HarvestingEffectTextGerman, HarvestingEffectTextSpanish, HarvestingEffectTextFrench, HarvestingEffectTextJapanese, HarvestingEffectTextRussian, HarvestingEffectTextChinese);
		Texts(Upg("prospecting", "Prospecting", R("ore", 10), R()), ProspectingEffectText, ProspectingEffectTextGerman, ProspectingEffectTextSpanish, ProspectingEffectTextFrench, ProspectingEffectTextJapanese, ProspectingEffectTextRussian, ProspectingEffectTextChinese);
		// Masonry has no prerequisite. Eight buildings (barn through temple) and nine upgrades
		// need one of it.
		c = Upg("masonry", "Masonry", R("wood", 50, "stone", 50), R()); c.onGain = n => OnMasonryGain();
		Texts(c, MasonryEffectText, MasonryEffectTextGerman, MasonryEffectTextSpanish, MasonryEffectTextFrench, MasonryEffectTextJapanese, MasonryEffectTextRussian, MasonryEffectTextChinese);
		Texts(Upg("domestication", "Domestication", R("leather", 20), R("masonry", 1)), DomesticationEffectText, DomesticationEffectTextGerman, DomesticationEffectTextSpanish, DomesticationEffectTextFrench, DomesticationEffectTextJapanese, DomesticationEffectTextRussian, DomesticationEffectTextChinese);
		Texts(Upg("ploughshares", "Ploughshares", R("metal", 20), R("masonry", 1)), PloughsharesEffectText, PloughsharesEffectTextGerman, PloughsharesEffectTextSpanish, PloughsharesEffectTextFrench, PloughsharesEffectTextJapanese, PloughsharesEffectTextRussian, PloughsharesEffectTextChinese);
		Texts(Upg("irrigation", "Irrigation", R("wood", 500, "stone", 200), R("masonry", 1)), IrrigationEffectText, IrrigationEffectTextGerman, IrrigationEffectTextSpanish, IrrigationEffectTextFrench, IrrigationEffectTextJapanese, IrrigationEffectTextRussian, IrrigationEffectTextChinese);
		c = Upg("granaries", "Granaries", R("wood", 500, "stone", 500), R("masonry", 1)); c.onGain = n => OnGranariesGain();
		Texts(c, GranariesEffectText, GranariesEffectTextGerman, GranariesEffectTextSpanish, GranariesEffectTextFrench, GranariesEffectTextJapanese, GranariesEffectTextRussian, GranariesEffectTextChinese);
		Texts(Upg("weaponry", "Weaponry", R("wood", 500, "metal", 500), R("standard", 1)), WeaponryEffectText, WeaponryEffectTextGerman, WeaponryEffectTextSpanish, WeaponryEffectTextFrench, WeaponryEffectTextJapanese, WeaponryEffectTextRussian, WeaponryEffectTextChinese);
		Texts(Upg("shields", "Shields", R("wood", 500, "leather", 500), R("weaponry", 1)), ShieldsEffectText, ShieldsEffectTextGerman, ShieldsEffectTextSpanish, ShieldsEffectTextFrench, ShieldsEffectTextJapanese, ShieldsEffectTextRussian, ShieldsEffectTextChinese);
		Texts(Upg("archery", "Archery", R("wood", 500, "metal", 50), R("standard", 1)), ArcheryEffectText, ArcheryEffectTextGerman, ArcheryEffectTextSpanish, ArcheryEffectTextFrench, ArcheryEffectTextJapanese, ArcheryEffectTextRussian, ArcheryEffectTextChinese);
		Texts(Upg("writing", "Writing", R("skins", 500), R("masonry", 1)), WritingEffectText, WritingEffectTextGerman, WritingEffectTextSpanish, WritingEffectTextFrench, WritingEffectTextJapanese, WritingEffectTextRussian, WritingEffectTextChinese);
		Texts(Upg("construction", "Construction", R("wood", 1000, "stone", 1000), R("masonry", 1)), ConstructionEffectText, ConstructionEffectTextGerman, ConstructionEffectTextSpanish, ConstructionEffectTextFrench, ConstructionEffectTextJapanese, ConstructionEffectTextRussian, ConstructionEffectTextChinese);
		// Butchering, gardening and extraction each follow one of the three upgrades above that
		// have no prerequisite; flensing follows butchering and macerating follows extraction.
		Texts(Upg("butchering", "Butchering", R("leather", 500), R("skinning", 1)), ButcheringEffectText, ButcheringEffectTextGerman, ButcheringEffectTextSpanish, ButcheringEffectTextFrench, ButcheringEffectTextJapanese, ButcheringEffectTextRussian, ButcheringEffectTextChinese);
		Texts(Upg("gardening", "Gardening", R("herbs", 500), R("harvesting", 1)), GardeningEffectText, GardeningEffectTextGerman, GardeningEffectTextSpanish, GardeningEffectTextFrench, GardeningEffectTextJapanese, GardeningEffectTextRussian, GardeningEffectTextChinese);
		Texts(Upg("extraction", "Extraction", R("ore", 500), R("prospecting", 1)), ExtractionEffectText, ExtractionEffectTextGerman, ExtractionEffectTextSpanish, ExtractionEffectTextFrench, ExtractionEffectTextJapanese, ExtractionEffectTextRussian, ExtractionEffectTextChinese);
		// Prerequisites may name buildings: tenements and slums need one house owned, not an
		// upgrade.
		c = Upg("tenements", "Tenements", R("food", 200, "wood", 500, "stone", 500), R("house", 1)); c.onGain = n => OnTenementsGain();
		Texts(c, TenementsEffectText, TenementsEffectTextGerman, TenementsEffectTextSpanish, TenementsEffectTextFrench, TenementsEffectTextJapanese, TenementsEffectTextRussian, TenementsEffectTextChinese);
		// Palisade carries an efficiency callback as a unit does, and the fortification building
		// requires it.
		c = Upg("palisade", "Palisade", R("wood", 2000, "stone", 1000), R("construction", 1)); c.efficiency = PalisadeEfficiency;
		Texts(c, PalisadeEffectText, PalisadeEffectTextGerman, PalisadeEffectTextSpanish, PalisadeEffectTextFrench, PalisadeEffectTextJapanese, PalisadeEffectTextRussian, PalisadeEffectTextChinese);
		Texts(Upg("architecture", "Architecture", R("wood", 10000, "stone", 10000), R("construction", 1)), ArchitectureEffectText, ArchitectureEffectTextGerman, ArchitectureEffectTextSpanish, ArchitectureEffectTextFrench, ArchitectureEffectTextJapanese, ArchitectureEffectTextRussian, ArchitectureEffectTextChinese);
		Texts(Upg("flensing", "Flensing", R("metal", 1000), R("butchering", 1)), FlensingEffectText, FlensingEffectTextGerman, FlensingEffectTextSpanish, FlensingEffectTextFrench, FlensingEffectTextJapanese, FlensingEffectTextRussian, FlensingEffectTextChinese);
		Texts(Upg("macerating", "Macerating", R("leather", 500, "stone", 500), R("extraction", 1)), MaceratingEffectText, MaceratingEffectTextGerman, MaceratingEffectTextSpanish, MaceratingEffectTextFrench, MaceratingEffectTextJapanese, MaceratingEffectTextRussian, MaceratingEffectTextChinese);
		// These upgrades spend piety as a cost, so payFor reduces it like any other resource.
		Texts(Upg("croprotation", "Crop Rotation", R("herbs", 5000, "piety", 1000), R("architecture", 1)), CropRotationEffectText, CropRotationEffectTextGerman, CropRotationEffectTextSpanish, CropRotationEffectTextFrench, CropRotationEffectTextJapanese, CropRotationEffectTextRussian, CropRotationEffectTextChinese);
		Texts(Upg("selectivebreeding", "Selective Breeding", R("skins", 5000, "piety", 1000), R("architecture", 1)), SelectiveBreedingEffectText, SelectiveBreedingEffectTextGerman, SelectiveBreedingEffectTextSpanish, SelectiveBreedingEffectTextFrench, SelectiveBreedingEffectTextJapanese, SelectiveBreedingEffectTextRussian, SelectiveBreedingEffectTextChinese);
		Texts(Upg("fertilisers", "Fertilisers", R("ore", 5000, "piety", 1000), R("architecture", 1)), FertilisersEffectText, FertilisersEffectTextGerman, FertilisersEffectTextSpanish, FertilisersEffectTextFrench, FertilisersEffectTextJapanese, FertilisersEffectTextRussian, FertilisersEffectTextChinese);
		c = Upg("slums", "Slums", R("food", 500, "wood", 1000, "stone", 1000), R("house", 1)); c.onGain = n => OnSlumsGain();
		Texts(c, SlumsEffectText, SlumsEffectTextGerman, SlumsEffectTextSpanish, SlumsEffectTextFrench, SlumsEffectTextJapanese, SlumsEffectTextRussian, SlumsEffectTextChinese);
		Texts(Upg("civilservice", "Civil Service", R("piety", 5000), R("architecture", 1)), CivilServiceEffectText, CivilServiceEffectTextGerman, CivilServiceEffectTextSpanish, CivilServiceEffectTextFrench, CivilServiceEffectTextJapanese, CivilServiceEffectTextRussian, CivilServiceEffectTextChinese);
		Texts(Upg("administration", "Administration", R("stone", 1000, "skins", 1000), R("standard", 1)), AdministrationEffectText, AdministrationEffectTextGerman, AdministrationEffectTextSpanish, AdministrationEffectTextFrench, AdministrationEffectTextJapanese, AdministrationEffectTextRussian, AdministrationEffectTextChinese);
		Texts(Upg("cityplanning", "City Planning", R("stone", 5000, "piety", 500), R("architecture", 1)), CityPlanningEffectText, CityPlanningEffectTextGerman, CityPlanningEffectTextSpanish, CityPlanningEffectTextFrench, CityPlanningEffectTextJapanese, CityPlanningEffectTextRussian, CityPlanningEffectTextChinese);
		Texts(Upg("chivalry", "Chivalry", R("wood", 5000, "metal", 1000), R("archery", 1)), ChivalryEffectText, ChivalryEffectTextGerman, ChivalryEffectTextSpanish, ChivalryEffectTextFrench, ChivalryEffectTextJapanese, ChivalryEffectTextRussian, ChivalryEffectTextChinese);
		Texts(Upg("aesthetics", "Aesthetics", R("piety", 5000), R("writing", 1)), AestheticsEffectText, AestheticsEffectTextGerman, AestheticsEffectTextSpanish, AestheticsEffectTextFrench, AestheticsEffectTextJapanese, AestheticsEffectTextRussian, AestheticsEffectTextChinese);
		Texts(Upg("feudalism", "Feudalism", R("piety", 10000), R("civilservice", 1)), FeudalismEffectText, FeudalismEffectTextGerman, FeudalismEffectTextSpanish, FeudalismEffectTextFrench, FeudalismEffectTextJapanese, FeudalismEffectTextRussian, FeudalismEffectTextChinese);
		Texts(Upg("guilds", "Guilds", R("piety", 10000), R("civilservice", 1)), GuildsEffectText, GuildsEffectTextGerman, GuildsEffectTextSpanish, GuildsEffectTextFrench, GuildsEffectTextJapanese, GuildsEffectTextRussian, GuildsEffectTextChinese);
		Texts(Upg("dragonlore", "Dragon Lore", R("stone", 10000, "metal", 5000), R("chivalry", 1)), DragonLoreEffectText, DragonLoreEffectTextGerman, DragonLoreEffectTextSpanish, DragonLoreEffectTextFrench, DragonLoreEffectTextJapanese, DragonLoreEffectTextRussian, DragonLoreEffectTextChinese);
		// Battle Standard gates barracks, weaponry, archery and administration; its subType is
		// changed to conquest after Upg has set upgrade.
		c = Upg("standard", "Battle Standard", R("food", 150, "wood", 100, "stone", 100), R("masonry", 1)); c.subType = "conquest"; c.onGain = n => OnStandardGain();
		Texts(c, StandardEffectText, StandardEffectTextGerman, StandardEffectTextSpanish, StandardEffectTextFrench, StandardEffectTextJapanese, StandardEffectTextRussian, StandardEffectTextChinese);
		// The trading post unlocks the clan hall below, which needs one trade.
		c = Upg("trade", "Trading Post", R("food", 100, "wood", 100), R("masonry", 1)); c.subType = "trade"; c.onGain = n => OnTradeGain();
		Texts(c, TradeEffectText, TradeEffectTextGerman, TradeEffectTextSpanish, TradeEffectTextFrench, TradeEffectTextJapanese, TradeEffectTextRussian, TradeEffectTextChinese);
		c = Upg("crew", "Clan Hall", R("food", 300, "wood", 300, "stone", 300), R("trade", 1)); c.subType = "crew"; c.onGain = n => OnCrewGain();
		Texts(c, CrewEffectText, CrewEffectTextGerman, CrewEffectTextSpanish, CrewEffectTextFrench, CrewEffectTextJapanese, CrewEffectTextRussian, CrewEffectTextChinese);
		// Wheel only gates the mill and has no texts or handlers.
		Upg("wheel", "Wheel", R("wood", 500, "stone", 200), R("masonry", 1));

		// Units. The jobs, labourer and the army are made from idle citizens.
		Unit("unemployed", "idle citizen", "idle citizens", null, R(), R()).HasTimer = true;
		// Sick workers and cats are special units that addJobRows skips by id; with no source,
		// they are never drawn from the idle pool.
		Unit("totalSick", "sick worker", "sick workers", null, R(), R()).subType = "special";
		Unit("cat", "cat", "cats", null, R(), R()).subType = "special";
		// Idle citizens, set up above with HasTimer, are the only unit this method gives a timer,
		// so hiring them waits on a duration in doPurchase. Source unemployed makes each farmer
		// hire use up one idle citizen.
		c = Unit("farmer", "farmer", "farmers", "unemployed", R(), R()); c.efficiency = FarmerEfficiency;
		Texts(c, FarmerEffectText, FarmerEffectTextGerman, FarmerEffectTextSpanish, FarmerEffectTextFrench, FarmerEffectTextJapanese, FarmerEffectTextRussian, FarmerEffectTextChinese);
		c = Unit("woodcutter", "woodcutter", "woodcutters", "unemployed", R(), R()); c.efficiency = WoodcutterEfficiency;
		Texts(c, WoodcutterEffectText, WoodcutterEffectTextGerman, WoodcutterEffectTextSpanish, WoodcutterEffectTextFrench, WoodcutterEffectTextJapanese, WoodcutterEffectTextRussian, WoodcutterEffectTextChinese);
		c = Unit("miner", "miner", "miners", "unemployed", R(), R()); c.efficiency = MinerEfficiency;
		Texts(c, MinerEffectText, MinerEffectTextGerman, MinerEffectTextSpanish, MinerEffectTextFrench, MinerEffectTextJapanese, MinerEffectTextRussian, MinerEffectTextChinese);
		// Specialist jobs need their building as a prerequisite, and their limit callback is
		// checked by canPurchase against the count already owned.
		c = Unit("tanner", "tanner", "tanners", "unemployed", R(), R("tannery", 1)); c.efficiency = TannerEfficiency; c.limit = () => (int)TannerLimit();
		Texts(c, TannerEffectText, TannerEffectTextGerman, TannerEffectTextSpanish, TannerEffectTextFrench, TannerEffectTextJapanese, TannerEffectTextRussian, TannerEffectTextChinese);
		c = Unit("blacksmith", "blacksmith", "blacksmiths", "unemployed", R(), R("smithy", 1)); c.efficiency = BlacksmithEfficiency; c.limit = () => (int)BlacksmithLimit();
		Texts(c, BlacksmithEffectText, BlacksmithEffectTextGerman, BlacksmithEffectTextSpanish, BlacksmithEffectTextFrench, BlacksmithEffectTextJapanese, BlacksmithEffectTextRussian, BlacksmithEffectTextChinese);
		c = Unit("healer", "healer", "healers", "unemployed", R(), R("apothecary", 1)); c.efficiency = HealerEfficiency; c.limit = () => (int)HealerLimit();
		Texts(c, HealerEffectText, HealerEffectTextGerman, HealerEffectTextSpanish, HealerEffectTextFrench, HealerEffectTextJapanese, HealerEffectTextRussian, HealerEffectTextChinese);
		c = Unit("cleric", "cleric", "clerics", "unemployed", R(), R("temple", 1)); c.efficiency = ClericEfficiency; c.limit = () => (int)ClericLimit();
		Texts(c, ClericEffectText, ClericEffectTextGerman, ClericEffectTextSpanish, ClericEffectTextFrench, ClericEffectTextJapanese, ClericEffectTextRussian, ClericEffectTextChinese);
		// Place wonder keeps labourers out of addJobRows, which takes only home units;
		// addLabourerRow puts the single labourer row in the buildings pane instead.
		c = Unit("labourer", "labourer", "labourers", "unemployed", R(), R("architecture", 1)); c.place = "wonder"; c.efficiency = LabourerEfficiency;
		Texts(c, LabourerEffectText, LabourerEffectTextGerman, LabourerEffectTextSpanish, LabourerEffectTextFrench, LabourerEffectTextJapanese, LabourerEffectTextRussian, LabourerEffectTextChinese);
		// Wolves, bandits and barbarians have no source and alignment enemy, so none of the row
		// builders gives them a purchase row. onWin is what MobFightAction calls when the attacker
		// still has a count after its fight.
		c = Unit("wolf", "wolf", "wolves", null, R(), R()); Fighter(c, "home", "enemy", WolfEfficiency); c.species = "animal"; c.onWin = OnWolfWin;
		c.killExhaustion = 0.95f; c.killFatigue = 0.3f;
		c = Unit("bandit", "bandit", "bandits", null, R(), R()); Fighter(c, "home", "enemy", BanditEfficiency); c.onWin = OnBanditWin; c.lootFatigue = 0.5f;
		c = Unit("barbarian", "barbarian", "barbarians", null, R(), R()); Fighter(c, "home", "enemy", BarbarianEfficiency); c.onWin = OnBarbarianWin;
		c.killExhaustion = 0.4f; c.killFatigue = 0.3f; c.lootFatigue = 0.5f;
		// Soldiers through dragons are the player's party units, so addPartyRows puts them in the
		// conquest pane; each hire also uses up an idle citizen through source.
		c = Unit("soldier", "soldier", "soldiers", "unemployed", R("leather", 1, "metal", 1), R("barracks", 1)); Fighter(c, "party", "player", SoldierEfficiency);
		c.limit = () => (int)SoldierLimit(); c.onGain = n => OnSoldierGain();
		Texts(c, SoldierEffectText, SoldierEffectTextGerman, SoldierEffectTextSpanish, SoldierEffectTextFrench, SoldierEffectTextJapanese, SoldierEffectTextRussian, SoldierEffectTextChinese);
		c = Unit("archer", "archer", "archers", "unemployed", R("wood", 5, "leather", 2), R("range", 1)); Fighter(c, "party", "player", ArcherEfficiency);
		c.limit = () => (int)ArcherLimit();
		Texts(c, ArcherEffectText, ArcherEffectTextGerman, ArcherEffectTextSpanish, ArcherEffectTextFrench, ArcherEffectTextJapanese, ArcherEffectTextRussian, ArcherEffectTextChinese);
		c = Unit("knight", "knight", "knights", "unemployed", R("food", 10, "leather", 5, "metal", 5), R("armory", 1)); Fighter(c, "party", "player", KnightEfficiency);
		c.limit = () => (int)KnightLimit();
		Texts(c, KnightEffectText, KnightEffectTextGerman, KnightEffectTextSpanish, KnightEffectTextFrench, KnightEffectTextJapanese, KnightEffectTextRussian, KnightEffectTextChinese);
		c = Unit("dragon", "dragon", "dragons", "unemployed", R("food", 1000, "leather", 100, "metal", 100, "piety", 100), R("cave", 1)); Fighter(c, "party", "player", DragonEfficiency);
		c.limit = () => (int)DragonLimit(); c.onGain = n => OnDragonGain();
		Texts(c, DragonEffectText, DragonEffectTextGerman, DragonEffectTextSpanish, DragonEffectTextFrench, DragonEffectTextJapanese, DragonEffectTextRussian, DragonEffectTextChinese);
		// The enemy party units have alignment enemy, so addPartyRows skips them; they get no
		// cost, limit or texts.
		Fighter(Unit("esoldier", "enemy soldier", "enemy soldiers", null, R(), R()), "party", "enemy", EnemySoldierEfficiency);
		Fighter(Unit("earcher", "enemy archer", "enemy archers", null, R(), R()), "party", "enemy", EnemyArcherEfficiency);
		Fighter(Unit("eknight", "enemy knight", "enemy knights", null, R(), R()), "party", "enemy", EnemyKnightEfficiency);
		Fighter(Unit("edragon", "enemy dragon", "enemy dragons", null, R(), R()), "party", "enemy", EnemyDragonEfficiency);
	}
}

/*
 * Builds the game's crew menu rows, crew join rows, raid sprites and backdrop building sprites,
 * and refreshes one purchase row from its CivObj. The Add methods share one pattern: the first row
 * reuses the template already in the scene, later rows are clones placed under the same parent
 * with scale reset and z zeroed, and their components are cached in parallel arrays indexed by
 * row. Building sprites are grouped per ID in BuildingSpriteDictionary and also kept in the flat
 * BuildingSpritesAll list, which the random placement and draw-order passes walk.
 * updatePurchaseRow reads a CivObj, chooses the row's visibility and category, clamps the buy and
 * sell quantities into the row's RowData and sets the buttons and price texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public partial class Game : MonoBehaviour {
	// crew menu
	public virtual void AddCrewKickRows() {
		// Each array has one slot per allowed crew member, and index i matches the button named
		// "KickButton" + i.
		CrewKickButtons = new Button[CrewMembersLimit];
		CrewKickButtonTexts = new Text[CrewMembersLimit];
		// The menu's first child is the template row. Clones are placed under the menu itself, so
		// they become its siblings.
		var parent = CrewKickMenu.transform.GetChild(0);
		for (int i = 0; i < CrewMembersLimit; i++) {
			// Index 0 uses the template itself, so the scene row is counted as the first row
			// rather than left as a spare.
			GameObject original = null;
			if (i == 0) original = parent.gameObject;
			else {
				original = GameObject.Instantiate(parent.gameObject);
				original.transform.parent = parent.parent;
				// Clones are reset to unit scale and z = 0 after reparenting, so they match the
				// template's size and depth inside the UI canvas.
				original.GetComponent<RectTransform>().localScale = Vector3.one;
				var pos1 = original.GetComponent<RectTransform>().localPosition;
				pos1.z = 0;
				original.GetComponent<RectTransform>().localPosition = pos1;
			}
			original.name = "KickButton" + i;
			// The button's label is taken to be the row's first child. Each row must follow that
			// layout.
			CrewKickButtons[i] = original.GetComponent<Button>();
			CrewKickButtonTexts[i] = original.transform.GetChild(0).gameObject.GetComponent<Text>();
			
			// Each index from 0 to 19 gets its own parameterless handler (CrewKicked0 to
			// CrewKicked19), so a handler knows its row from which method runs.
			if (i == 0) CrewKickButtons[i].onClick.AddListener(CrewKicked0);
			else if (i == 1) CrewKickButtons[i].onClick.AddListener(CrewKicked1);
			else if (i == 2) CrewKickButtons[i].onClick.AddListener(CrewKicked2);
			else if (i == 3) CrewKickButtons[i].onClick.AddListener(CrewKicked3);
			else if (i == 4) CrewKickButtons[i].onClick.AddListener(CrewKicked4);
			else if (i == 5) CrewKickButtons[i].onClick.AddListener(CrewKicked5);
			else if (i == 6) CrewKickButtons[i].onClick.AddListener(CrewKicked6);
			else if (i == 7) CrewKickButtons[i].onClick.AddListener(CrewKicked7);
			else if (i == 8) CrewKickButtons[i].onClick.AddListener(CrewKicked8);
			else if (i == 9) CrewKickButtons[i].onClick.AddListener(CrewKicked9);
			else if (i == 10) CrewKickButtons[i].onClick.AddListener(CrewKicked10);
			else if (i == 11) CrewKickButtons[i].onClick.AddListener(CrewKicked11);
			else if (i == 12) CrewKickButtons[i].onClick.AddListener(CrewKicked12);
			else if (i == 13) CrewKickButtons[i].onClick.AddListener(CrewKicked13);
			else if (i == 14) CrewKickButtons[i].onClick.AddListener(CrewKicked14);
			else if (i == 15) CrewKickButtons[i].onClick.AddListener(CrewKicked15);
			else if (i == 16) CrewKickButtons[i].onClick.AddListener(CrewKicked16);
			else if (i == 17) CrewKickButtons[i].onClick.AddListener(CrewKicked17);
			else if (i == 18) CrewKickButtons[i].onClick.AddListener(CrewKicked18);
			else if (i == 19) CrewKickButtons[i].onClick.AddListener(CrewKicked19);
		}
	}
	// crew menu

	public virtual void AddCrewRows() {
		// stats

		CrewBoardsRows = new GameObject[9];
		// The nine board rows already exist in the scene as Panel/BoardRow0 to BoardRow8 and are
		// only looked up here. If a path is missing, Find returns null and the GetComponent call
		// that follows throws.
		CrewBoardsNumbers = new Text[9];
		CrewBoardsNames = new Text[9];
		CrewBoardsValues = new Text[9];
		CrewBoardsValueBoxes = new Image[9];
		CrewBoardsIcons = new Image[9];
		CrewBoardsTags = new Text[9];
		Transform parent;
		for (int i = 0; i < 9; i++) {
			parent = CrewBoardsMenu.transform.Find("Panel/BoardRow" + i);
			CrewBoardsRows[i] = parent.gameObject;
			CrewBoardsNumbers[i] = parent.Find("Number").GetComponent<Text>();
			CrewBoardsNames[i] = parent.Find("NameBox/CrewBoardsName").GetComponent<Text>();
			CrewBoardsValues[i] = parent.Find("ValueBox/CrewBoardsValue").GetComponent<Text>();
			CrewBoardsValueBoxes[i] = parent.Find("ValueBox").GetComponent<Image>();
			CrewBoardsIcons[i] = parent.Find("CrewBoardsIcon").GetComponent<Image>();
			CrewBoardsTags[i] = parent.Find("CrewBoardsIcon/CrewBoardsTag").GetComponent<Text>();
			
			parent.transform.localScale = Vector3.one;
			int add1 = 0;
			var pos1 = parent.transform.localPosition;
			pos1.z = add1;
			parent.transform.localPosition = pos1;
		}
		

		// drops

		JoinCrewRows = new GameObject[5];
		// Every join-row array takes its size from JoinCrewRows, so changing the 5 above resizes
		// them all together.
		JoinCrewTops = new Text[JoinCrewRows.Length];
		JoinCrewTops2 = new Text[JoinCrewRows.Length];
		JoinCrewNames = new Text[JoinCrewRows.Length];
		JoinCrewIcons = new Image[JoinCrewRows.Length];
		JoinCrewMembers = new Text[JoinCrewRows.Length];
		JoinCrewTrophies = new Text[JoinCrewRows.Length];
		JoinCrewSkulls = new Text[JoinCrewRows.Length];
		JoinCrewTags = new Text[JoinCrewRows.Length];
		for (int i = 0; i < JoinCrewRows.Length; i++) {
			// PurchaseRowCrewJoin is row 0. Rows 1 to 4 are clones placed beside it under its
			// parent.
			if (i == 0) parent = PurchaseRowCrewJoin.transform;
			else {
				parent = ((GameObject) GameObject.Instantiate(PurchaseRowCrewJoin)).transform;
				parent.parent = PurchaseRowCrewJoin.transform.parent;

				parent.transform.localScale = Vector3.one;
				int add1 = 0;
				var pos1 = parent.transform.localPosition;
				pos1.z = add1;
				parent.transform.localPosition = pos1;
			}
			JoinCrewRows[i] = parent.gameObject;
			JoinCrewTops[i] = parent.Find("PurchaseCenter/MessageMask/PurchaseCenterTop").GetComponent<Text>();
			JoinCrewTops2[i] = parent.Find("PurchaseCenter/MessageMask/PurchaseCenterTop2").GetComponent<Text>();
			JoinCrewNames[i] = parent.Find("PurchaseCenter/PurchaseCenterValue").GetComponent<Text>();
			JoinCrewIcons[i] = parent.Find("PurchaseCenter/PurchaseCenterImage").GetComponent<Image>();
			JoinCrewMembers[i] = parent.Find("PurchaseCenter/Stats/MembersBox/Members").GetComponent<Text>();
			JoinCrewTrophies[i] = parent.Find("PurchaseCenter/Stats/TrophiesBox/Trophies").GetComponent<Text>();
			JoinCrewSkulls[i] = parent.Find("PurchaseCenter/Stats/SkullsBox/Skulls").GetComponent<Text>();
			JoinCrewTags[i] = parent.Find("PurchaseCenter/PurchaseCenterImage/CrewTag").GetComponent<Text>();
			// Rows 0 to 3 are wired to JoinCrew0 to JoinCrew3, and the final else wires row 4 to
			// JoinCrew4.
			if (i == 0) parent.Find("PurchaseButtonPositive").GetComponent<Button>().onClick.AddListener(JoinCrew0);
			else if (i == 1) parent.Find("PurchaseButtonPositive").GetComponent<Button>().onClick.AddListener(JoinCrew1);
			else if (i == 2) parent.Find("PurchaseButtonPositive").GetComponent<Button>().onClick.AddListener(JoinCrew2);
			else if (i == 3) parent.Find("PurchaseButtonPositive").GetComponent<Button>().onClick.AddListener(JoinCrew3);
			else parent.Find("PurchaseButtonPositive").GetComponent<Button>().onClick.AddListener(JoinCrew4);

			parent.transform.localScale = Vector3.one;
			int add2 = 0;
			var pos2 = parent.transform.localPosition;
			pos2.z = add2;
			parent.transform.localPosition = pos2;
		}

		// me
		MyCrewMemberRows = new Image[CrewMembersLimit];
		MyCrewMembersNames = new Text[CrewMembersLimit];
		MyCrewMembersSkulls = new Text[CrewMembersLimit];
		MyCrewMembersTrophies = new Text[CrewMembersLimit];
		for (int i = 0; i < CrewMembersLimit; i++) {
			// As with the other lists, MyCrewMembersRow becomes row 0 and the clones are renamed
			// "MyCrewMembersRow" + i, so each row's name carries its index.
			if (i == 0) parent = MyCrewMembersRow.transform;
			else {
				parent = ((GameObject) GameObject.Instantiate(MyCrewMembersRow)).transform;
				parent.parent = MyCrewMembersRow.transform.parent;
			}
			parent.transform.localScale = Vector3.one;
			int add1 = 0;
			var pos1 = parent.transform.localPosition;
			pos1.z = add1;
			parent.transform.localPosition = pos1;
			parent.name = "MyCrewMembersRow" + i;
			// The row's own Image is cached, so code holding MyCrewMemberRows can style the whole
			// row and not only its texts.
			MyCrewMemberRows[i] = parent.gameObject.GetComponent<Image>();
			MyCrewMembersNames[i] = parent.Find("Name").GetComponent<Text>();
			MyCrewMembersSkulls[i] = parent.Find("Skulls").GetComponent<Text>();
			MyCrewMembersTrophies[i] = parent.Find("Trophies").GetComponent<Text>();
		}
	}

	public virtual void AddRaidSprites() {
		// conquest sprites
		ConquestSpriteSoldiers = new RectTransform[30];
		// All four unit pools share the soldier pool's length, 30 each, so ConquestSpritesAll ends
		// with 120 entries.
		ConquestSpriteArchers = new RectTransform[ConquestSpriteSoldiers.Length];
		ConquestSpriteKnights = new RectTransform[ConquestSpriteSoldiers.Length];
		ConquestSpriteDragons = new RectTransform[ConquestSpriteSoldiers.Length];
		ConquestDustRects = new RectTransform[30];
		ConquestDustImages = new Image[ConquestDustRects.Length];
		ConquestSpritesAll = new List<RectTransform>();
		GameObject o; RectTransform[] s;
		// Pass 0 fills soldiers, 1 archers, 2 knights and 3 dragons. In each pass o is the scene
		// template and s is the pool it fills.
		for (int i = 0; i < 4; i++) {
			if (i == 0) {
				o = ConquestSpriteSoldier;
				s = ConquestSpriteSoldiers;
			}
			else if (i == 1) {
				o = ConquestSpriteArcher;
				s = ConquestSpriteArchers;
			}
			else if (i == 2) {
				o = ConquestSpriteKnight;
				s = ConquestSpriteKnights;
			}
			else {
				o = ConquestSpriteDragon;
				s = ConquestSpriteDragons;
			}
			// The template is deactivated before cloning. Instantiate copies that state, so every
			// pooled sprite starts hidden and the template is never shown.
			o.gameObject.SetActive(false);
			for (int j = 0; j < s.Length; j++) {
				var spr = GameObject.Instantiate(o);
				spr.transform.parent = o.transform.parent;
				spr.transform.localScale = Vector3.one;
				// Each clone starts at the template's position under the same parent. Only the
				// clones are stored, not the template.
				spr.transform.localPosition = o.transform.localPosition;
				s[j] = spr.GetComponent<RectTransform>();
				ConquestSpritesAll.Add(s[j]);
			}
		}

		// Dust follows the same rule: the template is hidden, and 30 hidden clones are cached as
		// rect and image pairs.
		ConquestDust.SetActive(false);
		for (int j = 0; j < ConquestDustRects.Length; j++) {
			var spr = GameObject.Instantiate(ConquestDust);
			spr.transform.parent = ConquestDust.transform.parent;
			spr.transform.localScale = Vector3.one;
			spr.transform.localPosition = ConquestDust.transform.localPosition;
			ConquestDustRects[j] = spr.GetComponent<RectTransform>();
			ConquestDustImages[j] = spr.GetComponent<Image>();
		}
	}

	public virtual void AddBuildingSprites() {
		// initialize dictionary
		BuildingSpriteDictionary = new Dictionary<string, RectTransform[]>();
		BuildingSpritesAll = new List<RectTransform>();

		// Sixteen building types get 30 sprites each and five more get 40, which puts 680 sprites
		// in BuildingSpritesAll. Each ID must be unique, because Dictionary.Add throws on a
		// duplicate key.
		ExecuteAddBuildingSprites(BackdropBuildingApothecary, "apothecary", 30);
		ExecuteAddBuildingSprites(BackdropBuildingArmory, "armory", 30);
		ExecuteAddBuildingSprites(BackdropBuildingBarn, "barn", 30);
		ExecuteAddBuildingSprites(BackdropBuildingBarracks, "barracks", 30);
		ExecuteAddBuildingSprites(BackdropBuildingCave, "cave", 30);
		ExecuteAddBuildingSprites(BackdropBuildingGraveyard, "graveyard", 30);
		ExecuteAddBuildingSprites(BackdropBuildingHouse, "house", 30);
		ExecuteAddBuildingSprites(BackdropBuildingHut, "hut", 30);
		ExecuteAddBuildingSprites(BackdropBuildingMansion, "mansion", 30);
		ExecuteAddBuildingSprites(BackdropBuildingRange, "range", 30);
		ExecuteAddBuildingSprites(BackdropBuildingSmithy, "smithy", 30);
		ExecuteAddBuildingSprites(BackdropBuildingStonestock, "stonestock", 30);
		ExecuteAddBuildingSprites(BackdropBuildingTannery, "tannery", 30);
		ExecuteAddBuildingSprites(BackdropBuildingTemple, "temple", 30);
		ExecuteAddBuildingSprites(BackdropBuildingTent, "tent", 30);
		ExecuteAddBuildingSprites(BackdropBuildingWoodstock, "woodstock", 30);
		ExecuteAddBuildingSprites(BackdropBuildingStructure, "structure", 40);
		ExecuteAddBuildingSprites(BackdropUnitUnemployed, "unemployed", 40);
		ExecuteAddBuildingSprites(BackdropResourceFood, "food", 40);
		ExecuteAddBuildingSprites(BackdropResourceWood, "wood", 40);
		ExecuteAddBuildingSprites(BackdropResourceStone, "stone", 40);

		// innit sprites
		for (int i = 0; i < BuildingSpritesAll.Count; i++) {
			// pos
			float r = UnityEngine.Random.value;
			// r in [0,1] sets height and size together. y ranges over [-16, 34] and scale is
			// multiplied by a factor in [0.6, 1.5], so higher sprites come out smaller. For
			// example, r = 0.5 gives y = 9 and a factor of 0.5 × 0.6 = 0.3, then (1 - 0.3) × 1.5 =
			// 1.05.
			float y = -16 + r * 50f;
			var pos1 = BuildingSpritesAll[i].anchoredPosition;
			pos1.y = y;
			BuildingSpritesAll[i].anchoredPosition = pos1;
			// scale
			BuildingSpritesAll[i].transform.localScale *= (1f - r * 0.6f) * 1.5f;
		}

		// update sprite order
		for (int i = 0; i < BuildingSpritesAll.Count; i++) {
			// When a sprite sits lower (smaller y) than another but comes earlier in sibling
			// order, it is moved to the other's sibling index. UI siblings later in the order draw
			// on top, so lower sprites cover higher ones. This takes n² comparisons, about 462,000
			// for 680 sprites.
			for (int j = 0; j < BuildingSpritesAll.Count; j++) {
				if (BuildingSpritesAll[i].anchoredPosition.y < BuildingSpritesAll[j].anchoredPosition.y && BuildingSpritesAll[i].GetSiblingIndex() < BuildingSpritesAll[j].GetSiblingIndex())
					BuildingSpritesAll[i].SetSiblingIndex(BuildingSpritesAll[j].GetSiblingIndex());
			}
		}
	}

	public virtual void ExecuteAddBuildingSprites(GameObject Original, string ID, int Num) {
		// The returned array has Num entries. Num = 0 still registers an empty array under ID.
		RectTransform[] sprs = new RectTransform[Num];
		for (int i = 0; i < sprs.Length; i++) {
			GameObject spr;
			// Slot 0 is the scene object Original itself. Later clones are made from Original
			// after it may already have been mirrored, and each can flip again.
			if (i == 0) spr = Original;
			else spr = GameObject.Instantiate(Original);

			// set spr stuff
			spr.transform.parent = Original.transform.parent;
			spr.transform.localScale = Original.transform.localScale;
			spr.transform.localPosition = Original.transform.localPosition;
			// Every sprite, Original included, starts inactive. Visibility is left to whatever
			// later reads the dictionary.
			spr.SetActive(false);
			// randomize spr side
			if (UnityEngine.Random.value < 0.5f) {
				var pos1 = spr.transform.localPosition;
				pos1.x = spr.transform.localPosition.x * -1;
				spr.transform.localPosition = pos1;
			}
			// set rect transform
			sprs[i] = spr.GetComponent<RectTransform>();
			// add to all
			BuildingSpritesAll.Add(sprs[i]);
		}
		// add to arr
		BuildingSpriteDictionary.Add(ID, sprs);
	}

	public virtual void updateRequirements( CivObj buildingObj ) {
		// Only refreshes the requirement text, through the getReqText overload without a quantity.
		// updatePurchaseRow calls the quantity overload instead.
		getReqText(buildingObj);
    }

	public virtual void updatePurchaseRow( CivObj purchaseObj ) {
		// don't do anything with totalSick or unemployed or cat for now
		if (purchaseObj == null || purchaseObj.id == "totalSick" || purchaseObj.id == "unemployed" || purchaseObj.id == "cat" || !Rows.ContainsKey(purchaseObj.id)) return;

		// From here on the object is non-null, is not one of the three skipped IDs and has an
		// entry in Rows.
		RowData rowData = Rows[purchaseObj.id];

		// has bought and requirements are met
		bool met = purchaseObj.owned > 0;
		// A row counts as available once anything is owned, even if the prerequisites no longer
		// hold.
		if (!met) {
			met = meetsPrereqs(purchaseObj.prereqs);
		}
		bool squared = met;
		// Only upgrades can be maxed: owned has reached limit() and the upgrade cannot be sold.
		// Other types never hide for being maxed.
		bool maxed = purchaseObj.type == "upgrade" && purchaseObj.owned == purchaseObj.limit() && !purchaseObj.salable;
		// -1 marks that no step was chosen. Types that leave it unset get a step of 1 further
		// down.
		int increment = -1;
		if (purchaseObj.type == "unit") {

			if (purchaseObj.place == "home") {
				// set quantity
				increment = Increment;
				if (purchaseObj.id == "farmer" || purchaseObj.id == "woodcutter" || purchaseObj.id == "miner") { // basic
					// PopulationCategory 0 shows the basic workers and 1 shows the specialists. A
					// row outside the current category is always hidden.
					if (PopulationCategory == 0) {
						rowData.Row.SetActive(squared && !maxed);
					}
					else rowData.Row.SetActive(false);
				}
				else if (purchaseObj.id == "tanner" || purchaseObj.id == "blacksmith" || purchaseObj.id == "healer" || purchaseObj.id == "cleric") { // specialist
					
					// SeenBefore makes the notification fire once each time the row becomes
					// available. Clearing it while unavailable lets it fire again if the row
					// returns.
					if (squared && !maxed){
						SpecialistsEnabled = true;
						if (!purchaseObj.SeenBefore) {
							purchaseObj.SeenBefore = true;
							ShowPopulationNotification();
						}
					}
					else purchaseObj.SeenBefore = false;

					if (PopulationCategory == 1) {
						rowData.Row.SetActive(squared && !maxed);
					}
					else rowData.Row.SetActive(false);
				}
				else { // neither basic nor specialist
					rowData.Row.SetActive(false);
				}
				// if we have no people we can't do anything with people
				if (population.current <= 0 && !Boo.Lang.Runtime.RuntimeServices.ToBool(SpecialistsEnabled)) rowData.Row.SetActive(false);
			}
			else if (purchaseObj.place == "party") {
				// set quantity
				increment = Increment;
				// Party units appear only once at least one "standard" is owned, whatever their
				// prerequisites say.
				if (civData["standard"].owned > 0) rowData.Row.SetActive(true);
				else rowData.Row.SetActive(false);
			}
			else if (purchaseObj.place == "wonder") {
				// Among wonder units only "labourer" gets the shared step. The rest keep -1 and
				// fall back to a step of 1.
				if (purchaseObj.id == "labourer") increment = Increment;
			}	
		}
		else if (purchaseObj.type == "building") {
			// set quantity
			increment = Increment;
			// These building IDs are never listed here, nor is "cottage" below.
			if (purchaseObj.id == "freeLand" || purchaseObj.id == "mill" || purchaseObj.id == "fortification") {
				rowData.Row.SetActive(false);
			}
			else if (purchaseObj.id == "tent" || purchaseObj.id == "hut" || purchaseObj.id == "cottage" || purchaseObj.id == "house" || purchaseObj.id == "mansion") {
				if (purchaseObj.id == "cottage") {
					rowData.Row.SetActive(false);
				}
				else {
					if (squared && !maxed) {
						if (!purchaseObj.SeenBefore) {
							purchaseObj.SeenBefore = true;
							ShowBuildingNotification();
						}
					}
					else purchaseObj.SeenBefore = false;
					// BuildingCategory picks the tab: 0 for tent, hut, house and mansion, 1 for
					// barn and the stock buildings, 2 for tannery, smithy, apothecary and temple,
					// 3 for all other buildings.
					if (BuildingCategory == 0) {
						rowData.Row.SetActive(squared && !maxed);
					}
					else rowData.Row.SetActive(false);
				}
				
			}
			else if (purchaseObj.id == "barn" || purchaseObj.id == "woodstock" || purchaseObj.id == "stonestock" || purchaseObj.id == "graveyard") {
				if (squared && !maxed) {
					if (!purchaseObj.SeenBefore) {
						purchaseObj.SeenBefore = true;
						ShowBuildingNotification();
					}
				}
				else purchaseObj.SeenBefore = false;
				if (BuildingCategory == 1) {
					rowData.Row.SetActive(squared && !maxed);
				}
				else rowData.Row.SetActive(false);
				
			}
			else if (purchaseObj.id == "tannery" || purchaseObj.id == "smithy" || purchaseObj.id == "apothecary" || purchaseObj.id == "temple") {
				if (squared && !maxed) {
					if (!purchaseObj.SeenBefore) {
						purchaseObj.SeenBefore = true;
						ShowBuildingNotification();
					}
				}
				else purchaseObj.SeenBefore = false;
				if (BuildingCategory == 2) {
					rowData.Row.SetActive(squared && !maxed);
				}
				else rowData.Row.SetActive(false);
			}
			else {
				if (squared && !maxed) {
					if (!purchaseObj.SeenBefore) {
						purchaseObj.SeenBefore = true;
						ShowBuildingNotification();
					}
				}
				else purchaseObj.SeenBefore = false;
				if (BuildingCategory == 3) {
					rowData.Row.SetActive(squared && !maxed);
				}
				else rowData.Row.SetActive(false);
			}
		}
		else if (purchaseObj.type == "upgrade") {
			// Plain upgrades also raise the upgrade notification. Deities are always hidden here,
			// and crew and conquest rows depend only on maxed.
			if (purchaseObj.subType == "upgrade") {
				if (purchaseObj.id == "wheel") rowData.Row.SetActive(false);
				else {
					if (squared && !maxed) {
						if (!purchaseObj.SeenBefore) {
							purchaseObj.SeenBefore = true;
							ShowUpgradeNotification();
						}
					}
					else purchaseObj.SeenBefore = false;
					rowData.Row.SetActive(squared && !maxed);
				}
			}
			else if (purchaseObj.subType == "deity") {
				rowData.Row.SetActive(false);
			}
			else if (purchaseObj.id == "trade") {
				rowData.Row.SetActive(squared && !maxed);
			}
			else if (purchaseObj.id == "crew") {
				if (maxed) rowData.Row.SetActive(false);
				else rowData.Row.SetActive(true);
			}
			else if (purchaseObj.subType == "conquest") {
				if (maxed) rowData.Row.SetActive(false);
				else rowData.Row.SetActive(true);
			}
		}


		// n is used as the upper bound and m as the lower bound of the quantity range. m comes
		// from the same check with a large negative amount, which gives the sell-side limit.
		int n = canPurchase(purchaseObj);
		int m = canPurchase(purchaseObj, -999999999);
		int quantity = 0;
		// how many buttons do we need
		Button[] buttons = null;
		// One button means a buy-only row and two mean buy and sell. Iteration 0 always handles
		// PurchaseButtonP and iteration 1 PurchaseButtonN, so this method needs PurchaseButtonP to
		// be set.
		if (rowData.PurchaseButtonP != null) {
			// we have two buttons
			if (rowData.PurchaseButtonN != null) {
				buttons = new Button[] {
					rowData.PurchaseButtonP,
					rowData.PurchaseButtonN
				};
			}
			// we have one button
			else {
				buttons = new Button[] {
					rowData.PurchaseButtonP
				};
			}
		}
		
		// this should have been set inside func
		if (increment == -1) increment = 1;
		// isZero carries from the quantity step to the interactable step of the same iteration.
		// For upgrades it stays false.
		bool isZero = false;
		for (int renderIteration = 0; renderIteration < buttons.Length; renderIteration++) {

			// start from the increment
			quantity = increment;

			if (purchaseObj.type != "upgrade") {

				// convert to appropriate sign
				int polarity = 1;
				if (renderIteration == 1) polarity = -1;
				// The step becomes positive on the buy pass and negative on the sell pass.
				quantity = Mathf.Abs(quantity) * polarity;

				// find min and max qty for current time round
				quantity = Math.Min(Math.Max(quantity, m), n);
				// set quantity stuff for forward transaction knowledge
				if (renderIteration == 0) rowData.PurchaseQuantityP = Mathf.Abs(quantity) * polarity;
				else rowData.PurchaseQuantityN = Mathf.Abs(quantity) * polarity;
				
				// make sure zero is one
				isZero = false;
				// A clamped quantity of zero is shown as 1 so the label is never "+0", and isZero
				// then disables that button.
				if (quantity == 0) {
					isZero = true;
					quantity = 1;
				}

				// check that there is no 999999999
				int z = Mathf.Abs(quantity);
				// A magnitude of 999999999 is reduced to ±1 for display. The stored purchase
				// quantity above keeps the full value.
				if (z == 999999999) if( quantity > 0) quantity = 1; else if (quantity < 0) quantity = -1; else quantity = 0;

			}
			// type == upgrade
			else {
				// upgrade values are always 1
				rowData.PurchaseQuantityP = 1;
			}

			// The requirement text follows only the buy-side amount.
			if (purchaseObj.require != null && renderIteration == 0){
				getReqText(purchaseObj, Mathf.Abs(quantity));
			}

			// update bottom durations if that has any updates
			if (HandleDuration(purchaseObj)) continue;
			else {

				// make buttons interactable or not
				if (purchaseObj.type != "upgrade" && !isZero || purchaseObj.type == "upgrade" && n > 0) {
					if (renderIteration == 0) rowData.PurchaseButtonP.interactable = true;
					else rowData.PurchaseButtonN.interactable = true;
				}
				else {
					if (renderIteration == 0) rowData.PurchaseButtonP.interactable = false;
					else rowData.PurchaseButtonN.interactable = false;
				}
				// During a raid that is still in progress, the sell button of the player's party
				// units is disabled on every pass, overriding the result above.
				if (raiding.raiding && !raiding.victory && purchaseObj.place == "party" && purchaseObj.alignment == "player") rowData.PurchaseButtonN.interactable = false;
				
				// update x price text 
				if (purchaseObj.type != "upgrade") {
					// set price text and resize
					if (renderIteration == 0) {
						// Both labels show the absolute amount with an explicit sign, formatted by
						// ConvertToK1 with 1000 as its second argument, then resized to fit the
						// row.
						rowData.PurchaseValuePText.text = "+" + ConvertToK1( Mathf.Abs(quantity), 1000 );
						ResizeValueText(rowData.Obj, rowData.PurchaseValuePText);
					}
					// last position is always subtraction so update with that text as promised
					else if (rowData.PurchaseValueNText != null) {
						rowData.PurchaseValueNText.text = "-" + ConvertToK1( Mathf.Abs(quantity), 1000 );
						ResizeValueText(rowData.Obj, rowData.PurchaseValueNText);
					}
				}
				else {
					// remove last price text as we are only using single column rows
					if (renderIteration == 0) rowData.PurchaseValuePText.gameObject.SetActive(false);
					else if (rowData.PurchaseValueNText != null) rowData.PurchaseValueNText.gameObject.SetActive(false);
				}
			}
		}
	}
}

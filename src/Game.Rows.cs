/*
 * Builds the purchase rows for civData objects and runs buying, selling and timed construction.
 * AddToRowDictionary caches each row's child components in Rows under the object's id and wires
 * its buttons, so it must run before getReqText. canPurchase trims a wanted count by costs,
 * limits, land, source pool, housing and food. doPurchase pays and either finishes at once or
 * starts a timer that gold can skip.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Every child is looked up by a fixed path in the prefab, so a renamed child makes
	/// GetComponent throw on the null Find result. Rows[id] overwrites any earlier row with the
	/// same id.
	/// </summary>
	public virtual void AddToRowDictionary(string id, GameObject rowObj)
	{
		Transform t = rowObj.transform;
		RowData row = new RowData();
		rowObj.name = id;
		row.Row = rowObj;
		row.Top = t.Find("PurchaseCenter/PurchaseCenterTop").GetComponent<Text>();
		row.Name = t.Find("PurchaseCenter/PurchaseCenterName").GetComponent<Text>();
		row.Value = t.Find("PurchaseCenter/PurchaseCenterValue").GetComponent<Text>();
		row.Image = t.Find("PurchaseCenter/PurchaseCenterImage").GetComponent<Image>();
		row.PurchaseButtonP = t.Find("PurchaseButtonPositive").GetComponent<Button>();
		row.PurchaseValuePText = t.Find("PurchaseButtonPositive/PurchaseValue").GetComponent<Text>();
		row.PurchaseButtonIcon = t.Find("PurchaseButtonPositive/PurchaseIcon").GetComponent<Image>();
		row.Requirements = t.Find("PurchaseCenter/Requirements").gameObject;
		// Four requirement slots; getReqText hides the unused ones and shows no more than the
		// first four costs, which covers the dragon's four.
		row.ReqAmounts = new Text[4];
		row.ReqImages = new Image[4];
		for (int i = 0; i < 4; i++) {
			row.ReqAmounts[i] = t.Find("PurchaseCenter/Requirements/Req" + i + "/Amount").GetComponent<Text>();
			row.ReqImages[i] = t.Find("PurchaseCenter/Requirements/Req" + i + "/Image").GetComponent<Image>();
		}
		row.DurationBar = t.Find("PurchaseCenter/DurationBar").gameObject;
		row.DurationFill = t.Find("PurchaseCenter/DurationBar/Fill").GetComponent<RectTransform>();
		row.DurationCounter = t.Find("PurchaseCenter/DurationCounter").GetComponent<Text>();
		row.DurationGold = t.Find("PurchaseButtonPositive/DurationGold/Icon").GetComponent<Image>();
		Rows[id] = row;
	}

	public virtual void AddToRowDictionary(CivObj obj, GameObject rowObj)
	{
		AddToRowDictionary(obj.id, rowObj);
		RowData row = Rows[obj.id];
		row.Obj = obj;
		row.Name.text = obj.getQtyName(0).ToUpper();
		row.Top.text = obj.effectText().ToUpper();
		row.Image.sprite = obj.image;
		// The worker row's first slot is the food cost that updatePopulationUI writes.
		if (obj.id == "unemployed")
			row.ReqImages[0].sprite = ResourceFoodImage;
		// Upgrades are single-button rows; everything else can also be sold.
		if (obj.type != "upgrade") {
			row.PurchaseButtonN = rowObj.transform.Find("PurchaseButtonNegative").GetComponent<Button>();
			row.PurchaseValueNText = rowObj.transform.Find("PurchaseButtonNegative/PurchaseValue").GetComponent<Text>();
		}
		PurchaseRowRef rowRef = new PurchaseRowRef();
		rowRef.row = row;
		// The worker row's buy button makes workers as many at a time as updatePopulationUI shows.
		if (obj.id == "unemployed")
			row.PurchaseButtonP.onClick.AddListener(SpawnPopulation);
		else
			row.PurchaseButtonP.onClick.AddListener(new BuyPositiveAction(rowRef, this).Invoke);
		if (row.PurchaseButtonN != null)
			row.PurchaseButtonN.onClick.AddListener(new BuyNegativeAction(this, rowRef).Invoke);
		if (Debug.isDebugBuild) {
			Button cheat = row.Image.GetComponent<Button>();
			if (cheat != null)
				cheat.onClick.AddListener(new CheatRowAction(this, rowRef).Invoke);
		}
	}

	public virtual void addBuildingRows()
	{
		foreach (CivObj obj in buildingData) {
			GameObject rowObj = Instantiate(PurchaseRowBuildingPrefab) as GameObject;
			rowObj.transform.parent = BuildingsPanePanel.transform;
			AddToRowDictionary(obj, rowObj);
		}
	}

	public virtual void addJobRows()
	{
		foreach (CivObj obj in unitData) {
			// Skips the idle pool, sick workers and cats by id, and every unit that is not on the
			// home, player side, which leaves the job units.
			if (obj.place != "home" || obj.alignment != "player" || obj.id == "unemployed" || obj.id == "totalSick" || obj.id == "cat")
				continue;
			GameObject rowObj = Instantiate(PurchaseRowUnitPrefab) as GameObject;
			rowObj.transform.parent = PopulationPanePanel.transform;
			AddToRowDictionary(obj, rowObj);
		}
	}

	public virtual void addPartyRows()
	{
		foreach (CivObj obj in unitData) {
			if (obj.place != "party" || obj.alignment != "player")
				continue;
			GameObject rowObj = Instantiate(PurchaseRowConquestPrefab) as GameObject;
			rowObj.transform.parent = ConquestPanePanel.transform;
			AddToRowDictionary(obj, rowObj);
		}
	}

	public virtual void addLabourerRow()
	{
		LabourerRow = Instantiate(PurchaseRowUnitPrefab) as GameObject;
		LabourerRow.transform.parent = BuildingsPanePanel.transform;
		AddToRowDictionary(civData["labourer"], LabourerRow);
	}

	public virtual void getReqText(CivObj obj)
	{
		getReqText(obj, 1);
	}

	/// <summary>
	/// For each of the four slots, shows the cost times quantity and colours it LightRed when the
	/// owned amount falls short: with quantity 3, a tent's wood slot needs 6 and stays red while
	/// wood is below 6. Any id without a fixed icon uses its object's image.
	/// </summary>
	public virtual void getReqText(CivObj obj, int quantity)
	{
		RowData row = Rows[obj.id];
		for (int i = 0; i < row.ReqAmounts.Length; i++) {
			bool used = obj.require != null && i < obj.require.Length;
			row.ReqAmounts[i].gameObject.SetActive(used);
			row.ReqImages[i].gameObject.SetActive(used);
			if (!used)
				continue;
			Req req = obj.require[i];
			float amount = (float)req.Amount * quantity;
			row.ReqAmounts[i].text = "-" + ConvertToK1(amount, 1000);
			row.ReqAmounts[i].color = civData[req.id].owned < amount ? LightRed : ResourceNameColor;
			row.ReqImages[i].sprite = req.id switch {
				"food" => ResourceFoodImage,
				"wood" => ResourceWoodImage,
				"stone" => ResourceStoneImage,
				"skins" => ResourceSkinsImage,
				"leather" => ResourceLeatherImage,
				"ore" => ResourceOreImage,
				"metal" => ResourceMetalImage,
				"herbs" => ResourceHerbsImage,
				"piety" => ResourcePietyImage,
				"gold" => ResourceGoldImage,
				_ => civData[req.id].image
			};
		}
	}

	public virtual bool meetsPrereqs(Req[] prereqs)
	{
		// Null or empty prerequisites always pass; an unknown id throws from the dictionary
		// lookup.
		if (prereqs == null)
			return true;
		foreach (Req req in prereqs)
			if (civData[req.id].owned < req.Amount)
				return false;
		return true;
	}

	public virtual int canPurchase(CivObj obj)
	{
		return canPurchase(obj, 999999999);
	}

	/// <summary>
	/// A positive num gives the most (up to num) that can be bought now; a negative num gives
	/// minus the most (up to -num) that can be sold. 999999999 means no bound.
	/// </summary>
	public virtual int canPurchase(CivObj obj, int num)
	{
		// Selling works only for buildings and salable units and is capped by the whole units
		// owned: num -5 with 3.7 owned returns -3.
		if (num < 0) {
			if (obj.type != "building" && !(obj.type == "unit" && obj.salable))
				return 0;
			return -(int)Mathf.Min(-num, Mathf.Floor(obj.owned));
		}
		// Nothing more while a timer runs or its finished quantity waits for the tick.
		if (num == 0 || obj.HasTimer && (obj.Duration() > 0 || obj.DurationQuantity > 0))
			return 0;
		// Each positive cost caps the count at how many times it fits into the stock: a tent at 2
		// wood and 2 skins, with 7 wood and 20 skins, allows 3. Zero amounts are skipped, so there
		// is no division by zero.
		if (obj.require != null)
			foreach (Req req in obj.require)
				if (req.Amount > 0)
					num = (int)Mathf.Min(num, Mathf.Floor(civData[req.id].owned / req.Amount));
		// 999999999 stands for no limit. A limit already reached gives negative headroom, which
		// the final Math.Max turns into 0.
		int limit = obj.limit();
		if (limit != 999999999)
			num = Math.Min(num, limit - (int)obj.owned);
		// Every building except freeLand takes one free land each.
		if (obj.type == "building" && obj.id != "freeLand")
			num = (int)Mathf.Min(num, Mathf.Floor(civData["freeLand"].owned));
		if (obj.type == "unit" && obj.isDest())
			num = (int)Mathf.Min(num, Mathf.Floor(civData[obj.source].owned));
		// Idle citizens are also bounded by free housing and by food: logSearchFn finds the
		// largest batch whose calcWorkerCost fits in the food owned.
		if (obj.id == "unemployed") {
			num = Math.Min(num, population.cap - population.current);
			num = Math.Min(num, logSearchFn(calcWorkerCost, (int)civData["food"].owned));
		}
		return Math.Max(0, num);
	}

	public virtual void payFor(Req[] costs, int multiplier)
	{
		// Subtracts each cost times multiplier without checking balances; doPurchase calls it only
		// after canPurchase has trimmed the count.
		if (costs == null)
			return;
		foreach (Req req in costs)
			civData[req.id].owned -= req.Amount * multiplier;
	}

	/// <summary>
	/// Each new worker costs 20 food plus a fifth of the population at the time he joins, so
	/// the very first costs 20 and a worker at population 1000 costs 220. Closed form of
	/// sum over k &lt; number of (20 + floor((currentPopulation + k) / 5)).
	/// </summary>
	public virtual int calcWorkerCost(int number, int currentPopulation)
	{
		// fifths(m) is the sum of floor(j / 5) for j below m, so fifths(7) = 2. Three workers at
		// population 4 cost 60 + 2 - 0 = 62, that is 20, 21 and 21. The long arithmetic keeps
		// large counts from overflowing before the clamp.
		Func<long, long> fifths = m => 5 * (m / 5) * (m / 5 - 1) / 2 + (m % 5) * (m / 5);
		long p = Math.Max(0, currentPopulation);
		long cost = 20L * number + fifths(p + number) - fifths(p);
		return (int)Math.Min(cost, int.MaxValue);
	}

	/// <summary>
	/// The largest n >= 0 whose cost at the current population is at most limit.
	/// </summary>
	public virtual int logSearchFn(Func<int, int, int> costFunction, int limit)
	{
		// Relies on costFunction growing with n. With calcWorkerCost at population 0 and limit
		// 100, doubling stops at 8 (160 > 100) with lo 4. Bisection then tests 6 (120, too much)
		// and 5 (100, fits) and returns 5. Doubling stops at 2^30, so hi cannot overflow.
		if (costFunction(1, population.current) > limit)
			return 0;
		int lo = 1, hi = 2;
		while (hi < (1 << 30) && costFunction(hi, population.current) <= limit) {
			lo = hi;
			hi *= 2;
		}
		// lo is affordable, hi is not (or the cap)
		while (hi - lo > 1) {
			int mid = lo + (hi - lo) / 2;
			if (costFunction(mid, population.current) <= limit)
				lo = mid;
			else
				hi = mid;
		}
		return lo;
	}

	public virtual void doPurchase(CivObj purchaseObj, int num, bool confirmed)
	{
		if (purchaseObj == null)
			return;
		// While a timer runs the row clamps the buy button's quantity to 0: a press still asks.
		if (num >= 0 && purchaseObj.HasTimer && purchaseObj.Duration() > 0) {
			// The gold price is recomputed from the time left now. With too little gold the player
			// is offered more. An unconfirmed press stores the object and amount for the
			// confirmation callback. A confirmed press pays and finishes the quantity the timer
			// was started with, not num.
			UpdateDurationCost(purchaseObj);
			int cost = purchaseObj.DurationCost;
			if (civData["gold"].owned < cost)
				Popup2("You need " + cost + " gold to finish this now. Get more gold?", "No", "Yes", PopupGetMoreGold);
			else if (!confirmed) {
				ObjectToSkipAfterConfirmation = purchaseObj;
				AmountAfterConfirmation = num;
				Popup2("Finish this project now for " + cost + " gold?", "No", "Yes", PopupCompleteProject);
				CustomPopupGold.SetActive(true);
			}
			else {
				civData["gold"].owned -= cost;
				FinishPurchase(purchaseObj, purchaseObj.DurationQuantity);
			}
			return;
		}
		// The timer ran out while the confirmation was open; the tick has finished it.
		if (confirmed)
			return;
		num = canPurchase(purchaseObj, num);
		if (num == 0)
			return;
		// A sale (num < 0) runs through the same lines: people and land come back, nothing else.
		if (num > 0) {
			if (purchaseObj.id == "unemployed")
				civData["food"].owned -= calcWorkerCost(num, population.current);
			else
				payFor(purchaseObj.require, num);
		}
		if (purchaseObj.type == "unit" && purchaseObj.isDest())
			civData[purchaseObj.source].owned -= num;
		if (purchaseObj.type == "building" && purchaseObj.id != "freeLand")
			civData["freeLand"].owned -= num;
		if (num < 0)
			purchaseObj.owned += num;
		else if (!purchaseObj.HasTimer) {
			FinishPurchase(purchaseObj, num);
			return;
		}
		else {
			// Timed purchases have already paid and taken land at this point; owned grows only in
			// FinishPurchase. Worked worker timer: population 9 buying 3 gives n = 12, and ceil(2
			// * sqrt(12)) = 7 seconds.
			float scalar = TuneUnemployedScalar, power = TuneUnemployedPower, n = population.current + num;
			if (purchaseObj.type == "building") {
				scalar = TuneBuildingScalar;
				power = TuneBuildingPower;
				n = purchaseObj.owned + num;
			}
			else if (purchaseObj.type == "upgrade") {
				scalar = TuneUpgradeScalar;
				power = TuneUpgradePower;
				n = 1 + upgradeData.FindAll(u => u.owned > 0).Count;
			}
			purchaseObj.DurationStart = NowTime();
			purchaseObj.DurationTotal = (int)Mathf.Ceil(scalar * Mathf.Pow(n, power));
			purchaseObj.DurationQuantity = num;
			UpdateDurationCost(purchaseObj);
			if (purchaseObj.type == "building" || purchaseObj.type == "upgrade")
				TutorialTrigger("GoldSkip");
		}
		RefreshPurchase(purchaseObj);
	}

	void RefreshPurchase(CivObj obj)
	{
		updateResourceTotals();
		updatePopulationUI();
		updatePurchaseRow(obj);
		if (obj.type == "building")
			updateBuildingButtons();
		else if (obj.type == "upgrade")
			updateUpgrades();
	}

	/// <summary>
	/// Adds the quantity and clears every timer field, so canPurchase allows new buys again. It
	/// then runs onGain with the quantity, logs only in English, fires the tutorial steps,
	/// refreshes the panes and saves after each completion.
	/// </summary>
	public virtual void FinishPurchase(CivObj obj, int quantity)
	{
		obj.owned += quantity;
		obj.DurationStart = DateTime.MinValue;
		obj.DurationTotal = 0;
		obj.DurationQuantity = 0;
		obj.DurationCost = 0;
		if (obj.onGain != null)
			obj.onGain(quantity);
		if (Settings.Language == "English") {
			if (obj.type == "upgrade")
				gameLog("Researched " + obj.getQtyName(1));
			else
				gameLog((obj.type == "building" ? "Built " : "Gained ") + quantity + " " + obj.getQtyName(quantity));
		}
		if (obj.id == "unemployed")
			TutorialTrigger("MadeWorker");
		else if (obj.id == "farmer")
			TutorialTrigger("CarryOn");
		RefreshPurchase(obj);
		SaveGame();
	}

	public virtual void UpdateDurationCost(CivObj obj)
	{
		// Worked: 61 seconds left costs 2 gold, 60 seconds costs 1, and nothing is charged once
		// the timer has expired.
		int left = obj.Duration();
		// One gold per started minute.
		obj.DurationCost = left > 0 ? Mathf.CeilToInt(left / 60f) : 0;
	}

	public virtual void Popup2(string TheText, string NoText, string YesText, Action<int> Callback)
	{
		Popup(TheText, Callback);
		// Popup keeps the previous callback when given null; a two-button popup never does.
		CustomPopupCallback = Callback;
		CustomPopupButton0Text.gameObject.transform.parent.gameObject.SetActive(true);
		CustomPopupButton1Text.gameObject.transform.parent.gameObject.SetActive(true);
		CustomPopupButton0Text.text = NoText;
		CustomPopupButton1Text.text = YesText;
		CustomPopupExit.interactable = false;
	}

	public virtual void PlayCreateSound(AudioClip[] clips)
	{
		// Sources are used in turn, so a new sound plays on the next one instead of restarting the
		// one just started; an empty clips array throws at the index.
		AudioSource source = CreateSources[CreateSourceIndex];
		CreateSourceIndex = (CreateSourceIndex + 1) % CreateSources.Length;
		source.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
		source.Play();
	}

	public virtual void PlayNewSong(bool first)
	{
		int song;
		if (first || Songs.Length < 2)
			song = UnityEngine.Random.Range(0, Songs.Length);
		else {
			// Pick among the others by skipping over the previous one.
			song = UnityEngine.Random.Range(0, Songs.Length - 1);
			// Range's int upper bound is exclusive, so with 4 songs and previous 2 the draw is 0–2
			// and a 2 becomes 3, which leaves 0, 1 or 3.
			if (song >= PreviousSong)
				song++;
		}
		PreviousSong = song;
		MenuMusic.clip = Songs[song];
		MenuMusic.Play();
	}

	public virtual void UpdateBuildingResourceTotals()
	{
		// TallyOwned adds each building's counts into totals, and TotalLandHeld is the sum of its
		// land and built tallies.
		OwnedTotals totals = new OwnedTotals();
		buildingData.ForEach(new TallyOwned(totals).Invoke);
		TotalLandHeld = totals.land + totals.built;
		ResourceFreeLandValue.text = ConvertToK1WithTenthsAlwaysPresent(Mathf.Floor(civData["freeLand"].owned), 100000);
		ResourceWonderValue.text = wonder.progress.ToString("F1") + "%";
	}
}

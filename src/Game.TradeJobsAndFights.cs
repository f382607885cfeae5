/*
 * Runs the per-tick economy and conflict rules of the game: trader offers and their acceptance,
 * gold purchases, production by each job, sickness and healing, burial, wonder construction and
 * mob attacks. The job methods read and write the shared civData entries, scaling output by
 * Happiness, WonderBoost of the matching wonder counter and the Tune scalars, and rndRound turns
 * fractional special-resource yields into whole units. Fights add corpses; doCorpses can turn them
 * into sickness through plague, which calls heal with a negative count, and doHealers reverses it
 * by spending herbs. doLabourers consumes materials into wonder.progress and marks the wonder
 * completed, and wonderBonus then resets the wonder and raises one material's permanent bonus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Raises the chosen material's wonder counter, which the production methods read through
    /// WonderBoost, then resets progress and building and counts the wonder in total; a higher
    /// total slows the next wonder in doLabourers by a factor of 1.5 per wonder. An unrecognised
    /// material matches no case, so the wonder is still reset and counted but no bonus is given.
    /// </summary>
    public virtual void wonderBonus(string material)
    {
        switch (material) {
            case "food":
                wonder.food++;
                break;
            case "wood":
                wonder.wood++;
                break;
            case "stone":
                wonder.stone++;
                break;
            case "skins":
                wonder.skins++;
                break;
            case "herbs":
                wonder.herbs++;
                break;
            case "ore":
                wonder.ore++;
                break;
            case "leather":
                wonder.leather++;
                break;
            case "metal":
                wonder.metal++;
                break;
            case "piety":
                wonder.piety++;
                break;
        }
        // Only English builds get this log line; other languages log nothing here.
        if (Settings.Language == "English") gameLog("You now have a permanent bonus to " + material + " production.");
        wonder.progress = 0;
        wonder.building = false;
        wonder.total++;
        updateWonder();
        UpdateBuildingResourceTotals();
    }

    /// <summary>
    /// Red limit notice for the wonder: a labourer message when there are none, otherwise the first
    /// material below 1 in the fixed order food, wood, stone, skins, herbs, ore, leather, piety,
    /// metal. When nothing is short, only the colour changes back and the earlier text stays.
    /// </summary>
    public virtual void updateWonderLimited()
    {
        // The colour is reset first so that an earlier red state clears once the shortage is gone.
        WonderProgressLimit.color = AlmostWhite;
        if (civData["labourer"].owned == 0) {
            WonderProgressLimit.color = LightRed;
            if (Settings.Language == "English")
                WonderProgressLimit.text = "(Labourers required)";
            else
                WonderProgressLimit.text = "(" + Loc.L("WonderLimitation") + ": " + civData["labourer"].getQtyName(0) + ")";
        } else {
            // Only one material is named; a later shortage shows once the earlier one is
            // restocked.
            string limited = string.Empty;
            if (civData["food"].owned < 1)
                limited = civData["food"].getQtyName(0);
            else if (civData["wood"].owned < 1)
                limited = civData["wood"].getQtyName(0);
            else if (civData["stone"].owned < 1)
                limited = civData["stone"].getQtyName(0);
            else if (civData["skins"].owned < 1)
                limited = civData["skins"].getQtyName(0);
            else if (civData["herbs"].owned < 1)
                limited = civData["herbs"].getQtyName(0);
            else if (civData["ore"].owned < 1)
                limited = civData["ore"].getQtyName(0);
            else if (civData["leather"].owned < 1)
                limited = civData["leather"].getQtyName(0);
            else if (civData["piety"].owned < 1)
                limited = civData["piety"].getQtyName(0);
            else if (civData["metal"].owned < 1)
                limited = civData["metal"].getQtyName(0);
            if (limited != string.Empty) {
                WonderProgressLimit.color = LightRed;
                WonderProgressLimit.text = "(" + Loc.L("WonderLimitation") + " " + limited + ")";
            }
        }
    }

    /// <summary>
    /// The flag is read and cleared by the next tickTraders call, which then shows an offer
    /// whatever the counter value.
    /// </summary>
    public virtual void ForceTrader()
    {
        ForceTraderAppearance = true;
    }

    /// <summary>
    /// Once trade is owned, each call advances TradeCounter. When the counter passes the saved
    /// delay, or a trader is forced, it builds a new offer in trader and the UI. After that it
    /// counts down the acceptance timer and hides the row when the timer runs out.
    /// </summary>
    public virtual void tickTraders()
    {
        if (civData["trade"].owned > 0) TradeCounter++;
        // A stored value of 0 means no delay was saved yet. A random 120..999 is saved (Range's
        // int maximum is exclusive), but this call still compares against 0, so any positive
        // counter brings a trader at once.
        int delay = Saver.GetInt("delayMult");
        if (delay == 0) Saver.Set("delayMult", UnityEngine.Random.Range(120, 1000));
        float cashChance;
        if (TradeCounter > delay || object.Equals(ForceTraderAppearance, true)) {
            ForceTraderAppearance = false;
            TradeCounter = 0;
            // Each offer draws a fresh delay for the next trader.
            Saver.Set("delayMult", UnityEngine.Random.Range(120, 1000));
            PurchaseRowTrader.SetActive(true);
            if (ActivePane != "trade") TradeNotification.SetActive(true);
            //1 minute to accept trade
            trader.timer = 60;
            NotificationSource.Play();
            // Floor(value * Length) is clamped because Random.value can be exactly 1. For example,
            // with 4 images a value of 1.0 gives index 4, which is clamped to 3.
            TraderImage.sprite = TraderImages[(int)Mathf.Clamp(Mathf.Floor(UnityEngine.Random.value * TraderImages.Length), 0, TraderImages.Length - 1)];
            cashChance = UnityEngine.Random.value;
            // The first trader ever seen gets cashChance 1, which keeps it out of both gold bands
            // unless the two frequencies together exceed 1.
            if (Saver.GetBoolean("SeenTraderBefore") == false) {
                Saver.Set("SeenTraderBefore", true);
                cashChance = 1f;
            }
            TraderTop.text = string.Empty;
            Req[] mats = {
                new Req("food", 5000),
                new Req("wood", 5000),
                new Req("stone", 5000),
                new Req("skins", 500),
                new Req("herbs", 500),
                new Req("ore", 500),
                new Req("leather", 250),
                new Req("metal", 250)
            };
            // Amounts scale with the population cap by powers of ten, for example a cap of 5000
            // gives 10 and a cap of 1500000 gives 10000.
            int multiplier;
            if (population.cap < 1000) multiplier = 1;
            else if (population.cap < 10000) multiplier = 10;
            else if (population.cap < 100000) multiplier = 100;
            else if (population.cap < 1000000) multiplier = 1000;
            else if (population.cap < 2000000) multiplier = 10000;
            else multiplier = 100000;
            Req reqObj = null;
            Req offObj = null;
            reqObj = mats[(int)Mathf.Clamp(Mathf.Floor(UnityEngine.Random.value * mats.Length), 0, mats.Length - 1)];
            trader.requestedmaterial = civData[reqObj.id];
            // Ceil(Amount * value * multiplier * scalar + 1), so the request is at least 1. For
            // example, food 5000 with value 0.5, multiplier 10 and scalar 1 gives 25001.
            trader.requestedamount = (int)Mathf.Ceil(reqObj.Amount * (UnityEngine.Random.value * multiplier * TuneTraderResourceScalar) + 1);
            string[] titles = {
                "Just for you!",
                "Step right up!",
                "Have a look!",
                "Brand new shipment in today!",
                "On sale now!",
                "Limited time only!",
                "What a deal!"
            };
            if (Settings.Language == "English") TraderTop.text = titles[UnityEngine.Random.Range(0, titles.Length)];
            else TraderTop.text = Loc.L("Sale").ToUpper();
            while (offObj == null || offObj.id == reqObj.id) offObj = mats[(int)Mathf.Clamp(Mathf.Floor(UnityEngine.Random.value * mats.Length), 0, mats.Length - 1)];
            trader.offeredmaterial = civData[offObj.id];
            // The offer uses its own random draw and an extra 1.4 factor over the request formula.
            trader.offeredamount = (int)Mathf.Ceil(offObj.Amount * (UnityEngine.Random.value * multiplier * 1.4f * TuneTraderResourceScalar) + 1);

            // TraderType 0 sells gold for a purchase, 1 offers a fixed 5 gold for the requested
            // material, and 2 swaps materials. For example, with IAP 0.1, gold 0.2 and
            // UnibillIsReady true, a cashChance of 0.05 gives 0, 0.25 gives 1 and 0.5 gives 2.
            // When UnibillIsReady is false, only the gold band below TuneGoldTraderFrequency
            // applies.
            if (cashChance < TuneIAPTraderFrequency && Menus.UnibillIsReady) {
                TraderType = 0;
                trader.offeredmaterial = civData["gold"];
                trader.offeredamount = UnityEngine.Random.Range(120, 150);
            } else if ((Menus.UnibillIsReady && cashChance < TuneIAPTraderFrequency + TuneGoldTraderFrequency)
                       || (!Menus.UnibillIsReady && cashChance < TuneGoldTraderFrequency)) {
                TraderType = 1;
                trader.offeredmaterial = civData["gold"];
                trader.offeredamount = 5;
            } else TraderType = 2;
            TraderOfferedAmount.text = "+" + trader.offeredamount.ToString();
            TraderOfferedImage.sprite = trader.offeredmaterial.image;
            // Type 0 shows the purchase price instead of a material cost, so the requested image
            // is hidden.
            if (TraderType == 0) {
                TraderRequestedAmount.text = " " + Menu.PurchasableItemCost("trader");
                TraderRequestedImage.enabled = false;
            } else {
                TraderRequestedAmount.text = " -" + trader.requestedamount;
                TraderRequestedImage.sprite = trader.requestedmaterial.image;
                TraderRequestedImage.enabled = true;
            }
        }
        // While HoldTraderForIAP is set the countdown pauses; trade() sets it for type 0 offers.
        if (trader.timer > 0) {
            TraderTimer.text = trader.timer.ToString();
            if (!HoldTraderForIAP) trader.timer--;
            if (trader.timer <= 0) {
                PurchaseRowTrader.SetActive(false);
                TradeNotification.SetActive(false);
            }
        } else
            PurchaseRowTrader.SetActive(false);
    }

    /// <summary>
    /// Setting the timer to 1 lets the next tickTraders countdown reach 0 and hide the
    /// notification, unless the purchase hold keeps it. Type 0 hands off to Menu.Purchase, and the
    /// other types apply the stored swap straight to the owned counts.
    /// </summary>
    public virtual void trade()
    {
        trader.timer = 1;
        PurchaseRowTrader.SetActive(false);
        if (TraderType == 0) {
            HoldTraderForIAP = true;
            Menu.Purchase("trader");
        } else {
            Trades++;
            trader.requestedmaterial.owned -= trader.requestedamount;
            trader.offeredmaterial.owned += trader.offeredamount;
            updateResourceTotals();
            // The log names only the side that was given up.
            if (Settings.Language == "English") gameLog("Traded " + trader.requestedamount + " " + civData[trader.requestedmaterial.id].getQtyName(trader.requestedamount));
        }
    }

    /// <summary>
    /// Each call spends exactly one gold for TradeResourceAmountToBuy units. With less than one
    /// gold nothing changes.
    /// </summary>
    public virtual void buy(string materialId)
    {
        if (civData["gold"].owned < 1) return;
        civData["gold"].owned -= 1;
        civData[materialId].owned += TradeResourceAmountToBuy;
        updateResourceTotals();
    }

    /// <summary>
    /// The buy quantity depends on the food limit. Below 10000 it is a flat 10 that ignores
    /// TuneBuyMultiplier. For example, with a limit of 50000 and a multiplier of 1.5 it is (int)150
    /// = 150, and at 1000000 or more it is 1000 × the multiplier.
    /// </summary>
    public virtual void UpdateTradeResourceTotals()
    {
        int multiplier;
        int val = civData["food"].limit();
        if (val < 10000)
            multiplier = 10;
        else if (val < 1000000)
            multiplier = (int)(100 * TuneBuyMultiplier);
        else
            multiplier = (int)(1000 * TuneBuyMultiplier);
        TradeResourceAmountToBuy = (int)Mathf.Round(multiplier);
        TradeResourceBuyValue.text = "+" + TradeResourceAmountToBuy;
    }

    public virtual void UnityInitialize()
    {
        IsUnity = true;
    }

    /// <summary>
    /// Amount must be a string holding an integer: any other object makes the cast throw, and a
    /// non-numeric string makes int.Parse throw.
    /// </summary>
    public virtual void AddCurrency(object Amount)
    {
        CivObj goldObj = civData["gold"];
        goldObj.owned += int.Parse((string)Amount);
        updateResourceTotals();
    }
    
    public virtual void UnityMessage(object Type, object Variable)
    {
    }

    /// <summary>
    /// Stochastic rounding: it rounds up with a probability equal to the fractional part, so the
    /// expected result equals num. For example, 2.3 gives 2 + 1 only when value &lt; 0.3, which is
    /// 3 about 30% of the time.
    /// </summary>
    public virtual int rndRound(float num)
    {
        int flr = (int)Mathf.Floor(num);
        return flr + (UnityEngine.Random.value >= num - flr ? 0 : 1);
    }

    /// <summary>
    /// Each person eats one food per call, so net can be negative. Surpluses get the crew bonus and
    /// deficits do not. For example, 10 farmers at efficiency 0.2, Happiness 1, no boost and tune 1
    /// make 12; with a population of 15, food drops by 3.
    /// </summary>
    public virtual void doFarmers()
    {
        // Each flensing owned adds 0.1 to the skin chance.
        float specialFarmerChance = (civData["food"].specialChance + 0.1f * civData["flensing"].owned);
        
        civData["food"].net = civData["farmer"].owned * (1 + civData["farmer"].efficiency() * Mathf.Pow(Happiness, 0.25f)) * (1 + WonderBoost(wonder.food)) * TuneResourceProduction;
        civData["food"].net -= population.current;

        if (civData["food"].net > 0)
            civData["food"].owned += civData["food"].net + (civData["food"].net * CrewMembers * CrewBonusPercentage / 100f);
        else
            civData["food"].owned += civData["food"].net;
        
        // Skins need both skinning and at least one farmer. The base uses food.increment plus
        // butchering × farmers / 15, and rndRound makes the result whole.
        if (!(civData["skinning"].owned <= 0) && !(civData["farmer"].owned <= 0)) {
            float skins = specialFarmerChance * (civData["food"].increment + (civData["butchering"].owned * civData["farmer"].owned / 15f)) * (1 + WonderBoost(wonder.skins)) * TuneResourceProduction;
            civData["skins"].owned += rndRound(skins);
        }
    }

    /// <summary>
    /// Unlike farmers, woodcutters produce efficiency × Happiness^0.5 each, with no added 1 and no
    /// upkeep, so crew bonus is applied to all output. Herbs need harvesting and at least one
    /// woodcutter, with gardening × woodcutters / 5 added to the base.
    /// </summary>
    public virtual void doWoodcutters()
    {
        civData["wood"].net = civData["woodcutter"].owned * (civData["woodcutter"].efficiency() * Mathf.Pow(Happiness, 0.5f)) * (1 + WonderBoost(wonder.wood)) * TuneResourceProduction;
        civData["wood"].owned += civData["wood"].net + (civData["wood"].net * CrewMembers * CrewBonusPercentage / 100f);
        if (!(civData["harvesting"].owned <= 0) && !(civData["woodcutter"].owned <= 0)) {
            float herbs = civData["wood"].specialChance * (civData["wood"].increment + (civData["gardening"].owned * civData["woodcutter"].owned / 5f)) * (1 + WonderBoost(wonder.herbs)) * TuneResourceProduction;
            civData["herbs"].owned += rndRound(herbs);
        }
    }

    public virtual void doMiners()
    {
        // Macerating adds a flat 0.1 however many are owned.
        float specialMinerChance = (civData["stone"].specialChance + (civData["macerating"].owned == 0 ? 0 : 0.1f));
        civData["stone"].net = civData["miner"].owned * (civData["miner"].efficiency() * Mathf.Pow(Happiness, 0.5f)) * (1 + WonderBoost(wonder.stone)) * TuneResourceProduction;
        civData["stone"].owned += civData["stone"].net + (civData["stone"].net * CrewMembers * CrewBonusPercentage / 100f);
        // Ore needs prospecting and at least one miner; extraction × miners / 5 adds to the stone
        // increment before the chance and boosts are applied.
        if (!(civData["prospecting"].owned <= 0) && !(civData["miner"].owned <= 0)) {
            float ore = specialMinerChance * (civData["stone"].increment + (civData["extraction"].owned * civData["miner"].owned / 5f)) * (1 + WonderBoost(wonder.ore)) * TuneResourceProduction;
            civData["ore"].owned += rndRound(ore);
        }
    }

    /// <summary>
    /// Capacity is blacksmiths × efficiency × Happiness^0.5. If ore covers it, that much ore
    /// becomes capacity × (1 + boost) metal; otherwise all remaining ore is converted.
    /// TuneResourceProduction is not applied. For example, 4 smiths at efficiency 0.5 have a
    /// capacity of 2, so 1.5 ore becomes 1.5 metal and ore drops to 0.
    /// </summary>
    public virtual void doBlacksmiths()
    {
        if (civData["ore"].owned >= civData["blacksmith"].owned * (civData["blacksmith"].efficiency() * Mathf.Pow(Happiness, 0.5f))) {
            civData["metal"].owned += civData["blacksmith"].owned * (civData["blacksmith"].efficiency() * Mathf.Pow(Happiness, 0.5f)) * (1 + WonderBoost(wonder.metal));
            civData["ore"].owned -= civData["blacksmith"].owned * (civData["blacksmith"].efficiency() * Mathf.Pow(Happiness, 0.5f));
        } else if (civData["blacksmith"].owned > 0) {
            civData["metal"].owned += civData["ore"].owned * (1 + WonderBoost(wonder.metal));
            civData["ore"].owned = 0;
        }
    }

    /// <summary>
    /// Same pattern as doBlacksmiths, turning skins into leather at a capacity of tanners ×
    /// efficiency × Happiness^0.5, with the wonder leather boost applied to the output.
    /// </summary>
    public virtual void doTanners()
    {
        if (civData["skins"].owned >= civData["tanner"].owned * (civData["tanner"].efficiency() * Mathf.Pow(Happiness, 0.5f))) {
            civData["leather"].owned += civData["tanner"].owned * (civData["tanner"].efficiency() * Mathf.Pow(Happiness, 0.5f)) * (1 + WonderBoost(wonder.leather));
            civData["skins"].owned -= civData["tanner"].owned * (civData["tanner"].efficiency() * Mathf.Pow(Happiness, 0.5f));
        } else if (civData["tanner"].owned > 0) {
            civData["leather"].owned += civData["skins"].owned * (1 + WonderBoost(wonder.leather));
            civData["skins"].owned = 0;
        }
    }

    public virtual void doClerics()
    {
        // Writing multiplies cleric efficiency by (1 + writing owned). For example, efficiency 0.5
        // with 2 writing gives 1.5 piety per cleric before happiness and boosts.
        civData["piety"].owned += civData["cleric"].owned * (civData["cleric"].efficiency() + (civData["cleric"].efficiency() * civData["writing"].owned)) * Mathf.Pow(Happiness, 0.5f) * (1 + WonderBoost(wonder.piety)) * TuneResourceProduction;
    }

    public virtual int heal(string job)
    {
        return heal(job, 1);
    }

    /// <summary>
    /// A positive num moves units from ill to healthy, and a negative num moves them from healthy
    /// to ill. It is clamped so that no more than ill are cured and no more than owned fall sick.
    /// For example, ill 3 with num 5 heals 3, while num -1 with 0 owned changes nothing. It returns
    /// the signed amount moved, or 0 for a null or empty job.
    /// </summary>
    public virtual int heal(string job, int num)
    {
        int ret;
        if (job == null || job == string.Empty) ret = 0;
        else {
            num = Math.Min(num, civData[job].ill);
            num = (int)Math.Max((float)num, -civData[job].owned);
            civData[job].ill -= num;
            population.totalSick -= num;
            civData[job].owned += num;
            population.healthy += num;
            ret = num;
        }
        return ret;
    }

    public virtual int plague(int sickNum)
    {
        int infected = 0;

        updatePopulation();
        // Each pass tries to infect one worker. heal returns -1 or 0, so negating and summing
        // counts the workers actually infected.
        for (int i = 0; i < sickNum; i++) infected += -heal(randomHealthyWorker(), -1);
        return infected;
    }

    /// <summary>
    /// Returns the first job in this priority order that has ill members, so healers are treated
    /// first. It returns an empty string when none of the listed jobs is ill.
    /// </summary>
    public virtual string getNextPatient()
    {
        string[] patientOrder = { "healer", "cleric", "farmer", "soldier", "archer", "knight", "dragon", "labourer", "woodcutter", "miner", "tanner", "blacksmith", "unemployed" };
        string healee = string.Empty;
        for (int po = 0; po < patientOrder.Length; po++) {
            if (civData[patientOrder[po]].ill > 0) {
                healee = patientOrder[po];
                break;
            }
        }
        return healee;
    }

    public virtual int doHealers()
    {
        string healee = null;
        int ret = 0;
        int i = (int)civData["healer"].owned;

        // cureCount carries fractional progress across calls, is capped at the total sick, and is
        // zeroed when there are no healers. For example, 3 healers at efficiency 0.2 add 0.6 per
        // call, so the second call reaches 1.2, cures one and keeps 0.2.
        civData["healer"].cureCount += i * civData["healer"].efficiency() * Mathf.Pow(Happiness, 0.5f);
        civData["healer"].cureCount = Math.Min(civData["healer"].cureCount, (float)population.totalSick);
        if (civData["healer"].owned == 0) civData["healer"].cureCount = 0;
        // Each whole cure costs one herb; the loop stops when either runs out or nobody listed is
        // ill, and ret counts the cures.
        while (civData["healer"].cureCount >= 1 && civData["herbs"].owned >= 1) {
            healee = getNextPatient();
            if (string.IsNullOrEmpty(healee)) {
                break; //Healthy
            } else {
                heal(healee);
                civData["healer"].cureCount--;
                civData["herbs"].owned--;
                ret++;
            }
        }
        return ret;
    }

    public virtual void doGraveyards()
    {
        if (!(civData["corpses"].owned <= 0) && OpenGraves > 0) {
            int j = 0;
            // Each cleric buries at most one corpse per call, using one open grave; extra clerics
            // do nothing once corpses or graves run out.
            for (; j < civData["cleric"].owned; j++) {
                if (civData["corpses"].owned > 0 && OpenGraves > 0) {
                    civData["corpses"].owned--;
                    OpenGraves--;
                }
            }
            updatePopulationUI();
        }
    }

    public virtual void doCorpses()
    {
        if (civData["corpses"].owned <= 0) return;
        // Sickness from corpses starts only when 50 × value is below 1, about a 1 in 50 chance per
        // call.
        float sickLuck = 50 * UnityEngine.Random.value;
        if (sickLuck >= 1) return;
        // The number sick is a random share of about 1% of the population. For example, a
        // population of 5000 with value 0.4 gives 20. plague then returns how many were actually
        // infected.
        int sick = (int)Mathf.Floor(population.current / 100 * UnityEngine.Random.value);
        if (sick <= 0) return;
        sick = plague(sick);
        if (sick > 0) {
            updatePopulation();
            // The space after Sick_1 is added only when that text is non-empty.
            if (Settings.Language == "English") gameLog(prettify(sick) + " workers got sick");
            else gameLog(Loc.L("Sick_1") + (Loc.L("Sick_1") == string.Empty ? string.Empty : " ") + prettify(sick) + " " + Loc.L("Sick_2"));
        }
    }

    /// <summary>
    /// Builds a new list in the original order, and TheList is left unchanged.
    /// </summary>
    public virtual List<CivObj> Filter(List<CivObj> TheList, Func<CivObj, bool> TheFunc)
    {
        List<CivObj> newList = new List<CivObj>();
                
        foreach(CivObj item in TheList){
            if(TheFunc(item)){
                newList.Add(item);
            }
        }
        
        return newList;
    }

    public virtual List<CivObj> getCombatants(object place, object alignment)
    {
        CombatantFilter filter = new CombatantFilter();
        filter.place = place;
        filter.alignment = alignment;
        return Filter(unitData, new CombatantMatch(filter).Invoke);
    }

    public virtual void doFight(CivObj attacker, CivObj defender)
    {
        // Both sides need units. Both loss counts are computed before either is subtracted, so the
        // exchange is simultaneous.
        if (attacker.owned <= 0 || defender.owned <= 0) return;
        int palisadeDefends = 0;
        // The palisade only helps player defenders; its efficiency is subtracted from the
        // attacker's efficiency.
        if (defender.alignment == "player" && !(civData["palisade"].owned <= 0))
            palisadeDefends = 1;
        float palMod = palisadeDefends * civData["palisade"].efficiency();
        // Attacker losses are casualtyMod × defenders × defender efficiency / attacker efficiency
        // × 0.05, capped at the attacker count. For example, 100 defenders at efficiency 1 against
        // attackers at efficiency 1, with a mod of 1, remove 5 attackers.
        int defLosses = (int)Math.Min(attacker.owned, rndRound(getCasualtyMod(defender.id, attacker.id) * defender.owned * defender.efficiency() / attacker.efficiency() * 0.05f));
        int attLosses = (int)Math.Min(defender.owned, rndRound(getCasualtyMod(attacker.id, defender.id) * attacker.owned * (attacker.efficiency() - palMod) / defender.efficiency() * 0.05f));

        attacker.owned -= defLosses;
        defender.owned -= attLosses;
        // Kills counts the losses of the non-player side, and corpses collect both sides' losses.
        int kills = attacker.alignment == "player" ? attLosses : (defender.alignment == "player" ? defLosses : 0);
        EnemiesSlain += kills;
        civData["corpses"].owned += defLosses + attLosses;
        updatePopulation();
    }

    public virtual void doSlaughter(CivObj attacker)
    {
        // Animals eat their victims, so they leave no corpse.
        string killmethod = attacker.species == "animal" ? "eaten" : "killed";
        string victim = randomHealthyWorker();

        if (victim != string.Empty) {
            // Each kill costs the attacker group one unit with probability killExhaustion.
            if (UnityEngine.Random.value < attacker.killExhaustion) attacker.owned--;
            civData[victim].owned--;
            if (attacker.species != "animal") civData["corpses"].owned++;
            if (Settings.Language == "English") gameLog(civData[victim].getQtyName(1) + " " + killmethod + " by " + attacker.getQtyName(1));
            else gameLog(civData[victim].getQtyName(1) + " " + Loc.L("Killed_2") + " " + attacker.getQtyName(1));
        } else {
            // With no healthy victim, a random share of up to killFatigue of the group leaves,
            // rounded up.
            float leaving = Mathf.Ceil(attacker.owned * UnityEngine.Random.value * attacker.killFatigue);
            attacker.owned -= leaving;
        }
        updatePopulation();
    }

    public virtual void doLoot(CivObj attacker)
    {
        // lootable must be non-empty. Floor(value × Count) is clamped because value can be 1.
        CivObj victim = lootable[(int)Mathf.Clamp(Mathf.Floor(UnityEngine.Random.value * lootable.Count), 0, lootable.Count - 1)];
        // Up to 999 units are taken, but never more than the whole units the victim owns.
        float amount = Mathf.Floor(UnityEngine.Random.value * 1000);

        amount = Math.Min(amount, Mathf.Floor(victim.owned));
        if (amount > 0) {
            if (Settings.Language == "English") gameLog(amount + " " + victim.getQtyName((int)amount) + " stolen by " + attacker.getQtyName((int)attacker.owned));
            else gameLog(victim.getQtyName((int)amount) + " " + Loc.L("Stolen_2") + " " + attacker.getQtyName((int)attacker.owned));
        }
        victim.owned -= amount;
        // Emptying the target drives away up to lootFatigue of the attackers, and then one more
        // attacker is always removed, never going below 0.
        if (victim.owned <= 0) {
            float die = Mathf.Ceil(attacker.owned * UnityEngine.Random.value * attacker.lootFatigue);
            attacker.owned -= die;
        }
        if (--attacker.owned < 0) attacker.owned = 0;
        updateResourceTotals();
    }

    public virtual void doSack(CivObj attacker)
    {
        // Picks a random sackable entry, clamped like doLoot; sackable must be non-empty.
        CivObj victim = sackable[(int)Mathf.Clamp(Mathf.Floor(UnityEngine.Random.value * sackable.Count), 0, sackable.Count - 1)];
        string killmethod = "burned";

        // Destroying one building frees one unit of land.
        if (victim.owned > 0) {
            victim.owned--;
            civData["freeLand"].owned++;
            if (Settings.Language == "English") gameLog(victim.getQtyName(1) + " " + killmethod + " by " + attacker.getQtyName((int)attacker.owned));
        } else {
            float die = Mathf.Ceil(attacker.owned * UnityEngine.Random.value * 0);
            attacker.owned -= die;
        }
        // One attacker is removed per sack, never going below 0.
        if (--attacker.owned < 0) attacker.owned = 0;
        updateRequirements(victim);
        updateResourceTotals();
        updatePopulation();
    }

    /// <summary>
    /// A 30% chance of slaughter, 30% of loot and 40% of sack. attacker must be a CivObj or the
    /// cast throws.
    /// </summary>
    public virtual void doHavoc(object attacker)
    {
        float decision = UnityEngine.Random.value;
        
        if (decision < 0.3f)
            doSlaughter((CivObj)attacker);
        else if (decision < 0.6f)
            doLoot((CivObj)attacker);
        else
            doSack((CivObj)attacker);
    }

    public virtual void doLabourers()
    {
        CivObj[] matsUsed = { civData["food"], civData["wood"], civData["stone"], civData["skins"], civData["herbs"], civData["ore"], civData["leather"], civData["metal"], civData["piety"] };
        // Nothing happens unless a wonder is being built.
        if (!wonder.building) return;
        // On completion, labourers and their sick return to unemployed, and wonder.completed is
        // set; wonderBonus is what resets the wonder afterwards.
        if (wonder.progress >= 100) {
            civData["unemployed"].owned += civData["labourer"].owned;
            civData["unemployed"].ill += civData["labourer"].ill;
            civData["labourer"].owned = 0;
            civData["labourer"].ill = 0;
            updatePopulation();
            WonderProgressLimit.gameObject.SetActive(false);
            wonder.completed = true;
            Menu.Achievement("firstwonder", 100);
        } else {
            // Each working labourer uses one unit of each of the nine materials, so the amount is
            // limited by the scarcest material and by the labourer count.
            int amountused = (int)civData["labourer"].owned;
            int i;
            for (i = 0; i < matsUsed.Length; i++) amountused = (int)Math.Min((float)amountused, matsUsed[i].owned);
            
            for (i = 0; i < matsUsed.Length; i++) matsUsed[i].owned -= amountused;

            // Progress gains amountused / (1e6 × 1.5^total) per call, and debug builds go 100000
            // times faster. For example, with total 0, 1000 labourers add 0.001, and with total 2
            // they add about 0.00044.
            if (UnityEngine.Debug.isDebugBuild) wonder.progress += (float)((float)amountused / ((1E+06f * Math.Pow(1.5, wonder.total))) * 100000);
            else wonder.progress += (float)((float)amountused / ((1E+06f * Math.Pow(1.5, wonder.total))));
            // The limit notice shows when some labourers are idle for lack of material or when
            // there are none.
            WonderProgressLimit.gameObject.SetActive(amountused < civData["labourer"].owned || civData["labourer"].owned == 0);
            updateWonderLimited();
        }

        updateWonder();
    }

    /// <summary>
    /// The flag is read and cleared by doMobs, which then skips the counter and the random chance.
    /// </summary>
    public virtual void ForceMob()
    {
        ForceMobAttack = true;
    }

    public virtual int doMobs()
    {
        string mobType = null;
        float mobRng;
        int attackingPop, attackingSize;
        string AttackString;

        // The counter only runs while anyone is alive, counting zombies.
        if ((population.current + Zombies) > 0) AttackCounter++;
        // && binds tighter than ||, so a forced attack skips every other condition.
        if ((population.current + Zombies) > 0 && AttackCounter > 300 &&
            !raiding.raiding || object.Equals(ForceMobAttack, true)) {
            // After 300 counts, with no raid in progress, an attack has a 1 in 600 chance on each
            // call.
            if (600 * UnityEngine.Random.value < 1 || object.Equals(ForceMobAttack, true)) {
                AttackCounter = 0;
                mobType = "wolf";
                // Wolves are the default. At 10000 or more, a roll above 0.5 brings barbarians,
                // above 0.2 bandits, and below that wolves stay; from 1000 there is a 50% chance
                // of bandits.
                if ((population.current + Zombies) >= 10000) {
                    mobRng = UnityEngine.Random.value;
                    if (mobRng > 0.5f)
                        mobType = "barbarian";
                    else if (mobRng > 0.2f)
                        mobType = "bandit";
                } else if ((population.current + Zombies) >= 1000 && UnityEngine.Random.value > 0.5f) mobType = "bandit";
                ForceMobAttack = false;
                AttackString = null;

                // The size is a random share of about 1% of the population, rounded up. For
                // example, 5000 gives 50, and a value of 0.3 gives 15. Size 0 returns early, which
                // also skips the combat step for this call.
                attackingPop = (int)((population.current + Zombies) / 100 * 1);
                attackingSize = (int)Mathf.Ceil(attackingPop * UnityEngine.Random.value);
                if (attackingSize == 0) {
                    return attackingSize; //0
                }
                civData[mobType].owned += attackingSize;
                AttackString = prettify(attackingSize) + " " + civData[mobType].getQtyName(attackingSize) + " attacked";
                gameLog(AttackString);
                if (attackingSize > 0 && ActivePane != "conquest") ConquestNotification.SetActive(true);
            }
        }
        // Each enemy group at home fights player units at its place, falls back to the party, and
        // with no player units wins outright. onWin can run once for each surviving combatant, and
        // attrition above 0 wipes out both sides.
        getCombatants("home", "enemy").ForEach(delegate(CivObj attacker) {
            if (attacker.owned <= 0)
                return;
            List<CivObj> combatants = getCombatants(attacker.place, "player");
            if (combatants.Count == 0) combatants = getCombatants("party", "player");
            if (combatants.Count == 0) attacker.onWin();
            else combatants.ForEach(delegate(CivObj combatant) {
                doFight(attacker, combatant);
                if (doAttritions(attacker, combatant) > 0) {
                    attacker.owned = 0;
                    combatant.owned = 0;
                } else if (attacker.owned > 0)
                    attacker.onWin();
            });
        });
        return 0;
    }

    public virtual void TheTest()
    {
    }

    public virtual void ShowGuild()
    {
    }
}

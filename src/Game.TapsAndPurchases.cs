/*
 * Drives the tap and purchase side of the interface. ChangeIncrement stores the bulk-buy amount,
 * marks the chosen increment tab, reveals tabs by population cap and refreshes whichever pane is
 * active. updatePopulationUI derives the civilization size label and banner, colors the military
 * rows and prices worker purchases from food; unless the tap pane is active it finishes with
 * updateWonderButtons and updateHappiness. increment handles one tap on a basic resource: it
 * applies upgrade multipliers, rolls for a special material, caps the total and plays feedback.
 * Smaller helpers format names, map deity domain ids, and refresh the upgrades, happiness and
 * wonder panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityScript.Lang;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Increment is the shared bulk amount that updatePopulationUI later reads to size worker
    /// purchases. This method only sets state and UI; it does not validate Amount.
    /// </summary>
    public virtual void ChangeIncrement(int Amount)
    {
        Increment = Amount;

        // All five tab groups are re-enabled first, so that afterwards only the group matching
        // Amount is non-interactable, which marks the current choice.
        foreach (Button tab in TopTabs1)
            tab.interactable = true;

        foreach (Button tab in TopTabs10)
            tab.interactable = true;

        foreach (Button tab in TopTabs100)
            tab.interactable = true;

        foreach (Button tab in TopTabs1000)
            tab.interactable = true;

        foreach (Button tab in TopTabs10000)
            tab.interactable = true;

        if (Amount == 1)
        {
            foreach (Button tab in TopTabs1)
                tab.interactable = false;
        }
        else
        {
            if (Amount == 10)
            {
                foreach (Button tab in TopTabs10)
                    tab.interactable = false;
            }
            else
            {
                if (Amount == 100)
                {
                    foreach (Button tab in TopTabs100)
                        tab.interactable = false;
                }
                else
                {
                    if (Amount == 1000)
                    {
                        foreach (Button tab in TopTabs1000)
                            tab.interactable = false;
                    }
                    else
                    {
                        // Any Amount other than 1, 10, 100 or 1000 reaches this branch and
                        // disables the 10000 tabs.
                        foreach (Button tab in TopTabs10000)
                            tab.interactable = false;
                    }
                }
            }
        }

        // Visibility is tiered by population.cap: below 100 no tabs, below 400 the 1 and 10 tabs,
        // below 4000 up to 100, below 40000 up to 1000, otherwise all five. For example, cap 500
        // shows the 1, 10 and 100 tabs.
        if (population.cap < 100)
        {
            foreach (Button tab in TopTabs1)
                tab.gameObject.SetActive(false);

            foreach (Button tab in TopTabs10)
                tab.gameObject.SetActive(false);

            foreach (Button tab in TopTabs100)
                tab.gameObject.SetActive(false);

            foreach (Button tab in TopTabs1000)
                tab.gameObject.SetActive(false);

            foreach (Button tab in TopTabs10000)
                tab.gameObject.SetActive(false);
        }
        else
        {
            if (population.cap < 400)
            {
                foreach (Button tab in TopTabs1)
                    tab.gameObject.SetActive(true);

                foreach (Button tab in TopTabs10)
                {
                    tab.gameObject.SetActive(true);
                    // The last visible tab gets the rounded bottom-right sprite and earlier ones
                    // are set back to square, so the rounded corner moves along as more tabs
                    // appear.
                    tab.gameObject.GetComponent<Image>().sprite = ButtonRoundBottomRight;
                }

                foreach (Button tab in TopTabs100)
                    tab.gameObject.SetActive(false);

                foreach (Button tab in TopTabs1000)
                    tab.gameObject.SetActive(false);

                foreach (Button tab in TopTabs10000)
                    tab.gameObject.SetActive(false);
            }
            else
            {
                if (population.cap < 4000)
                {
                    foreach (Button tab in TopTabs1)
                        tab.gameObject.SetActive(true);

                    foreach (Button tab in TopTabs10)
                    {
                        tab.gameObject.SetActive(true);
                        tab.gameObject.GetComponent<Image>().sprite = ButtonSquare;
                    }

                    foreach (Button tab in TopTabs100)
                    {
                        tab.gameObject.SetActive(true);
                        tab.gameObject.GetComponent<Image>().sprite = ButtonRoundBottomRight;
                    }

                    foreach (Button tab in TopTabs1000)
                        tab.gameObject.SetActive(false);

                    foreach (Button tab in TopTabs10000)
                        tab.gameObject.SetActive(false);
                }
                else
                {
                    if (population.cap < 40000)
                    {
                        foreach (Button tab in TopTabs1)
                            tab.gameObject.SetActive(true);

                        foreach (Button tab in TopTabs10)
                        {
                            tab.gameObject.SetActive(true);
                            tab.gameObject.GetComponent<Image>().sprite = ButtonSquare;
                        }

                        foreach (Button tab in TopTabs100)
                        {
                            tab.gameObject.SetActive(true);
                            tab.gameObject.GetComponent<Image>().sprite = ButtonSquare;
                        }

                        foreach (Button tab in TopTabs1000)
                        {
                            tab.gameObject.SetActive(true);
                            tab.gameObject.GetComponent<Image>().sprite = ButtonRoundBottomRight;
                        }

                        foreach (Button tab in TopTabs10000)
                            tab.gameObject.SetActive(false);
                    }
                    else
                    {
                        foreach (Button tab in TopTabs1)
                            tab.gameObject.SetActive(true);

                        foreach (Button tab in TopTabs10)
                        {
                            tab.gameObject.SetActive(true);
                            tab.gameObject.GetComponent<Image>().sprite = ButtonSquare;
                        }

                        foreach (Button tab in TopTabs100)
                        {
                            tab.gameObject.SetActive(true);
                            tab.gameObject.GetComponent<Image>().sprite = ButtonSquare;
                        }

                        foreach (Button tab in TopTabs1000)
                        {
                            tab.gameObject.SetActive(true);
                            tab.gameObject.GetComponent<Image>().sprite = ButtonSquare;
                        }

                        // At the top tier the 10000 tabs are shown and their sprite is left as it
                        // is.
                        foreach (Button tab in TopTabs10000)
                            tab.gameObject.SetActive(true);
                    }
                }
            }
        }

        // The active pane's buttons are refreshed so the amounts they show follow the new
        // Increment; other panes are not touched.
        if (ActivePane == "buildings")
            updateBuildingButtons();
        else
        {
            if (ActivePane == "population")
            {
                updateJobButtons();
                updatePopulationUI();
            }
            else
            {
                if (ActivePane == "conquest")
                    updatePartyButtons();
            }
        }
    }
    
    public virtual void updatePopulationUI()
    {
        civType = GetCivSize(population.current).name;
        // A size change is logged only when a previous size is known, which skips the first call,
        // and only in English. LastCivSize is updated right after, so each change is logged once.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(LastCivSize, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(LastCivSize, GetCivSize(population.current)) && Settings.Language == "English")
            gameLog(((CivName + " is now a ") + civType));
        LastCivSize = GetCivSize(population.current);
        // These overrides change only civType. The banner below calls GetCivSize directly, so it
        // never shows Ghost Town or Necropolis.
        if (population.current == 0 && population.cap >= 1000)
            civType = "Ghost Town";
        // Necropolis needs at least 1000 zombies and at least twice the population, for example
        // 1000 zombies against 500 people. It is checked after Ghost Town, so it wins when both
        // apply.
        if (Zombies >= 1000 && Zombies >= 2 * population.current)
            civType = "Necropolis";
        TapBannerTitle.text = GetProperCivName(population.current, CivName);
        TapBannerRuler.text = GetProperRulerName(Menus.PlayerName, YourCrew.Tag);
        // On the tap pane only the banner is refreshed. The rows, the wonder buttons and happiness
        // are skipped.
        if (ActivePane == "tap")
            return;
        // Every military row follows the same pattern. Without its training building, the top
        // shows the unit's effect text in red. With the building, it shows the limit, in red once
        // owned reaches it.
        if (civData["barracks"].owned == 0)
        {
            Rows["soldier"].Top.color = DarkRed;
            Rows["soldier"].Top.text = civData["soldier"].effectText().ToUpper();
        }
        else
        {
            if (civData["soldier"].owned >= civData["soldier"].limit())
            {
                Rows["soldier"].Top.color = DarkRed;
                Rows["soldier"].Top.text = civData["soldier"].limit() + " max";
            }
            else
            {
                Rows["soldier"].Top.color = DarkTitle;
                Rows["soldier"].Top.text = civData["soldier"].limit() + " max";
            }
        }
        if (civData["range"].owned == 0)
        {
            Rows["archer"].Top.color = DarkRed;
            Rows["archer"].Top.text = civData["archer"].effectText().ToUpper();
        }
        else
        {
            if (civData["archer"].owned >= civData["archer"].limit())
            {
                Rows["archer"].Top.color = DarkRed;
                Rows["archer"].Top.text = civData["archer"].limit() + " max";
            }
            else
            {
                Rows["archer"].Top.color = DarkTitle;
                Rows["archer"].Top.text = civData["archer"].limit() + " max";
            }
        }
        if (civData["armory"].owned == 0)
        {
            Rows["knight"].Top.color = DarkRed;
            Rows["knight"].Top.text = civData["knight"].effectText().ToUpper();
        }
        else
        {
            if (civData["knight"].owned >= civData["knight"].limit())
            {
                Rows["knight"].Top.color = DarkRed;
                Rows["knight"].Top.text = civData["knight"].limit() + " max";
            }
            else
            {
                Rows["knight"].Top.color = DarkTitle;
                Rows["knight"].Top.text = civData["knight"].limit() + " max";
            }
        }
        if (civData["cave"].owned == 0)
        {
            Rows["dragon"].Top.color = DarkRed;
            Rows["dragon"].Top.text = civData["dragon"].effectText().ToUpper();
        }
        else
        {
            if (civData["dragon"].owned >= civData["dragon"].limit())
            {
                Rows["dragon"].Top.color = DarkRed;
                Rows["dragon"].Top.text = civData["dragon"].limit() + " max";
            }
            else
            {
                Rows["dragon"].Top.color = DarkTitle;
                Rows["dragon"].Top.text = civData["dragon"].limit() + " max";
            }
        }
        Rows["house"].Top.text = civData["house"].effectText().ToUpper();
        if (ActivePane == "population")
        {
            // The unemployed menu stays visible when nobody is alive, as long as specialists are
            // enabled.
            if (population.current > 0 || Boo.Lang.Runtime.RuntimeServices.ToBool(SpecialistsEnabled))
                PopulationUnemployedMenu.SetActive(true);
            else
                PopulationUnemployedMenu.SetActive(false);
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(SpecialistsEnabled))
                PopulationCategoryTabsMenu.SetActive(true);
            else
                PopulationCategoryTabsMenu.SetActive(false);
            ResourceSickValue.text = population.totalSick.ToString();
            ResourceCatsValue.text = civData["cat"].owned.ToString();
            // maximum is how many workers can be bought now: the smaller of free housing and what
            // food affords according to logSearchFn, never below 0. For example, cap 50, current
            // 40 and food for 25 give 10.
            int maximum = Math.Max(0, Math.Min(population.cap - population.current, logSearchFn(calcWorkerCost, (int)civData["food"].owned)));
            int buy = Increment;
            if (Increment > maximum)
                buy = maximum;
            // buy is Increment capped at maximum but never below 1. With maximum 0 the row still
            // shows +1, and the button below is disabled because 1 exceeds 0.
            if (buy == 0)
                buy = 1;
            RowData row = Rows["unemployed"];
            if (population.current == population.cap)
                PurchaseRowPopulationTopValue.color = DarkRed;
            else
                PurchaseRowPopulationTopValue.color = DarkTitle;
            PurchaseRowPopulationTopValue.text = ((((" " + Mathf.Floor((float)population.cap).ToString()) + " ") + Loc.L("max").ToLower()));
            // The price text and the button are refreshed only when HandleDuration returns false;
            // otherwise they keep their previous state.
            if (!HandleDuration(civData["unemployed"]))
            {
                row.ReqAmounts[0].color = ResourceNameColor;
                if (buy <= maximum)
                    row.PurchaseButtonP.interactable = true;
                else
                {
                    row.PurchaseButtonP.interactable = false;
                    // The food cost turns red only when food is short. A button disabled only for
                    // lack of housing keeps the normal cost color.
                    if (Mathf.Round((float)calcWorkerCost(buy, population.current)) > civData["food"].owned)
                        row.ReqAmounts[0].color = LightRed;
                }
                row.PurchaseValuePText.text = "+" + buy;
                ResizeValueText(row.Obj, row.PurchaseValuePText);
                row.ReqAmounts[0].text = "-" + Mathf.Round((float)calcWorkerCost(buy, population.current));
            }
            updateJobButtons();
        }
        else
        {
            if (ActivePane == "conquest")
                updatePartyButtons();
        }
        updateWonderButtons();
        updateHappiness();
    }
    
    /// <summary>
    /// Word order depends on the language. English and German put the size between both description
    /// phrases and CivName, French and Spanish drop the first phrase, and every other language uses
    /// CivName followed by the size in parentheses.
    /// </summary>
    public virtual string GetProperCivName(int Population, string CivName)
    {
        if (Settings.Language == "English" || Settings.Language == "German")
            return Loc.L("CivDescription_1") + " " + GetCivSize(Population).name + " " + Loc.L("CivDescription_2") + " " + CivName;
        else
        {
            if (Settings.Language == "French" || Settings.Language == "Spanish")
                return GetCivSize(Population).name + " " + Loc.L("CivDescription_2") + " " + CivName;
            else
                return CivName + " (" + GetCivSize(Population).name + ")";
        }
    }
    
    public virtual string GetProperRulerName(string RulerName, string ClanTag)
    {
        // A non-empty tag is wrapped in parentheses and placed straight before the ruler name,
        // with no space. An empty tag adds nothing.
        if (ClanTag != string.Empty && ClanTag != null)
            ClanTag = ((("(" + ClanTag) + ")"));
        return Loc.L("CivRuler_1") + " " + ClanTag + RulerName;
    }
    
    /// <summary>
    /// The base size is 42 for every text length. The unemployed row gets 4 points more (46), and
    /// unit rows outside the party get 8 fewer (34).
    /// </summary>
    public virtual void ResizeValueText(CivObj Obj, Text T)
    {
        int fSize;
        if (Extensions.get_length(T.text) <= 3)
            fSize = 42;
        else
        {
            if (Extensions.get_length(T.text) <= 4)
                fSize = 42;
            else
                fSize = 42;
        }
        if (Obj.id == "unemployed")
            fSize = fSize + 4;
        else
        {
            if (Obj.type == "unit" && Obj.place != "party")
                fSize = fSize - 8;
        }
        T.fontSize = fSize;
    }
    
    /// <summary>
    /// Maps the four known deity domain display names to lowercase ids and returns any other value
    /// unchanged. idToType below reverses the same four pairs.
    /// </summary>
    [Boo.Lang.DuckTyped]
    public virtual object typeToId(object deityType)
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deityType, "Battle"))
            return "battle";
        else
        {
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deityType, "Cats"))
                return "cats";
            else
            {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deityType, "the Fields"))
                    return "fields";
                else
                {
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deityType, "the Underworld"))
                        return "underworld";
                    else
                        return deityType;
                }
            }
        }
    }
    
    [Boo.Lang.DuckTyped]
    public virtual object idToType(object domainId)
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(domainId, "battle"))
            return "Battle";
        else
        {
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(domainId, "cats"))
                return "Cats";
            else
            {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(domainId, "fields"))
                    return "the Fields";
                else
                {
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(domainId, "underworld"))
                        return "the Underworld";
                    else
                        return domainId;
                }
            }
        }
    }
    
    public virtual void updateUpgrades()
    {
        // The unemployed conquest counter is shown only once standard is owned.
        UnemployedConquestValue.transform.parent.gameObject.SetActive((civData["standard"].owned > 0));
        // tally is shared by every UpdateRowAction call over upgradeData. Its final count is shown
        // as the number of upgrades purchased.
        RowUpdateState tally = new RowUpdateState();
        tally.count = 0;
        tally.first = true;
        // The row updater writes into the shared tally. The first flag is set but not read
        // here.
        this.upgradeData.ForEach(new UpdateRowAction(this, tally).Invoke);
        UpgradesPurchasedValue.text = tally.count.ToString();
        if (civData["trade"].owned > 0)
            TradeBulkResources.SetActive(true);
        else
            TradeBulkResources.SetActive(false);
        // The purchase rows appear only when trade is owned and Menus.UnibillIsReady. Otherwise
        // every row is hidden, together with TradeAdsRemoved.
        if (civData["trade"].owned > 0 && Menus.UnibillIsReady)
        {
            IEnumerator iterator = UnityRuntimeServices.GetEnumerator(IAPRows);
            while (iterator.MoveNext())
            {
                object current = iterator.Current;
                // Elements that are not already RowData are coerced before the cast, so the loop
                // relies on every element converting.
                if (!(current is RowData))
                    current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(RowData));
                RowData iAPRow = (RowData)current;
                iAPRow.Row.gameObject.SetActive(true);
                UnityRuntimeServices.Update(iterator, iAPRow);
            }
            TradeAdsRemoved.SetActive(true);
        }
        else
        {
            IEnumerator iterator0 = UnityRuntimeServices.GetEnumerator(IAPRows);
            while (iterator0.MoveNext())
            {
                object current0 = iterator0.Current;
                if (!(current0 is RowData))
                    current0 = Boo.Lang.Runtime.RuntimeServices.Coerce(current0, typeof(RowData));
                RowData iAPRow0 = (RowData)current0;
                iAPRow0.Row.gameObject.SetActive(false);
                UnityRuntimeServices.Update(iterator0, iAPRow0);
            }
            TradeAdsRemoved.SetActive(false);
        }
    }
    
    public virtual void updateHappiness()
    {
        string h = null;
        Color32 color = default(Color32);
        // With no population, Happiness is reset to 1, which falls in the Content band.
        if (population.current < 1)
            Happiness = 1;
        // The icon tint is reset to white on each call. Only the Angry band tints it red.
        ResourceHappinessImage.color = UnityEngine.Color.white;
        int happinessId = default(int);
        // Bands use strict greater-than: above 1.4 Blissful, above 1.2 Happy, above 0.8 Content,
        // above 0.6 Unhappy, otherwise Angry. For example, 1.3 gives id 1, while exactly 1.2 gives
        // id 2.
        if (Happiness > 1.4f)
        {
            happinessId = 0;
            h = "Blissful";
            color = new Color32(89, 229, 95, 255);
        }
        else
        {
            if (Happiness > 1.2f)
            {
                happinessId = 1;
                h = "Happy";
                color = new Color32(89, 229, 95, 255);
            }
            else
            {
                if (Happiness > 0.8f)
                {
                    happinessId = 2;
                    h = "Content";
                    color = ResourceValueColor;
                }
                else
                {
                    if (Happiness > 0.6f)
                    {
                        happinessId = 3;
                        h = "Unhappy";
                        color = LightRed;
                        // The tutorial trigger fires on every update while the civilization is
                        // Unhappy.
                        TutorialTrigger("Unhappy");
                    }
                    else
                    {
                        happinessId = 4;
                        h = "Angry";
                        color = new Color32(255, 0, 0, 255);
                        ResourceHappinessImage.color = new UnityEngine.Color(1f, 0.5f, 0.5f);
                    }
                }
            }
        }
        // The visible label is localized from happiness_ plus the numeric id, so the ids 0 to 4
        // must match the localization keys.
        ResourceHappinessValue.text = Loc.L(("happiness_" + happinessId)).ToUpper();
        ResourceHappinessValue.color = color;
    }
    
    public virtual void updateWonder()
    {
        // Nothing is updated unless the buildings pane is shown.
        if (ActivePane != "buildings")
            return;
        // The building and completed flags select the state: not started shows the start menu, in
        // progress shows the labourer row and progress, and building plus completed shows the
        // completion menu.
        StartWonderMenu.SetActive((!wonder.building && !wonder.completed));
        LabourerRow.SetActive((wonder.building && !wonder.completed));
        WonderProgressText.SetActive(LabourerRow.active);
        WonderProgressBar.SetActive(LabourerRow.active);
        if (wonder.building && !wonder.completed)
        {
            ((UnemployedWonderValue.gameObject.transform.parent).gameObject).SetActive(true);
            // progress is a percentage; 45 becomes an x scale of 0.45 on the fill bar.
            float progressPercent = wonder.progress / 100f;
            Vector3 scale = WonderBarFill.localScale;
            scale.x = progressPercent;
            WonderBarFill.localScale = scale;
        }
        else
            ((UnemployedWonderValue.gameObject.transform.parent).gameObject).SetActive(false);
        WonderCompletedMenu.SetActive((wonder.building && wonder.completed));
        if (WonderCompletedMenu.activeSelf)
        {
            // Resources that already have a nonzero wonder amount are hidden from the choice menu.
            // This method does not show them again.
            if (wonder.food > 0)
                ChooseWonderFood.SetActive(false);
            if (wonder.wood > 0)
                ChooseWonderWood.SetActive(false);
            if (wonder.stone > 0)
                ChooseWonderStone.SetActive(false);
            if (wonder.skins > 0)
                ChooseWonderSkins.SetActive(false);
            if (wonder.herbs > 0)
                ChooseWonderHerbs.SetActive(false);
            if (wonder.ore > 0)
                ChooseWonderOre.SetActive(false);
            if (wonder.leather > 0)
                ChooseWonderLeather.SetActive(false);
            if (wonder.metal > 0)
                ChooseWonderMetal.SetActive(false);
            if (wonder.piety > 0)
                ChooseWonderPiety.SetActive(false);
        }
        (((WonderChosenValue.gameObject.transform.parent).gameObject)).SetActive((!wonder.building && wonder.completed));
    }
    
    public virtual void increment(string objId)
    {
        TutorialTrigger("BasicResource");
        CivObj resource = civData[objId];
        // Gain per tap is the base increment times (1 + 9 per civilservice + 40 per feudalism).
        // For example, increment 1 with civilservice 1 gives 10; with feudalism 1 as well it gives
        // 50.
        float ownedAmount = resource.increment + (resource.increment * 9 * civData["civilservice"].owned) + (resource.increment * 40 * civData["feudalism"].owned);
        resource.owned = resource.owned + ownedAmount;
        AddXP(1);
        PlayCreateSound(CreateClips);
        float specialMaterialChance = resource.specialChance;
        // ForceSpecialResource guarantees one special find and is cleared at once, so it applies
        // to a single tap.
        if (ForceSpecialResource)
        {
            specialMaterialChance = 1;
            ForceSpecialResource = false;
        }
        // The special roll needs a nonzero chance and an existing special material entry. Flensing
        // for food and macerating for stone each add 0.1 to the chance.
        if (specialMaterialChance != 0 && !string.IsNullOrEmpty(resource.specialMaterial) && civData[resource.specialMaterial] != null)
        {
            if (resource == civData["food"] && civData["flensing"].owned > 0)
                specialMaterialChance = specialMaterialChance + 0.1f;
            if (resource == civData["stone"] && civData["macerating"].owned > 0)
                specialMaterialChance = specialMaterialChance + 0.1f;
            if (UnityEngine.Random.value < specialMaterialChance)
            {
                CivObj specialMaterialObj = civData[resource.specialMaterial];
                // The special amount is the increment times (1 + 9 per guilds), so increment 1
                // with guilds 1 gives 10. It is added before the cap check below.
                float amount = resource.increment * (1 + 9 * civData["guilds"].owned);
                specialMaterialObj.owned = specialMaterialObj.owned + amount;
                // Only English logs the material name and the activity. French logs the amount
                // with a localized phrase, and other languages log localized text without the
                // amount. Outside English, objIds other than food, wood and stone log nothing.
                if (Settings.Language == "English")
                {
                    SpecialResourceName = specialMaterialObj.getQtyName((int)amount);
                    gameLog((((("Found " + specialMaterialObj.getQtyName((int)amount)) + " while ") + resource.activity)));
                }
                else
                {
                    if (Settings.Language == "French")
                    {
                        if (objId == "food")
                            gameLog(((amount + " ") + Loc.L("activity_food_2")));
                        else
                        {
                            if (objId == "wood")
                                gameLog(((amount + " ") + Loc.L("activity_wood_2")));
                            else
                            {
                                if (objId == "stone")
                                    gameLog(((amount + " ") + Loc.L("activity_stone_2")));
                            }
                        }
                    }
                    else
                    {
                        if (objId == "food")
                            gameLog(((Loc.L("activity_1") + " ") + Loc.L("activity_food_2")));
                        else
                        {
                            if (objId == "wood")
                                gameLog(((Loc.L("activity_1") + " ") + Loc.L("activity_wood_2")));
                            else
                            {
                                if (objId == "stone")
                                    gameLog(((Loc.L("activity_1") + " ") + Loc.L("activity_stone_2")));
                            }
                        }
                    }
                }
                TutorialTrigger("SpecialResource");
            }
        }
        // The cap applies only to the tapped resource. The special material is not clamped here.
        if (resource.owned > resource.limit())
            resource.owned = resource.limit();
        if (ownedAmount > (resource.limit() - resource.owned))
            ownedAmount = resource.limit() - resource.owned;
        PlusThing((int)ownedAmount);
        // Resources that have a building sprite entry also run its animation as a coroutine.
        if (BuildingSpriteDictionary.ContainsKey(resource.id))
            StartCoroutine(HandleBuildingSprite(BuildingSpriteDictionary[resource.id], 1));
        // Totals are refreshed last, so they reflect the capped amount and any special material.
        updateResourceTotals();
    }

    /// <summary>
    /// Both short overloads forward to the three-argument doPurchase with false; this one buys a
    /// single unit.
    /// </summary>
    public virtual void doPurchase(CivObj Obj)
    {
        doPurchase(Obj, 1, false);
    }

    public virtual void doPurchase(CivObj purchaseObj, int num)
    {
        doPurchase(purchaseObj, num, false);
    }
}

/*
 * Refreshes the game's on-screen state from civData, population, wonder and saved flags, and
 * resets a run on prestige. updateResourceTotals is the main refresh pass. It colors and formats
 * resource counts and calls ShowNet for food, wood and stone. It also refreshes row values,
 * handles the crew, trader, tutorial and one-time popup checks, and ends by recomputing population
 * through updatePopulation. HandleDuration drives a single row's timer display and tells its
 * caller whether a timer is showing. BuildingsPrestigeConfirm is reached only through the popup
 * opened by BuildingsPrestige; it resets owned counts, timers and run counters and then saves.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Game.
/// </summary>
public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Returns true only while the row has a duration bar and the object's Duration() is positive,
    /// after drawing the bar, counter and purchase button for the running timer. It returns false,
    /// and hides the timer widgets where it reaches them, when there is no bar or no running timer.
    /// </summary>
    public virtual bool HandleDuration ( CivObj purchaseObj )
    {
        // The Rows entry for this id must already exist, as made by AddToRowDictionary.
        RowData row = Rows[ purchaseObj.id ];
        if ( ( row.DurationBar == null ) )
            return false;
        else
        if ( purchaseObj.Duration() > 0 ) {
            // The video look applies only to the rewarded-video object when more than 30 seconds
            // remain and less than 60 seconds have elapsed, since Duration() > DurationTotal - 60
            // means elapsed < 60.
            if ( ( purchaseObj == RewardedVideoObject ) && ( purchaseObj.Duration() > 30 ) && ( purchaseObj.Duration() > ( purchaseObj.DurationTotal - 60 ) ) ) {
                (row.DurationGold).transform.localScale = new Vector3( 2f , 1.3f , 1 );
                row.DurationGold.sprite = DurationVideoIcon;
                // The price text is cleared here, so the video branch shows only the icon.
                row.PurchaseValuePText.text = string.Empty;
                row.PurchaseButtonP.image.sprite = ButtonVideo;
            }
            else {
                (row.DurationGold).transform.localScale = ( Vector3.one * 1 );
                row.DurationGold.sprite = DurationGoldIcon;
                row.PurchaseValuePText.text = purchaseObj.DurationCost.ToString();
                row.PurchaseButtonP.image.sprite = ButtonGold;
            }
            ( ( row.DurationGold ).transform.parent ) .gameObject .SetActive ( true );
            row.DurationBar .SetActive ( true );
            row.Requirements .SetActive ( false );
            ( row.DurationCounter ) .gameObject .SetActive ( true );
            // Upgrade rows swap their purchase icon for the price text while a timer runs.
            if ( row.Obj.type == "upgrade" ) {
                ( row.PurchaseButtonIcon ) .gameObject .SetActive ( false );
                ( row.PurchaseValuePText ) .gameObject .SetActive ( true );
            }
            var tDurationCurrent = purchaseObj.Duration();
            var dTotal = purchaseObj.DurationTotal;
            int secondsLeft;
            int days;
            int hours;
            int minutes;
            int seconds;
            // In offline play the fill is forced to empty and the elapsed-time fraction is not
            // computed.
            if ( Splash.PlayOffline ) {
                var offlineScale = row.DurationFill.localScale;
                offlineScale.x = 0;
                row.DurationFill .localScale = offlineScale;
            }
            else {
                // The fill starts at a minimum of 5 percent and the other 95 percent tracks
                // elapsed time. For example, a total of 100 with 40 left gives 0.05 + 0.6 * 0.95 =
                // 0.62.
                var fillFraction = 0.05f + ( ( dTotal - tDurationCurrent ) * 1f / dTotal) * 0.95f;
                var fillScale = row.DurationFill.localScale;
                fillScale.x = fillFraction;
                row.DurationFill .localScale = fillScale;
            }
            // Breaks the remaining seconds into whole days, hours, minutes and seconds. For 90061
            // seconds this gives 1, 1, 1 and 1, and the label shows "1d 1h".
            secondsLeft = tDurationCurrent;
            days = (int)Mathf.Floor( ( secondsLeft * 1f / 60 / 60 / 24 )  );
            hours = (int)Mathf.Floor( ( secondsLeft * 1f / 60 / 60 - ( days * 24 ) )  );
            minutes = (int)Mathf.Floor( ( secondsLeft * 1f / 60 - days * 24 * 60 - hours * 60 )  );
            seconds = secondsLeft - ( days * 24 * 60 * 60 )  - ( hours * 60 * 60 )  - ( minutes * 60 )  ;
            // Only the two largest nonzero units are shown, so seconds appear only when under a
            // day and an hour.
            if ( days > 0 )
                row.DurationCounter.text = days + "d " + hours + "h" ;
            else
            if ( hours > 0 )
                row.DurationCounter.text = hours + "h " + minutes + "m" ;
            else
            if ( minutes > 0 )
                row.DurationCounter.text = minutes + "m " + seconds + "s" ;
            else
                row.DurationCounter.text = seconds + "s" ;
            // For the first two seconds after a timer starts (elapsed < 2), the button is disabled
            // and the gold icon is drawn at half alpha.
            if ( ( dTotal - tDurationCurrent ) < 2 ) {
                (row.PurchaseButtonP).interactable = ( false );
                var _graphicColor = (row.DurationGold).color;
                _graphicColor.a = 0.5f;
                (row.DurationGold).color =  _graphicColor;
            }
            else {
                (row.PurchaseButtonP).interactable = ( true );
                var _graphicColor = (row.DurationGold).color;
                _graphicColor.a = 1f;
                (row.DurationGold).color =  _graphicColor;
            }
            row.PurchaseValuePText .fontSize = 36;
            return true;
        }
        else {
            ( ( row.DurationGold ).transform.parent ) .gameObject .SetActive ( false );
            row.DurationBar .SetActive ( false );
            row.Requirements .SetActive ( true );
            // DurationCounter is null-checked here before it is hidden.
            if ( row.DurationCounter != null )
                ( row.DurationCounter ) .gameObject .SetActive ( false );
            // Restores the normal round button sprite that the timer branch replaced with the gold
            // or video sprite.
            row.PurchaseButtonP.image.sprite = ButtonRoundRight;
            return false;
        }
    }

    /// <summary>
    /// Refreshes each entry in resourceData through updateBasicRow.
    /// </summary>
    public virtual void updateResourceRows ()
    {
        resourceData.ForEach((elem) => updateBasicRow (elem));
    }

    /// <summary>
    /// Updates purchase rows only for buildings of subtype "normal" or "land". It then, only on the
    /// buildings pane, sets the visibility of the category tabs and the free-land readout.
    /// </summary>
    public virtual void updateBuildingButtons ()
    {
        buildingData .ForEach ( ( elem ) => {
            if ( ( elem.subType == "normal" ) || ( elem.subType == "land" ) ) {
                updatePurchaseRow ( elem );
            }
        }
         );
        if ( ActivePane == "buildings" ) {
            // The whole tab menu depends on masonry. Tab 3 additionally needs "standard", and tab
            // 4 needs "architecture".
            if ( civData[ "masonry" ].owned > 0 ) {
                (BuildingsCategoryTabsMenu) .SetActive ( true );
                if ( civData[ "standard" ].owned > 0 )
                    ( BuildingsCategoryTabs[ 3 ] ) .gameObject .SetActive ( true );
                else
                    ( BuildingsCategoryTabs[ 3 ] ) .gameObject .SetActive ( false );
                if ( ( civData[ "architecture" ].owned > 0 ) && ( civData[ "architecture" ].owned > 0 ) )
                    ( BuildingsCategoryTabs[ 4 ] ) .gameObject .SetActive ( true );
                else
                    ( BuildingsCategoryTabs[ 4 ] ) .gameObject .SetActive ( false );
            }
            else
                (BuildingsCategoryTabsMenu) .SetActive ( false );
            // Free land is drawn red when none is left and near-white otherwise. The count is
            // floored before formatting.
            if ( ! ( civData[ "freeLand" ].owned > 0 ) )
                (ResourceFreeLandValue).color = ( LightRed );
            else
                (ResourceFreeLandValue).color = ( AlmostWhite );
            ResourceFreeLandValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "freeLand" ].owned )  , 100000 );
        }
    }

    /// <summary>
    /// Skips the update when unitData is null.
    /// </summary>
    public virtual void updateJobButtons ()
    {
        if ( ! ( unitData == null ) )
            unitData .ForEach ( ( elem ) => updateHomeRow ( elem ) );
    }

    public virtual void updatePartyButtons ()
    {
        unitData .ForEach ( ( elem ) => updatePartyRow ( elem ) );
    }

    public virtual void updateWonderButtons ()
    {
        unitData .ForEach ( ( elem ) => updateWonderRow ( elem ) );
    }

    /// <summary>
    /// Creates one row per upgrade from the building prefab and places it under a pane chosen by
    /// id. "standard", "trade" and "crew" each get their own pane and icon, and every other upgrade
    /// goes to the upgrades pane.
    /// </summary>
    public virtual void addUpgradeRows ()
    {
        CivObj obj;
        ;
        GameObject rowObj;
        ;
        foreach ( var item in upgradeData ){
            obj = item;
            rowObj = Instantiate ( PurchaseRowBuildingPrefab ) as GameObject;
            // Registers the row first, because the following lines index Rows by obj.id.
            AddToRowDictionary ( obj , rowObj );
            ( Rows[ obj.id ].PurchaseButtonIcon ) .gameObject .SetActive ( true );
            ( Rows[ obj.id ].PurchaseValuePText ) .gameObject .SetActive ( true );
            if ( obj.id == "standard" ) {
                Rows[ obj.id ].PurchaseButtonIcon.sprite = PurchaseIconConquest;
                rowObj.transform.parent = ConquestPanePanel.transform;
            }
            else
            if ( obj.id == "trade" ) {
                Rows[ obj.id ].PurchaseButtonIcon.sprite = PurchaseIconTrade;
                rowObj.transform.parent = TradePanePanel.transform;
            }
            else
            if ( obj.id == "crew" ) {
                Rows[ obj.id ].PurchaseButtonIcon.sprite = PurchaseIconCrew;
                rowObj.transform.parent = CrewPanePanel.transform;
            }
            else {
                Rows[ obj.id ].PurchaseButtonIcon.sprite = PurchaseIconUpgrade;
                rowObj.transform.parent = UpgradesPanePanel.transform;
            }
        }
    }

    /// <summary>
    /// True only when every one of the nine wonder counters, food through piety, is above zero.
    /// </summary>
    public virtual bool HaveAllWonders ()
    {
        return ( ( ( ( ( ( ( ( wonder.food > 0 ) && ( wonder.wood > 0 ) ) && ( wonder.stone > 0 ) ) && ( wonder.skins > 0 ) ) && ( wonder.leather > 0 ) ) && ( wonder.ore > 0 ) ) && ( wonder.metal > 0 ) ) && ( wonder.herbs > 0 ) ) && ( wonder.piety > 0 );
    }

    /// <summary>
    /// Converts a wonder count to a fraction of bonus. Without all wonders each point is worth 0.1;
    /// with all wonders it is 1/6.6666665, about 0.15. For example, 2 points give 0.2 or about 0.3.
    /// </summary>
    public virtual float WonderBoost ( int WonderVal )
    {
        if ( HaveAllWonders() ) {
            return ( WonderVal * 1f / 6.6666665f );
        }
        else {
            return ( WonderVal / 10f );
        }
    }

    /// <summary>
    /// Shows the net per-second rate of the named resource in elem. For food, wood and stone it
    /// also shows that resource's crew bonus badge when there are crew members or that wonder
    /// counter is set. It then refreshes the wonder bonus labels.
    /// </summary>
    public virtual void ShowNet ( UnityEngine.UI.Text elem , string value )
    {
        var netPerSecond = civData[ value ].net;
        // The bonus badge is chosen by comparing elem against the three known net labels. Any
        // other label changes no badge.
        if ( (elem as Component) == NetFood )
            if ( ( CrewMembers > 0 ) || ( wonder.food > 0 ) )
                (ResourceCrewBonusFood)  .gameObject .SetActive ( true );
            else
                (ResourceCrewBonusFood)  .gameObject .SetActive ( false );
        else
        if ( (elem as Component) == NetWood )
            if ( ( CrewMembers > 0 ) || ( wonder.wood > 0 ) )
                (ResourceCrewBonusWood)  .gameObject .SetActive ( true );
            else
                (ResourceCrewBonusWood)  .gameObject .SetActive ( false );
        else
        if ( (elem as Component) == NetStone )
            if ( ( CrewMembers > 0 ) || ( wonder.stone > 0 ) )
                (ResourceCrewBonusStone)  .gameObject .SetActive ( true );
            else
                (ResourceCrewBonusStone)  .gameObject .SetActive ( false );
        // Negative rates turn light red and positive rates green. A rate of exactly zero keeps its
        // current color.
        if ( !( netPerSecond >= 0 ) )
            (elem).color = ( LightRed );
        else
        if ( !( netPerSecond <= 0 ) )
            (elem).color = ( new Color32( 89 , 229 , 95 , 255 ) );
        // Rounds to tenths before the zero test, so a rate of 0.04 hides the label while 1.26
        // shows as 1.3/s.
        netPerSecond = Mathf.Round ( netPerSecond * 10f ) / 10f;
        if ( ( netPerSecond == 0 ) )
            (elem) .gameObject .SetActive ( false );
        else {
            (elem) .gameObject .SetActive ( true );
            elem.text = ConvertToK1WithTenthsAlwaysPresent ( netPerSecond , 10000 ) + "/s" ;
        }
        // Crew bonus is a flat CrewMembers * CrewBonusPercentage that is added to the rounded
        // wonder percentage below.
        var CrewBonusPercent = CrewMembers*CrewBonusPercentage;
        if ( ( wonder.skins > 0 ) ) {
            (ResourceWonderBonusSkins)  .gameObject .SetActive ( true );
            // The wonder boost fraction is scaled to a percentage here without rounding, unlike
            // the crew bonus lines.
            ResourceWonderBonusSkins.text = "+" + ( WonderBoost( wonder.skins ) * 100 )  + "%" ;
        }
        else
            (ResourceWonderBonusSkins)  .gameObject .SetActive ( false );
        if ( ( wonder.leather > 0 ) ) {
            (ResourceWonderBonusLeather)  .gameObject .SetActive ( true );
            ResourceWonderBonusLeather.text = "+" + ( WonderBoost( wonder.leather ) * 100 )  + "%" ;
        }
        else
            (ResourceWonderBonusLeather)  .gameObject .SetActive ( false );
        if ( ( wonder.ore > 0 ) ) {
            (ResourceWonderBonusOre)  .gameObject .SetActive ( true );
            ResourceWonderBonusOre.text = "+" + ( WonderBoost( wonder.ore ) * 100 )  + "%" ;
        }
        else
            (ResourceWonderBonusOre)  .gameObject .SetActive ( false );
        if ( ( wonder.metal > 0 ) ) {
            (ResourceWonderBonusMetal)  .gameObject .SetActive ( true );
            ResourceWonderBonusMetal.text = "+" + ( WonderBoost( wonder.metal ) * 100 )  + "%" ;
        }
        else
            (ResourceWonderBonusMetal)  .gameObject .SetActive ( false );
        if ( ( wonder.herbs > 0 ) ) {
            (ResourceWonderBonusHerbs)  .gameObject .SetActive ( true );
            ResourceWonderBonusHerbs.text = "+" + ( WonderBoost( wonder.herbs ) * 100 )  + "%" ;
        }
        else
            (ResourceWonderBonusHerbs)  .gameObject .SetActive ( false );
        if ( ( wonder.piety > 0 ) ) {
            (ResourceWonderBonusPiety)  .gameObject .SetActive ( true );
            ResourceWonderBonusPiety.text = "+" + ( WonderBoost( wonder.piety ) * 100 )  + "%" ;
        }
        else
            (ResourceWonderBonusPiety)  .gameObject .SetActive ( false );
        // Example: 2 crew members at a percentage of 5 plus wonder.food of 1 without all wonders
        // gives 10 + 10, shown as "+20%".
        ResourceCrewBonusFood.text = "+" + ( CrewBonusPercent + Mathf.Round ( WonderBoost( wonder.food ) * 100 )  )  + "%" ;
        ResourceCrewBonusWood.text = "+" + ( CrewBonusPercent + Mathf.Round ( WonderBoost( wonder.wood ) * 100 )  )  + "%" ;
        ResourceCrewBonusStone.text = "+" + ( CrewBonusPercent + Mathf.Round ( WonderBoost( wonder.stone ) * 100 )  )  + "%" ;
    }

    /// <summary>
    /// Writes each row's count into its Value text. Upgrade rows are blanked, and rows without an
    /// Obj are skipped.
    /// </summary>
    public virtual void UpdateRowValues ()
    {
        foreach ( var key in Rows.Keys ){
            if ( Rows[ key ].Obj != null ) {
                if ( Rows[ key ].Obj.type != "upgrade" ) {
                    // The unemployed row shows population.current, not its owned count. Within
                    // updateResourceTotals this runs before updatePopulation recomputes that
                    // value.
                    if ( Rows[ key ].Obj.id == "unemployed" )
                        Rows[ key ].Value.text = Mathf.Floor ( (float)population.current ) .ToString();
                    else
                        Rows[ key ].Value.text = Mathf.Floor ( Rows[ key ].Obj.owned ) .ToString();
                }
                else
                    Rows[ key ].Value.text = string.Empty;
            }
        }
    }

    public virtual void updateResourceTotals ()
    {
        // A resource turns light red once owned reaches its limit(). The matching building-limit
        // label copies that color.
        if ( ( civData[ "food" ].owned < civData[ "food" ].limit() ) )
            (ResourceFoodValue).color = ( ResourceValueColor );
        else
            (ResourceFoodValue).color = ( LightRed );
        (BuildingLimitFood).color = ( (ResourceFoodValue).color );
        ResourceFoodValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "food" ].owned )  , 100000 );
        if ( ( civData[ "wood" ].owned < civData[ "wood" ].limit() ) )
            (ResourceWoodValue).color = ( ResourceValueColor );
        else
            (ResourceWoodValue).color = ( LightRed );
        (BuildingLimitWood).color = ( (ResourceWoodValue).color );
        ResourceWoodValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "wood" ].owned )  , 100000 );
        if ( ( civData[ "stone" ].owned < civData[ "stone" ].limit() ) )
            (ResourceStoneValue).color = ( ResourceValueColor );
        else
            (ResourceStoneValue).color = ( LightRed );
        (BuildingLimitStone).color = ( (ResourceStoneValue).color );
        ResourceStoneValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "stone" ].owned )  , 100000 );
        ResourceSkinsValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "skins" ].owned )  , 100000 );
        ResourceLeatherValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "leather" ].owned )  , 100000 );
        ResourceOreValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "ore" ].owned )  , 100000 );
        ResourceMetalValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "metal" ].owned )  , 100000 );
        ResourceHerbsValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "herbs" ].owned )  , 100000 );
        ResourcePietyValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "piety" ].owned )  , 100000 );
        ResourceCorpsesValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( civData[ "corpses" ].owned )  , 100000 );
        // Graves come from the OpenGraves field rather than civData.
        ResourceGravesValue.text = ConvertToK1WithTenthsAlwaysPresent ( Mathf.Floor ( OpenGraves )  , 100000 );
        ShowNet ( NetFood , "food" );
        ShowNet ( NetWood , "wood" );
        ShowNet ( NetStone , "stone" );
        // One unemployed count and one color are copied to the population, conquest and wonder
        // panes so they stay identical.
        UnemployedPopulationValue.text = Mathf.Floor ( civData[ "unemployed" ].owned ) .ToString();
        UnemployedConquestValue.text = UnemployedPopulationValue.text;
        UnemployedWonderValue.text = UnemployedPopulationValue.text;
        if ( civData[ "unemployed" ].owned != 0 )
            (UnemployedPopulationValue).color = ( AlmostWhite );
        else
            (UnemployedPopulationValue).color = ( LightRed );
        (UnemployedConquestValue).color = ( (UnemployedPopulationValue).color );
        (UnemployedWonderValue).color = ( (UnemployedPopulationValue).color );
        // Gold is floored and mirrored to five pane labels. It turns red only when it is exactly
        // zero.
        ResourceGoldBuildingsValue.text = Mathf.Floor ( civData[ "gold" ].owned ) .ToString();
        ResourceGoldUpgradesValue.text = ResourceGoldBuildingsValue.text;
        ResourceGoldTradeValue.text = ResourceGoldBuildingsValue.text;
        ResourceGoldPopulationValue.text = ResourceGoldBuildingsValue.text;
        ResourceGoldConquestValue.text = ResourceGoldBuildingsValue.text;
        if ( civData[ "gold" ].owned != 0 )
            (ResourceGoldBuildingsValue).color = ( ResourceValueColor );
        else
            (ResourceGoldBuildingsValue).color = ( LightRed );
        (ResourceGoldUpgradesValue).color = ( (ResourceGoldBuildingsValue).color );
        (ResourceGoldTradeValue).color = ( (ResourceGoldBuildingsValue).color );
        (ResourceGoldPopulationValue).color = ( (ResourceGoldBuildingsValue).color );
        (ResourceGoldConquestValue).color = ( (ResourceGoldBuildingsValue).color );
        // The trade buy cost is red when gold is below 1.
        if ( ( civData[ "gold" ].owned >= 1 ) )
            (TradeResourceBuyCost).color = ( ResourceValueColor );
        else
            (TradeResourceBuyCost).color = ( LightRed );
        // Row values are not refreshed while the "tap" pane is active.
        if ( ActivePane != "tap" )
            UpdateRowValues();
        if ( ActivePane == "crew" ) {
            // Crew creation is enabled only when both the name and tag are approved and piety
            // meets CrewPietyRequirement. The button text is dimmed to 0.25 alpha otherwise.
            if ( ( ( CrewNameApproved && CrewTagApproved ) && ! ( civData[ "piety" ].owned < CrewPietyRequirement ) ) ) {
                (CrewCreateButton).interactable = ( true );
                var _graphicColor = (CrewCreateButtonText).color;
                _graphicColor.a = 1;
                (CrewCreateButtonText).color =  _graphicColor;
            }
            else {
                (CrewCreateButton).interactable = ( false );
                var _graphicColor = (CrewCreateButtonText).color;
                _graphicColor.a = 0.25f;
                (CrewCreateButtonText).color =  _graphicColor;
            }
            if ( ( civData[ "piety" ].owned < CrewPietyRequirement ) )
                (CrewCreateRequirement).color = ( LightRed );
            else
                (CrewCreateRequirement).color = ( ResourceValueColor );
        }
        ResourceTrophiesValue.text = Saver.GetInt ( "Trophies" ) .ToString();
        ResourceSkullsValue.text = Saver.GetInt ( "Skulls" ) .ToString();
        if ( ActivePane == "buildings" ) {
            // Limits use ConvertToK1 with a threshold of 10000, unlike the 100000 used for the
            // totals. Labels longer than four characters are shrunk to size 32.
            BuildingLimitFood.text = ConvertToK1 ( Mathf.Floor ( (float)civData[ "food" ].limit() )  , 10000 );
            BuildingLimitWood.text = ConvertToK1 ( Mathf.Floor ( (float)civData[ "wood" ].limit() )  , 10000 );
            BuildingLimitStone.text = ConvertToK1 ( Mathf.Floor ( (float)civData[ "stone" ].limit() )  , 10000 );
            if ( ( BuildingLimitFood.text.Length > 4 ) )
                BuildingLimitFood .fontSize = 32;
            if ( ( BuildingLimitWood.text.Length > 4 ) )
                BuildingLimitWood .fontSize = 32;
            if ( ( BuildingLimitStone.text.Length > 4 ) )
                BuildingLimitStone .fontSize = 32;
            UpdateBuildingResourceTotals();
        }
        // The wonder notification shows while architecture is owned and the saved "SeenWonder"
        // flag is false. Here only the SeenWonder field is set.
        if ( ! ( civData[ "architecture" ].owned <= 0 ) ) {
            if ( ! Saver.GetBoolean ( "SeenWonder" ) ) {
                ShowBuildingNotification();
                SeenWonder = true;
            }
        }
        // TraderType 0 always allows purchase. Any other type needs a requested material with at
        // least trader.requestedamount owned.
        if ( TraderType == 0 ) {
            (TraderPurchaseButton).interactable = ( true );
            (TraderRequestedAmount).color = ( ResourceNameColor );
        }
        else
        if ( ( trader.requestedmaterial != null ) && ! ( civData[ trader.requestedmaterial.id ].owned < trader.requestedamount ) ) {
            (TraderPurchaseButton).interactable = ( true );
            (TraderRequestedAmount).color = ( ResourceNameColor );
        }
        else {
            (TraderPurchaseButton).interactable = ( false );
            (TraderRequestedAmount).color = ( LightRed );
        }
        ResourceTradesValue.text = Trades .ToString();
        // Tutorial steps follow the tents: a purchasable tent triggers "Building". With exactly
        // one tent, 20 or more food saves TutorialMoreFood and triggers "GetWorker", and otherwise
        // "MoreFood" is triggered.
        if ( ( canPurchase( civData[ "tent" ], 1) != 0 ) )
            TutorialTrigger( "Building" );
        if ( ( civData[ "tent" ].owned == 1 ) ) {
            if ( ( civData[ "food" ].owned >= 20 ) ) {
                Saver.Set ( "TutorialMoreFood" , true );
                TutorialTrigger( "GetWorker" );
            }
            else
                TutorialTrigger( "MoreFood" );
        }
        // The rating popup appears at most once. It needs more than 3000 food and the English
        // language setting, and the flag is saved right away so it does not appear again.
        if ( ( ! ( civData[ "food" ].owned <= 3000 ) && ! Saver.GetBoolean ( "SeenRatePopup" ) ) && ( Settings.Language == "English" ) ) {
            Popup2 ( "Would you like to rate CivCrafter and earn +20 gold? This is the only time I will ask!" , Loc.L("No") , "  +20" , RatePopup );
            CustomPopupGold.SetActive ( true );
            Saver.Set ( "SeenRatePopup" , true );
            Saver.Save();
        }
        // Population is recomputed last, after every display above has been updated.
        updatePopulation();
    }

    /// <summary>
    /// Only opens the confirmation popup; the reset happens in BuildingsPrestigeConfirm.
    /// </summary>
    public virtual void BuildingsPrestige ()
    {
        Popup2 ( "Are you sure you want to prestige?" , BuildingsPrestigeConfirm );
    }

    /// <summary>
    /// Only a popup answer of 1 performs the reset. Any other answer returns without changes.
    /// </summary>
    public virtual void BuildingsPrestigeConfirm ( int Which )
    {
        if ( Which != 1 )
            return;
        CivObj obj;
        ;
        foreach ( var key in civData.Keys ){
            obj = civData[ key ];
            // Gold, cat and crew keep their owned counts, and every other object returns to
            // initOwned.
            if ( ! ( obj.id == "gold" ) ) {
                if ( ! ( obj.id == "cat" ) ) {
                    if ( ! ( obj.id == "crew" ) )
                        obj.owned = obj.initOwned;
                }
            }
            // Timers are cleared for every object that has one, including the three whose counts
            // are kept.
            if ( obj.HasTimer ) {
                obj.DurationStart = System.DateTime.MinValue;
                obj.DurationTotal = 0;
                obj.DurationQuantity = 0;
                obj.DurationCost = 0;
            }
            if ( obj.id == "healer" )
                obj.cureCount = 0;
            if ( obj.type == "unit" )
                obj.ill = 0;
        }
        // Resets the wonder and per-run counters, and sets Happiness back to 1 rather than 0.
        wonder.building = false;
        wonder.completed = false;
        wonder.progress = 0;
        TradeCounter = 0;
        Zombies = 0;
        AttackCounter = 0;
        OpenGraves = 0;
        Happiness = 1;
        RaidTargetMax = 0;
        SeenWonder = false;
        ChangeIncrement ( 1 );
        ChangeBuildingCategory ( 0 );
        // Shows the purchase icon again on every upgrade row, the same icon HandleDuration hides
        // while an upgrade timer runs.
        foreach ( var key in Rows.Keys ){
            if ( Rows[ key ].Obj != null )
                if ( Rows[ key ].Obj.type == "upgrade" )
                    ( Rows[ key ].PurchaseButtonIcon ) .gameObject .SetActive ( true );
        }
        // Saves once, after all the resets above have been applied.
        SaveGame();
    }

    /// <summary>
    /// Recomputes population cap, sick, healthy and current from unitData and the housing counts.
    /// </summary>
    public virtual void updatePopulation ()
    {
        // Each house holds 10 plus 2 per tenement and 2 per slum owned. For example, 2 tents, 1
        // hut and 1 house with 1 tenement give a cap of 2 + 3 + 12 = 17.
        population.cap = (int) ( civData[ "tent" ].owned * 1 + civData[ "hut" ].owned * 3 + civData[ "cottage" ].owned * 6 + civData[ "house" ].owned * ( 10 + civData[ "tenements" ].owned * 2 + civData[ "slums" ].owned * 2 )  + civData[ "mansion" ].owned * 50 )  ;
        // The totals are zeroed before each ForEach pass, since addSick and addHealthy run once
        // per unit.
        population.totalSick = 0;
        unitData .ForEach ( ( elem ) => addSick ( elem ) );
        population.healthy = 0;
        unitData .ForEach ( ( elem ) => addHealthy ( elem ) );
        // Zombies are taken out of the healthy count before current is formed as healthy plus
        // sick.
        population.healthy = population.healthy - Zombies;
        population.current = population.healthy + population.totalSick;
        unitData .ForEach ( ( elem ) => addCurrentPopulation ( elem ) );
        // A negative current population is absorbed by zombies when there are any. For example,
        // current -3 with 5 zombies leaves 2 zombies and a current of 0; without zombies only a
        // warning is printed.
        if ( population.current < 0 )
            if ( Zombies > 0 ) {
                Zombies += population.current;
                population.current = 0;
            }
            else
                print ( "Warning: Negative current population detected." );
    }

}

/*
 * Applies an offline raid's losses to the player's army and resources, runs a shared popup dialog
 * and loading overlay, credits purchased gold, and manages clan (crew) membership through a web
 * service. YouGotPlundered changes civData and then reports the result through Popup. Popup2
 * dialogs send the pressed button index to CustomPopupCallback through PopupButtonPressed. The
 * clan coroutines post WWWForm requests, then ParseYourCrew or ParseUnfilled turn the tilde- and
 * comma-delimited reply into YourCrew or ParsedUnfilledCrew. InCrew, ListJoinableCrews or the two
 * shared error handlers then update the menus. TimeSinceLastCrewButton gates CheckCrew: a check
 * runs only at 60 or more, and the error handlers leave it at 55.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Rolls a raid against the current army, kills some troops, loots each lootable resource, and
    /// shows one popup describing the outcome.
    /// </summary>
    public virtual void YouGotPlundered()
    {
        // The loot cap for each resource is scaled from the max_pop of the player's current civ
        // size.
        int maxPop = GetCivSize(population.current).max_pop;
        // When max_pop holds the 999999999 value, the cap becomes twice the min_pop of the last
        // entry in civSizes.
        if (maxPop == 999999999)
            maxPop = civSizes[civSizes.Length - 1].min_pop * 2;

        // The raider's strength grows with the raider's population. For example, with epop 500 and
        // TuneArmyScalar 1: ceil(500 × 0.04) + 10 = 30, which is then raised to the power
        // TuneArmySize.
        int DefenseLevel = (int)Mathf.Pow(Mathf.Ceil(raiding.epop * 0.04f * TuneArmyScalar) + 10, TuneArmySize);
        bool plunderedkingdom;
        plunderedkingdom = default(bool);
        string plunderedkingdomtext = string.Empty;
        // Random.value is at least 0.2 about 80% of the time, so the raider's tag is shown in
        // roughly four raids out of five.
        if (UnityEngine.Random.value > 0.2f)
        {
            plunderedkingdom = true;
            plunderedkingdomtext = "(" + AsyncRaidTag.ToUpper() + ")";
        }

        int killedsoldiers = 0;
        int killedarchers = 0;
        int killedknights = 0;
        // Dragons count toward having an army and toward its strength, but no dragons are ever
        // killed.
        if (civData["soldier"].owned != 0 || civData["archer"].owned != 0 || civData["knight"].owned != 0 || civData["dragon"].owned != 0)
        {
            // The army is weighted by unit type. For example, 20 soldiers and 10 archers give 16 +
            // 9 = 25, which does not beat a DefenseLevel of 30, so the raid goes on to loot.
            if (civData["soldier"].owned * 0.8f + civData["archer"].owned * 0.9f + civData["knight"].owned * 1.2f + civData["dragon"].owned * 2f > DefenseLevel)
            {
                // Each unit type loses a random share of at most 70%, 50% or 40%, scaled by
                // TuneOfflineRaidKills and floored. For example, 0.35 × 20 soldiers × 1 gives 7
                // soldiers killed.
                killedsoldiers = (int)Mathf.Floor(UnityEngine.Random.Range(0f, 0.7f) * civData["soldier"].owned * TuneOfflineRaidKills);
                killedarchers = (int)Mathf.Floor(UnityEngine.Random.Range(0f, 0.5f) * civData["archer"].owned * TuneOfflineRaidKills);
                killedknights = (int)Mathf.Floor(UnityEngine.Random.Range(0f, 0.4f) * civData["knight"].owned * TuneOfflineRaidKills);
                civData["soldier"].owned = civData["soldier"].owned - killedsoldiers;
                civData["archer"].owned = civData["archer"].owned - killedarchers;
                civData["knight"].owned = civData["knight"].owned - killedknights;
                if (Settings.Language == "English")
                    Popup("You were raided by " + plunderedkingdomtext + AsyncRaidPlayerName + ". The kingdom of " + AsyncRaidCivName + " killed " + (killedsoldiers + killedarchers + killedknights).ToString() + " troops, but your army fought them off!");
                else
                    Popup(Loc.L("Raided") + ": " + plunderedkingdomtext + AsyncRaidPlayerName);

                // A repelled raid still kills troops, but the early return skips all looting.
                StartCoroutine(PopupDelayExit());
                return;
            }

            // A losing defense takes the same casualties and then falls through to the loot loop
            // below.
            killedsoldiers = (int)Mathf.Floor(UnityEngine.Random.Range(0f, 0.7f) * civData["soldier"].owned * TuneOfflineRaidKills);
            killedarchers = (int)Mathf.Floor(UnityEngine.Random.Range(0f, 0.5f) * civData["archer"].owned * TuneOfflineRaidKills);
            killedknights = (int)Mathf.Floor(UnityEngine.Random.Range(0f, 0.4f) * civData["knight"].owned * TuneOfflineRaidKills);
            civData["soldier"].owned = civData["soldier"].owned - killedsoldiers;
            civData["archer"].owned = civData["archer"].owned - killedarchers;
            civData["knight"].owned = civData["knight"].owned - killedknights;
        }

        string plundered;
        plundered = string.Empty;
        bool stolesomething;
        stolesomething = default(bool);
        // minus runs parallel to lootable. Slots for resources that lost nothing stay null.
        Req[] minus = new Req[lootable.Count];
        int index;
        index = default(int);
        int amountplundered;
        for (; index < lootable.Count; index++)
        {
            // Loot is round(maxPop × random × TuneOfflineRaidLoot), capped at the amount owned.
            // For example, maxPop 1000, random 0.3 and tune 0.1 give 30, and if only 12 are owned
            // then 12 are taken.
            amountplundered = (int)Mathf.Floor(Mathf.Min(Mathf.Round(maxPop * UnityEngine.Random.value * TuneOfflineRaidLoot), civData[lootable[index].id].owned));
            if (amountplundered > 0)
            {
                stolesomething = true;
                if (plundered != string.Empty)
                    plundered += ", ";
            
                minus[index] = new Req(lootable[index].id, amountplundered);
                // These languages put the number before the quantity name. All other languages put
                // the name first.
                if (Settings.Language == "English" || Settings.Language == "German" || Settings.Language == "Spanish" || Settings.Language == "Russian")
                    plundered += minus[index].Amount.ToString() + " " + civData[minus[index].id].getQtyName.Invoke(minus[index].Amount);
                else
                    plundered += civData[minus[index].id].getQtyName.Invoke(minus[index].Amount) + " " + minus[index].Amount.ToString();
            
                civData[minus[index].id].owned = civData[minus[index].id].owned - minus[index].Amount;
            }
        }

        // killedtroops ends up true when any of the three kill counts is positive.
        bool killedtroops = killedsoldiers > 0;
        if (!(killedsoldiers > 0))
        {
            killedtroops = killedarchers > 0;
        }

        if (!killedtroops)
        {
            killedtroops = killedknights > 0;
        }

        bool killedsomething = killedtroops;
        // The message depends on the outcome: a report of theft (with a kill count that may be 0),
        // a report of kills only, or a report that the raid came up empty. Languages other than
        // English get only a short localized line.
        if (stolesomething || killedsomething)
            if (stolesomething)
                if (Settings.Language == "English")
                    Popup("You were raided by " + plunderedkingdomtext + AsyncRaidPlayerName + ". The kingdom of " + AsyncRaidCivName + " killed " + (killedsoldiers + killedarchers + killedknights).ToString() + " troops and stole: " + plundered);
                else
                    Popup(Loc.L("Raided") + ": " + plunderedkingdomtext + AsyncRaidPlayerName);
            else
                if (Settings.Language == "English")
                    Popup("You were raided by " + plunderedkingdomtext + AsyncRaidPlayerName + ". The kingdom of " + AsyncRaidCivName + " killed " + (killedsoldiers + killedarchers + killedknights).ToString() + " troops.");
                else
                    Popup(Loc.L("Raided") + ": " + plunderedkingdomtext + AsyncRaidPlayerName);
        else
            if (Settings.Language == "English")
                Popup("You were raided by " + plunderedkingdomtext + AsyncRaidPlayerName + ", but they came up empty!");
            else
                Popup(Loc.L("Raided") + "! ");
    
        // Every outcome that reaches this point starts PopupDelayExit, the same as the repelled
        // branch.
        StartCoroutine(PopupDelayExit());
    }

    /// <summary>
    /// Shows the loading overlay with its exit button disabled, so the player cannot dismiss it.
    /// CustomLoadingHide closes it.
    /// </summary>
    public virtual void CustomLoadingDark(string TheText)
    {
        CustomLoadingMenuAnimation.Play();
        CustomLoadingMatchText.text = string.Empty;
        CustomLoadingMenu.SetActive(true);
        CustomLoadingText.text = TheText;
        CustomLoadingExit.interactable = false;
    }

    /// <summary>
    /// Same as CustomLoadingDark, except that the player can close the overlay with the exit
    /// button.
    /// </summary>
    public virtual void CustomLoading(string TheText)
    {
        CustomLoadingMenuAnimation.Play();
        CustomLoadingMatchText.text = string.Empty;
        CustomLoadingMenu.SetActive(true);
        CustomLoadingText.text = TheText;
        CustomLoadingExit.interactable = true;
    }

    public virtual void CustomLoadingHide()
    {
        CustomLoadingMenu.SetActive(false);
    }

    /// <summary>
    /// AllText must contain the "~-~" separator, because the second part is read directly. The two
    /// parts are joined with ". ", and any further parts are ignored.
    /// </summary>
    public virtual void CustomPopup(string AllText)
    {
        string[] txtarr = Regex.Split(AllText, "~-~");
        string part1 = txtarr[0];
        string part2 = txtarr[1];
        Popup(part1 + ". " + part2);
    }

    /// <summary>
    /// While a name is being typed, a tap on the bubble refocuses the name field instead of closing
    /// the popup. Otherwise the popup closes only when its exit button is interactable.
    /// </summary>
    public virtual void PopupSpeechBubblePressed()
    {
        if (EnteringPopupName)
        {
            CustomPopupNameEntry.Select();
            return;
        }
    
        if (CustomPopupExit.interactable)
            CustomPopupMenu.SetActive(false);
    }

    public virtual void Popup(string TheText)
    {
        Popup(TheText, null);
    }

    /// <summary>
    /// A null Callback leaves any earlier CustomPopupCallback in place, so a plain popup does not
    /// clear a previous dialog's handler. Both answer buttons and the gold element are hidden, so
    /// this shows a message only.
    /// </summary>
    public virtual void Popup(string TheText, Action<int> Callback)
    {
        CustomPopupGold.SetActive(false);
        if (Callback != null)
            CustomPopupCallback = Callback;
    
        PopupSource.Play();
        CustomPopupMenuAnimation.Play();
        CustomPopupMenu.SetActive(true);
        CustomPopupExit.interactable = true;
        CustomPopupButton0Text.gameObject.transform.parent.gameObject.SetActive(false);
        CustomPopupButton1Text.gameObject.transform.parent.gameObject.SetActive(false);
        CustomPopupText.text = TheText;
    }

    /// <summary>
    /// Labels the two buttons No and Yes. The handlers in this file treat Which == 1 as the
    /// confirming choice.
    /// </summary>
    public virtual void Popup2(string TheText, Action<int> Callback)
    {
        Popup2(TheText, Loc.L("No").ToUpper(), Loc.L("Yes").ToUpper(), Callback);
    }

    /// <summary>
    /// The menu is deactivated before the callback runs, so a callback can open another popup
    /// without it being hidden again.
    /// </summary>
    public virtual void PopupButtonPressed(int Which)
    {
        CustomPopupMenu.SetActive(false);
        if (CustomPopupCallback != null)
            CustomPopupCallback.Invoke(Which);
    }

    public virtual void PopupGetMoreGold(int Which)
    {
        if (Which == 1)
            paneSelect("trade");
    }

    /// <summary>
    /// Confirms a purchase that was deferred for this dialog, using the object and amount stored
    /// before the dialog opened.
    /// </summary>
    public virtual void PopupCompleteProject(int Which)
    {
        if (Which == 1)
            doPurchase(ObjectToSkipAfterConfirmation, AmountAfterConfirmation, true);
    }
    /// <summary>
    /// Maps a purchase message to a gold amount: "gold0" to "gold4" index IAPAmounts, and "trader"
    /// also counts a trade. An unknown message adds nothing, but it still releases the trader hold.
    /// </summary>
    public virtual void CompletePurchase(string message)
    {
        if (message == "gold0")
            AddCurrency(IAPAmounts[0]);
        else
            if (message == "gold1")
                AddCurrency(IAPAmounts[1]);
            else
                if (message == "gold2")
                    AddCurrency(IAPAmounts[2]);
                else
                    if (message == "gold3")
                        AddCurrency(IAPAmounts[3]);
                    else
                        if (message == "gold4")
                            AddCurrency(IAPAmounts[4]);
                        else
                            if (message == "trader")
                            {
                                Trades++;
                                AddCurrency(trader.offeredamount);
                            }
    
        HoldTraderForIAP = false;
    }

    /// <summary>
    /// Zeroing DurationTotal on the tracked object, when one exists, is the only effect. The Amount
    /// argument is not read here.
    /// </summary>
    public virtual void CompletedRewardedVideo(int Amount)
    {
        if (RewardedVideoObject != null)
            RewardedVideoObject.DurationTotal = 0;
    }

    /// <summary>
    /// Adds Amount to gold (a negative value subtracts), refreshes the resource totals, and saves
    /// at once after resetting SaveCounter.
    /// </summary>
    public virtual void AddCurrency(int Amount)
    {
        MonoBehaviour.print("addcurr: " + Amount);
        civData["gold"].owned = civData["gold"].owned + Amount;
        updateResourceTotals();
        SaveCounter = 0;
        SaveGame();
    }

    /// <summary>
    /// A failed purchase releases the trader hold, just as a completed purchase does.
    /// </summary>
    public virtual void UnibillPurchaseFailed()
    {
        HoldTraderForIAP = false;
    }

    public virtual void UnibillPurchaseCancelled()
    {
        HoldTraderForIAP = false;
    }

    /// <summary>
    /// Reads a "~"-delimited crew record into YourCrew and persists parts of it. It returns false,
    /// changing nothing, when there are fewer than 15 fields. Field 8 is never read. A non-numeric
    /// numeric field makes int.Parse throw a FormatException.
    /// </summary>
    public virtual bool ParseYourCrew(string Data)
    {
        MonoBehaviour.print(Data);
        string[] setts = Regex.Split(Data, "~");
        bool flag;
        if (setts.Length >= 15)
        {
            YourCrew.ID = int.Parse(setts[0]);
            Saver.Set("CrewID", YourCrew.ID);
            YourCrew.Name = NUnEscapeURL(setts[1]);
            Saver.Set("Skulls", int.Parse(setts[2]));
            // Members arrive as name,skulls,trophies triples. The integer division drops a
            // trailing partial triple. For example, "A,5,2,B,3,9" gives two members and crew
            // totals of 8 skulls and 11 trophies.
            string[] memb = Regex.Split(setts[3], ",");
            YourCrew.Skulls = 0;
            YourCrew.Trophies = 0;
            List<CrewMember> memberlist = new List<CrewMember>();
            int index;
            index = default(int);
            for (; index < memb.Length / 3; index++)
            {
                CrewMember tempmember = new CrewMember();
                tempmember.Name = NUnEscapeURL(memb[index * 3]);
                tempmember.Skulls = int.Parse(memb[index * 3 + 1]);
                tempmember.Trophies = int.Parse(memb[index * 3 + 2]);
                memberlist.Add(tempmember);
                YourCrew.Skulls = YourCrew.Skulls + tempmember.Skulls;
                YourCrew.Trophies = YourCrew.Trophies + tempmember.Trophies;
            }

            // After sorting, B (9 trophies) comes before A. The copy into a fresh array fixes this
            // order, and CrewKick's member index relies on it.
            memberlist.Sort(CrewSortMembers);
            YourCrew.Members = new CrewMember[memberlist.Count];
            for (index = 0; index < memberlist.Count; index++)
            {
                YourCrew.Members[index] = new CrewMember();
                YourCrew.Members[index].Name = memberlist[index].Name;
                YourCrew.Members[index].Skulls = memberlist[index].Skulls;
                YourCrew.Members[index].Trophies = memberlist[index].Trophies;
            }

            CrewMembers = YourCrew.Members.Length;
            Saver.Set("CrewMembers", CrewMembers);
            YourCrew.InviteCode = setts[4];
            Saver.Set("CrewInviteCode", YourCrew.InviteCode);
            // The icon index is clamped so that it always selects an existing sprite in CrewIcons.
            YourCrew.Icon = Mathf.Clamp(int.Parse(setts[5]), 0, CrewIcons.Length - 1);
            YourCrew.Tag = NUnEscapeURL(setts[6]);
            YourCrew.Motto = NUnEscapeURL(setts[7]);
            Saver.Set("CrewTag", YourCrew.Tag);
            YourCrew.AdminName = NUnEscapeURL(setts[9]);
            // Only the exact string "1" marks the player as admin.
            if (setts[10] == "1")
                YourCrew.IsAdmin = true;
            else
                YourCrew.IsAdmin = false;
        
            Saver.Set("Trophies", int.Parse(setts[11]));
            YourCrew.FoundingDate = setts[12];
            ConquestSecondsRemaining = int.Parse(setts[13]);
            YourCrew.IsPrivate = int.Parse(setts[14]) == 1;
        
            // Flushes all the Saver.Set values written above to storage in one save.
            Saver.Save();
            flag = true;
        }
        else
            flag = false;
    
        return flag;
    }

    /// <summary>
    /// Fills ParsedUnfilledCrew from "~"-separated entries and returns true only when at least one
    /// entry was added. An entry of exactly "0" adds an empty Crew.
    /// </summary>
    public virtual bool ParseUnfilled(string Data)
    {
        ParsedUnfilledCrew = new List<Crew>();
        string[] unfilledcrews = Regex.Split(Data, "~");
        int index;
        index = default(int);
        for (; index < unfilledcrews.Length; index++)
        {
            Crew c;
            if (unfilledcrews[index] == "0")
            {
                c = new Crew();
                ParsedUnfilledCrew.Add(c);
            }
            else
            {
                string[] details = Regex.Split(unfilledcrews[index], ",");
                // An entry needs at least 10 comma fields, and field 9 is unused. A short entry
                // aborts with false and leaves the list partially filled. An empty reply splits
                // into a single empty entry, so it also returns false.
                if (details.Length >= 10)
                {
                    c = new Crew();
                    c.AdminName = NUnEscapeURL(details[0]);
                    c.Name = NUnEscapeURL(details[1]);
                    c.Skulls = int.Parse(details[2]);
                    // Only the member count is known here, so the array holds null entries.
                    // ListJoinableCrews uses only its Length.
                    c.Members = new CrewMember[int.Parse(details[3])];
                    c.Icon = Mathf.Clamp(int.Parse(details[4]), 0, CrewIcons.Length - 1);
                    c.Tag = NUnEscapeURL(details[5]);
                    c.Motto = NUnEscapeURL(details[6]);
                    c.Trophies = int.Parse(details[7]);
                    c.ID = int.Parse(details[8]);
                    ParsedUnfilledCrew.Add(c);
                    continue;
                }

                return false;
            }
        }

        return ParsedUnfilledCrew.Count > 0;
    }

    /// <summary>
    /// Orders members by trophies descending and breaks ties by skulls descending. For example, (5
    /// trophies, 2 skulls) sorts after (5, 7).
    /// </summary>
    public virtual int CrewSortMembers(CrewMember a, CrewMember b)
    {
        int aScore = a.Trophies;
        int bScore = b.Trophies;
        if (aScore == bScore)
        {
            aScore = a.Skulls;
            bScore = b.Skulls;
        }

        return bScore.CompareTo(aScore);
    }

    /// <summary>
    /// Clears the pending crew cost and hides every crew menu. Setting the counters to 55 puts
    /// TimeSinceLastCrewButton 5 short of the 60 that CheckCrew needs before it queries again.
    /// </summary>
    public virtual void CrewConnectionError()
    {
        MonoBehaviour.print("CrewConnectionError()");
        NeedToSubtractCost = false;
        CrewLoadingWheel.SetActive(false);
        CrewOutMenu.SetActive(false);
        CrewInMenu.SetActive(false);
        Popup(Loc.L("Error") + ". " + Loc.L("TryLater") + ".");
        TimeSinceLastCrewButton = 55;
        LastConquestBoardUpdate = 55;
        LastCareerBoardUpdate = 55;
    }

    /// <summary>
    /// The code tells which call failed: A1–A3 come from CheckCrew replies, 1 from CheckCrew
    /// parsing, 0 from the unfilled list, 2 from search, 3–4 from joining, 5 from creation and 6
    /// from kicking.
    /// </summary>
    public virtual void CrewFormatError(string ErrorCode)
    {
        NeedToSubtractCost = false;
        CrewLoadingWheel.SetActive(false);
        CrewOutMenu.SetActive(false);
        CrewInMenu.SetActive(false);
        Popup(Loc.L("Error") + ". " + Loc.L("TryLater") + ". (" + ErrorCode + ")");
        TimeSinceLastCrewButton = 55;
        LastConquestBoardUpdate = 55;
        LastCareerBoardUpdate = 55;
    }

    public virtual void GainedCrewUpgrade()
    {
        StartCoroutine(CheckCrew());
    }

    /// <summary>
    /// Without the crew upgrade, both menus are hidden. When the counter is below 60, nothing
    /// happens and nothing on screen changes.
    /// </summary>
    public virtual IEnumerator CheckCrew()
    {
        if (civData["crew"].owned == 0)
        {
            CrewOutMenu.SetActive(false);
            CrewInMenu.SetActive(false);
            yield break;
        }

        if (TimeSinceLastCrewButton >= 60)
        {
            // Resetting the counter first throttles repeat presses while the request is in flight.
            TimeSinceLastCrewButton = 0;
            CrewLoadingWheel.SetActive(true);
            CrewOutMenu.SetActive(false);
            CrewInMenu.SetActive(false);
            WWWForm Form;
            Form = new WWWForm();
            Form.AddField("DeviceID", Settings.DeviceID);
            WWW Call;
            Call = new WWW("http://evbebex.example/System/CivTapper/CrewCheck2.php", Form);
            yield return Call;
            if (string.IsNullOrEmpty(Call.error))
            {
                MonoBehaviour.print(Call.text);
                // The replies "0", "00" and "-2" are errors. "-1" means the player has no crew, so
                // the stored CrewID is cleared and the list of joinable crews is fetched. Any
                // other reply is parsed as the player's crew.
                if (Call.text == "0")
                    CrewFormatError("A1");
                else
                    if (Call.text == "00")
                        CrewFormatError("A2");
                    else
                        if (Call.text == "-2")
                            CrewFormatError("A3");
                        else
                            if (Call.text == "-1")
                            {
                                Saver.Set("CrewID", 0);
                                Saver.Save();
                                StartCoroutine(CrewUnfilled());
                            }
                            else
                                if (ParseYourCrew(Call.text))
                                    InCrew();
                                else
                                    CrewFormatError("1");
            }
            else
                CrewConnectionError();
        }
    }

    /// <summary>
    /// Fetches crews with open places. On success it resets the search controls and lists the crews
    /// as a normal, non-search list.
    /// </summary>
    public virtual IEnumerator CrewUnfilled()
    {
        WWW Call = new WWW("http://evbebex.example/System/CivTapper/CrewUnfilled2.php");
        yield return Call;
        if (string.IsNullOrEmpty(Call.error))
        {
            MonoBehaviour.print("CrewUnfilled(): " + Call.text);
            if (ParseUnfilled(Call.text))
            {
                CrewSearchButton.interactable = false;
                CrewSearchCancelButton.interactable = false;
                CrewSearchInput.text = string.Empty;
                ListJoinableCrews(ParsedUnfilledCrew, false);
            }
            else
                CrewFormatError("0");
        }
        else
            CrewConnectionError();
    }

    /// <summary>
    /// Looks up a crew by the invite code typed into the search field.
    /// </summary>
    public virtual IEnumerator SearchCrew()
    {
        CrewOutMenu.SetActive(false);
        CrewLoadingWheel.SetActive(true);
        CrewSearchButton.interactable = false;
        string InviteCode = CrewSearchInput.text;
        MonoBehaviour.print("SearchCrew(): " + InviteCode);
        WWWForm Form = new WWWForm();
        Form.AddField("InviteCode", InviteCode);
        WWW Call = new WWW("http://evbebex.example/System/CivTapper/CrewSearch2.php", Form);
        yield return Call;
        if (string.IsNullOrEmpty(Call.error))
        {
            // A "0" reply means no crew matched. The last listed unfilled crews are shown again.
            if (Call.text == "0")
            {
                Popup(Loc.L("NoCode"));
                CrewSearchButton.interactable = false;
                ListJoinableCrews(UnfilledCrews, false);
            }
            else
                if (ParseUnfilled(Call.text))
                {
                    CrewSearchButton.interactable = false;
                    ListJoinableCrews(ParsedUnfilledCrew, true);
                }
                else
                    CrewFormatError("2");
        }
        else
            CrewConnectionError();
    }

    public virtual void SearchCrewButton()
    {
        StartCoroutine(SearchCrew());
    }

    public virtual void SearchCrewCancel()
    {
        CrewSearchButton.interactable = false;
        CrewSearchCancelButton.interactable = false;
        CrewSearchInput.text = string.Empty;
        ListJoinableCrews(UnfilledCrews, false);
    }

    /// <summary>
    /// Normalizes the typed code. Cancel is enabled while text is present or search results are
    /// shown, and search is enabled only at exactly 8 characters.
    /// </summary>
    public virtual void CrewCheckSearchCode()
    {
        CrewSearchInput.text = Menu.KeyboardLetNum(CrewSearchInput.text);
        if (CrewSearchInput.text.Length > 0 || ViewingSearchResults)
            CrewSearchCancelButton.interactable = true;
        else
            CrewSearchCancelButton.interactable = false;
    
        if (CrewSearchInput.text.Length == 8)
            CrewSearchButton.interactable = true;
        else
            CrewSearchButton.interactable = false;
    }

    /// <summary>
    /// The menu is shown before the empty check, so an empty list leaves the previous rows
    /// unchanged. ListedCrews records which list JoinCrew indexes into.
    /// </summary>
    public virtual void ListJoinableCrews(List<Crew> Crews, bool IsSearchResult)
    {
        CrewLoadingWheel.SetActive(false);
        CrewOutMenu.SetActive(true);
        if (Crews == null || Crews.Count == 0)
            return;
    
        ListedCrews = Crews;
        if (IsSearchResult)
        {
            ViewingSearchResults = true;
            SearchedCrews = Crews;
        }
        else
        {
            ViewingSearchResults = false;
            UnfilledCrews = Crews;
        }

        int index;
        index = default(int);
        // There are five fixed rows. For example, with 3 crews rows 3 and 4 are hidden. A row's
        // top line reads like (TAG) Lord Admin - "Motto", and the quotes are left out when there
        // is no motto.
        for (; index < 5; index++)
        {
            if (index < Crews.Count)
            {
                JoinCrewRows[index].SetActive(true);
                string mottoOpen = string.Empty;
                string mottoClose = string.Empty;
                if (Crews[index].Motto != string.Empty)
                {
                    mottoOpen = " - \"";
                    mottoClose = "\"";
                }

                JoinCrewTops[index].text = "(" + Crews[index].Tag + ") " + Loc.L("Lord") + " " + Crews[index].AdminName + mottoOpen + Crews[index].Motto + mottoClose;
                JoinCrewTops2[index].text = JoinCrewTops[index].text;
                JoinCrewNames[index].text = Crews[index].Name;
                JoinCrewTrophies[index].text = Crews[index].Trophies.ToString();
                JoinCrewSkulls[index].text = Crews[index].Skulls.ToString();
                JoinCrewMembers[index].text = Crews[index].Members.Length + "/" + CrewMembersLimit;
                JoinCrewIcons[index].sprite = CrewIcons[Crews[index].Icon];
                JoinCrewTags[index].text = Crews[index].Tag;
                continue;
            }

            JoinCrewRows[index].SetActive(false);
        }
    
        // The bobble coroutine is stopped and started by name, because StopCoroutine with a string
        // only stops coroutines started with a string.
        StopCoroutine("JoinCrewTopsBobble");
        StartCoroutine("JoinCrewTopsBobble");
    }

    /// <summary>
    /// Index refers to the list last passed to ListJoinableCrews. The search field's contents are
    /// sent as the invite code, which is empty after browsing the unfilled list.
    /// </summary>
    public virtual IEnumerator JoinCrew(int Index)
    {
        CrewOutMenu.SetActive(false);
        CrewLoadingWheel.SetActive(true);
        string CrewID = ListedCrews[Index].ID.ToString();
        string UsableName = NEscapeURL(Menus.PlayerName);
        string InviteCode = CrewSearchInput.text;
        MonoBehaviour.print("JoinCrew(): " + CrewID);
        WWWForm Form = new WWWForm();
        Form.AddField("DeviceID", Settings.DeviceID);
        Form.AddField("PlayerName", UsableName);
        Form.AddField("CivName", NEscapeURL(CivName));
        Form.AddField("CrewID", CrewID);
        Form.AddField("InviteCode", InviteCode);
        WWW Call = new WWW("http://evbebex.example/System/CivTapper/CrewJoin2.php", Form);
        yield return Call;
        if (string.IsNullOrEmpty(Call.error))
        {
            MonoBehaviour.print(Call.text);
            // "-1" is a format error. "-2" means the crew is full, so the player is returned to
            // the crew list instead of the error path.
            if (Call.text == "-1")
                CrewFormatError("3");
            else
                if (Call.text == "-2")
                {
                    Popup("This clan is full");
                    CrewLoadingWheel.SetActive(false);
                    CrewOutMenu.SetActive(true);
                }
                else
                    if (ParseYourCrew(Call.text))
                        InCrew();
                    else
                        CrewFormatError("4");
        }
        else
            CrewConnectionError();
    }

    public virtual void JoinCrewButton(int Index)
    {
        StartCoroutine(JoinCrew(Index));
    }

    /// <summary>
    /// NeedToSubtractCost is set before the request. Both error handlers reset it, so it stays true
    /// only when the crew was created.
    /// </summary>
    public virtual IEnumerator CrewCreate()
    {
        NeedToSubtractCost = true;
        CrewOutMenu.SetActive(false);
        CrewLoadingWheel.SetActive(true);
        string UsableName = NEscapeURL(Menus.PlayerName);
        int Privacy;
        Privacy = default(int);
        // The privacy toggle is sent as 1 when on and 0 when off.
        if (CreateCrewPrivacy.isOn)
            Privacy = 1;

        WWWForm Form = new WWWForm();
        Form.AddField("DeviceID", Settings.DeviceID);
        Form.AddField("PlayerName", UsableName);
        Form.AddField("CrewName", NEscapeURL(CreateCrewName.text));
        Form.AddField("CivName", NEscapeURL(CivName));
        Form.AddField("CrewTag", NEscapeURL(CreateCrewTag.text));
        Form.AddField("CrewIcon", CreateCrewIconIndex.ToString());
        Form.AddField("CrewMotto", NEscapeURL(CreateCrewMotto.text));
        Form.AddField("CrewPrivacy", Privacy.ToString());
        WWW Call = new WWW("http://evbebex.example/System/CivTapper/CrewCreate2.php", Form);
        yield return Call;
        if (string.IsNullOrEmpty(Call.error))
            if (ParseYourCrew(Call.text))
                InCrew();
            else
                CrewFormatError("5");
        else
            CrewConnectionError();
    }

    public virtual void CrewCreateButtonEvent()
    {
        StartCoroutine(CrewCreate());
    }

    /// <summary>
    /// Only a transport error is checked. Any server reply clears the saved crew data locally.
    /// </summary>
    public virtual IEnumerator CrewLeave()
    {
        MonoBehaviour.print("CrewLeave()");
        CrewLoadingWheel.SetActive(true);
        CrewInMenu.SetActive(false);
        WWWForm Form = new WWWForm();
        Form.AddField("DeviceID", Settings.DeviceID);
        string scra;
        // The request carries scra, a hash of the device ID combined with a fixed string.
        scra = Hash(Settings.DeviceID + "LEAVE_SALT_PLACEHOLDER");
        Form.AddField("scra", scra);
        WWW Call = new WWW("http://evbebex.example/System/CivTapper/CrewLeave2.php", Form);
        yield return Call;
        if (string.IsNullOrEmpty(Call.error))
        {
            Saver.Set("Skulls", 0);
            Saver.Set("CrewID", 0);
            Saver.Set("CrewMembers", 0);
            CrewMembers = 0;
            // Setting the counter to 60 lets the CheckCrew below query the server immediately
            // instead of being throttled.
            TimeSinceLastCrewButton = 60;
            Saver.Save();
            StartCoroutine(CheckCrew());
        }
        else
            CrewConnectionError();
    }

    /// <summary>
    /// Asks for confirmation first. CrewLeaveConfirm starts the leave request only for button 1.
    /// </summary>
    public virtual void CrewLeaveButtonEvent()
    {
        if (Settings.Language != "English")
            Popup2(Loc.L("Leave") + "?", CrewLeaveConfirm);
        else
            Popup2("Are you sure you want to leave your clan?", CrewLeaveConfirm);
    }

    public virtual void CrewLeaveConfirm(int Which)
    {
        if (Which == 1)
            StartCoroutine(CrewLeave());
    }

    /// <summary>
    /// Index refers to YourCrew.Members in the order sorted by ParseYourCrew. scra nests hashes of
    /// the device ID, the crew ID and the escaped member name.
    /// </summary>
    public virtual IEnumerator CrewKick(int Index)
    {
        MonoBehaviour.print("KickCrew: " + Index);
        WWWForm Form = new WWWForm();
        Form.AddField("DeviceID", Settings.DeviceID);
        Form.AddField("CrewID", Saver.GetInt("CrewID"));
        Form.AddField("MemberToKick", NEscapeURL(YourCrew.Members[Index].Name));
        string scra;
        scra = Hash(Hash(Settings.DeviceID + "KICK_SALT_1_PLACEHOLDER" + Saver.GetInt("CrewID").ToString()) + "KICK_SALT_2_PLACEHOLDER" + Hash("KICK_SALT_3_PLACEHOLDER" + NEscapeURL(YourCrew.Members[Index].Name)));
        Form.AddField("scra", scra);
        WWW Call = new WWW("http://evbebex.example/System/CivTapper/CrewKick2.php", Form);
        yield return Call;
        if (string.IsNullOrEmpty(Call.error))
            if (Call.text == "-1")
                Popup("You are not the admin of this clan.");
            else
                if (Call.text == "-2")
                    Popup("Could not find player with that name in your clan.");
                else
                    if (ParseYourCrew(Call.text))
                        InCrew();
                    else
                        CrewFormatError("6");
        else
            CrewConnectionError();
    
        // The kick controls are hidden whatever the outcome, including after connection and format
        // errors.
        HideKick();
    }

    public virtual void CrewKickButtonEvent(int Index)
    {
        StartCoroutine(CrewKick(Index));
    }
}

/*
 * Runs the clan screens and the main once-per-second game loop as Unity coroutines. The scrolling
 * coroutine lays out each listed clan name either centred or as a pair of copies that scroll left
 * and wrap. The request coroutines post forms to server scripts, wait for the reply, parse it with
 * ParseYourCrew or ParseUnfilled, and hand off to InCrew, ShowBoards, Popup or the error handlers.
 * AdvanceCrew grants raid rewards locally, then reports them with a hash and the stored Secret.
 * GameTick runs the simulation steps in a fixed order, then advances counters that other code
 * reads, such as the board-refresh counters CrewBoards checks against 60.
 */
using ChartboostSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	public IEnumerator JoinCrewTopsBobble()
	{
		// The sizes measured below are read one frame after the coroutine starts, not in the frame
		// where it was started.
		yield return null;
		RectTransform[] rect = new RectTransform[JoinCrewTops.Length];
		RectTransform[] rect2 = new RectTransform[JoinCrewTops.Length];
		bool[] needsBobble = new bool[JoinCrewTops.Length];
		// Only rows that have a listed crew are set up. Later slots keep null rects and a false
		// needsBobble, so the scroll loop skips them.
		for (int Level1 = 0; Level1 < rect.Length && Level1 < ListedCrews.Count; Level1++)
		{
			rect[Level1] = (RectTransform) JoinCrewTops[Level1].gameObject.GetComponent(typeof(RectTransform));
			rect2[Level1] = (RectTransform) JoinCrewTops2[Level1].gameObject.GetComponent(typeof(RectTransform));
			// The usable width is the row, purchase-centre and message-mask widths added together,
			// less a 70-unit margin. With 400 + 100 + 200 = 700, the limit is 630, so a 500-wide
			// label fits and is centred at 700/2 - 500/2 = 100.
			if (rect[Level1].sizeDelta.x < (((RectTransform) PurchaseRowCrewJoin.GetComponent(typeof(RectTransform))).sizeDelta.x + PurchaseRowCrewJoinPurchaseCenter.sizeDelta.x + PurchaseRowCrewJoinMessageMask.sizeDelta.x - 70f))
			{
				needsBobble[Level1] = false;
				Vector2 VarPos = rect[Level1].anchoredPosition;
				VarPos.x = (((RectTransform) PurchaseRowCrewJoin.GetComponent(typeof(RectTransform))).sizeDelta.x + PurchaseRowCrewJoinPurchaseCenter.sizeDelta.x + PurchaseRowCrewJoinMessageMask.sizeDelta.x) / 2f - rect[Level1].sizeDelta.x / 2f;
				rect[Level1].anchoredPosition = VarPos;
				Vector2 VarPos2 = rect2[Level1].anchoredPosition;
				// The second copy is not needed for a label that fits, so it is parked far outside
				// the row.
				VarPos2.x = 9999;
				rect2[Level1].anchoredPosition = VarPos2;
			}
			else
			{
				needsBobble[Level1] = true;
				Vector2 VarPos = rect[Level1].anchoredPosition;
				VarPos.x = 100;
				rect[Level1].anchoredPosition = VarPos;
				Vector2 VarPos2 = rect2[Level1].anchoredPosition;
				// The copy trails the label with a 60-unit gap. A label at 100 that is 800 wide
				// puts its copy at 960.
				VarPos2.x = rect[Level1].anchoredPosition.x + rect[Level1].sizeDelta.x + 60f;
				rect2[Level1].anchoredPosition = VarPos2;
			}
		}
		while (true)
		{
			for (int Level1 = 0; Level1 < rect.Length; Level1++)
			{
				if (!needsBobble[Level1])
				{
					continue;
				}
				Vector2 VarPos = rect[Level1].anchoredPosition;
				// Both copies move left at 50 units per second, scaled by the canvas scale factor,
				// so the speed follows frame time rather than frame rate.
				VarPos.x = rect[Level1].anchoredPosition.x - 50f * Time.deltaTime * TheCanvas.scaleFactor;
				rect[Level1].anchoredPosition = VarPos;
				Vector2 VarPos2 = rect2[Level1].anchoredPosition;
				VarPos2.x = rect2[Level1].anchoredPosition.x - 50f * Time.deltaTime * TheCanvas.scaleFactor;
				rect2[Level1].anchoredPosition = VarPos2;
				// Once a copy is wholly past the left edge (x < -width), it wraps to whichever is
				// further right: the row's right edge or 60 units past the other copy. With the
				// other copy at 100 and 800 wide, 960 beats 700.
				if (rect[Level1].anchoredPosition.x < (0f - rect[Level1].sizeDelta.x))
				{
					Vector2 VarPos3 = rect[Level1].anchoredPosition;
					VarPos3.x = Mathf.Max(((RectTransform) PurchaseRowCrewJoin.GetComponent(typeof(RectTransform))).sizeDelta.x + PurchaseRowCrewJoinPurchaseCenter.sizeDelta.x + PurchaseRowCrewJoinMessageMask.sizeDelta.x, rect2[Level1].anchoredPosition.x + rect2[Level1].sizeDelta.x + 60f);
					rect[Level1].anchoredPosition = VarPos3;
				}
				if (rect2[Level1].anchoredPosition.x < (0f - rect2[Level1].sizeDelta.x))
				{
					Vector2 VarPos3 = rect2[Level1].anchoredPosition;
					VarPos3.x = Mathf.Max(((RectTransform) PurchaseRowCrewJoin.GetComponent(typeof(RectTransform))).sizeDelta.x + PurchaseRowCrewJoinPurchaseCenter.sizeDelta.x + PurchaseRowCrewJoinMessageMask.sizeDelta.x, rect[Level1].anchoredPosition.x + rect[Level1].sizeDelta.x + 60f);
					rect2[Level1].anchoredPosition = VarPos3;
				}
			}
			yield return null;
		}
	}

	public IEnumerator CreateYourCrew()
	{
		NeedToSubtractCost = true;
		CrewOutMenu.SetActive(false);
		CrewLoadingWheel.SetActive(true);
		string PlayerName = NEscapeURL(Menus.PlayerName);
		// The privacy toggle is sent as 1 when on and 0 when off.
		int PrivacyInt = 0;
		if (CreateCrewPrivacy.isOn)
		{
			PrivacyInt = 1;
		}
		WWWForm form = new WWWForm();
		form.AddField("DeviceID", Settings.DeviceID);
		form.AddField("PlayerName", PlayerName);
		form.AddField("CrewName", NEscapeURL(CreateCrewName.text));
		form.AddField("CivName", NEscapeURL(CivName));
		form.AddField("CrewTag", NEscapeURL(CreateCrewTag.text));
		form.AddField("CrewIcon", CreateCrewIconIndex.ToString());
		form.AddField("CrewMotto", NEscapeURL(CreateCrewMotto.text));
		form.AddField("CrewPrivacy", PrivacyInt.ToString());
		WWW www = new WWW("http://game.example/System/CivTapper/CrewCreate2.php", form);
		yield return www;
		// Success needs both a clean transfer and a reply that ParseYourCrew accepts. The string
		// passed to CrewFormatError tells the callers' parse failures apart.
		if (string.IsNullOrEmpty(www.error))
		{
			if (ParseYourCrew(www.text))
			{
				InCrew();
			}
			else
			{
				CrewFormatError("5");
			}
		}
		else
		{
			CrewConnectionError();
		}
	}

	public IEnumerator KickCrew(int Index)
	{
		print("KickCrew: " + Index);
		WWWForm form = new WWWForm();
		form.AddField("DeviceID", Settings.DeviceID);
		form.AddField("CrewID", Saver.GetInt("CrewID"));
		form.AddField("MemberToKick", NEscapeURL(YourCrew.Members[Index].Name));
		// The check value is built from the same DeviceID, CrewID and escaped member name that the
		// form sends, so both must be built the same way.
		string scra = Hash(Hash(Settings.DeviceID + "<kick-salt-1>" + Saver.GetInt("CrewID")) + "<kick-salt-2>" + Hash("<kick-salt-3>" + NEscapeURL(YourCrew.Members[Index].Name)));
		form.AddField("scra", scra);
		WWW www = new WWW("http://game.example/System/CivTapper/CrewKick2.php", form);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			// The replies "-1" and "-2" are handled before any parse is tried; any other text is
			// parsed as the updated clan.
			if (www.text == "-1")
			{
				Popup("You are not the admin of this clan.");
			}
			else if (www.text == "-2")
			{
				Popup("Could not find player with that name in your clan.");
			}
			else if (ParseYourCrew(www.text))
			{
				InCrew();
			}
			else
			{
				CrewFormatError("6");
			}
		}
		else
		{
			CrewConnectionError();
		}
		// This runs after every outcome, including a connection error.
		HideKick();
	}

	public IEnumerator CrewBoards(int List)
	{
		CrewLoadingWheel.SetActive(true);
		CrewInMenu.SetActive(false);
		CrewBoardsMenu.SetActive(false);
		BoardToShow = List;
		// List 0 selects the conquest board, and any other value the career board. Within 60 ticks
		// of the last fetch, the stored message and rank are shown and no request is made.
		if (List == 0)
		{
			if (LastConquestBoardUpdate >= 60)
			{
				LastConquestBoardUpdate = 0;
			}
			else
			{
				ShowBoards(LastConquestMessage, LastConquestRank);
				yield break;
			}
		}
		else if (LastCareerBoardUpdate >= 60)
		{
			LastCareerBoardUpdate = 0;
		}
		else
		{
			ShowBoards(LastCareerMessage, LastCareerRank);
			yield break;
		}
		// The counter is reset before the request, so a failed fetch still blocks another fetch
		// for 60 ticks.
		WWWForm form = new WWWForm();
		form.AddField("DeviceID", Settings.DeviceID);
		form.AddField("IsCareer", List);
		WWW www = new WWW("http://game.example/System/CivTapper/CrewBoards2.php", form);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			print(www.text);
			// The reply must split on backticks into exactly three parts: two crew lists and a
			// rank.
			string[] CrewGrabber = System.Text.RegularExpressions.Regex.Split(www.text, "`");
			if (CrewGrabber.Length == 3 && ParseUnfilled(CrewGrabber[0]) && ParseUnfilled(CrewGrabber[1]))
			{
				List<Crew> MixedCrews = new List<Crew>();
				// ParsedUnfilledCrew holds only the result of the latest parse, and the check
				// above left it holding part 1, so part 0 is parsed again before copying.
				ParseUnfilled(CrewGrabber[0]);
				for (int Index = 0; Index < ParsedUnfilledCrew.Count; Index++)
				{
					MixedCrews.Add(ParsedUnfilledCrew[Index]);
				}
				ParseUnfilled(CrewGrabber[1]);
				for (int Index2 = 0; Index2 < ParsedUnfilledCrew.Count; Index2++)
				{
					// The first two entries of the second list swap places, so [A, B, C] becomes
					// [B, A, C]. A one-entry list is added unchanged through the last branch.
					if (Index2 == 0 && ParsedUnfilledCrew.Count > 1)
					{
						MixedCrews.Add(ParsedUnfilledCrew[1]);
					}
					else if (Index2 == 1)
					{
						MixedCrews.Add(ParsedUnfilledCrew[0]);
					}
					else
					{
						MixedCrews.Add(ParsedUnfilledCrew[Index2]);
					}
				}
				// int.Parse throws if the third part is not a whole number.
				ShowBoards(MixedCrews, int.Parse(CrewGrabber[2]));
			}
			else
			{
				CrewFormatError("7");
			}
		}
		else
		{
			CrewConnectionError();
		}
	}

	public IEnumerator AdvanceCrew()
	{
		// Only a raid whose last value reached RaidTargetMax earns scaled rewards. With
		// RaidTargetMax 10, skulls = round(0.5–0.8 × 14) = 7–11, and trophies = round(0.5–0.8 × 12
		// × 0.4) = 2–4; these are then floored at 4 and 2.
		if (raiding.last == RaidTargetMax)
		{
			SkullsFromRaid = (int)Mathf.Round(Random.Range(0.5f, 0.8f) * (RaidTargetMax + 4));
			TrophiesFromRaid = (int)Mathf.Round(Random.Range(0.5f, 0.8f) * (RaidTargetMax + 2) * 0.4f);
			SkullsFromRaid = Mathf.Clamp(SkullsFromRaid, 4, 9999);
			TrophiesFromRaid = Mathf.Clamp(TrophiesFromRaid, 2, 9999);
		}
		else
		{
			SkullsFromRaid = 1;
			TrophiesFromRaid = 1;
		}
		SkullsFromRaid = Mathf.Clamp(SkullsFromRaid, 1, 99999);
		TrophiesFromRaid = Mathf.Clamp(TrophiesFromRaid, 1, 99999);
		// A player not in a clan gets no skulls but still gets trophies.
		if (Saver.GetInt("CrewID") == 0)
		{
			SkullsFromRaid = 0;
		}
		TimeSinceLastCrewButton = 60;
		// Rewards are saved locally before the request, so they stay even if the request fails.
		Saver.Set("Skulls", Saver.GetInt("Skulls") + SkullsFromRaid);
		Saver.Set("Trophies", Saver.GetInt("Trophies") + TrophiesFromRaid);
		// The hash includes 3 × (skulls + trophies + 7), so 7 skulls and 3 trophies give 51. The
		// same values must go into the form fields.
		string scra = Hash(Hash(Hash("<advance-salt-1>" + Settings.DeviceID + "<advance-salt-2>") + "<advance-salt-3>" + Hash(NEscapeURL(Menus.PlayerName) + "<advance-salt-4>" + (3 * (SkullsFromRaid + TrophiesFromRaid + 7)) + Saver.Get("Secret"))));
		WWWForm form = new WWWForm();
		form.AddField("DeviceID", Settings.DeviceID);
		form.AddField("PlayerName", NEscapeURL(Menus.PlayerName));
		form.AddField("Progress", SkullsFromRaid.ToString());
		form.AddField("Progress2", TrophiesFromRaid.ToString());
		form.AddField("Secret", Saver.Get("Secret"));
		form.AddField("CivName", NEscapeURL(CivName));
		form.AddField("scra", scra);
		WWW www = new WWW("http://game.example/System/CivTapper/CrewAdvance2.php", form);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		print(www.text);
		// The replies "0", "00" and "000" leave Secret as it was; any other reply replaces it and
		// is saved at once.
		if (!(www.text == "0") && !(www.text == "00") && !(www.text == "000"))
		{
			Saver.Set("Secret", www.text);
			Saver.Save();
		}
	}

	public IEnumerator GameTick()
	{
		while (true)
		{
			// The simulation steps run in this order every tick. Resource caps, totals and UI
			// updates follow the production and combat steps, so they see that tick's changes.
			HaveTimers.ForEach(TickTimedPurchase);
			doFarmers();
			doWoodcutters();
			doMiners();
			doBlacksmiths();
			doTanners();
			doClerics();
			doStarve();
			doMobs();
			doRaid("party", "player", "enemy");
			KillSprites();
			doGraveyards();
			doHealers();
			doCorpses();
			doLabourers();
			resourceData.ForEach(capToLimit);
			tickTraders();
			updateResourceTotals();
			updateUpgrades();
			if (ActivePane == "buildings")
			{
				updateBuildingButtons();
			}
			updatePopulationUI();
			updateTargets();
			updateWonder();
			// Each tick is about one second, so these counters count roughly in seconds.
			TimeSinceLastCrewButton = TimeSinceLastCrewButton + 1;
			LastConquestBoardUpdate = LastConquestBoardUpdate + 1;
			LastCareerBoardUpdate = LastCareerBoardUpdate + 1;
			ConquestSecondsRemaining = ConquestSecondsRemaining - 1;
			if (ConquestSecondsRemaining < 0)
			{
				ConquestSecondsRemaining = 0;
			}
			CrewUpdateConquestSecondsRemaining();
			// A conquest week of 0 is ignored. Any other week that differs from the saved one
			// resets skulls and stores the new week.
			if (ConquestWeek != 0 && ConquestWeek != Saver.GetInt("ConquestWeek"))
			{
				Saver.Set("Skulls", 0);
				Saver.Set("ConquestWeek", ConquestWeek);
			}
			if (population.current >= 20)
			{
				Menu.Achievement("growing", 100f);
			}
			if (population.current >= 100000)
			{
				Menu.Achievement("metropolis", 100f);
			}
			if (civData["piety"].owned >= 10000)
			{
				Menu.Achievement("pious", 100f);
			}
			SaveCounter = SaveCounter + 1;
			MasterCounter = MasterCounter + 1;
			TimeSinceLastAd = TimeSinceLastAd + 1;
			TimeSinceLastRewardedVideo = TimeSinceLastRewardedVideo + 1;
			AsyncRaidDataGrabCounter = AsyncRaidDataGrabCounter + 1;
			AsyncRaidSessionCounter = AsyncRaidSessionCounter + 1;
			RaidButtonsActiveTime = RaidButtonsActiveTime + 1;
			if (Settings.Language != "English")
			{
				ProfileFriendCode.text = Loc.L("MY FRIEND CODE") + ": " + Saver.Get("code");
			}
			if (Settings.Language == "English")
			{
				ProfileFriendCode.text = "Friend Code: " + Saver.Get("code") + " - Based on work by Alex Sample";
			}
			// A save happens on each tick while SaveCounter is above 1.
			if (SaveCounter > 1)
			{
				SaveGame();
			}
			// A rewarded video is cached at tick 20. At tick 60 caching is retried only if none is
			// ready, and end ads are cached too.
			if (MasterCounter == 20)
			{
				Chartboost.cacheRewardedVideo(CBLocation.Quests);
			}
			else if (MasterCounter == 60 && !CBExternal.hasRewardedVideo(CBLocation.Quests))
			{
				Chartboost.cacheRewardedVideo(CBLocation.Quests);
			}
			if (MasterCounter == 60)
			{
				Menu.CacheEndAds();
			}
			// A new song starts whenever the menu music has stopped.
			if (!MenuMusic.isPlaying)
			{
				PlayNewSong(false);
			}
			CheckLocalRaid(false);
			// The wait uses scaled time, so the tick rate follows Time.timeScale.
			yield return new WaitForSeconds(1f);
		}
	}
}

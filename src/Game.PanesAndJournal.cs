/*
 * Runs the game's bottom-pane navigation and the on-screen feedback around it. paneSelect hides
 * every pane and re-enables every tab button, then shows the named pane, refreshes its contents
 * and starts BackdropSlide to move the top panel for that pane. ActivePane, which paneSelect sets,
 * is read by BackdropSlide and by the Show*Notification methods. gameLog feeds the scrolling
 * ticker and the ProfileLog list that the profile pane prints. The rest are number formatters,
 * floating "+N" labels, debug resource grants and the tab handlers for category sub-menus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class Game : MonoBehaviour
{
	public virtual void paneSelect(string name)
	{
		// Every pane is hidden and every tab made clickable first, so only the branch below that
		// matches name re-shows one pane and disables its tab; an unknown name leaves all panes
		// hidden.
		TapPane.SetActive(false);
		PopulationPane.SetActive(false);
		BuildingsPane.SetActive(false);
		UpgradesPane.SetActive(false);
		ConquestPane.SetActive(false);
		TradePane.SetActive(false);
		CrewPane.SetActive(false);
		ProfilePane.SetActive(false);
		TapPaneButton.interactable = true;
		PopulationPaneButton.interactable = true;
		BuildingsPaneButton.interactable = true;
		UpgradesPaneButton.interactable = true;
		ConquestPaneButton.interactable = true;
		TradePaneButton.interactable = true;
		CrewPaneButton.interactable = true;
		ProfilePaneButton.interactable = true;
		//try ad refresh after X panel selections
		if(TimeSinceLastAd > 800)
		{
			TimeSinceLastAd = 0;
			Menu.MenuReturnAd();
		}
		if(name == "tap")
		{
			TapPane.SetActive(true);
			TapPaneButton.interactable = false;
			TapNotification.SetActive(false);
		}
		else if(name == "population")
		{
			PopulationPane.SetActive(true);
			PopulationPaneButton.interactable = false;
		}
		else if(name == "buildings")
		{
			BuildingsPane.SetActive(true);
			BuildingsPaneButton.interactable = false;
		}
		else if(name == "upgrades")
		{
			UpgradesPane.SetActive(true);
			UpgradesPaneButton.interactable = false;
		}
		else if(name == "conquest")
		{
			ConquestPane.SetActive(true);
			ConquestPaneButton.interactable = false;
		}
		else if(name == "trade")
		{
			TradePane.SetActive(true);
			TradePaneButton.interactable = false;
		}
		else if(name == "crew")
		{
			CrewPane.SetActive(true);
			CrewPaneButton.interactable = false;
			CrewNotification.SetActive(false);
			
		}
		else if(name == "profile")
		{
			ProfilePane.SetActive(true);
			ProfilePaneButton.interactable = false;
			
			if(Saver.GetBoolean("TutorialSpecialResource") && Saver.GetBoolean("TutorialBuilding") == false)
				TutorialTrigger("ViewedJournal");
			
			// ProfileLog is printed newest first with a bullet on each entry. For ["a","b","c"] in
			// English the text is "\n• c\n• b\n• a"; other languages drop the leading newline.
			string TheLog = "";
			if(Settings.Language == "English")
				TheLog = "\n";
			for(int i = ProfileLog.Count - 1; i >= 0; i--)
			{
				if(i != ProfileLog.Count-1)
					TheLog = TheLog + "\n";
				TheLog = TheLog + "• " + ProfileLog[i];
			}
			ProfileLogText.text = TheLog;
			// Resetting the local y to 0 returns the log text to its top position each time the
			// journal opens.
			Vector3 Pos = ProfileLogText.GetComponent<RectTransform>().localPosition;
			Pos.y = 0;
			ProfileLogText.GetComponent<RectTransform>().localPosition = Pos;
		}
		// This check runs on every pane selection, whichever pane is chosen.
		if(CurrentGoal == 22)
			AdvanceGoal(23);
		
		ActivePane = name;
		// Called only after ActivePane holds the new pane name.
		ChangeIncrement(Increment);
		
		if(ActivePane == "tap")
		{
		}
		else if(ActivePane == "conquest")
		{
			ConquestNotification.SetActive(false);
			updateUpgrades();
			updatePartyButtons();
			updateTargets();
		}
		else if(ActivePane == "buildings")
		{
			updateWonderButtons();
			updateResourceTotals();
			updateBuildingButtons();
			UpdateBuildingResourceTotals();
			BuildingsNotification.SetActive(false);
		}
		else if(ActivePane == "population")
		{
			updateJobButtons();
			PopulationNotification.SetActive(false);
		}
		else if(ActivePane == "upgrades")
		{
			updateUpgrades();
			UpgradesNotification.SetActive(false);
		}
		else if(ActivePane == "trade")
		{
			updateUpgrades();
			UpdateTradeResourceTotals();
			TradeNotification.SetActive(false);
			// IAP prices are written once per session, and only once the store reports ready. The
			// first cell of each row shows the price of product "gold" + row index, the other
			// cells are blanked, and all requirement icons are hidden.
			if(!TradeAddedPrices && Menus.UnibillIsReady)
			{
				TradeAddedPrices = true;
				for(int i = 0; i < IAPRows.Count; i++)
				{
					for(int k = 0; k < IAPRows[i].ReqAmounts.Length; k++)
					{
						if(k == 0)
							IAPRows[i].ReqAmounts[k].text = Menu.PurchasableItemCost("gold" + i);
						else
							IAPRows[i].ReqAmounts[k].text = "";
						IAPRows[i].ReqImages[k].enabled = false;
					}
				}
			}
		}
		else if(name == "crew")
			StartCoroutine(CheckCrew());
		else if(name == "profile")
			ProfileNotification.SetActive(false);
		if(ActivePane != "tap")
		{
			UpdateRowValues();
			updatePopulationUI();
		}
		// FirstPop mutes the sound on the first call only, so an opening pane selection at startup
		// stays silent.
		if(!FirstPop)
			PopSource.Play();
		FirstPop = false;
		
		// Both calls use the string form, because StopCoroutine by name only stops coroutines
		// started by name; stopping first keeps two slides from pulling the panel at once.
		StopCoroutine("BackdropSlide");
		StartCoroutine("BackdropSlide");
	}
	
	public virtual IEnumerator BackdropSlide()
	{
		int Target;
		bool HeadingDown;
		TopPanelTopTabs.SetActive(false);
		// The canvas image stays on during the move and is turned off only after a slide to the
		// tap position ends.
		TheCanvasImage.enabled = true;
		if(ActivePane == "tap")
		{
			Target = -1046;
		}
		else if(ActivePane == "population")
		{
			Target = -412;
			TopPanelTopTabs.SetActive(true);
		}
		else if(ActivePane == "profile" || ActivePane == "crew" || ActivePane == "trade")
		{
			Target = -336;
		}
		else if(ActivePane == "buildings")
		{
			TopPanelTopTabs.SetActive(true);
			Target = -374;
		}
		else if(ActivePane == "conquest")
		{
			TopPanelTopTabs.SetActive(true);
			if(!raiding.raiding || raiding.victory)
				Target = -394;
			else
				Target = -474;
		}
		else
			Target = -374;
		// The direction is fixed once at the start. The loop then eases y toward Target by a
		// fraction of Time.deltaTime*7 each frame, stopping within 0.2 units; going from -1046 to
		// -374, it stops once y reaches -374.2 or higher.
		if(Target < TopPanel.anchoredPosition.y)
			HeadingDown = true;
		else
			HeadingDown = false;
		while((HeadingDown && TopPanel.anchoredPosition.y > Target + 0.2f) || (!HeadingDown && TopPanel.anchoredPosition.y < Target - 0.2f))
		{
			TopPanel.anchoredPosition = new Vector2(TopPanel.anchoredPosition.x, Mathf.Lerp(TopPanel.anchoredPosition.y, Target, Time.deltaTime * 7));
			yield return null;
		}
		if(ActivePane == "tap")
			TheCanvasImage.enabled = false;
	}
	
	public virtual IEnumerator ConquestPaneSlide()
	{
		print("slide: " + raiding.raiding + raiding.victory);
		int Target;
		// Uses the same easing as BackdropSlide, but moves the conquest panel: -500 while a raid
		// is running and not yet won, otherwise -420.
		if(raiding.raiding && !raiding.victory)
			Target = -500;
		else
			Target = -420;
		bool HeadingDown;
		RectTransform TheRect = ConquestPanePanel.GetComponent<RectTransform>();
		if(Target < TheRect.anchoredPosition.y)
			HeadingDown = true;
		else
			HeadingDown = false;
		while((HeadingDown && TheRect.anchoredPosition.y > Target + 0.2f) || (!HeadingDown && TheRect.anchoredPosition.y < Target - 0.2f))
		{
			TheRect.anchoredPosition = new Vector2(TheRect.anchoredPosition.x, Mathf.Lerp(TheRect.anchoredPosition.y, Target, Time.deltaTime * 7));
			yield return null;
		}
	}
	
	public virtual void ShowPopulationNotification()
	{
		// A badge is raised only for panes not on screen; paneSelect clears it when that pane is
		// opened.
		if(ActivePane != "population")
			PopulationNotification.SetActive(true);
	}
	
	public virtual void ShowBuildingNotification()
	{
		if(ActivePane != "buildings")
			BuildingsNotification.SetActive(true);
	}
	
	public virtual void ShowUpgradeNotification()
	{
		if(ActivePane != "upgrades")
			UpgradesNotification.SetActive(true);
	}
	
	public virtual string prettify(int input)
	{
		return input.ToString();
	}

	public virtual string ConvertToK(float input)
	{
		string theOutput;
		// Values below 100000 print in full. Larger values are floored to whole thousands, so
		// 123456 gives "123k".
		if(input >= 100000)
		{
			input = Mathf.Floor(input*1f/1000);
			theOutput = input + "k";
		}
		else
			theOutput = input.ToString();
		return theOutput;
	}

	public virtual string ConvertToK1(float input, int LimitPoint)
	{
		if(input < LimitPoint)
			return input.ToString();
		else
			if(Mathf.Round(input/100) != Mathf.Round(input/1000)*10)
				return (input*1f/1000).ToString("F1") + "k";
			else
				return Mathf.Floor(input*1f/1000).ToString("F0") + "k";
	}

	public virtual string ConvertToK1WithTenthsAlwaysPresent(float input, int LimitPoint)
	{
		if(input < LimitPoint)
			return input.ToString();
		else
			return (input*1f/1000).ToString("F1") + "k";
	}
	public virtual void PlusThing(int AmountAdded)
	{
		PlusThing(AmountAdded, false);
	}
	public virtual void PlusThing(int AmountAdded, bool IsUpgrade)
	{
		// Pluses is a ring of reusable labels. The index wraps before use, so a label still
		// animating can be restarted with new text.
		if(PlusesIndex >= Pluses.Length)
			PlusesIndex = 0;
		// Negative numbers already carry their minus sign, so only non-negative ones get a "+".
		if(AmountAdded < 0)
			Pluses[PlusesIndex].text = "" + AmountAdded;
		else
			Pluses[PlusesIndex].text = "+" + AmountAdded;
		StartCoroutine(HandlePlus(PlusesIndex));
		PlusesIndex += 1;
	}
	
	public virtual IEnumerator HandlePlus(int Index)
	{
		Pluses[Index].gameObject.SetActive(true);
		bool Ended = false;
		Vector3 Pos;
		// Uses a touch that ended this frame if there is one, otherwise the mouse position. Screen
		// pixels are turned into canvas-local units around the screen centre: on a 1080-wide
		// screen, x=800 at scaleFactor 2 gives (800-540)/2 = 130.
		for(int h = 0; h < Input.touches.Length; h++)
		{
			if(Input.touches[h].phase == TouchPhase.Ended)
			{
				Ended = true;
				Pos = PlusRects[Index].localPosition;
				Pos.x = (Input.touches[h].position.x - Screen.width/2) / TheCanvas.scaleFactor;
				Pos.y = (Input.touches[h].position.y - Screen.height/2) / TheCanvas.scaleFactor;
				PlusRects[Index].localPosition = Pos;
				break;
			}
		}
		if(!Ended)
		{
			Pos = PlusRects[Index].localPosition;
			Pos.x = (Input.mousePosition.x - Screen.width/2) / TheCanvas.scaleFactor;
			Pos.y = (Input.mousePosition.y - Screen.height/2) / TheCanvas.scaleFactor;
			PlusRects[Index].localPosition = Pos;
		}
		Color TheColor = Pluses[Index].color;
		TheColor.a = 1;
		Pluses[Index].color = TheColor;
		float Wait = 0;
		// The label rises 5 units every frame for about one second. After 0.25 s it loses 2 alpha
		// per second, so it is fully transparent before the loop ends.
		while(Wait < 1)
		{
			Pos = PlusRects[Index].localPosition;
			Pos.y = Pos.y + 5;
			PlusRects[Index].localPosition = Pos;
			if(Wait > 0.25f)
			{
				TheColor = Pluses[Index].color;
				TheColor.a = TheColor.a - Time.deltaTime*2;
				Pluses[Index].color = TheColor;
			}
			yield return null;
			Wait += Time.deltaTime;
		}
		Pluses[Index].gameObject.SetActive(false);
	}
	
	public virtual IEnumerator HandleSlide(int Index)
	{
		// The width is read one frame later, not in the same frame the text was set.
		yield return null;
		float TheWidth = TickerRects[Index].sizeDelta.x;
		float SpaceBetweenEvents = 40;
		// AmountToScroll grows by each item's width plus a 40-unit gap, and each item is placed at
		// minus that total plus 6. Widths of 100 and then 80 put them at -134 and -254.
		AmountToScroll += TheWidth + SpaceBetweenEvents;
		float ExtraLeftIndentation = 6;
		TickerRects[Index].anchoredPosition = new Vector2(-AmountToScroll + ExtraLeftIndentation, TickerRects[Index].anchoredPosition.y);
	}
	public virtual void gameLog(string message)
	{
		message = message.ToUpper();
		// Messages are compared after upper-casing, so repeats that differ only in case collapse
		// into one entry. A repeat edits the previous ticker slot and the last ProfileLog entry
		// instead of adding new ones: the second occurrence reads "MSG (2)".
		if(message == LastMessage)
		{
			TheRepeat += 1;
			int PreviousIndex = TickerIndex - 1;
			if(PreviousIndex < 0)
				PreviousIndex = TickerTexts.Length - 1;
			float PreviousWidth = TickerRects[PreviousIndex].sizeDelta.x;
			TickerTexts[PreviousIndex].text = LastMessage + " (" + ( TheRepeat+1) + ')';
			// ExtraSlide starts only on the first repeat and is given the width from before the "
			// (n)" suffix was added.
			if(TheRepeat == 1)
				StartCoroutine(ExtraSlide(PreviousIndex, PreviousWidth));
			ProfileLog[ProfileLog.Count - 1] = LastMessage + " (" + ( TheRepeat+1) + ')';
		}
		else
		{
			TheRepeat = 0;
			// The slot is parked at x=-9999 until HandleSlide, a frame later, gives it its real
			// position.
			TickerRects[TickerIndex].anchoredPosition = new Vector2(-9999, TickerRects[TickerIndex].anchoredPosition.y);
			TickerTexts[TickerIndex].text = message;
			TickerRects[TickerIndex].gameObject.SetActive(true);
			StartCoroutine(HandleSlide(TickerIndex));
			TickerIndex += 1;
			if(TickerIndex >= TickerTexts.Length)
				TickerIndex = 0;
			// The oldest entry is dropped only when the count is over 100 before the add, so
			// ProfileLog can hold up to 101 entries.
			if(ProfileLog.Count > 100)
				ProfileLog.RemoveAt(0);
			ProfileLog.Add(message);
		}
		LastMessage = message;
	}

	public virtual void Cheat(string Type)
	{
		// Grants run only in debug builds: +10000 for resource-type entries, +1000 for any other
		// kind.
		if(Debug.isDebugBuild)
		{
			CivObj TheCivObj = civData[Type];
			if(TheCivObj.type == "resource")
				TheCivObj.owned = TheCivObj.owned + 10000;
			else
				TheCivObj.owned = TheCivObj.owned + 1000;
			updateResourceTotals();

		}
	}
	public virtual void ruinFun()
	{
		// Adds fixed amounts with no build check, then refreshes population, upgrades and resource
		// totals.
		civData["food"].owned += 1000000;
		civData["wood"].owned += 1000000;
		civData["stone"].owned += 1000000;
		civData["barn"].owned += 5000;
		civData["woodstock"].owned += 5000;
		civData["stonestock"].owned += 5000;
		civData["herbs"].owned += 1000000;
		civData["skins"].owned += 1000000;
		civData["ore"].owned += 1000000;
		civData["leather"].owned += 1000000;
		civData["metal"].owned += 1000000;
		civData["piety"].owned += 1000000;
		civData["gold"].owned += 10000;
		updatePopulation();
		updateUpgrades();
		updateResourceTotals();
	}
	
	public virtual void SpawnPopulation()
	{
		// Adds unemployed people in the current Increment step through the same doPurchase path
		// used for purchases.
		doPurchase(civData["unemployed"], Increment);
	}
	//like Purchasing the right to exist
	
	public virtual void ChangeNotInCrewCategory(int Cat)
	{
		CrewCategory = Cat;
		int i;
		// The tab loops have fixed counts (2 here, then 3, 2 and 5 below) that must match the
		// sizes of the tab arrays. In each, the selected tab is disabled and the rest enabled.
		for(i = 0; i < 2; i++)
		{
			if(i == Cat)
				NotInCrewCategoryTabs[i].interactable = false;
			else
				NotInCrewCategoryTabs[i].interactable = true;
		}
		if(Cat == 0)
		{
			CrewCreateMenu.SetActive(false);
			CrewJoinMenu.SetActive(true);
		}
		else
		{
			// The create form is reset each time its tab is opened.
			CrewCreateReset();
			CrewCreateMenu.SetActive(true);
			CrewJoinMenu.SetActive(false);
		}
	}
	public virtual void ChangeInCrewCategory(int Cat)
	{
		InCrewCategory = Cat;
		int i;
		for(i = 0; i < 3; i++)
		{
			if(i == Cat)
				InCrewCategoryTabs[i].interactable = false;
			else
				InCrewCategoryTabs[i].interactable = true;
		}
		MyCrewMenu.SetActive(false);
		CrewBoardsMenu.SetActive(false);
		// Tab 0 shows the player's crew; tab 1 loads CrewBoards(0), and any other value loads
		// CrewBoards(1).
		if(Cat == 0)
			MyCrewMenu.SetActive(true);
		else if(Cat == 1)
			StartCoroutine(CrewBoards(0));
		else
			StartCoroutine(CrewBoards(1));
	}

	public virtual void ChangePopulationCategory(int Cat)
	{
		PopulationCategory = Cat;
		int i;
		for(i = 0; i < 2; i++)
		{
			if(i == Cat)
				PopulationCategoryTabs[i].interactable = false;
			else
				PopulationCategoryTabs[i].interactable = true;
		}
		updateJobButtons();
	}

	public virtual void ChangeBuildingCategory(int Cat)
	{
		BuildingCategory = Cat;
		int i;
		for(i = 0; i < 5; i++)
		{
			if(i == Cat)
				BuildingsCategoryTabs[i].interactable = false;
			else
				BuildingsCategoryTabs[i].interactable = true;
		}
		if(Cat == 4)
		{
			// The wonder explanation pops up at most once per session, only in English, and only
			// while no wonder is being built or has been completed.
			if(!wonder.building && !wonder.completed && !SeenWonderPopupThisSession && Settings.Language == "English")
			{
				SeenWonderPopupThisSession = true;
				Popup("Wonders take many ages to build, but they grant you a permanent resource bonus upon completion.");
				StartCoroutine(PopupDelayExit());
			}
			WonderMenu.SetActive(true);
		}
		else
			WonderMenu.SetActive(false);
		// The building-limits panel is shown only on category 1.
		if(Cat == 1)
			BuildingLimits.SetActive(true);
		else
			BuildingLimits.SetActive(false);
		updateBuildingButtons();
	}
}

/*
 * Runs the English-only goal tutorial in the profile panel, the one-shot tutorial popups, sound
 * muting, rating, the scrolling backdrop, save and load, and the scheduled raids. Tutorial parts
 * call AdvanceGoal, which keeps the furthest goal reached, shows its text and stores it through
 * Saver. Most popups also start PopupDelayExit, so the close button stays disabled for a moment.
 * SaveGame writes each civData entry as a '~'-joined list of 'name,value' pairs built by the
 * SavePieceAdd overloads, and OpenGame splits that same format back apart. CheckLocalRaid uses a
 * stored backtick-separated record and two counters to decide whether a pending raid runs now, is
 * shown as already lost, or is put off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Goals only move forward: a Goal lower than CurrentGoal returns with no change, and an equal
	/// one draws the current goal again. For goals 8 to 12 and 21 to 22, a condition that is
	/// already met bumps the goal by one, and the next if block runs in the same call. For example,
	/// a player who already owns masonry, trade and standard goes from 8 to 11 in one call.
	/// </summary>
	public virtual void AdvanceGoal(int Goal)
	{
		// Goals exist only in English; other languages return before any state or UI changes.
		if (Settings.Language != "English")
		{
			return;
		}
		if (CurrentGoal < Goal)
		{
			CurrentGoal = Goal;
		}
		else if (Goal < CurrentGoal)
		{
			return;
		}
		ProfileGoal.SetActive(true);
		// A TuneTutorial of zero hides the goal panel and skips both the goal text and the save
		// below.
		if (TuneTutorial == 0)
		{
			ProfileGoal.SetActive(false);
		}
		else
		{
			if (CurrentGoal == 0)
			{
				ProfileGoalText.text = "TAP THE FOOD, WOOD, OR STONE RESOURCE ICONS.";
			}
			if (CurrentGoal == 1)
			{
				ProfileGoalText.text = "TAP THE FOOD, WOOD, OR STONE RESOURCE ICONS.";
			}
			if (CurrentGoal == 2)
			{
				ProfileGoalText.text = "VISIT THE JOURNAL MENU";
			}
			if (CurrentGoal == 3)
			{
				ProfileGoalText.text = "GET 2 WOOD + 2 SKINS. GATHER FOOD TO FIND SKINS";
			}
			if (CurrentGoal == 4)
			{
				ProfileGoalText.text = "MAKE A TENT FROM THE BUILDING MENU";
			}
			if (CurrentGoal == 5)
			{
				ProfileGoalText.text = "HARVEST 20 FOOD";
			}
			if (CurrentGoal == 6)
			{
				ProfileGoalText.text = "CREATE A WORKER FROM THE POPULATION MENU";
			}
			if (CurrentGoal == 7)
			{
				ProfileGoalText.text = "EMPLOY A WORKER AS A FARMER";
			}
			if (CurrentGoal == 8)
			{
				// Each popup is keyed by a SeenCG flag in Saver, so it appears once, while the
				// goal text is set again on every call.
				if (civData["masonry"].owned == 0.0)
				{
					if (!Saver.GetBoolean("SeenCG8"))
					{
						Saver.Set("SeenCG8", true);
						Popup("Upgrades can boost production and unlock new items. Get the masonry upgrade now to unlock some new buildings!");
						StartCoroutine(PopupDelayExit());
						UpgradesNotification.SetActive(true);
					}
					ProfileGoalText.text = "UNLOCK THE MASONRY UPGRADE";
				}
				else
				{
					// Already owned, so step to goal 9 and let the next block handle it in this
					// same call.
					CurrentGoal += 1;
				}
			}
			if (CurrentGoal == 9)
			{
				if (civData["trade"].owned == 0.0)
				{
					if (!Saver.GetBoolean("SeenCG9"))
					{
						Saver.Set("SeenCG9", true);
						Popup("Trading is a great way to stock up on resources. Open up your very own trading post!");
						StartCoroutine(PopupDelayExit());
						TradeNotification.SetActive(true);
					}
					ProfileGoalText.text = "UNLOCK THE TRADING POST FROM THE TRADE MENU";
				}
				else
				{
					CurrentGoal += 1;
				}
			}
			if (CurrentGoal == 10)
			{
				if (civData["standard"].owned == 0.0)
				{
					if (!Saver.GetBoolean("SeenCG10"))
					{
						Saver.Set("SeenCG10", true);
						Popup("Spend some time building up your civilization. Then, when you're ready, unlock battle standard to create your army!");
						StartCoroutine(PopupDelayExit());
						ConquestNotification.SetActive(true);
					}
					ProfileGoalText.text = "UNLOCK BATTLE STANDARD FROM THE BATTLE MENU";
				}
				else
				{
					CurrentGoal += 1;
				}
			}
			if (CurrentGoal == 11)
			{
				if (civData["barracks"].owned == 0.0)
				{
					if (!Saver.GetBoolean("SeenCG11"))
					{
						Saver.Set("SeenCG11", true);
						Popup("You'll need troops to defend your civ and to do some raiding of your own. Build a barrack to house soldiers!");
						StartCoroutine(PopupDelayExit());
						BuildingsNotification.SetActive(true);
					}
					ProfileGoalText.text = "BUILD A BARRACK FROM THE WAR TAB";
				}
				else
				{
					CurrentGoal += 1;
				}
			}
			if (CurrentGoal == 12)
			{
				if (civData["soldier"].owned == 0.0)
				{
					if (!Saver.GetBoolean("SeenCG12"))
					{
						Saver.Set("SeenCG12", true);
						Popup("Great! Now start building your army by creating soldiers.");
						StartCoroutine(PopupDelayExit());
						ConquestNotification.SetActive(true);
					}
					ProfileGoalText.text = "CREATE A SOLDIER. DON'T FORGET YOU'LL NEED AN UNEMPLOYED WORKER.";
				}
				else
				{
					CurrentGoal += 1;
				}
			}
			if (CurrentGoal == 13)
			{
				if (!Saver.GetBoolean("SeenCG13"))
				{
					Saver.Set("SeenCG13", true);
					Popup("You have the makings of a formidable army. Keep on recruiting troops. Once you are ready, begin your first raid.");
					StartCoroutine(PopupDelayExit());
				}
				ProfileGoalText.text = "RAID A CIVILIZATION";
			}
			// Nothing in this method moves goal 13 onward, so goal 20 is reached here only by a
			// call with Goal of 20 or more.
			if (CurrentGoal == 20)
			{
				if (!Saver.GetBoolean("SeenCG20"))
				{
					Saver.Set("SeenCG20", true);
					Popup("You did it! Now plunder the civilization to steal resources, land, and battle trophies!");
					StartCoroutine(PopupDelayExit());
				}
				ProfileGoalText.text = "TAP THE PLUNDER BUTTON ON THE BATTLE MENU";
			}
			if (CurrentGoal == 21)
			{
				// A nonzero CrewID in Saver counts as being in a clan, which skips goals 21 and
				// 22.
				if (Saver.GetInt("CrewID") == 0)
				{
					if (!Saver.GetBoolean("SeenCG21"))
					{
						Saver.Set("SeenCG21", true);
						Popup("You won this battle, but there are larger civs with even better loot. You'll need some help, so unlock the clan hall!");
						StartCoroutine(PopupDelayExit());
						CrewNotification.SetActive(true);
					}
					ProfileGoalText.text = "UNLOCK THE CLAN HALL";
				}
				else
				{
					CurrentGoal += 1;
				}
			}
			// Goal 22 sets no text of its own, so the panel keeps the text that was already shown.
			if (CurrentGoal == 22)
			{
				if (Saver.GetInt("CrewID") == 0)
				{
					if (!Saver.GetBoolean("SeenCG22"))
					{
						Saver.Set("SeenCG22", true);
						Popup("Joining a clan increases resource production. Plus, you can play with your friends and collect skulls for a chance to win gold every week!");
						StartCoroutine(PopupDelayExit());
					}
				}
				else
				{
					CurrentGoal += 1;
				}
			}
			if (CurrentGoal == 23)
			{
				// The dragon popup uses its own flag, saves at once, and does not start
				// PopupDelayExit.
				if (!Saver.GetBoolean("SeenDragonPopup"))
				{
					Popup("To become a truly elite civilization, you'll need some more... firepower. Begin your quest for a dragon!");
					Saver.Set("SeenDragonPopup", true);
					Saver.Save();
				}
				ProfileGoalText.text = "CREATE A DRAGON";
			}
			if (CurrentGoal == 24)
			{
				ProfileGoal.SetActive(false);
			}
			// Once 24 is stored, this method stops rewriting the stored goal; before that, each
			// new goal is saved right away.
			if (Saver.GetInt("CurrentGoal") != 24)
			{
				Saver.Set("CurrentGoal", CurrentGoal);
				Saver.Save();
			}
		}
	}

	/// <summary>
	/// English jumps straight to goal 8; the tap banner's parent is shown in every language.
	/// </summary>
	public virtual void Part3()
	{
		if (Settings.Language == "English")
		{
			AdvanceGoal(8);
		}
		TapBannerTitle.transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Disables the custom popup's exit button for 1.5 seconds, so a popup can't be dismissed in
	/// that time.
	/// </summary>
	public virtual IEnumerator PopupDelayExit()
	{
		CustomPopupExit.interactable = false;
		yield return new WaitForSeconds(1.5f);
		CustomPopupExit.interactable = true;
	}

	/// <summary>
	/// Runs each part at most once: the 'Tutorial' + Part flag, for example 'TutorialCap', is set
	/// before Tutorial is called.
	/// </summary>
	public virtual void TutorialTrigger(string Part)
	{
		if (!Saver.GetBoolean("Tutorial" + Part))
		{
			Saver.Set("Tutorial" + Part, true);
			Tutorial(Part);
		}
	}

	/// <summary>
	/// Picks a branch from the Part string. Most parts act only in English, but Building, GetWorker
	/// and MadeWorker show a localized Loc.L popup in other languages. A part that matches no
	/// branch falls through to the last one.
	/// </summary>
	public virtual void Tutorial(string Part)
	{
		if (Part == "BasicResource")
		{
			if (Settings.Language == "English")
			{
				Popup("Nice work! Keep on harvesting. You never know what you might find...");
				AdvanceGoal(1);
				ForceSpecialResource = true;
				StartCoroutine(PopupDelayExit());
			}
		}
		else if (Part == "SpecialResource")
		{
			if (Settings.Language == "English")
			{
				Popup("You found a " + SpecialResourceName + "! When gathering, you will sometimes find special resources. Now, visit your journal to find your next goal.");
				AdvanceGoal(2);
				ProfileNotification.SetActive(true);
				StartCoroutine(PopupDelayExit());
			}
		}
		else if (Part == "ViewedJournal")
		{
			if (Settings.Language == "English")
			{
				Popup("Time to build something! To do this, you'll need 2 wood and 2 skins. Collect food to find skins!");
				TapNotification.SetActive(true);
				AdvanceGoal(3);
				StartCoroutine(PopupDelayExit());
			}
		}
		else if (Part == "Building")
		{
			if (Settings.Language == "English")
			{
				Popup("You have enough resources to purchase a building. Go get one!");
				AdvanceGoal(4);
				StartCoroutine(PopupDelayExit());
			}
			else
			{
				Popup(Loc.L("Tutorial1"));
				StartCoroutine(PopupDelayExit());
			}
			// This runs in every language, outside the English check.
			ShowBuildingNotification();
		}
		else if (Part == "MoreFood")
		{
			if (Settings.Language == "English")
			{
				Popup("You have a tent, but there is no one to use it! Collect 20 food so you can create your first worker.");
				AdvanceGoal(5);
				StartCoroutine(PopupDelayExit());
				TapNotification.SetActive(true);
			}
		}
		else if (Part == "GetWorker")
		{
			if (Settings.Language == "English")
			{
				Popup("You can now create your first loyal subject.\tMake it happen!");
				AdvanceGoal(6);
				StartCoroutine(PopupDelayExit());
			}
			else
			{
				Popup(Loc.L("Tutorial3"));
				StartCoroutine(PopupDelayExit());
			}
			ShowPopulationNotification();
		}
		else if (Part == "MadeWorker")
		{
			if (Settings.Language == "English")
			{
				Popup("Your worker is eating food. Hire him as a farmer so he doesn't starve!");
				AdvanceGoal(7);
				StartCoroutine(PopupDelayExit());
			}
			else
			{
				Popup(Loc.L("Tutorial4"));
				StartCoroutine(PopupDelayExit());
			}
		}
		else if (Part == "CarryOn")
		{
			if (Settings.Language == "English")
			{
				// Offers a rename through a two-button popup with CivNamePopup as its handler;
				// this part does not advance the goal.
				Popup2("Great! By the way, travelers called this land " + CivName + ". Now that you are the king, would you like to rename your civ?", "No", "Sure!", CivNamePopup);
			}
		}
		else if (Part == "Cap" && civData["barn"].owned == 0.0 && civData["woodstock"].owned == 0.0 && civData["stonestock"].owned == 0.0)
		{
			// 'Cap' reaches this branch only when no barn, woodstock or stonestock is owned; with
			// any of them owned, it falls to the final branch and returns.
			if (Settings.Language == "English")
			{
				if (civData["masonry"].owned == 0.0)
				{
					Popup("You ran out of basic resource storage! Purchase the Masonry upgrade to unlock storage buildings.");
					ProfileGoal.SetActive(true);
					// Replaces the goal text without touching CurrentGoal or the saved goal.
					ProfileGoalText.text = "GET THE MASONRY UPGRADE";
					ShowUpgradeNotification();
				}
				else
				{
					Popup("You ran out of basic resource storage! Visit the STOCK categoy of the buildings menu to get more!");
					ProfileGoal.SetActive(true);
					ProfileGoalText.text = "BUY A STORAGE BUILDING FROM THE STOCK TAB";
					ShowBuildingNotification();
				}
				StartCoroutine(PopupDelayExit());
			}
		}
		else if (Part == "Unhappy")
		{
			if (Settings.Language == "English")
			{
				Popup("Your people are unhappy and will work less efficiently. Win raids to improve morale!");
				StartCoroutine(PopupDelayExit());
				// The badge is shown only when the player is not already on the conquest pane.
				if (ActivePane != "conquest")
				{
					ConquestNotification.SetActive(true);
				}
			}
		}
		else if (Part == "LowLand")
		{
			if (Settings.Language == "English")
			{
				Popup("You are almost out of land. Overcrowding will reduce your people's mood. Win raids to conquer more land!");
				StartCoroutine(PopupDelayExit());
				if (ActivePane != "conquest")
				{
					ConquestNotification.SetActive(true);
				}
			}
		}
		else if (Part == "GoldSkip")
		{
			if (Settings.Language == "English")
			{
				Popup("You can accelerate certain projects by giving gold to your workers. Try it now!");
				StartCoroutine(PopupDelayExit());
			}
		}
		else if (Part == "AsyncRaid")
		{
			if (Settings.Language == "English")
			{
				Popup("You are being raided by " + AsyncRaidPlayerName + " and The kingdom of " + AsyncRaidCivName + ". Quick, defend your civ!");
				StartCoroutine(PopupDelayExit());
			}
		}
		else if (Part == "TradeMenu")
		{
			if (Settings.Language == "English")
			{
				Popup("You can now access the trading post! Traders will sometimes appear and offer you special deals.");
				StartCoroutine(PopupDelayExit());
			}
		}
		else
		{
			// Final branch: only MassStarvation in English shows a popup; any other unmatched part
			// returns here.
			if (!(Part == "MassStarvation") || !(Settings.Language == "English"))
			{
				return;
			}
			Popup("Your people are dying from starvation! Make sure you have food available at all times.");
			StartCoroutine(PopupDelayExit());
		}
	}

	public virtual void ToggleSound()
	{
		// Flips the stored MuteIt flag, then reads it back to set the global listener volume to 0
		// or 1.
		Saver.Set("MuteIt", !Saver.GetBoolean("MuteIt"));
		if (Saver.GetBoolean("MuteIt"))
		{
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
		Saver.Save();
	}

	public virtual void RatePopup(int Which)
	{
		// Only choice 1 opens the rating flow; any other value does nothing.
		if (Which == 1)
		{
			Rate();
		}
	}

	public virtual void ProfileHelp()
	{
		// Opens the support page in the external browser.
		Application.OpenURL("http://support.example/civcrafter/support/");
	}

	public virtual void Rate()
	{
		// The 20-currency reward is given only once, keyed by HasShared, and that is saved before
		// the store link opens.
		if (!Saver.GetBoolean("HasShared"))
		{
			AddCurrency(20);
		}
		Saver.Set("HasShared", true);
		Saver.Save();
		ProfileRateReward.SetActive(false);
		// Any storefront value other than the first one falls through to the second link
		// generator.
		if (Menus.AndroidStorefront() == AndroidStorefronts.Google)
		{
			Application.OpenURL(Menus.GenerateGoogleLink(App.BundleID));
		}
		else
		{
			Application.OpenURL(Menus.GenerateAmazonLink(App.BundleID));
		}
	}

	/// <summary>
	/// Each frame, this scrolls three sets of parallax panels to the left and moves panels that
	/// leave the screen back to the right. Middlegrounds move at a quarter of ForegroundMoveSpeed
	/// and skies at a tenth; at a speed of 40, a middleground panel moves 10 units per second.
	/// </summary>
	public virtual void Update()
	{
		Menu.CheckButtons();
		for (int i = 0; i < 3; i++)
		{
			RectTransform[] layers;
			if (i == 0)
			{
				layers = BackdropForegrounds;
			}
			else if (i == 1)
			{
				layers = BackdropMiddlegrounds;
			}
			else
			{
				layers = BackdropSkies;
			}
			for (int j = 0; j < layers.Length; j++)
			{
				float speed;
				// The speed is chosen by comparing array references, so each set must be a
				// distinct array.
				if (layers == BackdropForegrounds)
				{
					speed = ForegroundMoveSpeed;
				}
				else if (layers == BackdropMiddlegrounds)
				{
					speed = ForegroundMoveSpeed / 4f;
				}
				else
				{
					speed = ForegroundMoveSpeed / 10f;
				}
				Vector2 moved = layers[j].anchoredPosition;
				// Scaling by deltaTime keeps the scroll speed the same whatever the frame rate.
				moved.x = layers[j].anchoredPosition.x - Time.deltaTime * speed;
				layers[j].anchoredPosition = moved;
			}
			for (int k = 0; k < layers.Length; k++)
			{
				// For index 0, previous wraps to the last panel, so the panels form a circular
				// chain.
				int previous = k - 1;
				if (previous < 0)
				{
					previous = layers.Length - 1;
				}
				// A panel is hidden when it is more than a canvas width past the left edge or
				// beyond the right edge, and shown otherwise. With a canvas width of 800 and a
				// panel width of 1000, it hides below x = -1800 or above x = 800.
				if (layers[k].anchoredPosition.x < (0f - layers[k].sizeDelta.x - TheCanvasRect.sizeDelta.x) || !(layers[k].anchoredPosition.x <= TheCanvasRect.sizeDelta.x))
				{
					if (layers[k].gameObject.activeSelf)
					{
						layers[k].gameObject.SetActive(false);
					}
				}
				else if (!layers[k].gameObject.activeSelf)
				{
					layers[k].gameObject.SetActive(true);
				}
				// Past the left limit, a panel moves behind its previous one, at the previous
				// panel's right edge plus a canvas width. A previous x of 200, width of 1000 and
				// canvas of 800 give a new x of 2000.
				if (!(layers[k].anchoredPosition.x >= (0f - layers[k].sizeDelta.x - TheCanvasRect.sizeDelta.x)))
				{
					Vector2 wrapped = layers[k].anchoredPosition;
					wrapped.x = TheCanvasRect.sizeDelta.x + (layers[previous].anchoredPosition.x + layers[previous].sizeDelta.x);
					layers[k].anchoredPosition = wrapped;
				}
			}
		}
	}

	public static string NEscapeURL(string str)
	{
		str = WWW.EscapeURL(str);
		return str.Replace("+", "%20");
	}

	public static string NUnEscapeURL(string str)
	{
		str = str.Replace("%20", "+");
		return WWW.UnEscapeURL(str);
	}

	/// <summary>
	/// bool.ToString gives 'True' or 'False', which bool.Parse in OpenGame reads back.
	/// </summary>
	public virtual void SavePieceAdd(string Name, bool Value)
	{
		SavePieceAdd(Name, Value.ToString());
	}

	public virtual void SavePieceAdd(string Name, float Value)
	{
		// Invariant culture keeps '.' as the decimal point to match the invariant float.Parse in
		// OpenGame, so 2.5 is written as '2.5' and not '2,5', which would split at the comma.
		SavePieceAdd(Name, Value.ToString(CultureInfo.InvariantCulture));
	}

	public virtual void SavePieceAdd(string Name, int Value)
	{
		SavePieceAdd(Name, Value.ToString());
	}

	/// <summary>
	/// Appends 'Name,Value' to SavePiece with a '~' before every pair except the first; owned 3
	/// followed by ill 1 gives 'owned,3~ill,1'. Callers must clear SavePiece first.
	/// </summary>
	public virtual void SavePieceAdd(string Name, string Value)
	{
		if (SavePiece != string.Empty)
		{
			SavePiece += "~";
		}
		SavePiece += Name + "," + Value;
	}

	public virtual void SaveGame()
	{
		SaveCounter = 0;
		foreach (string item in civData.Keys)
		{
			CivObj civObj = civData[item];
			// SavePiece is cleared for each entry, so every civData id is stored with only its own
			// pairs.
			SavePiece = string.Empty;
			SavePieceAdd("owned", civObj.owned);
			// Timer fields are written only for HasTimer entries, and healer and unit entries add
			// their own field; OpenGame reads the same keys under the same conditions.
			if (civObj.HasTimer)
			{
				SavePieceAdd("DurationStart", civObj.DurationStart.ToString());
				SavePieceAdd("DurationTotal", civObj.DurationTotal);
				SavePieceAdd("DurationQuantity", civObj.DurationQuantity);
				SavePieceAdd("DurationCost", civObj.DurationCost);
			}
			if (civObj.id == "healer")
			{
				SavePieceAdd("cureCount", civObj.cureCount);
			}
			if (civObj.type == "unit")
			{
				SavePieceAdd("ill", civObj.ill);
			}
			Saver.Set(civObj.id, SavePiece);
		}
		SavePiece = string.Empty;
		SavePieceAdd("total", wonder.total);
		SavePieceAdd("food", wonder.food);
		SavePieceAdd("wood", wonder.wood);
		SavePieceAdd("stone", wonder.stone);
		SavePieceAdd("skins", wonder.skins);
		SavePieceAdd("herbs", wonder.herbs);
		SavePieceAdd("ore", wonder.ore);
		SavePieceAdd("leather", wonder.leather);
		SavePieceAdd("metal", wonder.metal);
		SavePieceAdd("piety", wonder.piety);
		SavePieceAdd("building", wonder.building);
		SavePieceAdd("completed", wonder.completed);
		SavePieceAdd("progress", wonder.progress);
		Saver.Set("wonder", SavePiece);
		Saver.Set("CivName", CivName);
		Saver.Set("RulerName", Menus.PlayerName);
		Saver.Set("TradeCounter", TradeCounter);
		Saver.Set("Trades", Trades);
		Saver.Set("Zombies", Zombies);
		Saver.Set("EnemiesSlain", EnemiesSlain);
		Saver.Set("AttackCounter", AttackCounter);
		Saver.Set("OpenGraves", OpenGraves);
		Saver.Set("Happiness", Happiness);
		Saver.Set("CrewMembers", CrewMembers);
		Saver.Set("RaidTargetMax", RaidTargetMax);
		Saver.Set("SeenWonder", SeenWonder);
		// One Save at the end persists every Set above.
		Saver.Save();
	}

	public virtual void OpenGame()
	{
		foreach (string item in civData.Keys)
		{
			CivObj civObj = civData[item];
			Dictionary<string, string> dictionary = null;
			// Entries with nothing stored keep the values they already have.
			if (Saver.Get(civObj.id) == string.Empty)
			{
				continue;
			}
			// Splits the string back into pairs, so 'owned,3~ill,1' gives owned = '3' and ill =
			// '1'; a later pair with the same name overwrites an earlier one.
			string[] pieces = Regex.Split(Saver.Get(civObj.id), "~");
			dictionary = new Dictionary<string, string>();
			for (int i = 0; i < pieces.Length; i++)
			{
				string[] pair = Regex.Split(pieces[i], ",");
				dictionary[pair[0]] = pair[1];
			}
			// 'owned' is required for every stored entry, and cureCount and ill are required for
			// healer and unit entries; the timer fields are optional.
			civObj.owned = float.Parse(dictionary["owned"], CultureInfo.InvariantCulture);
			if (civObj.HasTimer)
			{
				if (dictionary.ContainsKey("DurationStart"))
				{
					civObj.DurationStart = DateTime.Parse(dictionary["DurationStart"]);
				}
				if (dictionary.ContainsKey("DurationTotal"))
				{
					civObj.DurationTotal = int.Parse(dictionary["DurationTotal"]);
				}
				if (dictionary.ContainsKey("DurationQuantity"))
				{
					civObj.DurationQuantity = int.Parse(dictionary["DurationQuantity"]);
				}
				if (dictionary.ContainsKey("DurationCost"))
				{
					civObj.DurationCost = int.Parse(dictionary["DurationCost"]);
				}
			}
			if (civObj.id == "healer")
			{
				civObj.cureCount = float.Parse(dictionary["cureCount"], CultureInfo.InvariantCulture);
			}
			if (civObj.type == "unit")
			{
				civObj.ill = int.Parse(dictionary["ill"]);
			}
		}
		// The wonder fields are loaded only when a wonder string was stored; otherwise they keep
		// their current values.
		if (Saver.Get("wonder") != string.Empty)
		{
			string[] wonderPieces = Regex.Split(Saver.Get("wonder"), "~");
			Dictionary<string, string> wonderValues = new Dictionary<string, string>();
			for (int j = 0; j < wonderPieces.Length; j++)
			{
				string[] pair = Regex.Split(wonderPieces[j], ",");
				wonderValues[pair[0]] = pair[1];
			}
			wonder.total = int.Parse(wonderValues["total"]);
			wonder.food = int.Parse(wonderValues["food"]);
			wonder.wood = int.Parse(wonderValues["wood"]);
			wonder.stone = int.Parse(wonderValues["stone"]);
			wonder.skins = int.Parse(wonderValues["skins"]);
			wonder.herbs = int.Parse(wonderValues["herbs"]);
			wonder.ore = int.Parse(wonderValues["ore"]);
			wonder.leather = int.Parse(wonderValues["leather"]);
			wonder.metal = int.Parse(wonderValues["metal"]);
			wonder.piety = int.Parse(wonderValues["piety"]);
			wonder.building = bool.Parse(wonderValues["building"]);
			wonder.completed = bool.Parse(wonderValues["completed"]);
			wonder.progress = float.Parse(wonderValues["progress"], CultureInfo.InvariantCulture);
		}
		CivName = Saver.Get("CivName");
		Menus.PlayerName = Saver.Get("RulerName");
		TradeCounter = Saver.GetInt("TradeCounter");
		Trades = Saver.GetInt("Trades");
		Zombies = Saver.GetInt("Zombies");
		EnemiesSlain = Saver.GetInt("EnemiesSlain");
		AttackCounter = Saver.GetInt("AttackCounter");
		OpenGraves = Saver.GetInt("OpenGraves");
		Happiness = Saver.GetFloat("Happiness");
		CrewMembers = Saver.GetInt("CrewMembers");
		RaidTargetMax = Saver.GetInt("RaidTargetMax");
		SeenWonder = Saver.GetBoolean("SeenWonder");
		// Enemy unit counts are zeroed on every load, so enemies never carry over from an earlier
		// session.
		civData["esoldier"].owned = 0f;
		civData["earcher"].owned = 0f;
		civData["eknight"].owned = 0f;
		civData["edragon"].owned = 0f;
		// If a raid was still flagged as in progress, every non-enemy unit in the party is lost,
		// and the flag is cleared and saved so this happens only once.
		if (Saver.GetBoolean("RaidInProgress"))
		{
			foreach (CivObj unit in unitData)
			{
				if (unit.place == "party" && unit.alignment != "enemy")
				{
					unit.owned = 0f;
				}
			}
			Saver.Set("RaidInProgress", false);
			Saver.Save();
		}
	}

	/// <summary>
	/// A stored raid record must have exactly five backtick-separated fields; any other count
	/// throws the record away through ResetAsyncRaid. With no record, SecretRaidData starts when
	/// AsyncRaidDataGrabCounter equals 45 (5 in debug builds, or 0 if no standard is owned).
	/// </summary>
	public virtual void CheckLocalRaid(bool OpeningCheck)
	{
		if (Saver.Get("NextRaidData") != string.Empty)
		{
			string[] raidData = Regex.Split(Saver.Get("NextRaidData"), "`");
			if (raidData.Length == 5)
			{
				// Session path: once AsyncRaidSessionCounter passes EvilRaidSessionTrigger, the
				// raid runs live if RaidButtonMenu is active; otherwise only a new trigger is set
				// and the record stays.
				if (AsyncRaidSessionCounter > EvilRaidSessionTrigger)
				{
					if (!RaidButtonMenu.activeSelf)
					{
						ScheduleAsyncSessionRaid();
					}
					else
					{
						print("SessionRaid");
						ExecuteAsyncSessionRaid();
						// On the session path, the record is cleared only when the raid actually
						// runs.
						ResetAsyncRaid();
					}
				}
				else if (!(DateTime.Now.Subtract(Saver.GetDate("NextRaidTime")).TotalSeconds <= 0.0))
				{
					// Idle path: NextRaidTime has passed. If the raid menu is hidden, the raid
					// counts as already plundered. If it is shown, the raid runs live only within
					// 20 seconds of the scheduled time: 12 seconds late runs live, 25 seconds late
					// counts as plundered. Either way, the record is cleared.
					if (!RaidButtonMenu.activeSelf)
					{
						GatherAsyncRaidData();
						YouGotPlundered();
					}
					else if (!(DateTime.Now.Subtract(Saver.GetDate("NextRaidTime")).TotalSeconds <= 20.0))
					{
						print("IdleRaidTooLate");
						GatherAsyncRaidData();
						YouGotPlundered();
					}
					else
					{
						print("IdleRaidOnTime");
						ExecuteAsyncSessionRaid();
					}
					ResetAsyncRaid();
				}
			}
			else
			{
				ResetAsyncRaid();
			}
		}
		else
		{
			int grabAt = 45;
			if (Debug.isDebugBuild)
			{
				grabAt = 5;
			}
			if (civData["standard"].owned == 0.0)
			{
				grabAt = 0;
			}
			if (AsyncRaidDataGrabCounter == grabAt)
			{
				print("grabit");
				StartCoroutine(SecretRaidData());
			}
		}
	}

	/// <summary>
	/// Clears the pending record and the grab counter, starts a new session trigger and saves, so
	/// the next CheckLocalRaid without a record counts toward a new grab.
	/// </summary>
	public virtual void ResetAsyncRaid()
	{
		ScheduleAsyncSessionRaid();
		ClearRaidNotification();
		AsyncRaidDataGrabCounter = 0;
		Saver.Set("NextRaidData", string.Empty);
		Saver.Save();
	}

	public virtual void ScheduleAsyncSessionRaid()
	{
		// The trigger is a random count from 60 up to but not including 1200, scaled by
		// TuneAsyncRaidSession; a roll of 300 with a tune of 0.5 gives 150. Debug builds use 600.
		EvilRaidSessionTrigger = (int)((float)UnityEngine.Random.Range(60, 1200) * TuneAsyncRaidSession);
		if (Debug.isDebugBuild)
		{
			EvilRaidSessionTrigger = 600;
		}
		AsyncRaidSessionCounter = 0;
		print("esssiontriggertimer: " + EvilRaidSessionTrigger);
	}

	/// <summary>
	/// Reads the same five-field record as ExecuteAsyncSessionRaid; field 0 is not used, and field
	/// 4 must parse as an integer.
	/// </summary>
	public virtual void GatherAsyncRaidData()
	{
		string[] raidData = Regex.Split(Saver.Get("NextRaidData"), "`");
		EvilRaid = true;
		AsyncRaidPlayerName = raidData[1];
		AsyncRaidCivName = raidData[2];
		AsyncRaidTag = raidData[3].ToUpper();
		AsyncRaidIcon = int.Parse(raidData[4]);
	}

	/// <summary>
	/// Loads the record, announces the raid and calls invade with a target one below RaidTargetMax,
	/// clamped to 0 through 999; a RaidTargetMax of 0 gives 0 and 5 gives 4.
	/// </summary>
	public virtual void ExecuteAsyncSessionRaid()
	{
		string[] raidData = Regex.Split(Saver.Get("NextRaidData"), "`");
		EvilRaid = true;
		AsyncRaidPlayerName = raidData[1];
		AsyncRaidCivName = raidData[2];
		AsyncRaidTag = raidData[3].ToUpper();
		AsyncRaidIcon = int.Parse(raidData[4]);
		if (Settings.Language == "English")
		{
			// The raid popup reads AsyncRaidPlayerName and AsyncRaidCivName, so they are set
			// first, and TutorialTrigger shows it only once.
			TutorialTrigger("AsyncRaid");
			gameLog("You are being raided!");
		}
		else
		{
			gameLog(Loc.L("Raided") + "!");
		}
		if (ActivePane != "conquest")
		{
			ConquestNotification.SetActive(true);
		}
		invade(Mathf.Clamp(RaidTargetMax - 1, 0, 999), raidData[1], raidData[2], raidData[3].ToUpper(), int.Parse(raidData[4]));
	}
}

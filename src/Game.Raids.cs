/*
 * Runs the raid side of the game: it picks random workers, refreshes the conquest pane, builds an
 * enemy army when the player invades a civilisation size, animates and fades the battle, and pays
 * out plunder. invade writes the enemy counts into the civData entries prefixed with "e", fills
 * raiding.plunderLoot, sets raiding.raiding and starts the slide, sprite and audio coroutines.
 * plunder later pays that loot, may raise RaidTargetMax and calls resetRaiding. updateTargets
 * reads the shared raiding state, civData counts and RaidTargetMax to choose which panels and raid
 * buttons show. The saved RaidInProgress flag is set by invade and cleared by RaidFinished.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Picks a job id with odds in proportion to its headcount. It adds up the owned counts of the
	/// killable entries until the running total passes a random point in [0, healthy). Example:
	/// owned 3 and 7, healthy 10, roll 5.2 gives totals 3 then 10, so the second id is returned. It
	/// returns an empty string when no total passes the roll, for example when the killable counts
	/// add up to less than healthy.
	/// </summary>
	public virtual string randomHealthyWorker()
	{
		float num = UnityEngine.Random.value * (float)this.population.healthy;
		int num2 = 0;
		for (int i = 0; i < this.killable.Count; i++)
		{
			// The cast to int drops any fractional part of owned before it is added to the total.
			num2 += (int)civData[this.killable[i].id].owned;
			if ((float)num2 > num)
			{
				return this.killable[i].id;
			}
		}
		return string.Empty;
	}

	public virtual void updateTargets()
	{
		// The notification is hidden only when no enemy is at home and the current goal is neither
		// 10 nor 12; it is never shown here.
		if (this.getCombatants("home", "enemy").Count <= 0 && this.CurrentGoal != 10 && this.CurrentGoal != 12)
		{
			this.ConquestNotification.SetActive(false);
		}
		// Everything below touches only the conquest pane, so it is skipped while another pane is
		// open.
		if (this.ActivePane != "conquest")
		{
			return;
		}
		this.RaidButtonMenu.SetActive(false);
		this.ConquestEnemiesMenu.gameObject.SetActive(false);
		if (this.getCombatants("home", "enemy").Count > 0)
		{
			this.ConquestEnemiesMenu.gameObject.SetActive(true);
			this.ConquestRaidRally.SetActive(true);
			if ((float)civData["wolf"].owned > 0f)
			{
				this.AttackersWolf.SetActive(true);
				this.AttackersWolfValue.text = Mathf.Round(civData["wolf"].owned).ToString();
			}
			else
			{
				this.AttackersWolf.SetActive(false);
			}
			if ((float)civData["bandit"].owned > 0f)
			{
				this.AttackersBandit.SetActive(true);
				this.AttackersBanditValue.text = Mathf.Round(civData["bandit"].owned).ToString();
			}
			else
			{
				this.AttackersBandit.SetActive(false);
			}
			if ((float)civData["barbarian"].owned > 0f)
			{
				this.AttackersBarbarian.SetActive(true);
				this.AttackersBarbarianValue.text = Mathf.Round(civData["barbarian"].owned).ToString();
			}
			else
			{
				this.AttackersBarbarian.SetActive(false);
			}
		}
		else
		{
			this.ConquestEnemiesMenu.gameObject.SetActive(false);
			this.AttackersWolf.SetActive(false);
			this.AttackersBandit.SetActive(false);
			this.AttackersBarbarian.SetActive(false);
			// The rally panel stays visible during a raid that has not yet been won.
			if (!this.raiding.raiding || this.raiding.victory)
			{
				this.ConquestRaidRally.SetActive(false);
			}
			else
			{
				this.ConquestRaidRally.SetActive(true);
			}
			if (!this.raiding.raiding)
			{
				// Raid buttons appear only once at least one standard is owned.
				if (civData["standard"].owned > 0)
				{
					this.RaidButtonMenu.SetActive(true);
					bool partyInField = false;
					if (this.getCombatants("party", "player").Count > 0)
					{
						partyInField = true;
					}
					// Each button shows the civSizes entry given by ButtonIndexToRaidIndex. If
					// that index runs past the end of civSizes, the button's parent object is
					// hidden.
					for (int i = 0; i < UnityScript.Lang.Extensions.get_length(this.RaidButtons); i++)
					{
						if (this.ButtonIndexToRaidIndex(i) <= UnityScript.Lang.Extensions.get_length(this.civSizes) - 1)
						{
							this.RaidButtons[i].image.sprite = this.ConquestRaidImages[this.ButtonIndexToRaidIndex(i)];
							this.RaidButtonTexts[i].text = this.civSizes[this.ButtonIndexToRaidIndex(i)].name.ToUpper();
						}
						else
						{
							((Component)this.RaidButtons[i].transform.parent).gameObject.SetActive(false);
						}
						// A button is clickable only if its target is at most RaidTargetMax, a
						// player party is in the field, and RaidButtonsActiveTime has reached 3.
						if (this.ButtonIndexToRaidIndex(i) <= this.RaidTargetMax && partyInField && this.RaidButtonsActiveTime >= 3)
						{
							this.RaidButtons[i].interactable = true;
							this.RaidButtonTexts[i].color = this.ResourceValueColor;
						}
						else
						{
							// Disabled buttons keep the normal text colour but drop its alpha to
							// 0.3.
							this.RaidButtons[i].interactable = false;
							this.RaidButtonTexts[i].color = this.ResourceValueColor;
							float num = 0.3f;
							Color color = this.RaidButtonTexts[i].color;
							color.a = num;
							this.RaidButtonTexts[i].color = color;
						}
					}
				}
			}
			else
			{
				// During a raid, the pane shows the enemy troop counts left in each unit type
				// instead of the buttons.
				this.ConquestRaidTroopsSoldiers.text = "x" + Mathf.Round(civData["esoldier"].owned);
				this.ConquestRaidTroopsArchers.text = "x" + Mathf.Round(civData["earcher"].owned);
				this.ConquestRaidTroopsKnights.text = "x" + Mathf.Round(civData["eknight"].owned);
				this.ConquestRaidTroopsDragons.text = "x" + Mathf.Round(civData["edragon"].owned);
			}
		}
		// Hiding the menu resets RaidButtonsActiveTime to 0, so the threshold of 3 must be reached
		// again after it reappears. The prestige button is enabled only while the menu is showing.
		if (!this.RaidButtonMenu.activeSelf)
		{
			this.RaidButtonsActiveTime = 0;
			this.BuildingsPrestigeButton.interactable = false;
		}
		else
		{
			this.BuildingsPrestigeButton.interactable = true;
		}
	}

	/// <summary>
	/// Shifts the buttons so that the first one targets the index just below RaidTargetMax.
	/// Example: RaidTargetMax 3 maps buttons 0, 1, 2 to 2, 3, 4, and only the first two pass the
	/// check of at most 3 in updateTargets. When RaidTargetMax is 0, button i maps to index i.
	/// </summary>
	public virtual int ButtonIndexToRaidIndex(int ButtonIndex)
	{
		if (this.RaidTargetMax != 0)
		{
			return this.RaidTargetMax - 1 + ButtonIndex;
		}
		return this.RaidTargetMax + ButtonIndex;
	}

	public virtual void RaidButtonEvent(int ButtonIndex)
	{
		base.StartCoroutine(this.TryRaid(this.ButtonIndexToRaidIndex(ButtonIndex)));
	}

	public virtual void ClearRaidNotification()
	{
	}

	/// <summary>
	/// Data must split on backticks into exactly five fields; any other count goes to
	/// ResetAsyncRaid. The delay in seconds is an integer from Random.Range(86400, 259200), which
	/// excludes the upper bound, scaled by TuneAsyncRaidNotification. Debug builds use a fixed
	/// 144000 instead. The target time is stored with DateTime.ToString in the local culture's
	/// format.
	/// </summary>
	public virtual void ScheduleRaidFromData(string Data)
	{
		string[] array = Regex.Split(Data, "`");
		if (UnityScript.Lang.Extensions.get_length(array) != 5)
		{
			this.ResetAsyncRaid();
		}
		else
		{
			this.ClearRaidNotification();
			int num = (int)((float)UnityEngine.Random.Range(86400, 259200) * this.TuneAsyncRaidNotification);
			if (Debug.isDebugBuild)
			{
				num = 144000;
			}
			Saver.Set("NextRaidData", Data);
			Saver.Set("NextRaidTime", DateTime.Now.AddSeconds((double)num).ToString());
			// DateTime.Now is read again here, so the printed time can differ slightly from the
			// one saved.
			MonoBehaviour.print("Schedule raid for " + DateTime.Now.AddSeconds((double)num).ToString());
			Saver.Save();
		}
	}

	public virtual void invade(int CivSizeIndex, string OpponentRulerName, string OpponentCivName, string OpponentTag, int OpponentCrewIcon)
	{
		this.ArchersOnly = true;
		this.KnightsOnly = true;
		Saver.Set("RaidInProgress", true);
		Saver.Save();
		this.raiding.last = CivSizeIndex;
		this.TroopsEntering = true;
		// When max_pop equals 999999999, the enemy population becomes twice min_pop instead.
		this.raiding.epop = this.civSizes[CivSizeIndex].max_pop;
		if (this.raiding.epop == 999999999)
		{
			this.raiding.epop = this.civSizes[CivSizeIndex].min_pop * 2;
		}
		// Enemy army size is (ceil(epop × 0.04 × TuneArmyScalar) + 10) raised to TuneArmySize.
		// Example: epop 100 with both tunes at 1 gives 4 + 10 = 14.
		int num2 = (int)Mathf.Pow(Mathf.Ceil((float)this.raiding.epop * 0.04f * this.TuneArmyScalar) + 10f, this.TuneArmySize);
		// This is the player's total of the four troop types. The ratios below divide by it.
		int num3 = (int)(civData["soldier"].owned + civData["archer"].owned + civData["knight"].owned + civData["dragon"].owned);
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		int num7 = 0;
		// The army is split into 3 to 9 groups, since the integer Random.Range excludes its
		// maximum.
		int num8 = UnityEngine.Random.Range(3, 10);
		for (int i = 0; i < num8; i++)
		{
			// Rolls 0–49 add soldiers, 50–79 archers, 80–94 knights and 95–99 dragons. Each group
			// size starts from num2 / num8 in integer division.
			int num9 = UnityEngine.Random.Range(0, 100);
			int num10 = 0;
			if (num9 < 50)
			{
				num10 = (int)((float)(num2 / num8) * UnityEngine.Random.Range(0.9f, 1.1f));
				if (num10 < 1)
				{
					num10 = 1;
				}
				num4 += num10;
			}
			else if (num9 < 80)
			{
				num10 = (int)((float)(num2 / num8) / 1.5f * UnityEngine.Random.Range(0.9f, 1.1f));
				// An archer, knight or dragon group that rounds to zero is rerolled by stepping i
				// back, while soldier groups are raised to at least 1. Example: num2 14 and num8 5
				// give a base of 2; knights get 2 / 3 = 0 and are rerolled, while archers get
				// about 1.33, so 1.
				if (num10 < 1)
				{
					i--;
				}
				else
				{
					num5 += num10;
				}
			}
			else if (num9 < 95)
			{
				num10 = (int)((float)(num2 / num8 / 3) * UnityEngine.Random.Range(0.9f, 1.1f));
				if (num10 < 1)
				{
					i--;
				}
				else
				{
					num6 += num10;
				}
			}
			else
			{
				num10 = (int)((float)(num2 / num8 / 100) * UnityEngine.Random.Range(0.9f, 1.1f));
				if (num10 < 1)
				{
					i--;
				}
				else
				{
					num7 += num10;
				}
			}
		}
		if (num4 == 0 && num5 == 0 && num6 == 0 && num7 == 0)
		{
			num4 = UnityEngine.Random.Range(1, 10);
		}
		if (num4 > 0)
		{
			this.ConquestRaidTroopsImageSoldiers.SetActive(true);
			((Component)this.ConquestRaidTroopsSoldiers).gameObject.SetActive(true);
		}
		else
		{
			this.ConquestRaidTroopsImageSoldiers.SetActive(false);
			((Component)this.ConquestRaidTroopsSoldiers).gameObject.SetActive(false);
		}
		if (num5 > 0)
		{
			this.ConquestRaidTroopsImageArchers.SetActive(true);
			((Component)this.ConquestRaidTroopsArchers).gameObject.SetActive(true);
		}
		else
		{
			this.ConquestRaidTroopsImageArchers.SetActive(false);
			((Component)this.ConquestRaidTroopsArchers).gameObject.SetActive(false);
		}
		if (num6 > 0)
		{
			this.ConquestRaidTroopsImageKnights.SetActive(true);
			((Component)this.ConquestRaidTroopsKnights).gameObject.SetActive(true);
		}
		else
		{
			this.ConquestRaidTroopsImageKnights.SetActive(false);
			((Component)this.ConquestRaidTroopsKnights).gameObject.SetActive(false);
		}
		if (num7 > 0)
		{
			this.ConquestRaidTroopsImageDragons.SetActive(true);
			((Component)this.ConquestRaidTroopsDragons).gameObject.SetActive(true);
		}
		else
		{
			this.ConquestRaidTroopsImageDragons.SetActive(false);
			((Component)this.ConquestRaidTroopsDragons).gameObject.SetActive(false);
		}
		float num11 = (float)num2 * 1f / (float)(num2 + num3);
		float num12 = civData["soldier"].owned * 1f / (float)num3;
		float num13 = civData["archer"].owned * 1f / (float)num3;
		float num14 = civData["knight"].owned * 1f / (float)num3;
		float num15 = civData["dragon"].owned * 1f / (float)num3;
		float num16 = (float)num4 * 1f / (float)num2;
		float num17 = (float)num5 * 1f / (float)num2;
		float num18 = (float)num6 * 1f / (float)num2;
		float num19 = (float)num7 * 1f / (float)num2;
		// Each side gets up to half of each sprite array, scaled by that unit's share of its own
		// army and capped by the unit count. Example: 20 soldier sprites and 10 of 14 enemy troops
		// being soldiers give ceil(10 × 0.714) = 8, then min(8, 10) = 8.
		this.TheirSoldierSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteSoldiers) / 2) * num16), (float)num4);
		this.YourSoldierSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteSoldiers) / 2) * num12), (float)civData["soldier"].owned);
		this.TheirArcherSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteArchers) / 2) * num17), (float)num5);
		this.YourArcherSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteArchers) / 2) * num13), (float)civData["archer"].owned);
		this.TheirKnightSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteKnights) / 2) * num18), (float)num6);
		this.YourKnightSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteKnights) / 2) * num14), (float)civData["knight"].owned);
		this.TheirDragonSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteDragons) / 2) * num19), (float)num7);
		this.YourDragonSprites = (int)Mathf.Min(Mathf.Ceil((float)(UnityScript.Lang.Extensions.get_length(this.ConquestSpriteDragons) / 2) * num15), (float)civData["dragon"].owned);
		this.raiding.raiding = true;
		this.ConquestRaidMenu.SetActive(true);
		this.AudioFanfare.Play();
		base.StartCoroutine(this.FadeInStampede());
		string text = string.Empty;
		bool showCrew = false;
		// The opponent's crew icon and tag are shown when Random.value is above 0.2. Otherwise the
		// tag passed to GetProperRulerName stays empty.
		if (UnityEngine.Random.value > 0.2f)
		{
			showCrew = true;
		}
		if (!showCrew)
		{
			this.ConquestRaidAdjustAlign.childAlignment = TextAnchor.MiddleCenter;
			((Component)this.ConquestRaidCrewIcon).gameObject.SetActive(false);
		}
		else
		{
			this.ConquestRaidAdjustAlign.childAlignment = TextAnchor.MiddleLeft;
			((Component)this.ConquestRaidCrewIcon).gameObject.SetActive(true);
			this.ConquestRaidCrewIcon.sprite = this.CrewIcons[OpponentCrewIcon];
			this.ConquestRaidCrewTag.text = OpponentTag;
			text = OpponentTag;
		}
		MonoBehaviour.print(CivSizeIndex);
		this.ConquestRaidCivName.text = this.GetProperCivName(this.civSizes[CivSizeIndex].min_pop + 10, OpponentCivName);
		this.ConquestRaidRulerName.text = this.GetProperRulerName(OpponentRulerName, text);
		// Each coroutine is stopped by name before it is restarted, so only one copy of each runs.
		this.StopCoroutine("MoveSprites");
		base.StartCoroutine("MoveSprites");
		this.StopCoroutine("ConquestPaneSlide");
		base.StartCoroutine("ConquestPaneSlide");
		this.StopCoroutine("BackdropSlide");
		base.StartCoroutine("BackdropSlide");
		// The enemy troops are added to the civData entries prefixed with "e". KillSprites and
		// updateTargets read those entries.
		civData["esoldier"].owned += (float)num4;
		civData["earcher"].owned += (float)num5;
		civData["eknight"].owned += (float)num6;
		civData["edragon"].owned += (float)num7;
		int num20 = this.raiding.epop;
		// Slot 0 holds land: epop × (1 + administration × 0.5) × TuneRaidPayoutLand, so epop 100
		// with administration 1 gives 150. Each lootable resource after it gets a random amount
		// between 0 and epop, scaled by TuneRaidPayoutResources.
		this.raiding.plunderLoot = new Req[this.lootable.Count + 1];
		this.raiding.plunderLoot[0] = new Req("freeLand", (int)((float)num20 * (1f + civData["administration"].owned * 0.5f) * this.TuneRaidPayoutLand));
		for (int i = 0; i < this.lootable.Count; i++)
		{
			this.raiding.plunderLoot[i + 1] = new Req(this.lootable[i].id, (int)Mathf.Round((float)num20 * UnityEngine.Random.value * this.TuneRaidPayoutResources));
		}
		this.updateTargets();
		this.updatePartyButtons();
	}

	/// <summary>
	/// Starts the loop at a random offset within its first 5 seconds. Volume ramps from 0.055
	/// toward 0.55 at 0.2 per second, which takes about 4.5 seconds.
	/// </summary>
	public virtual IEnumerator FadeInStampede()
	{
		this.AudioStampede.Stop();
		this.AudioStampede.time = UnityEngine.Random.Range(0f, 5f);
		this.AudioStampede.Play();
		float num = 0.1f;
		while (num < 1f)
		{
			this.AudioStampede.volume = num * 0.55f;
			yield return null;
			num += Time.deltaTime * 0.2f;
		}
	}

	/// <summary>
	/// Waits 2.5 seconds, then fades from 0.55 to silence over 5 seconds before stopping.
	/// </summary>
	public virtual IEnumerator FadeOutStampede()
	{
		yield return new WaitForSeconds(2.5f);
		float num = 0f;
		while (num < 1f)
		{
			this.AudioStampede.volume = (1f - num) * 0.55f;
			yield return null;
			num += Time.deltaTime * 0.2f;
		}
		this.AudioStampede.Stop();
	}

	/// <summary>
	/// Starts at a random point within the first 10 seconds and ramps from 0.1 toward full volume
	/// over about 4.5 seconds.
	/// </summary>
	public virtual IEnumerator FadeInBattle()
	{
		this.AudioBattle.Stop();
		this.AudioBattle.time = UnityEngine.Random.Range(0f, 10f);
		this.AudioBattle.Play();
		float num = 0.1f;
		while (num < 1f)
		{
			this.AudioBattle.volume = num * 1f;
			yield return null;
			num += Time.deltaTime * 0.2f;
		}
	}

	/// <summary>
	/// Fades from full volume to silence over about one second, then stops.
	/// </summary>
	public virtual IEnumerator FadeOutBattle()
	{
		float num = 0f;
		while (num < 1f)
		{
			this.AudioBattle.volume = (1f - num) * 1f;
			yield return null;
			num += Time.deltaTime * 1f;
		}
		this.AudioBattle.Stop();
	}

	/// <summary>
	/// Runs only during a raid that has not been won. For each of the four unit types, sprites with
	/// a positive x scale count as the player's and the rest as the enemy's. Once a side's count
	/// passes its living units, each extra sprite starts KillSprite. Example: 3 player soldiers and
	/// 5 player soldier sprites fade the fourth and fifth.
	/// </summary>
	public virtual void KillSprites()
	{
		if (!this.raiding.raiding || this.raiding.victory)
		{
			return;
		}
		RectTransform[] array = null;
		int num3 = 0;
		int num4 = 0;
		for (int i = 0; i < 4; i++)
		{
			if (i == 0)
			{
				array = this.ConquestSpriteSoldiers;
				num3 = (int)civData["soldier"].owned;
				num4 = (int)civData["esoldier"].owned;
			}
			else if (i == 1)
			{
				array = this.ConquestSpriteArchers;
				num3 = (int)civData["archer"].owned;
				num4 = (int)civData["earcher"].owned;
			}
			else if (i == 2)
			{
				array = this.ConquestSpriteKnights;
				num3 = (int)civData["knight"].owned;
				num4 = (int)civData["eknight"].owned;
			}
			else
			{
				array = this.ConquestSpriteDragons;
				num3 = (int)civData["dragon"].owned;
				num4 = (int)civData["edragon"].owned;
			}
			int num5 = 0;
			int num6 = 0;
			for (int j = 0; j < UnityScript.Lang.Extensions.get_length(array); j++)
			{
				if ((double)array[j].transform.localScale.x > 0.0)
				{
					num5++;
					if (num5 > num3)
					{
						base.StartCoroutine(this.KillSprite(array[j]));
					}
				}
				else
				{
					num6++;
					if (num6 > num4)
					{
						base.StartCoroutine(this.KillSprite(array[j]));
					}
				}
			}
		}
	}

	/// <summary>
	/// Fades the image alpha from 1 to 0 over half a second, then deactivates the object.
	/// </summary>
	public virtual IEnumerator KillSprite(RectTransform Rec)
	{
		Image Img = (Image)Rec.GetComponent(typeof(Image));
		float num = 0f;
		while (num < 1f)
		{
			Color color = Img.color;
			color.a = 1f - num;
			Img.color = color;
			yield return null;
			num += Time.deltaTime * 2f;
		}
		((Component)Img).gameObject.SetActive(false);
	}

	/// <summary>
	/// Eases the panel scale toward Zoom until the absolute x scale is within 0.05. It leaves the
	/// scale there without snapping to the exact value.
	/// </summary>
	public virtual IEnumerator BackdropZoom(float Zoom)
	{
		while (Mathf.Abs(Mathf.Abs(this.ConquestSpritePanel.transform.localScale.x) - Mathf.Abs(Zoom)) > 0.05f)
		{
			this.ConquestSpritePanel.transform.localScale = Vector3.Lerp(this.ConquestSpritePanel.transform.localScale, Vector3.one * Zoom, Time.deltaTime * 1.5f);
			yield return null;
		}
	}

	/// <summary>
	/// Treats the sprites as one list of soldiers, then archers, then knights, then dragons.
	/// Example: 10 soldiers and 8 archers make indexes 10 to 17 archers.
	/// </summary>
	public virtual bool SpriteIsArcher(int Index)
	{
		if (Index >= UnityScript.Lang.Extensions.get_length(this.ConquestSpriteSoldiers) && Index < UnityScript.Lang.Extensions.get_length(this.ConquestSpriteSoldiers) + UnityScript.Lang.Extensions.get_length(this.ConquestSpriteArchers))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Any index at or past the combined length of the soldier, archer and knight arrays counts as
	/// a dragon.
	/// </summary>
	public virtual bool SpriteIsDragon(int Index)
	{
		if (Index < UnityScript.Lang.Extensions.get_length(this.ConquestSpriteSoldiers) + UnityScript.Lang.Extensions.get_length(this.ConquestSpriteArchers) + UnityScript.Lang.Extensions.get_length(this.ConquestSpriteKnights))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// One puff lives for one second. It grows from 40 to 240 units times RandomSize, drifts faster
	/// as it ages, and spins more slowly toward the end.
	/// </summary>
	public virtual IEnumerator MoveDust(int Index)
	{
		((Component)this.ConquestDustRects[Index]).gameObject.SetActive(true);
		this.ConquestDustRects[Index].anchoredPosition = new Vector2(UnityEngine.Random.Range(-1f, 0.5f) * 30f, 54f + UnityEngine.Random.Range(-1f, 1f) * 20f);
		Vector2 RandomMove = new Vector2(UnityEngine.Random.Range(-4f, 4f), UnityEngine.Random.Range(-1f, 2f));
		float RandomSize = UnityEngine.Random.Range(1f, 1.25f);
		float StartingRot = UnityEngine.Random.Range(0f, 360f);
		float RandomRot = UnityEngine.Random.Range(-1f, 1f);
		float num = 0f;
		while (num < 1f)
		{
			RectTransform rectTransform = this.ConquestDustRects[Index];
			rectTransform.sizeDelta = Vector2.one * 200f * (num + 0.2f) * RandomSize;
			Image rawImage = this.ConquestDustImages[Index];
			Color color = rawImage.color;
			// Alpha is driven up during the first half second and down from 1 to 0 during the
			// second half.
			if (num < 0.5f)
			{
				color.a = Mathf.Lerp(0f, 4f, num * 2f);
			}
			else
			{
				color.a = Mathf.Lerp(1f, 0f, num * 2f - 1f);
			}
			rawImage.color = color;
			rectTransform.anchoredPosition = rectTransform.anchoredPosition + RandomMove * Time.deltaTime * 80f * num;
			StartingRot += RandomRot * Time.deltaTime * 200f * (1f - num);
			this.ConquestDustRects[Index].localRotation = Quaternion.Euler(new Vector3(0f, 0f, StartingRot));
			yield return null;
			num += Time.deltaTime;
		}
		((Component)this.ConquestDustRects[Index]).gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends the battle view. It zooms the backdrop back to scale 1, replays the slides and clears
	/// the saved RaidInProgress flag that invade set.
	/// </summary>
	public virtual void RaidFinished()
	{
		this.EvilRaid = false;
		this.AudioBattleEnded.Play();
		base.StartCoroutine(this.FadeOutBattle());
		this.ConquestRaidMenu.SetActive(false);
		this.StopCoroutine("BackdropZoom");
		base.StartCoroutine("BackdropZoom", 1f);
		this.StopCoroutine("ConquestPaneSlide");
		base.StartCoroutine("ConquestPaneSlide");
		this.StopCoroutine("BackdropSlide");
		base.StartCoroutine("BackdropSlide");
		Saver.Set("RaidInProgress", false);
		Saver.Save();
	}

	/// <summary>
	/// After two seconds, gives the plunder text full alpha and makes the button clickable.
	/// </summary>
	public virtual IEnumerator ActivatePlunderButton()
	{
		yield return new WaitForSeconds(2f);
		Color color = this.ConquestPlunderText.color;
		color.a = 1f;
		this.ConquestPlunderText.color = color;
		this.ConquestPlunderButton.interactable = true;
	}

	/// <summary>
	/// Searches plunderLoot linearly by id and returns the rounded amount, or "0" when the id is
	/// not present.
	/// </summary>
	public virtual string ConvertStringToPlunderAmount(string Str)
	{
		for (int num = 0; num < UnityScript.Lang.Extensions.get_length(this.raiding.plunderLoot); num++)
		{
			Req req = this.raiding.plunderLoot[num];
			if (req.id == Str)
			{
				return Mathf.Round((float)this.raiding.plunderLoot[num].Amount).ToString();
			}
		}
		return "0";
	}

	public virtual void plunder()
	{
		string text = "Raided:";
		this.PlunderSource.Play();
		((Component)((Component)this.ConquestPlunderButton).transform.parent).gameObject.SetActive(false);
		base.StartCoroutine(this.RaidVictory());
		this.PlunderMenu.SetActive(true);
		this.PlunderTrophies.text = "+" + this.TrophiesFromRaid;
		this.PlunderLand.text = "+" + this.ConvertStringToPlunderAmount("freeLand");
		if (Settings.Language == "English" && this.SkullsFromRaid == 0)
		{
			this.PlunderSkulls.text = "NO CLAN";
		}
		else
		{
			this.PlunderSkulls.text = "+" + this.SkullsFromRaid;
		}
		this.PlunderFood.text = "+" + this.ConvertStringToPlunderAmount("food");
		this.PlunderWood.text = "+" + this.ConvertStringToPlunderAmount("wood");
		this.PlunderStone.text = "+" + this.ConvertStringToPlunderAmount("stone");
		this.PlunderHerbs.text = "+" + this.ConvertStringToPlunderAmount("herbs");
		this.PlunderSkins.text = "+" + this.ConvertStringToPlunderAmount("skins");
		this.PlunderLeather.text = "+" + this.ConvertStringToPlunderAmount("leather");
		this.PlunderOre.text = "+" + this.ConvertStringToPlunderAmount("ore");
		this.PlunderMetal.text = "+" + this.ConvertStringToPlunderAmount("metal");
		// RaidTargetMax rises by one only when the raided index equals it and it is not already
		// the last civSizes index. Example: with 5 sizes, raiding index 2 at a maximum of 2 raises
		// the maximum to 3.
		if (this.RaidTargetMax != UnityScript.Lang.Extensions.get_length(this.civSizes) - 1 && this.raiding.last == this.RaidTargetMax)
		{
			this.RaidTargetMax++;
		}
		// The mood bonus grows with the raided index: index 2 gives (2 + 1) / 100 = 0.03.
		this.mood(((float)this.raiding.last + 1f) / 100f);
		this.payFor(this.raiding.plunderLoot, -1);
		// Builds a log line such as "Raided: 150 …, 30 …", with a comma before every entry after
		// the first.
		int num = 0;
		while (num < UnityScript.Lang.Extensions.get_length(this.raiding.plunderLoot))
		{
			if (num != 0)
			{
				text += ",";
			}
			text = text + " " + this.raiding.plunderLoot[num].Amount + " " + civData[this.raiding.plunderLoot[num].id].getQtyName(this.raiding.plunderLoot[num].Amount);
			num++;
		}
		this.gameLog(text);
		this.AdvanceGoal(21);
		// resetRaiding runs only after plunderLoot has been paid and logged above.
		this.resetRaiding();
		this.updateResourceTotals();
		this.updateTargets();
	}

	/// <summary>
	/// Scales delta by the share of living people among people plus zombies. Happiness is then held
	/// within 1 ± 0.5 × share and floored at 0.4. Example: 80 people and 20 zombies give a share of
	/// 0.8, so a delta of 0.03 adds 0.024 within the bounds 0.6 to 1.4. Nothing happens when both
	/// counts are zero, which avoids dividing by zero.
	/// </summary>
	public virtual void mood(float delta)
	{
		if (this.population.current + this.Zombies > 0)
		{
			float num = (float)this.population.current / (float)(this.population.current + this.Zombies);
			this.Happiness += delta * num;
			if (this.Happiness > 1f + 0.5f * num)
			{
				this.Happiness = 1f + 0.5f * num;
			}
			else if (this.Happiness < 1f - 0.5f * num)
			{
				this.Happiness = 1f - 0.5f * num;
			}
			this.Happiness = Mathf.Clamp(this.Happiness, 0.4f, 999999f);
			this.updateHappiness();
		}
	}

	public virtual void startWonder()
	{
		// Building starts only if the wonder is neither completed nor already being built.
		if (!this.wonder.completed && !this.wonder.building)
		{
			this.wonder.building = true;
			this.updateWonder();
		}
	}
}

/*
 * Turns a food overdraft into deaths and settles raids. doStarve zeroes a negative food stock,
 * moves one randomly chosen healthy worker into corpses per unit of deficit, and counts how many
 * turns in a row someone starved. doRaid picks the living defenders and attackers for a place and
 * two alignments, has each attacker fight through FightAllAction, and then reads the owned counts
 * to declare victory or defeat. Victory leaves the raid flagged as won until resetRaiding clears
 * it together with the enemy units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The once-a-second economy's missing members and the raid's fight, victory and reset.
public partial class Game : MonoBehaviour
{
	public virtual void doStarve()
	{
		// Any food stock of zero or more ends the starvation streak; only a negative stock kills
		// anyone.
		if (civData["food"].owned >= 0)
		{
			ConsecutiveStarvations = 0;
			return;
		}
		// The deficit is the overdraft rounded up: owned -2.3 gives 3 deaths, and -0.4 gives 1.
		int deficit = Math.Max(1, (int)Mathf.Ceil(-civData["food"].owned));
		civData["food"].owned = 0;
		int starved = 0;
		for (; starved < deficit; starved++)
		{
			// An empty id ends the loop early. Fewer than the deficit may then die, and the rest
			// of the deficit is not carried over because food is already 0.
			string victim = randomHealthyWorker();
			if (victim == string.Empty)
			{
				break;
			}
			civData[victim].owned--;
			civData["corpses"].owned++;
		}
		// When nobody died the streak is left unchanged, neither reset nor increased.
		if (starved > 0)
		{
			ConsecutiveStarvations++;
			TutorialTrigger("MassStarvation");
			if (Settings.Language == "English")
			{
				gameLog(prettify(starved) + " starved to death");
			}
		}
		updatePopulation();
	}

	public virtual void digGraves(int number)
	{
		// Each unit of number opens 100 graves, so digGraves(3) adds 300.
		OpenGraves += 100 * number;
	}

	public virtual float calcCombatMods()
	{
		// Each owned weapon or shield adds 0.01, so 20 weaponry and 30 shields give 0.5.
		return 0.01f * (civData["weaponry"].owned + civData["shields"].owned);
	}

	public virtual float getCasualtyMod(string attackerId, string defenderId)
	{
		// Enemy ids carry an "e" prefix (esoldier, edragon), which is stripped so both sides
		// compare by plain unit name.
		string attacker = attackerId.StartsWith("e") ? attackerId.Substring(1) : attackerId;
		string defender = defenderId.StartsWith("e") ? defenderId.Substring(1) : defenderId;
		// A dragon doubles casualties whatever it faces and is checked before the triangle. Knight
		// against esoldier gives 1.5, and soldier against knight gives 1.
		if (attacker == "dragon")
		{
			return 2f;
		}
		if ((attacker == "knight" && defender == "soldier") || (attacker == "soldier" && defender == "archer") || (attacker == "archer" && defender == "knight"))
		{
			return 1.5f;
		}
		return 1f;
	}

	public virtual int doAttritions(CivObj attacker, CivObj defender)
	{
		// doFight loses whole troops only, so both sides holding just a fraction means they are spent.
		return attacker.owned > 0 && defender.owned > 0 && attacker.owned < 1 && defender.owned < 1 ? 1 : 0;
	}

	public virtual void doRaid(string place, string attackerAlignment, string defenderAlignment)
	{
		// Calls outside an active raid do nothing, and so do calls after a victory until
		// resetRaiding clears the flag.
		if (!raiding.raiding || raiding.victory)
		{
			return;
		}
		Game.BattleSides sides = new Game.BattleSides();
		sides.place = place;
		sides.attackerAlignment = attackerAlignment;
		sides.defenderAlignment = defenderAlignment;
		DefenderMatch isDefender = new DefenderMatch(sides);
		AttackerMatch isAttacker = new AttackerMatch(sides);
		// Only units with some owned count take part on either side.
		sides.defenders = Filter(unitData, u => isDefender.Invoke(u) && u.owned > 0);
		List<CivObj> attackers = Filter(unitData, u => isAttacker.Invoke(u) && u.owned > 0);
		attackers.ForEach(new FightAllAction(sides, this).Invoke);
		// Victory is tested first, so a fight that empties both sides counts as won.
		if (!sides.defenders.Exists(u => u.owned > 0))
		{
			raiding.victory = true;
			if (Settings.Language == "English")
			{
				gameLog("Raid victorious!");
			}
			// The plunder button appears disabled and its text is dimmed to 30% opacity.
			ConquestPlunderButton.transform.parent.gameObject.SetActive(true);
			ConquestPlunderButton.interactable = false;
			Color color = ConquestPlunderText.color;
			color.a = 0.3f;
			ConquestPlunderText.color = color;
			StartCoroutine(ActivatePlunderButton());
			StartCoroutine(AdvanceCrew());
			AdvanceGoal(20);
			updateTargets();
		}
		else if (!attackers.Exists(u => u.owned > 0))
		{
			if (Settings.Language == "English")
			{
				gameLog("Your raid failed");
			}
			// Defeat clears the raid state and the enemy counts before RaidFinished runs.
			resetRaiding();
			RaidFinished();
			updateTargets();
		}
	}

	public virtual IEnumerator RaidVictory()
	{
		// The wait is in scaled game time.
		yield return new WaitForSeconds(1.5f);
		RaidFinished();
	}

	public virtual void resetRaiding()
	{
		raiding.raiding = false;
		raiding.victory = false;
		// An empty array, not null, marks "no plunder".
		raiding.plunderLoot = new Req[0];
		// Only the enemy counts are zeroed; the player's units keep what survived.
		civData["esoldier"].owned = 0;
		civData["earcher"].owned = 0;
		civData["eknight"].owned = 0;
		civData["edragon"].owned = 0;
		EvilRaid = false;
	}

	public virtual string Hash(string text)
	{
		using (MD5 md5 = MD5.Create())
		{
			// Gives the MD5 of the UTF-8 bytes as 32 lowercase hex characters; the separators
			// BitConverter puts in, as in "A1-B2", are removed to give "a1b2".
			return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty).ToLowerInvariant();
		}
	}
}

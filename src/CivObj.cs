/*
 * Describes one game object (a resource, building, upgrade, unit or achievement) as public fields
 * plus delegate fields whose default behaviour the constructors set. Most delegates are lambdas
 * that read the object's own fields each time they are called. Changing subType, source, place,
 * name or the duration fields after construction therefore changes what vulnerable, limit,
 * getQtyName and Duration return. The string constructor first applies the same defaults as the
 * parameterless one, then overrides type and selected delegates for the named kind.
 */
using System;
using UnityEngine;

[Serializable]
public class CivObj
{
	public string type;

	public string subType;

	public string id;

	public string name;

	public string nameGerman;

	public string nameSpanish;

	public string nameFrench;

	public string nameJapanese;

	public string nameRussian;

	public string nameChinese;

	public string singular;

	public string singularGerman;

	public string singularSpanish;

	public string singularFrench;

	public string singularJapanese;

	public string singularRussian;

	public string singularChinese;

	public string plural;

	public string pluralGerman;

	public string pluralSpanish;

	public string pluralFrench;

	public string pluralJapanese;

	public string pluralRussian;

	public string pluralChinese;

	public Sprite image;

	/// <summary>
	/// Stored as a float; total() adds ill and truncates to int, so owned 2.7 with ill 1 gives 3.
	/// </summary>
	public float owned;

	public float net;

	public Req[] prereqs;

	public Req[] require;

	public bool salable;

	public Func<bool> vulnerable;

	public Func<string> effectText;

	public Func<string> effectTextGerman;

	public Func<string> effectTextSpanish;

	public Func<string> effectTextFrench;

	public Func<string> effectTextJapanese;

	public Func<string> effectTextRussian;

	public Func<string> effectTextChinese;

	public bool prestige;

	public int initOwned;

	public Action<int> init;

	public Func<int> limit;

	public Func<int, string> getQtyName;

	public bool SeenBefore;

	public bool HasTimer;

	public Func<int> Duration;

	public int DurationTotal;

	public DateTime DurationStart;

	public int DurationQuantity;

	public int DurationCost;

	public float DurationScalar;

	public Action reset;

	public Action<int> onGain;

	public Func<float> efficiency;

	public float cureCount;

	public int count;

	public int increment;

	public float specialChance;

	public string specialMaterial;

	public string activity;

	public string verb;

	public string alignment;

	public string place;

	public string source;

	public float killExhaustion;

	public float killFatigue;

	public float lootFatigue;

	public Func<bool> isDest;

	public string species;

	public bool isCombatant;

	public Action onWin;

	public int ill;

	public Func<int> total;

	public CivObj()
	{
		type = string.Empty;
		subType = "normal";
		id = string.Empty;
		name = string.Empty;
		nameGerman = string.Empty;
		nameSpanish = string.Empty;
		nameFrench = string.Empty;
		nameJapanese = string.Empty;
		nameRussian = string.Empty;
		nameChinese = string.Empty;
		singular = string.Empty;
		singularGerman = string.Empty;
		singularSpanish = string.Empty;
		singularFrench = string.Empty;
		singularJapanese = string.Empty;
		singularRussian = string.Empty;
		singularChinese = string.Empty;
		plural = string.Empty;
		pluralGerman = string.Empty;
		pluralSpanish = string.Empty;
		pluralFrench = string.Empty;
		pluralJapanese = string.Empty;
		pluralRussian = string.Empty;
		pluralChinese = string.Empty;
		// Unless later replaced, every object is vulnerable, has empty effect texts in every
		// language and a limit of 999999999.
		vulnerable = ((Func<bool>)(() => true));
		effectText = ((Func<string>)(() => string.Empty));
		effectTextGerman = ((Func<string>)(() => string.Empty));
		effectTextSpanish = ((Func<string>)(() => string.Empty));
		effectTextFrench = ((Func<string>)(() => string.Empty));
		effectTextJapanese = ((Func<string>)(() => string.Empty));
		effectTextRussian = ((Func<string>)(() => string.Empty));
		effectTextChinese = ((Func<string>)(() => string.Empty));
		// The argument is not used: owned is restored from initOwned, which is why reset can
		// simply pass initOwned.
		init = delegate(int amount)
		{
			owned = initOwned;
		};
		limit = (Func<int>)(() => 999999999);
		// A non-empty name wins for every quantity; otherwise only a quantity of exactly 1 uses
		// singular, so both 0 and 2 use plural.
		getQtyName = delegate(int qty)
		{
			if (name != string.Empty)
			{
				return name;
			}
			return (qty != 1) ? plural : singular;
		};
		SeenBefore = true;
		// Returns the seconds left on the timer. A DurationStart of DateTime.MinValue means no
		// timer is running and gives 0; with Splash.PlayOffline set, it reports a fixed 3600.
		Duration = (Func<int>)delegate
		{
			if (DurationStart == DateTime.MinValue)
			{
				return 0;
			}
			if (Splash.PlayOffline)
			{
				return 3600;
			}
			// A start time at or after the current time is pulled back to now, so elapsed time is
			// never negative and the result never exceeds DurationTotal.
			if (DurationStart >= Game.NowTime())
			{
				DurationStart = Game.NowTime();
			}
			// For example, DurationTotal 60 started 45 s ago gives 15, and started 70 s ago gives
			// -10 because nothing clamps at zero; the int cast drops fractional seconds.
			return (int)((double)DurationTotal - Game.NowTime().Subtract(DurationStart).TotalSeconds);
		};
		DurationScalar = 1f;
		reset = delegate
		{
			init(initOwned);
		};
		total = (Func<int>)(() => (int)(owned + (float)ill));
	}

	/// <summary>
	/// Type is matched case-sensitively; an unrecognised value leaves every default in place,
	/// including an empty type.
	/// </summary>
	public CivObj(string Type)
	{
		type = string.Empty;
		subType = "normal";
		id = string.Empty;
		name = string.Empty;
		nameGerman = string.Empty;
		nameSpanish = string.Empty;
		nameFrench = string.Empty;
		nameJapanese = string.Empty;
		nameRussian = string.Empty;
		nameChinese = string.Empty;
		singular = string.Empty;
		singularGerman = string.Empty;
		singularSpanish = string.Empty;
		singularFrench = string.Empty;
		singularJapanese = string.Empty;
		singularRussian = string.Empty;
		singularChinese = string.Empty;
		plural = string.Empty;
		pluralGerman = string.Empty;
		pluralSpanish = string.Empty;
		pluralFrench = string.Empty;
		pluralJapanese = string.Empty;
		pluralRussian = string.Empty;
		pluralChinese = string.Empty;
		vulnerable = ((Func<bool>)(() => true));
		effectText = ((Func<string>)(() => string.Empty));
		effectTextGerman = ((Func<string>)(() => string.Empty));
		effectTextSpanish = ((Func<string>)(() => string.Empty));
		effectTextFrench = ((Func<string>)(() => string.Empty));
		effectTextJapanese = ((Func<string>)(() => string.Empty));
		effectTextRussian = ((Func<string>)(() => string.Empty));
		effectTextChinese = ((Func<string>)(() => string.Empty));
		init = delegate(int amount)
		{
			owned = initOwned;
		};
		limit = (Func<int>)(() => 999999999);
		getQtyName = delegate(int qty)
		{
			if (name != string.Empty)
			{
				return name;
			}
			return (qty != 1) ? plural : singular;
		};
		SeenBefore = true;
		Duration = (Func<int>)delegate
		{
			if (DurationStart == DateTime.MinValue)
			{
				return 0;
			}
			if (Splash.PlayOffline)
			{
				return 3600;
			}
			if (DurationStart >= Game.NowTime())
			{
				DurationStart = Game.NowTime();
			}
			return (int)((double)DurationTotal - Game.NowTime().Subtract(DurationStart).TotalSeconds);
		};
		DurationScalar = 1f;
		reset = delegate
		{
			init(initOwned);
		};
		total = (Func<int>)(() => (int)(owned + (float)ill));
		if (Type == "Resource")
		{
			type = "resource";
			activity = "gathering";
		}
		else if (Type == "Building")
		{
			type = "building";
			alignment = "player";
			place = "home";
			// This is checked when called, so a building stops being vulnerable as soon as its
			// subType becomes altar.
			vulnerable = (Func<bool>)(() => subType != "altar");
			HasTimer = true;
		}
		else if (Type == "Upgrade")
		{
			type = "upgrade";
			// Upgrades can be owned at most once and are never vulnerable.
			limit = (Func<int>)(() => 1);
			vulnerable = (Func<bool>)(() => false);
			HasTimer = true;
		}
		else if (Type == "Unit")
		{
			type = "unit";
			salable = true;
			alignment = "player";
			species = "human";
			place = "home";
			isCombatant = false;
			onWin = delegate
			{
			};
			// A unit has a destination only when source is neither null nor empty.
			isDest = (Func<bool>)delegate
			{
				var result = source != null;
				if (result)
				{
					result = source != string.Empty;
				}
				return result;
			};
			// With a destination, the limit is whatever the civData entry named by source reports
			// at call time; otherwise it is the large default.
			limit = (Func<int>)(() => (!isDest()) ? 999999999 : Game.civData[source].limit());
			// Only units whose place is home, alignment is player and subType is normal count as
			// vulnerable; any other value excludes them.
			vulnerable = (Func<bool>)delegate
			{
				var result = place == "home";
				if (result)
				{
					result = alignment == "player";
				}
				if (result)
				{
					result = subType == "normal";
				}
				return result;
			};
		}
		else if (Type == "Achievement")
		{
			// Achievements are prestige objects limited to one.
			type = "achievement";
			prestige = true;
			limit = (Func<int>)(() => 1);
		}
	}
}

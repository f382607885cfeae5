/*
 * Supplies per-entry data and behaviour for the game's civData table: localized names and effect
 * texts, storage and unit caps, worker and combat efficiency values, and hooks run when an entry
 * is gained or an enemy wins. LocalizeCivData walks every civData entry and, for the language in
 * Settings.Language, copies the language-specific fields over name, singular, plural and
 * effectText. The limit and efficiency methods read owned counts from civData each time they are
 * called, so their results follow the current state rather than a cached value. The On*Gain and
 * On*Win hooks pass work on to other Game members such as AdvanceGoal, updatePopulationUI,
 * tickTraders or doLoot. MobAttack and TickTimedPurchase act on a single CivObj handed in by the
 * caller.
 */
using UnityScript.Lang;
using System.Collections.Generic;
using System.Collections;
using System;
using Boo.Lang;

public partial class Game : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Rewrites every civData entry in place for the current language. For each key it picks the
    /// branch whose name matches Settings.Language exactly, so the comparison is case-sensitive and
    /// any other value, English included, changes nothing. Name, singular and plural are replaced
    /// only when the localized field is non-empty, so a missing translation keeps the current text.
    /// effectText is replaced in every matched branch, even by an empty string. The method does not
    /// restore the earlier values, so after a run the previous name, singular and plural are gone
    /// from the entry.
    /// </summary>
    public virtual void LocalizeCivData()
    {
        string text;
        // Walks the dictionary's key collection through the UnityScript runtime helper instead of
        // a foreach, so each key arrives as a plain object.
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object)(civData.Keys));
        while (enumerator.MoveNext())
        {
            object current = ((object)(enumerator.Current));
            // Keys that are not already strings are converted with Boo's runtime coercion before
            // they are used as a dictionary index.
            if (!(current is string))
            {
                current = ((object)(Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(string))));
            }
            text = (string)current;
            // The key comes straight from civData.Keys, so this lookup finds an existing entry and
            // hands back the object that the assignments below change.
            CivObj civObj = civData[(string)(text)];
            // Passes the current key back to the enumerator helper; text keeps the same value, so
            // the entry just fetched is unaffected.
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object)(text));
            // Each language has its own branch, and each branch uses the same three guarded copies
            // plus an unguarded effectText copy, differing only in the field suffix.
            if (Settings.Language == "German")
            {
                // An empty nameGerman leaves the existing name in place; only a non-empty
                // translation replaces it.
                if (civObj.nameGerman != string.Empty)
                    civObj.name = civObj.nameGerman;
                if (civObj.singularGerman != string.Empty)
                    civObj.singular = civObj.singularGerman;
                if (civObj.pluralGerman != string.Empty)
                    civObj.plural = civObj.pluralGerman;
                // Unlike the three fields above, effectText takes the German value with no
                // emptiness check.
                civObj.effectText = civObj.effectTextGerman;
            }
            else
                if (Settings.Language == "Spanish")
                {
                    // Spanish branch: same guarded copies of name, singular and plural, then an
                    // unconditional effectText copy.
                    if (civObj.nameSpanish != string.Empty)
                        civObj.name = civObj.nameSpanish;
                    if (civObj.singularSpanish != string.Empty)
                        civObj.singular = civObj.singularSpanish;
                    if (civObj.pluralSpanish != string.Empty)
                        civObj.plural = civObj.pluralSpanish;
                    civObj.effectText = civObj.effectTextSpanish;
                }
                else
                    if (Settings.Language == "French")
                    {
                        // French branch, same pattern as German and Spanish.
                        if (civObj.nameFrench != string.Empty)
                            civObj.name = civObj.nameFrench;
                        if (civObj.singularFrench != string.Empty)
                            civObj.singular = civObj.singularFrench;
                        if (civObj.pluralFrench != string.Empty)
                            civObj.plural = civObj.pluralFrench;
                        civObj.effectText = civObj.effectTextFrench;
                    }
                    else
                        if (Settings.Language == "Japanese")
                        {
                            // Japanese branch, same pattern.
                            if (civObj.nameJapanese != string.Empty)
                                civObj.name = civObj.nameJapanese;
                            if (civObj.singularJapanese != string.Empty)
                                civObj.singular = civObj.singularJapanese;
                            if (civObj.pluralJapanese != string.Empty)
                                civObj.plural = civObj.pluralJapanese;
                            civObj.effectText = civObj.effectTextJapanese;
                        }
                        else
                            if (Settings.Language == "Russian")
                            {
                                // Russian branch, same pattern.
                                if (civObj.nameRussian != string.Empty)
                                    civObj.name = civObj.nameRussian;
                                if (civObj.singularRussian != string.Empty)
                                    civObj.singular = civObj.singularRussian;
                                if (civObj.pluralRussian != string.Empty)
                                    civObj.plural = civObj.pluralRussian;
                                civObj.effectText = civObj.effectTextRussian;
                            }
                            else
                                if (Settings.Language == "Chinese")
                                {
                                    // Chinese branch, the last one checked; a language string that
                                    // matches none of the six leaves the entry untouched.
                                    if (civObj.nameChinese != string.Empty)
                                        civObj.name = civObj.nameChinese;
                                    if (civObj.singularChinese != string.Empty)
                                        civObj.singular = civObj.singularChinese;
                                    if (civObj.pluralChinese != string.Empty)
                                        civObj.plural = civObj.pluralChinese;
                                    civObj.effectText = civObj.effectTextChinese;
                                }
        }
    }

    /// <summary>
    /// Has an empty body, so calling it has no effect.
    /// </summary>
    public virtual void Main()
    {
    }

    /// <summary>
    /// Food cap is 200 plus 200 per barn, and each barn counts double once at least one granaries
    /// is owned. With 3 barns and no granaries: 200 + 3 * 1 * 200 = 800. With granaries: 200 + 3 *
    /// 2 * 200 = 1400. Owning more than one granaries still doubles only once, because the test is
    /// just owned &lt;= 0 or not.
    /// </summary>
    internal float FoodLimit() { return 200 + ((civData["barn"].owned) * (civData["granaries"].owned <= 0 ? 1 : 2) * 200); }

    /// <summary>
    /// Wood cap is 200 plus 200 per woodstock; 4 woodstocks give 200 + 4 * 200 = 1000. With none
    /// owned the cap stays at the base 200.
    /// </summary>
    internal float WoodLimit() { return 200 + ((civData["woodstock"].owned) * 200); }

    /// <summary>
    /// Stone cap follows the same rule as wood, using stonestock: 2 owned gives 200 + 2 * 200 =
    /// 600.
    /// </summary>
    internal float StoneLimit() { return 200 + ((civData["stonestock"].owned) * 200); }

    /// <summary>
    /// Piety is reported as not vulnerable in every case; the result never changes.
    /// </summary>
    internal bool PietyVulnerable() { return false; }

    /// <summary>
    /// Gold is reported as not vulnerable in every case.
    /// </summary>
    internal bool GoldVulnerable() { return false; }

    /// <summary>
    /// Corpses are reported as not vulnerable in every case.
    /// </summary>
    internal bool CorpsesVulnerable() { return false; }

    /// <summary>
    /// Free land is reported as not vulnerable in every case.
    /// </summary>
    internal bool FreeLandVulnerable() { return false; }

    /// <summary>
    /// Every language variant of the free land text returns this same English sentence.
    /// </summary>
    internal string FreeLandEffectText() { return "Conquer more from your neighbors"; }

    internal string FreeLandEffectTextGerman() { return "Conquer more from your neighbors"; }

    internal string FreeLandEffectTextSpanish() { return "Conquer more from your neighbors"; }

    internal string FreeLandEffectTextFrench() { return "Conquer more from your neighbors"; }

    internal string FreeLandEffectTextJapanese() { return "Conquer more from your neighbors"; }

    internal string FreeLandEffectTextRussian() { return "Conquer more from your neighbors"; }

    internal string FreeLandEffectTextChinese() { return "Conquer more from your neighbors"; }

    /// <summary>
    /// Each entry has a base text method plus one per language, with the same suffixes that
    /// LocalizeCivData reads. The number in each string is fixed text and is not read from civData.
    /// </summary>
    internal string TentEffectText() { return "+1 max population"; }

    internal string TentEffectTextGerman() { return "+1 max. Bevölkerung"; }

    internal string TentEffectTextSpanish() { return "+1 de población máxima"; }

    internal string TentEffectTextFrench() { return "population max. +1"; }

    internal string TentEffectTextJapanese() { return "人口上限を＋1"; }

    internal string TentEffectTextRussian() { return "+1 макс. населения"; }

    internal string TentEffectTextChinese() { return "最高人口数增加 1 人"; }

    /// <summary>
    /// Hut texts carry a fixed +3 in every language.
    /// </summary>
    internal string HutEffectText() { return "+3 max population"; }

    internal string HutEffectTextGerman() { return "+3 max. Bevölkerung"; }

    internal string HutEffectTextSpanish() { return "+3 de población máxima"; }

    internal string HutEffectTextFrench() { return "population max. +3"; }

    internal string HutEffectTextJapanese() { return "人口上限を＋3"; }

    internal string HutEffectTextRussian() { return "+3 макс. населения"; }

    internal string HutEffectTextChinese() { return "最高人口数增加 3 人"; }

    /// <summary>
    /// Cottage texts carry a fixed +6 in every language.
    /// </summary>
    internal string CottageEffectText() { return "+6 max population"; }

    internal string CottageEffectTextGerman() { return "+6 max. Bevölkerung"; }

    internal string CottageEffectTextSpanish() { return "+6 de población máxima"; }

    internal string CottageEffectTextFrench() { return "population max. +6"; }

    internal string CottageEffectTextJapanese() { return "人口上限を＋6"; }

    internal string CottageEffectTextRussian() { return "+6 макс. населения"; }

    internal string CottageEffectTextChinese() { return "最高人口数增加 6 人"; }

    /// <summary>
    /// Unlike the fixed texts, the house figure is worked out on each call: 10 plus 2 for every
    /// slums and tenements owned, cast to int. With 1 slums and 1 tenements it gives 10 + 2 * 2 =
    /// 14 and the text "+14 max population"; with neither it gives "+10 max population". The int
    /// cast drops any fraction from the sum.
    /// </summary>
    internal string HouseEffectText()
    {
        // The value is boxed as object because the Boo runtime addition below joins string and
        // object operands.
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        // Two nested additions build prefix, number and suffix in that order.
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " max population");
    }

    /// <summary>
    /// Same computation as HouseEffectText; only the German wording around the number changes.
    /// </summary>
    internal string HouseEffectTextGerman()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " max. Bevölkerung");
    }

    /// <summary>
    /// Same house computation, with Spanish wording.
    /// </summary>
    internal string HouseEffectTextSpanish()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " de población máxima");
    }

    /// <summary>
    /// Same house computation, but the number comes last with no suffix.
    /// </summary>
    internal string HouseEffectTextFrench()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        // A single addition is enough here because nothing follows the number.
        return Boo.Lang.Runtime.RuntimeServices.op_Addition("population max. +", (object)(valueOf));
    }

    /// <summary>
    /// Same house computation, with the number at the end after the Japanese prefix.
    /// </summary>
    internal string HouseEffectTextJapanese()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition("人口上限を＋", (object)(valueOf));
    }

    /// <summary>
    /// Same house computation, with Russian wording after the number.
    /// </summary>
    internal string HouseEffectTextRussian()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " макс. населения");
    }

    /// <summary>
    /// Same house computation; the Chinese text puts the number between a prefix and a
    /// one-character suffix.
    /// </summary>
    internal string HouseEffectTextChinese()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("最高人口数增加 ", (object)(valueOf)), " 人");
    }

    /// <summary>
    /// Mansion texts carry a fixed +50 in every language.
    /// </summary>
    internal string MansionEffectText() { return "+50 max population"; }

    internal string MansionEffectTextGerman() { return "+50 max. Bevölkerung"; }

    internal string MansionEffectTextSpanish() { return "+50 de población máxima"; }

    internal string MansionEffectTextFrench() { return "population max. +50"; }

    internal string MansionEffectTextJapanese() { return "人口上限を＋50"; }

    internal string MansionEffectTextRussian() { return "+50 макс. населения"; }

    internal string MansionEffectTextChinese() { return "最高人口数增加 50 人"; }

    /// <summary>
    /// The +200 here matches the per-barn step in FoodLimit when no granaries is owned; with
    /// granaries FoodLimit adds 400 per barn, but this text does not change.
    /// </summary>
    internal string BarnEffectText() { return "+200 food storage"; }

    internal string BarnEffectTextGerman() { return "+200 Essen lagern"; }

    internal string BarnEffectTextSpanish() { return "+200 de almacenamiento comida"; }

    internal string BarnEffectTextFrench() { return "stockage des denrées +200"; }

    internal string BarnEffectTextJapanese() { return "食料保存量を＋200"; }

    internal string BarnEffectTextRussian() { return "+200 к хранилищу пищи"; }

    internal string BarnEffectTextChinese() { return "食物存储量增加 200"; }

    /// <summary>
    /// The +200 matches the per-woodstock step in WoodLimit.
    /// </summary>
    internal string WoodstockEffectText() { return "+200 wood storage"; }

    internal string WoodstockEffectTextGerman() { return "+200 Holz lagern"; }

    internal string WoodstockEffectTextSpanish() { return "+200 de almacenamiento de leña"; }

    internal string WoodstockEffectTextFrench() { return "stockage de bois +200"; }

    internal string WoodstockEffectTextJapanese() { return "木材保存量を＋200"; }

    internal string WoodstockEffectTextRussian() { return "+200 к хранилищу дерева"; }

    internal string WoodstockEffectTextChinese() { return "木料存储量增加 200"; }

    /// <summary>
    /// The +200 matches the per-stonestock step in StoneLimit.
    /// </summary>
    internal string StonestockEffectText() { return "+200 stone storage"; }

    internal string StonestockEffectTextGerman() { return "+200 Steine lagern"; }

    internal string StonestockEffectTextSpanish() { return "+200 de almacenamiento piedra"; }

    internal string StonestockEffectTextFrench() { return "stockage de pierres +200"; }

    internal string StonestockEffectTextJapanese() { return "石材保存量を＋200"; }

    internal string StonestockEffectTextRussian() { return "+200 к хранилищу камня"; }

    internal string StonestockEffectTextChinese() { return "石料存储量增加 200"; }

    /// <summary>
    /// Graveyards are reported as not vulnerable in every case.
    /// </summary>
    internal bool GraveyardVulnerable() { return false; }

    /// <summary>
    /// The grave count in these texts is fixed; the graves actually added are decided by digGraves.
    /// </summary>
    internal string GraveyardEffectText() { return "+100 graves"; }

    internal string GraveyardEffectTextGerman() { return "+100 Gräber"; }

    internal string GraveyardEffectTextSpanish() { return "+100 tumbas"; }

    internal string GraveyardEffectTextFrench() { return "tombes +100"; }

    internal string GraveyardEffectTextJapanese() { return "お墓 +100"; }

    internal string GraveyardEffectTextRussian() { return "+100 могилы"; }

    internal string GraveyardEffectTextChinese() { return "墓穴加 100"; }

    /// <summary>
    /// Passes the gained count straight to digGraves without checking it, so a count of zero or
    /// less is forwarded unchanged.
    /// </summary>
    internal void OnGraveyardGain(int num)
    {
        digGraves(num);
    }

    /// <summary>
    /// The "1 tanner" in these texts matches TannerLimit, which allows one tanner per owned
    /// tannery.
    /// </summary>
    internal string TanneryEffectText() { return "Allows 1 tanner"; }

    internal string TanneryEffectTextGerman() { return "Für 1 Gerber"; }

    internal string TanneryEffectTextSpanish() { return "Permite 1 curtidor"; }

    internal string TanneryEffectTextFrench() { return "Abrite 1 tanneur"; }

    internal string TanneryEffectTextJapanese() { return "なめし皮工場を 1 つ建造します"; }

    internal string TanneryEffectTextRussian() { return "Работает 1 кожник"; }

    internal string TanneryEffectTextChinese() { return "可容纳 1 个制革工人"; }

    /// <summary>
    /// Matches BlacksmithLimit, one blacksmith per owned smithy.
    /// </summary>
    internal string SmithyEffectText() { return "Allows 1 blacksmith"; }

    internal string SmithyEffectTextGerman() { return "Für 1 Schmied"; }

    internal string SmithyEffectTextSpanish() { return "Permite 1 herrero"; }

    internal string SmithyEffectTextFrench() { return "Abrite 1 forgeron"; }

    internal string SmithyEffectTextJapanese() { return "鍛冶屋を 1 つ建造します"; }

    internal string SmithyEffectTextRussian() { return "Работает 1 кузнец"; }

    internal string SmithyEffectTextChinese() { return "可容纳 1 个铁匠"; }

    /// <summary>
    /// Matches HealerLimit, one healer per owned apothecary.
    /// </summary>
    internal string ApothecaryEffectText() { return "Allows 1 healer"; }

    internal string ApothecaryEffectTextGerman() { return "Für 1 Heiler"; }

    internal string ApothecaryEffectTextSpanish() { return "Permite 1 sanador"; }

    internal string ApothecaryEffectTextFrench() { return "Abrite 1 guérisseur"; }

    internal string ApothecaryEffectTextJapanese() { return "医師を 1 名雇います"; }

    internal string ApothecaryEffectTextRussian() { return "Работает 1 целитель"; }

    internal string ApothecaryEffectTextChinese() { return "可容纳 1 个治疗师"; }

    /// <summary>
    /// Matches ClericLimit, one cleric per owned temple.
    /// </summary>
    internal string TempleEffectText() { return "Allows 1 cleric"; }

    internal string TempleEffectTextGerman() { return "Für 1 Kleriker"; }

    internal string TempleEffectTextSpanish() { return "Permite 1 clérigo"; }

    internal string TempleEffectTextFrench() { return "Abrite 1 ecclésiastique"; }

    internal string TempleEffectTextJapanese() { return "聖職者を 1 名雇います"; }

    internal string TempleEffectTextRussian() { return "Работает 1 священник"; }

    internal string TempleEffectTextChinese() { return "可容纳 1 个牧师"; }

    /// <summary>
    /// Raises mood only when aesthetics is owned; without it, gaining temples has no mood effect
    /// here. The amount is 25 per temple spread over the current population: 2 temples with 100
    /// people give mood(2 * 25 / 100) = mood(0.5). Because 25f makes the division floating point, a
    /// population of zero yields infinity rather than an exception.
    /// </summary>
    internal void OnTempleGain(int num)
    {
        // The aesthetics gate is checked first, so population is never read unless aesthetics is
        // owned.
        if (civData["aesthetics"].owned <= 0)
            return;
        mood(num * 25f / this.population.current);
    }

    /// <summary>
    /// Matches SoldierLimit, which allows 10 soldiers per barracks.
    /// </summary>
    internal string BarracksEffectText() { return "Allows 10 soldiers"; }

    internal string BarracksEffectTextGerman() { return "Für 10 Soldaten"; }

    internal string BarracksEffectTextSpanish() { return "Permite 10 soldados"; }

    internal string BarracksEffectTextFrench() { return "Abrite 10 soldats"; }

    internal string BarracksEffectTextJapanese() { return "兵士を 10 名雇います"; }

    internal string BarracksEffectTextRussian() { return "Вмещают 10 солдат"; }

    internal string BarracksEffectTextChinese() { return "可容纳 10 个士兵"; }

    /// <summary>
    /// Reports a fixed goal index to AdvanceGoal whenever barracks are gained, whatever the count.
    /// </summary>
    internal void OnBarracksGain()
    {
        AdvanceGoal(12);
    }

    /// <summary>
    /// Matches ArcherLimit, 10 archers per range.
    /// </summary>
    internal string RangeEffectText() { return "Allows 10 archers"; }

    internal string RangeEffectTextGerman() { return "Für 10 Bogenschützen"; }

    internal string RangeEffectTextSpanish() { return "Permite 10 arqueros"; }

    internal string RangeEffectTextFrench() { return "Abrite 10 archers"; }

    internal string RangeEffectTextJapanese() { return "射手 10 名雇います"; }

    internal string RangeEffectTextRussian() { return "Вмещают 10 лучники"; }

    internal string RangeEffectTextChinese() { return "可容纳 10 个弓箭手"; }

    /// <summary>
    /// Matches KnightLimit, 5 knights per armory.
    /// </summary>
    internal string ArmoryEffectText() { return "Allows 5 knights"; }

    internal string ArmoryEffectTextGerman() { return "Für 5 Ritter"; }

    internal string ArmoryEffectTextSpanish() { return "Permite 5 caballeros"; }

    internal string ArmoryEffectTextFrench() { return "Abrite 5 chevaliers"; }

    internal string ArmoryEffectTextJapanese() { return "騎士を 5 名雇います"; }

    internal string ArmoryEffectTextRussian() { return "Оснащают 5 рыцарей"; }

    internal string ArmoryEffectTextChinese() { return "可容纳 5 个骑士"; }

    /// <summary>
    /// Matches DragonLimit for small counts; DragonLimit stops at 10 however many caves are owned,
    /// which the text does not show.
    /// </summary>
    internal string CaveEffectText() { return "Allows 1 dragon"; }

    internal string CaveEffectTextGerman() { return "Für 1 Drache"; }

    internal string CaveEffectTextSpanish() { return "Permite un dragón"; }

    internal string CaveEffectTextFrench() { return "Abrite 1 dragon"; }

    internal string CaveEffectTextJapanese() { return "ドラゴンを 1 匹雇います"; }

    internal string CaveEffectTextRussian() { return "Вмещают 1 дракона"; }

    internal string CaveEffectTextChinese() { return "可容纳 1 条龙"; }

    /// <summary>
    /// Skinning, harvesting and prospecting are text-only here; no efficiency or hook in this class
    /// reads them.
    /// </summary>
    internal string SkinningEffectText() { return "Farmers can collect skins"; }

    internal string SkinningEffectTextGerman() { return "Bauern können Häute sammeln"; }

    internal string SkinningEffectTextSpanish() { return "Los granjeros recogen pieles"; }

    internal string SkinningEffectTextFrench() { return "Peaux collectées par fermiers"; }

    internal string SkinningEffectTextJapanese() { return "農民が動物の皮を集めます"; }

    internal string SkinningEffectTextRussian() { return "Крестьяне могут собирать шкуры"; }

    internal string SkinningEffectTextChinese() { return "农夫可收集动物毛皮"; }

    internal string HarvestingEffectText() { return "Loggers can collect herbs"; }

    internal string HarvestingEffectTextGerman() { return "Holzfäll. können Kräuter samm."; }

    internal string HarvestingEffectTextSpanish() { return "Los leñadores recogen hierbas"; }

    internal string HarvestingEffectTextFrench() { return "Herbes ramassées par bûcherons"; }

    internal string HarvestingEffectTextJapanese() { return "木こりがハーブを集めます"; }

    internal string HarvestingEffectTextRussian() { return "Лесорубы могут собирать травы"; }

    internal string HarvestingEffectTextChinese() { return "伐木工人可收获草药"; }

    internal string ProspectingEffectText() { return "Miners can collect ore"; }

    internal string ProspectingEffectTextGerman() { return "Bergmänner können Erz abbauen"; }

    internal string ProspectingEffectTextSpanish() { return "Los mineros recogen minerales"; }

    internal string ProspectingEffectTextFrench() { return "Minerai collecté par mineurs"; }

    internal string ProspectingEffectTextJapanese() { return "鉱山労働者が鉱石を集めます"; }

    internal string ProspectingEffectTextRussian() { return "Шахтеры могут добывать руду"; }

    internal string ProspectingEffectTextChinese() { return "采矿工人可收集矿石"; }

    /// <summary>
    /// Masonry, construction and architecture share identical texts in every language.
    /// </summary>
    internal string MasonryEffectText() { return "Unlock more buildings"; }

    internal string MasonryEffectTextGerman() { return "Mehr Gebäude freischalten"; }

    internal string MasonryEffectTextSpanish() { return "Desbloquea más edificios"; }

    internal string MasonryEffectTextFrench() { return "Débloquer plus de bâtiments"; }

    internal string MasonryEffectTextJapanese() { return "さまざまな建物のロックを解除しましょう"; }

    internal string MasonryEffectTextRussian() { return "Разблокирует больше зданий"; }

    internal string MasonryEffectTextChinese() { return "解锁更多建筑"; }

    /// <summary>
    /// Masonry is one of the gains that report a fixed goal index to AdvanceGoal.
    /// </summary>
    internal void OnMasonryGain()
    {
        AdvanceGoal(9);
    }

    /// <summary>
    /// Domestication is one of the six upgrades summed in FarmerEfficiency; all six share this
    /// exact text in every language.
    /// </summary>
    internal string DomesticationEffectText() { return "Increase farmer food output"; }

    internal string DomesticationEffectTextGerman() { return "Mehr Nahrung vom Bauern"; }

    internal string DomesticationEffectTextSpanish() { return "Aumenta prod. comida granjeros"; }

    internal string DomesticationEffectTextFrench() { return "Augmenter rendement denrées"; }

    internal string DomesticationEffectTextJapanese() { return "農民の食料生産力を向上させます"; }

    internal string DomesticationEffectTextRussian() { return "Повышает сбор пищи крестьянами"; }

    internal string DomesticationEffectTextChinese() { return "提高农夫食物产量"; }

    /// <summary>
    /// Ploughshares also adds 0.067 per owned count to the FarmerEfficiency base.
    /// </summary>
    internal string PloughsharesEffectText() { return "Increase farmer food output"; }

    internal string PloughsharesEffectTextGerman() { return "Mehr Nahrung vom Bauern"; }

    internal string PloughsharesEffectTextSpanish() { return "Aumenta prod. comida granjeros"; }

    internal string PloughsharesEffectTextFrench() { return "Augmenter rendement denrées"; }

    internal string PloughsharesEffectTextJapanese() { return "農民の食料生産力を向上させます"; }

    internal string PloughsharesEffectTextRussian() { return "Повышает сбор пищи крестьянами"; }

    internal string PloughsharesEffectTextChinese() { return "提高农夫食物产量"; }

    /// <summary>
    /// Irrigation is the third of the six FarmerEfficiency upgrades.
    /// </summary>
    internal string IrrigationEffectText() { return "Increase farmer food output"; }

    internal string IrrigationEffectTextGerman() { return "Mehr Nahrung vom Bauern"; }

    internal string IrrigationEffectTextSpanish() { return "Aumenta prod. comida granjeros"; }

    internal string IrrigationEffectTextFrench() { return "Augmenter rendement denrées"; }

    internal string IrrigationEffectTextJapanese() { return "農民の食料生産力を向上させます"; }

    internal string IrrigationEffectTextRussian() { return "Повышает сбор пищи крестьянами"; }

    internal string IrrigationEffectTextChinese() { return "提高农夫食物产量"; }

    /// <summary>
    /// Granaries is the flag FoodLimit tests to double each barn's storage.
    /// </summary>
    internal string GranariesEffectText() { return "Barns store double food"; }

    internal string GranariesEffectTextGerman() { return "Scheunen fassen 2x mehr Nahrg."; }

    internal string GranariesEffectTextSpanish() { return "El granero duplica la comida"; }

    internal string GranariesEffectTextFrench() { return "Capacité des granges doublée"; }

    internal string GranariesEffectTextJapanese() { return "食料倉庫の保存量が 2 倍になります"; }

    internal string GranariesEffectTextRussian() { return "Вместим. амбаров в 2 раза выше"; }

    internal string GranariesEffectTextChinese() { return "谷仓可容纳双倍食物"; }

    /// <summary>
    /// FoodLimit's multiplier changes as soon as granaries is owned, and this hook calls
    /// updateResourceTotals at that point.
    /// </summary>
    internal void OnGranariesGain()
    {
        updateResourceTotals();
    }

    /// <summary>
    /// Weaponry and shields share identical texts; no method in this class reads their owned
    /// counts.
    /// </summary>
    internal string WeaponryEffectText() { return "Improve soldiers"; }

    internal string WeaponryEffectTextGerman() { return "Soldaten verbessern"; }

    internal string WeaponryEffectTextSpanish() { return "Mejora los soldados"; }

    internal string WeaponryEffectTextFrench() { return "Améliorer les soldats"; }

    internal string WeaponryEffectTextJapanese() { return "兵士を鍛え上げます"; }

    internal string WeaponryEffectTextRussian() { return "Улучшает солдатов"; }

    internal string WeaponryEffectTextChinese() { return "增强士兵"; }

    internal string ShieldsEffectText() { return "Improve soldiers"; }

    internal string ShieldsEffectTextGerman() { return "Soldaten verbessern"; }

    internal string ShieldsEffectTextSpanish() { return "Mejora los soldados"; }

    internal string ShieldsEffectTextFrench() { return "Améliorer les soldats"; }

    internal string ShieldsEffectTextJapanese() { return "兵士を鍛え上げます"; }

    internal string ShieldsEffectTextRussian() { return "Улучшает солдатов"; }

    internal string ShieldsEffectTextChinese() { return "增强士兵"; }

    /// <summary>
    /// Archery's text refers to ranges, the entry that ArcherLimit counts.
    /// </summary>
    internal string ArcheryEffectText() { return "Build ranges"; }

    internal string ArcheryEffectTextGerman() { return "Bogenschießen Bauen"; }

    internal string ArcheryEffectTextSpanish() { return "Construye tiro con arco"; }

    internal string ArcheryEffectTextFrench() { return "Construire tir à l'arc"; }

    internal string ArcheryEffectTextJapanese() { return "アーチェリーレンジを構築"; }

    internal string ArcheryEffectTextRussian() { return "Позволяет создавать тир"; }

    internal string ArcheryEffectTextChinese() { return "修建射箭范围"; }

    /// <summary>
    /// Writing is text-only here; ClericEfficiency stays a fixed 0.05 whatever is owned.
    /// </summary>
    internal string WritingEffectText() { return "Increase piety from clerics"; }

    internal string WritingEffectTextGerman() { return "Mehr Glauben über Kleriker"; }

    internal string WritingEffectTextSpanish() { return "Aumenta la fe por los clérigos"; }

    internal string WritingEffectTextFrench() { return "+ de piété des ecclésiastiques"; }

    internal string WritingEffectTextJapanese() { return "聖職者が信仰心を向上させます"; }

    internal string WritingEffectTextRussian() { return "Повышает веру от священников"; }

    internal string WritingEffectTextChinese() { return "增加牧师虔诚度"; }

    internal string ConstructionEffectText() { return "Unlock more buildings"; }

    internal string ConstructionEffectTextGerman() { return "Mehr Gebäude freischalten"; }

    internal string ConstructionEffectTextSpanish() { return "Desbloquea más edificios"; }

    internal string ConstructionEffectTextFrench() { return "Débloquer plus de bâtiments"; }

    internal string ConstructionEffectTextJapanese() { return "さまざまな建物のロックを解除しましょう"; }

    internal string ConstructionEffectTextRussian() { return "Разблокирует больше зданий"; }

    internal string ConstructionEffectTextChinese() { return "解锁更多建筑"; }

    /// <summary>
    /// Butchering, gardening and extraction have texts only in this class.
    /// </summary>
    internal string ButcheringEffectText() { return "Farmers collect more skins"; }

    internal string ButcheringEffectTextGerman() { return "Bauern sammeln mehr Haut"; }

    internal string ButcheringEffectTextSpanish() { return "Los granj. recogen más pieles"; }

    internal string ButcheringEffectTextFrench() { return "Fermiers collectent + de peaux"; }

    internal string ButcheringEffectTextJapanese() { return "農民がより多くの動物の皮を集めます"; }

    internal string ButcheringEffectTextRussian() { return "Крестьяне собирают больше шкур"; }

    internal string ButcheringEffectTextChinese() { return "农夫收集更多动物毛皮"; }

    internal string GardeningEffectText() { return "Loggers collect more herbs"; }

    internal string GardeningEffectTextGerman() { return "Holzfäller finden mehr Kräuter"; }

    internal string GardeningEffectTextSpanish() { return "Los leñad. recogen más hierbas"; }

    internal string GardeningEffectTextFrench() { return "Bûcherons ramassent + d'herbes"; }

    internal string GardeningEffectTextJapanese() { return "木こりがより多くのハーブを集めます"; }

    internal string GardeningEffectTextRussian() { return "Лесорубы дают больше дерева"; }

    internal string GardeningEffectTextChinese() { return "伐木工人收集更多草药"; }

    internal string ExtractionEffectText() { return "Miners collect more ore"; }

    internal string ExtractionEffectTextGerman() { return "Bergmänner bauen mehr Erz ab"; }

    internal string ExtractionEffectTextSpanish() { return "Los min. recogen más minerales"; }

    internal string ExtractionEffectTextFrench() { return "Mineurs extraient + de minerai"; }

    internal string ExtractionEffectTextJapanese() { return "鉱山労働者がより多くの鉱石を集めます"; }

    internal string ExtractionEffectTextRussian() { return "Шахтеры добывают больше руды"; }

    internal string ExtractionEffectTextChinese() { return "采矿工人收集更多矿石"; }

    /// <summary>
    /// Tenements adds 2 to the computed house figure in HouseEffectText for each one owned.
    /// </summary>
    internal string TenementsEffectText() { return "Houses support +2 workers"; }

    internal string TenementsEffectTextGerman() { return "Häuser sind für +2 Arbeiter"; }

    internal string TenementsEffectTextSpanish() { return "Las casas aceptan +2 trabajad"; }

    internal string TenementsEffectTextFrench() { return "+ 2 places dans les maisons"; }

    internal string TenementsEffectTextJapanese() { return "1 軒の家は 2 名のワーカーをサポートします"; }

    internal string TenementsEffectTextRussian() { return "Дома поддерживают +2 труженика"; }

    internal string TenementsEffectTextChinese() { return "房屋支持增加 2 个工人"; }

    /// <summary>
    /// Calls updatePopulationUI because the house figure shown depends on the tenements count.
    /// </summary>
    internal void OnTenementsGain()
    {
        updatePopulationUI();
    }

    /// <summary>
    /// Returns a constant 0.01 that does not depend on any owned count.
    /// </summary>
    internal float PalisadeEfficiency() { return 0.01f; }

    internal string PalisadeEffectText() { return "Enemies do less damage"; }

    internal string PalisadeEffectTextGerman() { return "Geringerer Schaden von Feinden"; }

    internal string PalisadeEffectTextSpanish() { return "Los enemigos hacen menos daño"; }

    internal string PalisadeEffectTextFrench() { return "Moins de dégâts des ennemis"; }

    internal string PalisadeEffectTextJapanese() { return "敵からのダメージが減ります"; }

    internal string PalisadeEffectTextRussian() { return "Враги наносят меньше урона"; }

    internal string PalisadeEffectTextChinese() { return "敌人产生较少的损坏"; }

    internal string ArchitectureEffectText() { return "Unlock more buildings"; }

    internal string ArchitectureEffectTextGerman() { return "Mehr Gebäude freischalten"; }

    internal string ArchitectureEffectTextSpanish() { return "Desbloquea más edificios"; }

    internal string ArchitectureEffectTextFrench() { return "Débloquer plus de bâtiments"; }

    internal string ArchitectureEffectTextJapanese() { return "さまざまな建物のロックを解除しましょう"; }

    internal string ArchitectureEffectTextRussian() { return "Разблокирует больше зданий"; }

    internal string ArchitectureEffectTextChinese() { return "解锁更多建筑"; }

    /// <summary>
    /// Flensing and macerating have texts only in this class.
    /// </summary>
    internal string FlensingEffectText() { return "Collect skins more frequently"; }

    internal string FlensingEffectTextGerman() { return "Sammle Häute öfter ein"; }

    internal string FlensingEffectTextSpanish() { return "Recoge pieles más a menudo"; }

    internal string FlensingEffectTextFrench() { return "Collecte peaux + fréquente"; }

    internal string FlensingEffectTextJapanese() { return "より頻繁に動物の皮を集めます"; }

    internal string FlensingEffectTextRussian() { return "Собирайте шкуры чаще"; }

    internal string FlensingEffectTextChinese() { return "更频繁地收集动物毛皮"; }

    internal string MaceratingEffectText() { return "Collect ore more frequently"; }

    internal string MaceratingEffectTextGerman() { return "Baue Erz öfter ab"; }

    internal string MaceratingEffectTextSpanish() { return "Recoge mineral más a menudo"; }

    internal string MaceratingEffectTextFrench() { return "Collecte minerai + fréquente"; }

    internal string MaceratingEffectTextJapanese() { return "より頻繁に鉱石を集めます"; }

    internal string MaceratingEffectTextRussian() { return "Собирайте руду чаще"; }

    internal string MaceratingEffectTextChinese() { return "更频繁地收集矿石"; }

    /// <summary>
    /// Crop rotation is the fourth of the six FarmerEfficiency upgrades.
    /// </summary>
    internal string CropRotationEffectText() { return "Increase farmer food output"; }

    internal string CropRotationEffectTextGerman() { return "Mehr Nahrung vom Bauern"; }

    internal string CropRotationEffectTextSpanish() { return "Aumenta prod. comida granjeros"; }

    internal string CropRotationEffectTextFrench() { return "Augmenter rendement denrées"; }

    internal string CropRotationEffectTextJapanese() { return "農民の食料生産力を向上させます"; }

    internal string CropRotationEffectTextRussian() { return "Повышает сбор пищи крестьянами"; }

    internal string CropRotationEffectTextChinese() { return "提高农夫食物产量"; }

    /// <summary>
    /// Selective breeding is the fifth FarmerEfficiency upgrade.
    /// </summary>
    internal string SelectiveBreedingEffectText() { return "Increase farmer food output"; }

    internal string SelectiveBreedingEffectTextGerman() { return "Mehr Nahrung vom Bauern"; }

    internal string SelectiveBreedingEffectTextSpanish() { return "Aumenta prod. comida granjeros"; }

    internal string SelectiveBreedingEffectTextFrench() { return "Augmenter rendement denrées"; }

    internal string SelectiveBreedingEffectTextJapanese() { return "農民の食料生産力を向上させます"; }

    internal string SelectiveBreedingEffectTextRussian() { return "Повышает сбор пищи крестьянами"; }

    internal string SelectiveBreedingEffectTextChinese() { return "提高农夫食物产量"; }

    /// <summary>
    /// Fertilisers is the sixth FarmerEfficiency upgrade.
    /// </summary>
    internal string FertilisersEffectText() { return "Increase farmer food output"; }

    internal string FertilisersEffectTextGerman() { return "Mehr Nahrung vom Bauern"; }

    internal string FertilisersEffectTextSpanish() { return "Aumenta prod. comida granjeros"; }

    internal string FertilisersEffectTextFrench() { return "Augmenter rendement denrées"; }

    internal string FertilisersEffectTextJapanese() { return "農民の食料生産力を向上させます"; }

    internal string FertilisersEffectTextRussian() { return "Повышает сбор пищи крестьянами"; }

    internal string FertilisersEffectTextChinese() { return "提高农夫食物产量"; }

    /// <summary>
    /// Slums adds 2 to the computed house figure for each one owned, just as tenements does.
    /// </summary>
    internal string SlumsEffectText() { return "Houses support +2 workers"; }

    internal string SlumsEffectTextGerman() { return "Häuser sind für +2 Arbeiter"; }

    internal string SlumsEffectTextSpanish() { return "Las casas aceptan +2 trabajad."; }

    internal string SlumsEffectTextFrench() { return "+ 2 places dans les maisons"; }

    internal string SlumsEffectTextJapanese() { return "1 軒の家は 2 名のワーカーをサポートします"; }

    internal string SlumsEffectTextRussian() { return "Дома поддерживают +2 труженика"; }

    internal string SlumsEffectTextChinese() { return "房屋支持增加 2 个工人"; }

    /// <summary>
    /// Refreshes the population display for the same reason as OnTenementsGain.
    /// </summary>
    internal void OnSlumsGain()
    {
        updatePopulationUI();
    }

    /// <summary>
    /// Civil service, administration, city planning, feudalism and guilds have texts only in this
    /// class.
    /// </summary>
    internal string CivilServiceEffectText() { return "Increase tapping resources"; }

    internal string CivilServiceEffectTextGerman() { return "Mehr Ressourcen pro Berührung"; }

    internal string CivilServiceEffectTextSpanish() { return "Aumenta recursos por toque"; }

    internal string CivilServiceEffectTextFrench() { return "Augmenter ressources manuelles"; }

    internal string CivilServiceEffectTextJapanese() { return "タップで得られる資源量を向上させます"; }

    internal string CivilServiceEffectTextRussian() { return "Увеличивает ресурсы от касаний"; }

    internal string CivilServiceEffectTextChinese() { return "增加通过点按所获取的资源"; }

    internal string AdministrationEffectText() { return "More land from raiding"; }

    internal string AdministrationEffectTextGerman() { return "Mehr Land pro Plünderung"; }

    internal string AdministrationEffectTextSpanish() { return "Mas tierras de asaltos"; }

    internal string AdministrationEffectTextFrench() { return "Plus de terre via les pillages"; }

    internal string AdministrationEffectTextJapanese() { return "侵略してより土地を獲得します"; }

    internal string AdministrationEffectTextRussian() { return "Больше земель при набегах"; }

    internal string AdministrationEffectTextChinese() { return "通过袭击获得更多土地"; }

    internal string CityPlanningEffectText() { return "Less unhappiness from crowd"; }

    internal string CityPlanningEffectTextGerman() { return "Mehr Zufriedenheit im Volk"; }

    internal string CityPlanningEffectTextSpanish() { return "Infel. por superpobl. reduc."; }

    internal string CityPlanningEffectTextFrench() { return "Surpopulation tolérée"; }

    internal string CityPlanningEffectTextJapanese() { return "人口密度が上がっても不満度は上がりにくくなります"; }

    internal string CityPlanningEffectTextRussian() { return "Мень. недоволь. перенаселением"; }

    internal string CityPlanningEffectTextChinese() { return "比较不易因拥挤感到沮丧"; }

    /// <summary>
    /// Chivalry's text refers to armories, the entry that KnightLimit counts.
    /// </summary>
    internal string ChivalryEffectText() { return "Build armories"; }

    internal string ChivalryEffectTextGerman() { return "Waffenkammern Bauen"; }

    internal string ChivalryEffectTextSpanish() { return "Construye armerías"; }

    internal string ChivalryEffectTextFrench() { return "besoin: arsenaux"; }

    internal string ChivalryEffectTextJapanese() { return "武器工場を構築"; }

    internal string ChivalryEffectTextRussian() { return "Позволяет создавать оружейные"; }

    internal string ChivalryEffectTextChinese() { return "修建兵工厂"; }

    /// <summary>
    /// Owning aesthetics is the condition OnTempleGain checks before it changes mood.
    /// </summary>
    internal string AestheticsEffectText() { return "Temples increase happiness"; }

    internal string AestheticsEffectTextGerman() { return "Mehr Fröhlichkeit pro Tempel"; }

    internal string AestheticsEffectTextSpanish() { return "Felicidad mejorada por templos"; }

    internal string AestheticsEffectTextFrench() { return "Temples augmentent le bonheur"; }

    internal string AestheticsEffectTextJapanese() { return "寺院は幸福度を上げます"; }

    internal string AestheticsEffectTextRussian() { return "Храмы повышают довольство"; }

    internal string AestheticsEffectTextChinese() { return "寺庙增加幸福感"; }

    internal string FeudalismEffectText() { return "More tap resources"; }

    internal string FeudalismEffectTextGerman() { return "Mehr Ressourcen pro Berührung"; }

    internal string FeudalismEffectTextSpanish() { return "Más recursos por toque"; }

    internal string FeudalismEffectTextFrench() { return "Plus de ressources manuelles"; }

    internal string FeudalismEffectTextJapanese() { return "タップでより多くの資源をゲットできます"; }

    internal string FeudalismEffectTextRussian() { return "Больше ресурсов от касаний"; }

    internal string FeudalismEffectTextChinese() { return "点按可获更多资源"; }

    internal string GuildsEffectText() { return "More special tap resources"; }

    internal string GuildsEffectTextGerman() { return "Mehr Sonderressour. pro Berüh."; }

    internal string GuildsEffectTextSpanish() { return "Más recursos espec. por toque"; }

    internal string GuildsEffectTextFrench() { return "+ ressources spé. manuelles"; }

    internal string GuildsEffectTextJapanese() { return "タップでゲットできるその他の特別資源です"; }

    internal string GuildsEffectTextRussian() { return "Больше спецресурсов от касаний"; }

    internal string GuildsEffectTextChinese() { return "点按可获更多特殊资源"; }

    /// <summary>
    /// Dragon lore's text refers to caves, the entry that DragonLimit counts.
    /// </summary>
    internal string DragonLoreEffectText() { return "Build caves"; }

    internal string DragonLoreEffectTextGerman() { return "Höhlen bauen"; }

    internal string DragonLoreEffectTextSpanish() { return "Construye cuevas"; }

    internal string DragonLoreEffectTextFrench() { return "Construire des grottes"; }

    internal string DragonLoreEffectTextJapanese() { return "洞くつを掘ります"; }

    internal string DragonLoreEffectTextRussian() { return "Позволяет создавать пещеры"; }

    internal string DragonLoreEffectTextChinese() { return "修建洞穴"; }

    internal string StandardEffectText() { return "Build an army"; }

    internal string StandardEffectTextGerman() { return "Armee zusammenstellen"; }

    internal string StandardEffectTextSpanish() { return "Crea un ejército"; }

    internal string StandardEffectTextFrench() { return "Monter une armée"; }

    internal string StandardEffectTextJapanese() { return "軍隊を組織します"; }

    internal string StandardEffectTextRussian() { return "Позволяет строить армию"; }

    internal string StandardEffectTextChinese() { return "建立军队"; }

    /// <summary>
    /// Gaining the standard reports a fixed goal index to AdvanceGoal.
    /// </summary>
    internal void OnStandardGain()
    {
        AdvanceGoal(11);
    }

    internal string TradeEffectText() { return "Open the trading post"; }

    internal string TradeEffectTextGerman() { return "Handelsposten eröffnen"; }

    internal string TradeEffectTextSpanish() { return "Abre un puesto de comercio"; }

    internal string TradeEffectTextFrench() { return "Ouvrir le comptoir commercial"; }

    internal string TradeEffectTextJapanese() { return "交易所を開設します"; }

    internal string TradeEffectTextRussian() { return "Позволяет открыть торговлю"; }

    internal string TradeEffectTextChinese() { return "打开商栈"; }

    /// <summary>
    /// Sets ForceTraderAppearance, boxed as an object, before tickTraders runs, so that call
    /// already sees the flag. The goal update comes last.
    /// </summary>
    internal void OnTradeGain()
    {
        ForceTraderAppearance = (object)(true);
        tickTraders();
        AdvanceGoal(10);
    }

    internal string CrewEffectText() { return "Open the Clan Hall"; }

    internal string CrewEffectTextGerman() { return "Clan Halle eröffnen"; }

    internal string CrewEffectTextSpanish() { return "Abre un sala clan"; }

    internal string CrewEffectTextFrench() { return "Ouvrir le hall de clan"; }

    internal string CrewEffectTextJapanese() { return "アジトを開設します"; }

    internal string CrewEffectTextRussian() { return "Позволяет открыть кланхолла"; }

    internal string CrewEffectTextChinese() { return "打开氏族大厅"; }

    /// <summary>
    /// Calls GainedCrewUpgrade first, then reports a fixed goal index.
    /// </summary>
    internal void OnCrewGain()
    {
        GainedCrewUpgrade();
        AdvanceGoal(22);
    }

    /// <summary>
    /// Farmer output is a 0.4 base plus 0.067 for each owned count of the six farming upgrades, all
    /// scaled by TuneFarmerEfficiency. With each upgrade owned once and a tune of 1: (0.4 + 0.067 *
    /// 6) * 1 = 0.802. With none owned the result is 0.4 times the tune, and a tune of 0 gives 0
    /// whatever is owned.
    /// </summary>
    internal float FarmerEfficiency() { return (0.4f + 0.067f * (civData["domestication"].owned + civData["ploughshares"].owned + civData["irrigation"].owned + civData["croprotation"].owned + civData["selectivebreeding"].owned + civData["fertilisers"].owned)) * this.TuneFarmerEfficiency; }

    internal string FarmerEffectText() { return "Gather food"; }

    internal string FarmerEffectTextGerman() { return "Nahrung besorgen"; }

    internal string FarmerEffectTextSpanish() { return "Recogen comida"; }

    internal string FarmerEffectTextFrench() { return "Trouver des denrées"; }

    internal string FarmerEffectTextJapanese() { return "食料を集めます"; }

    internal string FarmerEffectTextRussian() { return "Собрать пищу"; }

    internal string FarmerEffectTextChinese() { return "收集食物"; }

    /// <summary>
    /// Constant woodcutter efficiency; no upgrade changes it in this class.
    /// </summary>
    internal float WoodcutterEfficiency() { return 0.5f; }

    internal string WoodcutterEffectText() { return "Gather wood"; }

    internal string WoodcutterEffectTextGerman() { return "Holz sammeln"; }

    internal string WoodcutterEffectTextSpanish() { return "Recogen leña"; }

    internal string WoodcutterEffectTextFrench() { return "Trouver du bois"; }

    internal string WoodcutterEffectTextJapanese() { return "木材を集めます"; }

    internal string WoodcutterEffectTextRussian() { return "Собрать дерево"; }

    internal string WoodcutterEffectTextChinese() { return "收集木头"; }

    /// <summary>
    /// Constant miner efficiency.
    /// </summary>
    internal float MinerEfficiency() { return 0.2f; }

    internal string MinerEffectText() { return "Gather stone"; }

    internal string MinerEffectTextGerman() { return "Steine sammeln"; }

    internal string MinerEffectTextSpanish() { return "Recogen piedra"; }

    internal string MinerEffectTextFrench() { return "Trouver des pierres"; }

    internal string MinerEffectTextJapanese() { return "石材を集めます"; }

    internal string MinerEffectTextRussian() { return "Собрать камни"; }

    internal string MinerEffectTextChinese() { return "收集石头"; }

    /// <summary>
    /// Constant tanner efficiency.
    /// </summary>
    internal float TannerEfficiency() { return 0.5f; }

    /// <summary>
    /// One tanner per owned tannery, returned as a float.
    /// </summary>
    internal float TannerLimit() { return civData["tannery"].owned; }

    internal string TannerEffectText() { return "Convert skins to leather"; }

    internal string TannerEffectTextGerman() { return "Verarbeiten Haut zu Leder"; }

    internal string TannerEffectTextSpanish() { return "Convierten las pieles en cuero"; }

    internal string TannerEffectTextFrench() { return "Faire du cuir avec des peaux"; }

    internal string TannerEffectTextJapanese() { return "動物の皮を皮革製品に加工します"; }

    internal string TannerEffectTextRussian() { return "Сделать кожу из шкур"; }

    internal string TannerEffectTextChinese() { return "将动物毛皮变为皮革"; }

    /// <summary>
    /// Constant blacksmith efficiency.
    /// </summary>
    internal float BlacksmithEfficiency() { return 0.5f; }

    /// <summary>
    /// One blacksmith per owned smithy.
    /// </summary>
    internal float BlacksmithLimit() { return civData["smithy"].owned; }

    internal string BlacksmithEffectText() { return "Convert ore to metal"; }

    internal string BlacksmithEffectTextGerman() { return "Wandeln Erz in Metall um"; }

    internal string BlacksmithEffectTextSpanish() { return "Convierten el mineral en metal"; }

    internal string BlacksmithEffectTextFrench() { return "Faire du métal avec du minerai"; }

    internal string BlacksmithEffectTextJapanese() { return "鉱石を金属に加工します"; }

    internal string BlacksmithEffectTextRussian() { return "Выплавить металл из руды"; }

    internal string BlacksmithEffectTextChinese() { return "将矿石变为金属"; }

    /// <summary>
    /// Constant healer efficiency.
    /// </summary>
    internal float HealerEfficiency() { return 0.1f; }

    /// <summary>
    /// One healer per owned apothecary.
    /// </summary>
    internal float HealerLimit() { return civData["apothecary"].owned; }

    internal string HealerEffectText() { return "Cure sick workers"; }

    internal string HealerEffectTextGerman() { return "Heilen die Kranke"; }

    internal string HealerEffectTextSpanish() { return "Curan a los enfermos"; }

    internal string HealerEffectTextFrench() { return "Soigner les malades"; }

    internal string HealerEffectTextJapanese() { return "病気を治します"; }

    internal string HealerEffectTextRussian() { return "Вылечить больных"; }

    internal string HealerEffectTextChinese() { return "治疗疾病"; }

    /// <summary>
    /// Constant cleric efficiency.
    /// </summary>
    internal float ClericEfficiency() { return 0.05f; }

    /// <summary>
    /// One cleric per owned temple.
    /// </summary>
    internal float ClericLimit() { return civData["temple"].owned; }

    internal string ClericEffectText() { return "Generate piety, bury corpses"; }

    internal string ClericEffectTextGerman() { return "Stärk. Glauben,begrab. Leichen"; }

    internal string ClericEffectTextSpanish() { return "Predican, entierran cadáveres"; }

    internal string ClericEffectTextFrench() { return "Piété et enterrements"; }

    internal string ClericEffectTextJapanese() { return "信仰心を育み、死体を埋葬します"; }

    internal string ClericEffectTextRussian() { return "Поднять веру, похоронить трупы"; }

    internal string ClericEffectTextChinese() { return "生成虔诚，埋葬尸体"; }

    /// <summary>
    /// Labourers have a fixed efficiency of 1 and no limit method here.
    /// </summary>
    internal float LabourerEfficiency() { return 1f; }

    internal string LabourerEffectText() { return "Build wonder"; }

    internal string LabourerEffectTextGerman() { return "Wunder bauen"; }

    internal string LabourerEffectTextSpanish() { return "Construye maravilla"; }

    internal string LabourerEffectTextFrench() { return "Construire merveille"; }

    internal string LabourerEffectTextJapanese() { return "驚愕の建造物を構築"; }

    internal string LabourerEffectTextRussian() { return "Позволяет создавать чудо"; }

    internal string LabourerEffectTextChinese() { return "修建奇迹"; }

    /// <summary>
    /// Fixed enemy efficiency for wolves.
    /// </summary>
    internal float WolfEfficiency() { return 0.02f; }

    /// <summary>
    /// When wolves win, the wolf entry is passed to doSlaughter.
    /// </summary>
    internal void OnWolfWin()
    {
        doSlaughter(civData["wolf"]);
    }

    /// <summary>
    /// Fixed enemy efficiency for bandits, higher than wolves.
    /// </summary>
    internal float BanditEfficiency() { return 0.07f; }

    /// <summary>
    /// When bandits win, the bandit entry is passed to doLoot.
    /// </summary>
    internal void OnBanditWin()
    {
        doLoot(civData["bandit"]);
    }

    /// <summary>
    /// Fixed enemy efficiency for barbarians, the highest of the three.
    /// </summary>
    internal float BarbarianEfficiency() { return 0.09f; }

    /// <summary>
    /// The barbarian entry is boxed as object because doHavoc takes an object argument.
    /// </summary>
    internal void OnBarbarianWin()
    {
        doHavoc((object)(civData["barbarian"]));
    }

    /// <summary>
    /// Base 0.05 plus the shared calcCombatMods bonus; the archer, knight and dragon methods add
    /// the same bonus, so any change in it moves all four by the same amount. With a bonus of 0.02
    /// the result is 0.07.
    /// </summary>
    internal float SoldierEfficiency() { return 0.05f + calcCombatMods(); }

    /// <summary>
    /// 10 soldiers per barracks; 3 barracks give 30, none gives 0.
    /// </summary>
    internal float SoldierLimit() { return 10 * civData["barracks"].owned; }

    internal string SoldierEffectText() { return "Require barracks"; }

    internal string SoldierEffectTextGerman() { return "benötigen Baracken"; }

    internal string SoldierEffectTextSpanish() { return "Necessito: barracones"; }

    internal string SoldierEffectTextFrench() { return "besoin: baraquements"; }

    internal string SoldierEffectTextJapanese() { return "必要とする: 兵士"; }

    internal string SoldierEffectTextRussian() { return "нужно: казармы"; }

    internal string SoldierEffectTextChinese() { return "需求: 兵营"; }

    /// <summary>
    /// Gaining soldiers reports a fixed goal index to AdvanceGoal.
    /// </summary>
    internal void OnSoldierGain()
    {
        AdvanceGoal(13);
    }

    /// <summary>
    /// Base 0.07 plus the shared combat bonus.
    /// </summary>
    internal float ArcherEfficiency() { return 0.07f + calcCombatMods(); }

    /// <summary>
    /// 10 archers per owned range.
    /// </summary>
    internal float ArcherLimit() { return 10 * civData["range"].owned; }

    internal string ArcherEffectText() { return "Require ranges"; }

    internal string ArcherEffectTextGerman() { return "benötigen Bogenschießen"; }

    internal string ArcherEffectTextSpanish() { return "Necessito: tiro con arco"; }

    internal string ArcherEffectTextFrench() { return "besoin: tiro con arco"; }

    internal string ArcherEffectTextJapanese() { return "必要とする: 射手"; }

    internal string ArcherEffectTextRussian() { return "нужно: тир"; }

    internal string ArcherEffectTextChinese() { return "需求: 射箭范围"; }

    /// <summary>
    /// Base 0.14 plus the shared combat bonus.
    /// </summary>
    internal float KnightEfficiency() { return 0.14f + calcCombatMods(); }

    /// <summary>
    /// 5 knights per armory; 2 armories give 10.
    /// </summary>
    internal float KnightLimit() { return 5 * civData["armory"].owned; }

    internal string KnightEffectText() { return "Require armories"; }

    internal string KnightEffectTextGerman() { return "benötigen Waffenkammern"; }

    internal string KnightEffectTextSpanish() { return "Necessito: armerías"; }

    internal string KnightEffectTextFrench() { return "besoin: arsenaux"; }

    internal string KnightEffectTextJapanese() { return "必要とする: 騎士"; }

    internal string KnightEffectTextRussian() { return "нужно: оружейные"; }

    internal string KnightEffectTextChinese() { return "需求: 兵工厂"; }

    /// <summary>
    /// Base 50 plus the shared combat bonus, so the bonus barely changes a dragon's rating compared
    /// with the smaller units.
    /// </summary>
    internal float DragonEfficiency() { return 50f + calcCombatMods(); }

    /// <summary>
    /// One dragon per cave, clamped to the range 0 to 10: 3 caves give 3, 14 caves give 10, and a
    /// negative count gives 0.
    /// </summary>
    internal float DragonLimit() { return UnityEngine.Mathf.Clamp(1 * civData["cave"].owned, 0f, 10f); }

    internal string DragonEffectText() { return "Require caves"; }

    internal string DragonEffectTextGerman() { return "benötigen Höhlen"; }

    internal string DragonEffectTextSpanish() { return "Necessito: cuevas"; }

    internal string DragonEffectTextFrench() { return "besoin: grottes"; }

    internal string DragonEffectTextJapanese() { return "必要とする: ドラゴン"; }

    internal string DragonEffectTextRussian() { return "нужно: лагеря"; }

    internal string DragonEffectTextChinese() { return "需求: 洞穴"; }

    /// <summary>
    /// Gaining a dragon reports a fixed goal index to AdvanceGoal.
    /// </summary>
    internal void OnDragonGain()
    {
        AdvanceGoal(24);
    }

    /// <summary>
    /// Enemy soldiers are rated by the efficiency() of the civData entry keyed "soldier", whatever
    /// that entry reports.
    /// </summary>
    internal float EnemySoldierEfficiency() { return civData["soldier"].efficiency(); }

    /// <summary>
    /// Enemy archers are rated by the "archer" entry's efficiency().
    /// </summary>
    internal float EnemyArcherEfficiency() { return civData["archer"].efficiency(); }

    /// <summary>
    /// Enemy knights are rated by the "knight" entry's efficiency().
    /// </summary>
    internal float EnemyKnightEfficiency() { return civData["knight"].efficiency(); }

    /// <summary>
    /// Enemy dragons are rated by the "dragon" entry's efficiency().
    /// </summary>
    internal float EnemyDragonEfficiency() { return civData["dragon"].efficiency(); }

    /// <summary>
    /// Each of the five purchase methods passes one fixed product id, gold0 to gold4, to
    /// Menu.Purchase and does nothing else.
    /// </summary>
    internal void PurchaseGold0()
    {
        Menu.Purchase("gold0");
    }

    internal void PurchaseGold1()
    {
        Menu.Purchase("gold1");
    }

    internal void PurchaseGold2()
    {
        Menu.Purchase("gold2");
    }

    internal void PurchaseGold3()
    {
        Menu.Purchase("gold3");
    }

    internal void PurchaseGold4()
    {
        Menu.Purchase("gold4");
    }

    /// <summary>
    /// Handles one tick of a timed purchase. Nothing happens unless DurationQuantity is above zero.
    /// By C# rules the else pairs with the inner if: while Duration() is still positive the cost is
    /// updated, and once it reaches zero or less FinishPurchase receives the queued quantity.
    /// </summary>
    internal void TickTimedPurchase(CivObj elem)
    {
        if (elem.DurationQuantity > 0)
            if (elem.Duration() > 0)
                UpdateDurationCost(elem);
            else
                FinishPurchase(elem, elem.DurationQuantity);
    }

    /// <summary>
    /// Runs one attack by a hostile group. It does nothing when the attacker owns no units.
    /// Otherwise it looks for player combatants at the attacker's place, falls back to those in
    /// "party", and if both are empty the attacker wins outright through onWin. When there are
    /// defenders, each one is fought by a MobFightAction that shares the closure holding the
    /// attacker.
    /// </summary>
    internal void MobAttack(CivObj attacker)
    {
        // The closure object carries the attacker into every MobFightAction built below, so all
        // fights read the same attacker.
        Game.AttackerRef closure = new Game.AttackerRef();
        closure.attacker = attacker;
        // Checked after the closure is built; an owned count of zero or less ends the attack
        // before any combatant lookup.
        if (0 >= attacker.owned)
            return;
        // The lookup is limited to combatants at the attacker's own place.
        System.Collections.Generic.List<CivObj> combatants = getCombatants(attacker.place, "player");
        // The party lookup is tried only when nothing was found at the attacker's place.
        if (combatants.Count == 0)
            combatants = getCombatants("party", "player");
        // With no defenders anywhere, onWin runs at once and no fight takes place.
        if (combatants.Count == 0)
            attacker.onWin();
        else
            combatants.ForEach(new Game.MobFightAction(closure, this).Invoke);
    }

    /// <summary>
    /// Sets owned to zero and returns the assigned value cast to int, which is always 0.
    /// </summary>
    internal int ClearOwned(CivObj elem) { return (int)(elem.owned = 0); }

    /// <summary>
    /// Behaves the same as ClearOwned: owned becomes zero and 0 is returned.
    /// </summary>
    internal int ZeroOwned(CivObj elem) { return (int)(elem.owned = 0); }
}

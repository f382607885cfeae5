using UnityScript.Lang;
using System.Collections.Generic;
using System.Collections;
using System;
using Boo.Lang;

public partial class Game : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Replaces each entry's display name, singular and plural with the translation for
    /// Settings.Language. A blank translation keeps the text already there. Any language not listed
    /// below, English included, leaves every entry untouched. Entries are changed in place, so
    /// calling this again after switching language does not restore the base text. Blank fields
    /// keep whatever the previous call set.
    /// </summary>
    public virtual void LocalizeCivData()
    {
        string text;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object)(civData.Keys));
        while (enumerator.MoveNext())
        {
            object current = ((object)(enumerator.Current));
            // Keys come back untyped through the UnityScript enumerator, so anything that is not
            // already a string is coerced before being used as a dictionary key.
            if (!(current is string))
            {
                current = ((object)(Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(string))));
            }
            text = (string)current;
            CivObj civObj = civData[(string)(text)];
            // The entry was fetched before this call, so the lookup above always uses the coerced
            // key.
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object)(text));
            if (Settings.Language == "German")
            {
                if (civObj.nameGerman != string.Empty)
                    civObj.name = civObj.nameGerman;
                if (civObj.singularGerman != string.Empty)
                    civObj.singular = civObj.singularGerman;
                if (civObj.pluralGerman != string.Empty)
                    civObj.plural = civObj.pluralGerman;
                // effectText is assigned without the blank check used above, so a missing German
                // effect text empties effectText rather than falling back.
                civObj.effectText = civObj.effectTextGerman;
            }
            else
                if (Settings.Language == "Spanish")
                {
                    if (civObj.nameSpanish != string.Empty)
                        civObj.name = civObj.nameSpanish;
                    if (civObj.singularSpanish != string.Empty)
                        civObj.singular = civObj.singularSpanish;
                    if (civObj.pluralSpanish != string.Empty)
                        civObj.plural = civObj.pluralSpanish;
                    // As with German, effectText is always overwritten, even by an empty Spanish
                    // text.
                    civObj.effectText = civObj.effectTextSpanish;
                }
                else
                    if (Settings.Language == "French")
                    {
                        if (civObj.nameFrench != string.Empty)
                            civObj.name = civObj.nameFrench;
                        if (civObj.singularFrench != string.Empty)
                            civObj.singular = civObj.singularFrench;
                        if (civObj.pluralFrench != string.Empty)
                            civObj.plural = civObj.pluralFrench;
                        // effectText is always overwritten, even by an empty French text.
                        civObj.effectText = civObj.effectTextFrench;
                    }
                    else
                        if (Settings.Language == "Japanese")
                        {
                            if (civObj.nameJapanese != string.Empty)
                                civObj.name = civObj.nameJapanese;
                            if (civObj.singularJapanese != string.Empty)
                                civObj.singular = civObj.singularJapanese;
                            if (civObj.pluralJapanese != string.Empty)
                                civObj.plural = civObj.pluralJapanese;
                            // effectText is always overwritten, even by an empty Japanese text.
                            civObj.effectText = civObj.effectTextJapanese;
                        }
                        else
                            if (Settings.Language == "Russian")
                            {
                                if (civObj.nameRussian != string.Empty)
                                    civObj.name = civObj.nameRussian;
                                if (civObj.singularRussian != string.Empty)
                                    civObj.singular = civObj.singularRussian;
                                if (civObj.pluralRussian != string.Empty)
                                    civObj.plural = civObj.pluralRussian;
                                // effectText is always overwritten, even by an empty Russian text.
                                civObj.effectText = civObj.effectTextRussian;
                            }
                            else
                                if (Settings.Language == "Chinese")
                                {
                                    if (civObj.nameChinese != string.Empty)
                                        civObj.name = civObj.nameChinese;
                                    if (civObj.singularChinese != string.Empty)
                                        civObj.singular = civObj.singularChinese;
                                    if (civObj.pluralChinese != string.Empty)
                                        civObj.plural = civObj.pluralChinese;
                                    // effectText is always overwritten, even by an empty Chinese
                                    // text.
                                    civObj.effectText = civObj.effectTextChinese;
                                }
        }
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// The base of 200 holds even with no barns. Each barn adds 200, and each barn adds 400 once at
    /// least one granaries is owned. More than one granaries does not raise it further. Example: 3
    /// barns with no granaries gives 200 + 3·200 = 800. With granaries it gives 200 + 3·2·200 =
    /// 1400.
    /// </summary>
    internal float jj() { return 200 + ((civData["barn"].owned) * (civData["granaries"].owned <= 0 ? 1 : 2) * 200); }

    /// <summary>
    /// The base of 200 plus 200 per woodstock. Example: 4 woodstock give 1000.
    /// </summary>
    internal float jk() { return 200 + ((civData["woodstock"].owned) * 200); }

    /// <summary>
    /// The base of 200 plus 200 per stonestock, the same shape as the wood cap.
    /// </summary>
    internal float jl() { return 200 + ((civData["stonestock"].owned) * 200); }

    internal bool jm() { return false; }

    internal bool jn() { return false; }

    internal bool jo() { return false; }

    internal bool jp() { return false; }

    internal string jq() { return "Conquer more from your neighbors"; }

    internal string jr() { return "Conquer more from your neighbors"; }

    internal string js() { return "Conquer more from your neighbors"; }

    internal string jt() { return "Conquer more from your neighbors"; }

    internal string ju() { return "Conquer more from your neighbors"; }

    internal string jv() { return "Conquer more from your neighbors"; }

    internal string jw() { return "Conquer more from your neighbors"; }

    /// <summary>
    /// Effect texts come in runs of seven consecutive methods in a fixed language order: English,
    /// German, Spanish, French, Japanese, Russian, Chinese. That is the English text followed by
    /// the six languages LocalizeCivData handles, in the same order.
    /// </summary>
    internal string jx() { return "+1 max population"; }

    internal string jy() { return "+1 max. Bevölkerung"; }

    internal string jz() { return "+1 de población máxima"; }

    internal string ka() { return "population max. +1"; }

    internal string kb() { return "人口上限を＋1"; }

    internal string kc() { return "+1 макс. населения"; }

    internal string kd() { return "最高人口数增加 1 人"; }

    internal string ke() { return "+3 max population"; }

    internal string kf() { return "+3 max. Bevölkerung"; }

    internal string kg() { return "+3 de población máxima"; }

    internal string kh() { return "population max. +3"; }

    internal string ki() { return "人口上限を＋3"; }

    internal string kj() { return "+3 макс. населения"; }

    internal string kk() { return "最高人口数增加 3 人"; }

    internal string kl() { return "+6 max population"; }

    internal string km() { return "+6 max. Bevölkerung"; }

    internal string kn() { return "+6 de población máxima"; }

    internal string ko() { return "population max. +6"; }

    internal string kp() { return "人口上限を＋6"; }

    internal string kq() { return "+6 макс. населения"; }

    internal string kr() { return "最高人口数增加 6 人"; }

    /// <summary>
    /// The bonus grows by 2 for each slums and each tenements on top of a base of 10. Example: 2
    /// slums and 3 tenements give 10 + 5·2 = 20, shown as "+20 max population". The int cast drops
    /// any fraction before the text is built. The six methods after this one repeat the same
    /// formula and must be kept in step with it.
    /// </summary>
    internal string ks()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " max population");
    }

    internal string kt()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " max. Bevölkerung");
    }

    internal string ku()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " de población máxima");
    }

    internal string kv()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        // French puts the number after the label, so only one concatenation is needed.
        return Boo.Lang.Runtime.RuntimeServices.op_Addition("population max. +", (object)(valueOf));
    }

    internal string kw()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        // Japanese also ends with the number, with no trailing unit text.
        return Boo.Lang.Runtime.RuntimeServices.op_Addition("人口上限を＋", (object)(valueOf));
    }

    internal string kx()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("+", (object)(valueOf)), " макс. населения");
    }

    internal string ky()
    {
        object valueOf = (int)(10 + (civData["slums"].owned + civData["tenements"].owned) * 2);
        // Chinese wraps the number between a prefix and a trailing unit character.
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("最高人口数增加 ", (object)(valueOf)), " 人");
    }

    internal string kz() { return "+50 max population"; }

    internal string la() { return "+50 max. Bevölkerung"; }

    internal string lb() { return "+50 de población máxima"; }

    internal string lc() { return "population max. +50"; }

    internal string ld() { return "人口上限を＋50"; }

    internal string le() { return "+50 макс. населения"; }

    internal string lf() { return "最高人口数增加 50 人"; }

    internal string lg() { return "+200 food storage"; }

    internal string lh() { return "+200 Essen lagern"; }

    internal string li() { return "+200 de almacenamiento comida"; }

    internal string lj() { return "stockage des denrées +200"; }

    internal string lk() { return "食料保存量を＋200"; }

    internal string ll() { return "+200 к хранилищу пищи"; }

    internal string lm() { return "食物存储量增加 200"; }

    internal string ln() { return "+200 wood storage"; }

    internal string lo() { return "+200 Holz lagern"; }

    internal string lp() { return "+200 de almacenamiento de leña"; }

    internal string lq() { return "stockage de bois +200"; }

    internal string lr() { return "木材保存量を＋200"; }

    internal string ls() { return "+200 к хранилищу дерева"; }

    internal string lt() { return "木料存储量增加 200"; }

    internal string lu() { return "+200 stone storage"; }

    internal string lv() { return "+200 Steine lagern"; }

    internal string lw() { return "+200 de almacenamiento piedra"; }

    internal string lx() { return "stockage de pierres +200"; }

    internal string ly() { return "石材保存量を＋200"; }

    internal string lz() { return "+200 к хранилищу камня"; }

    internal string ma() { return "石料存储量增加 200"; }

    internal bool mb() { return false; }

    internal string mc() { return "+100 graves"; }

    internal string md() { return "+100 Gräber"; }

    internal string me() { return "+100 tumbas"; }

    internal string mf() { return "tombes +100"; }

    internal string mg() { return "お墓 +100"; }

    internal string mh() { return "+100 могилы"; }

    internal string mi() { return "墓穴加 100"; }

    /// <summary>
    /// Passes the count straight through to digGraves.
    /// </summary>
    internal void mj(int num)
    {
        digGraves(num);
    }

    internal string mk() { return "Allows 1 tanner"; }

    internal string ml() { return "Für 1 Gerber"; }

    internal string mm() { return "Permite 1 curtidor"; }

    internal string mn() { return "Abrite 1 tanneur"; }

    internal string mo() { return "なめし皮工場を 1 つ建造します"; }

    internal string mp() { return "Работает 1 кожник"; }

    internal string mq() { return "可容纳 1 个制革工人"; }

    internal string mr() { return "Allows 1 blacksmith"; }

    internal string ms() { return "Für 1 Schmied"; }

    internal string mt() { return "Permite 1 herrero"; }

    internal string mu() { return "Abrite 1 forgeron"; }

    internal string mv() { return "鍛冶屋を 1 つ建造します"; }

    internal string mw() { return "Работает 1 кузнец"; }

    internal string mx() { return "可容纳 1 个铁匠"; }

    internal string my() { return "Allows 1 healer"; }

    internal string mz() { return "Für 1 Heiler"; }

    internal string na() { return "Permite 1 sanador"; }

    internal string nb() { return "Abrite 1 guérisseur"; }

    internal string nc() { return "医師を 1 名雇います"; }

    internal string nd() { return "Работает 1 целитель"; }

    internal string ne() { return "可容纳 1 个治疗师"; }

    internal string nf() { return "Allows 1 cleric"; }

    internal string ng() { return "Für 1 Kleriker"; }

    internal string nh() { return "Permite 1 clérigo"; }

    internal string ni() { return "Abrite 1 ecclésiastique"; }

    internal string nj() { return "聖職者を 1 名雇います"; }

    internal string nk() { return "Работает 1 священник"; }

    internal string nl() { return "可容纳 1 个牧师"; }

    /// <summary>
    /// Has no effect until aesthetics is owned. The mood change is spread over the current
    /// population. Example: num 4 at population 100 gives mood(4·25/100) = mood(1). The division is
    /// in float, so a population of zero yields infinity, or NaN when num is 0, rather than an
    /// exception.
    /// </summary>
    internal void nm(int num)
    {
        if (civData["aesthetics"].owned <= 0)
            return;
        mood(num * 25f / this.population.current);
    }

    internal string nn() { return "Allows 10 soldiers"; }

    internal string no() { return "Für 10 Soldaten"; }

    internal string np() { return "Permite 10 soldados"; }

    internal string nq() { return "Abrite 10 soldats"; }

    internal string nr() { return "兵士を 10 名雇います"; }

    internal string ns() { return "Вмещают 10 солдат"; }

    internal string nt() { return "可容纳 10 个士兵"; }

    internal void nu()
    {
        AdvanceGoal(12);
    }

    internal string nv() { return "Allows 10 archers"; }

    internal string nw() { return "Für 10 Bogenschützen"; }

    internal string nx() { return "Permite 10 arqueros"; }

    internal string ny() { return "Abrite 10 archers"; }

    internal string nz() { return "射手 10 名雇います"; }

    internal string oa() { return "Вмещают 10 лучники"; }

    internal string ob() { return "可容纳 10 个弓箭手"; }

    internal string oc() { return "Allows 5 knights"; }

    internal string od() { return "Für 5 Ritter"; }

    internal string oe() { return "Permite 5 caballeros"; }

    internal string of() { return "Abrite 5 chevaliers"; }

    internal string og() { return "騎士を 5 名雇います"; }

    internal string oh() { return "Оснащают 5 рыцарей"; }

    internal string oi() { return "可容纳 5 个骑士"; }

    internal string oj() { return "Allows 1 dragon"; }

    internal string ok() { return "Für 1 Drache"; }

    internal string ol() { return "Permite un dragón"; }

    internal string om() { return "Abrite 1 dragon"; }

    internal string oo() { return "ドラゴンを 1 匹雇います"; }

    internal string op() { return "Вмещают 1 дракона"; }

    internal string oq() { return "可容纳 1 条龙"; }

    internal string os() { return "Farmers can collect skins"; }

    internal string ot() { return "Bauern können Häute sammeln"; }

    internal string ou() { return "Los granjeros recogen pieles"; }

    internal string ov() { return "Peaux collectées par fermiers"; }

    internal string ow() { return "農民が動物の皮を集めます"; }

    internal string ox() { return "Крестьяне могут собирать шкуры"; }

    internal string oy() { return "农夫可收集动物毛皮"; }

    internal string oz() { return "Loggers can collect herbs"; }

    internal string pa() { return "Holzfäll. können Kräuter samm."; }

    internal string pb() { return "Los leñadores recogen hierbas"; }

    internal string pc() { return "Herbes ramassées par bûcherons"; }

    internal string pd() { return "木こりがハーブを集めます"; }

    internal string pe() { return "Лесорубы могут собирать травы"; }

    internal string pf() { return "伐木工人可收获草药"; }

    internal string pg() { return "Miners can collect ore"; }

    internal string ph() { return "Bergmänner können Erz abbauen"; }

    internal string pi() { return "Los mineros recogen minerales"; }

    internal string pj() { return "Minerai collecté par mineurs"; }

    internal string pk() { return "鉱山労働者が鉱石を集めます"; }

    internal string pl() { return "Шахтеры могут добывать руду"; }

    internal string pm() { return "采矿工人可收集矿石"; }

    internal string pn() { return "Unlock more buildings"; }

    internal string po() { return "Mehr Gebäude freischalten"; }

    internal string pp() { return "Desbloquea más edificios"; }

    internal string pq() { return "Débloquer plus de bâtiments"; }

    internal string pr() { return "さまざまな建物のロックを解除しましょう"; }

    internal string ps() { return "Разблокирует больше зданий"; }

    internal string pt() { return "解锁更多建筑"; }

    internal void pu()
    {
        AdvanceGoal(9);
    }

    internal string pv() { return "Increase farmer food output"; }

    internal string pw() { return "Mehr Nahrung vom Bauern"; }

    internal string px() { return "Aumenta prod. comida granjeros"; }

    internal string py() { return "Augmenter rendement denrées"; }

    internal string pz() { return "農民の食料生産力を向上させます"; }

    internal string qa() { return "Повышает сбор пищи крестьянами"; }

    internal string qb() { return "提高农夫食物产量"; }

    internal string qc() { return "Increase farmer food output"; }

    internal string qd() { return "Mehr Nahrung vom Bauern"; }

    internal string qe() { return "Aumenta prod. comida granjeros"; }

    internal string qf() { return "Augmenter rendement denrées"; }

    internal string qg() { return "農民の食料生産力を向上させます"; }

    internal string qh() { return "Повышает сбор пищи крестьянами"; }

    internal string qi() { return "提高农夫食物产量"; }

    internal string qj() { return "Increase farmer food output"; }

    internal string qk() { return "Mehr Nahrung vom Bauern"; }

    internal string ql() { return "Aumenta prod. comida granjeros"; }

    internal string qm() { return "Augmenter rendement denrées"; }

    internal string qn() { return "農民の食料生産力を向上させます"; }

    internal string qo() { return "Повышает сбор пищи крестьянами"; }

    internal string qp() { return "提高农夫食物产量"; }

    internal string qq() { return "Barns store double food"; }

    internal string qr() { return "Scheunen fassen 2x mehr Nahrg."; }

    internal string qs() { return "El granero duplica la comida"; }

    internal string qt() { return "Capacité des granges doublée"; }

    internal string qu() { return "食料倉庫の保存量が 2 倍になります"; }

    internal string qv() { return "Вместим. амбаров в 2 раза выше"; }

    internal string qw() { return "谷仓可容纳双倍食物"; }

    /// <summary>
    /// Refreshes resource totals when this runs.
    /// </summary>
    internal void qx()
    {
        updateResourceTotals();
    }

    internal string qy() { return "Improve soldiers"; }

    internal string qz() { return "Soldaten verbessern"; }

    internal string ra() { return "Mejora los soldados"; }

    internal string rb() { return "Améliorer les soldats"; }

    internal string rc() { return "兵士を鍛え上げます"; }

    internal string rd() { return "Улучшает солдатов"; }

    internal string re() { return "增强士兵"; }

    internal string rf() { return "Improve soldiers"; }

    internal string rg() { return "Soldaten verbessern"; }

    internal string rh() { return "Mejora los soldados"; }

    internal string ri() { return "Améliorer les soldats"; }

    internal string rj() { return "兵士を鍛え上げます"; }

    internal string rk() { return "Улучшает солдатов"; }

    internal string rl() { return "增强士兵"; }

    internal string rm() { return "Build ranges"; }

    internal string rn() { return "Bogenschießen Bauen"; }

    internal string ro() { return "Construye tiro con arco"; }

    internal string rp() { return "Construire tir à l'arc"; }

    internal string rq() { return "アーチェリーレンジを構築"; }

    internal string rr() { return "Позволяет создавать тир"; }

    internal string rs() { return "修建射箭范围"; }

    internal string rt() { return "Increase piety from clerics"; }

    internal string ru() { return "Mehr Glauben über Kleriker"; }

    internal string rv() { return "Aumenta la fe por los clérigos"; }

    internal string rw() { return "+ de piété des ecclésiastiques"; }

    internal string rx() { return "聖職者が信仰心を向上させます"; }

    internal string ry() { return "Повышает веру от священников"; }

    internal string rz() { return "增加牧师虔诚度"; }

    internal string sa() { return "Unlock more buildings"; }

    internal string sb() { return "Mehr Gebäude freischalten"; }

    internal string sc() { return "Desbloquea más edificios"; }

    internal string sd() { return "Débloquer plus de bâtiments"; }

    internal string se() { return "さまざまな建物のロックを解除しましょう"; }

    internal string sf() { return "Разблокирует больше зданий"; }

    internal string sg() { return "解锁更多建筑"; }

    internal string sh() { return "Farmers collect more skins"; }

    internal string si() { return "Bauern sammeln mehr Haut"; }

    internal string sj() { return "Los granj. recogen más pieles"; }

    internal string sk() { return "Fermiers collectent + de peaux"; }

    internal string sl() { return "農民がより多くの動物の皮を集めます"; }

    internal string sm() { return "Крестьяне собирают больше шкур"; }

    internal string sn() { return "农夫收集更多动物毛皮"; }

    internal string so() { return "Loggers collect more herbs"; }

    internal string sp() { return "Holzfäller finden mehr Kräuter"; }

    internal string sq() { return "Los leñad. recogen más hierbas"; }

    internal string sr() { return "Bûcherons ramassent + d'herbes"; }

    internal string ss() { return "木こりがより多くのハーブを集めます"; }

    internal string st() { return "Лесорубы дают больше дерева"; }

    internal string su() { return "伐木工人收集更多草药"; }

    internal string sv() { return "Miners collect more ore"; }

    internal string sw() { return "Bergmänner bauen mehr Erz ab"; }

    internal string sx() { return "Los min. recogen más minerales"; }

    internal string sy() { return "Mineurs extraient + de minerai"; }

    internal string sz() { return "鉱山労働者がより多くの鉱石を集めます"; }

    internal string ta() { return "Шахтеры добывают больше руды"; }

    internal string tb() { return "采矿工人收集更多矿石"; }

    internal string tc() { return "Houses support +2 workers"; }

    internal string td() { return "Häuser sind für +2 Arbeiter"; }

    internal string te() { return "Las casas aceptan +2 trabajad"; }

    internal string tf() { return "+ 2 places dans les maisons"; }

    internal string tg() { return "1 軒の家は 2 名のワーカーをサポートします"; }

    internal string th() { return "Дома поддерживают +2 труженика"; }

    internal string ti() { return "房屋支持增加 2 个工人"; }

    /// <summary>
    /// Refreshes the population display when this runs.
    /// </summary>
    internal void tj()
    {
        updatePopulationUI();
    }

    internal float tk() { return 0.01f; }

    internal string tl() { return "Enemies do less damage"; }

    internal string tm() { return "Geringerer Schaden von Feinden"; }

    internal string tn() { return "Los enemigos hacen menos daño"; }

    internal string to() { return "Moins de dégâts des ennemis"; }

    internal string tp() { return "敵からのダメージが減ります"; }

    internal string tq() { return "Враги наносят меньше урона"; }

    internal string tr() { return "敌人产生较少的损坏"; }

    internal string ts() { return "Unlock more buildings"; }

    internal string tt() { return "Mehr Gebäude freischalten"; }

    internal string tu() { return "Desbloquea más edificios"; }

    internal string tv() { return "Débloquer plus de bâtiments"; }

    internal string tw() { return "さまざまな建物のロックを解除しましょう"; }

    internal string tx() { return "Разблокирует больше зданий"; }

    internal string ty() { return "解锁更多建筑"; }

    internal string tz() { return "Collect skins more frequently"; }

    internal string ua() { return "Sammle Häute öfter ein"; }

    internal string ub() { return "Recoge pieles más a menudo"; }

    internal string uc() { return "Collecte peaux + fréquente"; }

    internal string ud() { return "より頻繁に動物の皮を集めます"; }

    internal string ue() { return "Собирайте шкуры чаще"; }

    internal string uf() { return "更频繁地收集动物毛皮"; }

    internal string ug() { return "Collect ore more frequently"; }

    internal string uh() { return "Baue Erz öfter ab"; }

    internal string ui() { return "Recoge mineral más a menudo"; }

    internal string uj() { return "Collecte minerai + fréquente"; }

    internal string uk() { return "より頻繁に鉱石を集めます"; }

    internal string ul() { return "Собирайте руду чаще"; }

    internal string um() { return "更频繁地收集矿石"; }

    internal string un() { return "Increase farmer food output"; }

    internal string uo() { return "Mehr Nahrung vom Bauern"; }

    internal string up() { return "Aumenta prod. comida granjeros"; }

    internal string uq() { return "Augmenter rendement denrées"; }

    internal string ur() { return "農民の食料生産力を向上させます"; }

    internal string us() { return "Повышает сбор пищи крестьянами"; }

    internal string ut() { return "提高农夫食物产量"; }

    internal string uu() { return "Increase farmer food output"; }

    internal string uv() { return "Mehr Nahrung vom Bauern"; }

    internal string uw() { return "Aumenta prod. comida granjeros"; }

    internal string ux() { return "Augmenter rendement denrées"; }

    internal string uy() { return "農民の食料生産力を向上させます"; }

    internal string uz() { return "Повышает сбор пищи крестьянами"; }

    internal string va() { return "提高农夫食物产量"; }

    internal string vb() { return "Increase farmer food output"; }

    internal string vc() { return "Mehr Nahrung vom Bauern"; }

    internal string vd() { return "Aumenta prod. comida granjeros"; }

    internal string ve() { return "Augmenter rendement denrées"; }

    internal string vf() { return "農民の食料生産力を向上させます"; }

    internal string vg() { return "Повышает сбор пищи крестьянами"; }

    internal string vh() { return "提高农夫食物产量"; }

    internal string vi() { return "Houses support +2 workers"; }

    internal string vj() { return "Häuser sind für +2 Arbeiter"; }

    internal string vk() { return "Las casas aceptan +2 trabajad."; }

    internal string vl() { return "+ 2 places dans les maisons"; }

    internal string vm() { return "1 軒の家は 2 名のワーカーをサポートします"; }

    internal string vn() { return "Дома поддерживают +2 труженика"; }

    internal string vo() { return "房屋支持增加 2 个工人"; }

    /// <summary>
    /// Same refresh as the method above.
    /// </summary>
    internal void vp()
    {
        updatePopulationUI();
    }

    internal string vq() { return "Increase tapping resources"; }

    internal string vr() { return "Mehr Ressourcen pro Berührung"; }

    internal string vs() { return "Aumenta recursos por toque"; }

    internal string vt() { return "Augmenter ressources manuelles"; }

    internal string vu() { return "タップで得られる資源量を向上させます"; }

    internal string vv() { return "Увеличивает ресурсы от касаний"; }

    internal string vw() { return "增加通过点按所获取的资源"; }

    internal string vx() { return "More land from raiding"; }

    internal string vy() { return "Mehr Land pro Plünderung"; }

    internal string vz() { return "Mas tierras de asaltos"; }

    internal string wa() { return "Plus de terre via les pillages"; }

    internal string wb() { return "侵略してより土地を獲得します"; }

    internal string wc() { return "Больше земель при набегах"; }

    internal string wd() { return "通过袭击获得更多土地"; }

    internal string we() { return "Less unhappiness from crowd"; }

    internal string wf() { return "Mehr Zufriedenheit im Volk"; }

    internal string wg() { return "Infel. por superpobl. reduc."; }

    internal string wh() { return "Surpopulation tolérée"; }

    internal string wi() { return "人口密度が上がっても不満度は上がりにくくなります"; }

    internal string wj() { return "Мень. недоволь. перенаселением"; }

    internal string wk() { return "比较不易因拥挤感到沮丧"; }

    internal string wl() { return "Build armories"; }

    internal string wm() { return "Waffenkammern Bauen"; }

    internal string wn() { return "Construye armerías"; }

    internal string wo() { return "besoin: arsenaux"; }

    internal string wp() { return "武器工場を構築"; }

    internal string wq() { return "Позволяет создавать оружейные"; }

    internal string wr() { return "修建兵工厂"; }

    internal string ws() { return "Temples increase happiness"; }

    internal string wt() { return "Mehr Fröhlichkeit pro Tempel"; }

    internal string wu() { return "Felicidad mejorada por templos"; }

    internal string wv() { return "Temples augmentent le bonheur"; }

    internal string ww() { return "寺院は幸福度を上げます"; }

    internal string wx() { return "Храмы повышают довольство"; }

    internal string wy() { return "寺庙增加幸福感"; }

    internal string wz() { return "More tap resources"; }

    internal string xa() { return "Mehr Ressourcen pro Berührung"; }

    internal string xb() { return "Más recursos por toque"; }

    internal string xc() { return "Plus de ressources manuelles"; }

    internal string xd() { return "タップでより多くの資源をゲットできます"; }

    internal string xe() { return "Больше ресурсов от касаний"; }

    internal string xf() { return "点按可获更多资源"; }

    internal string xg() { return "More special tap resources"; }

    internal string xh() { return "Mehr Sonderressour. pro Berüh."; }

    internal string xi() { return "Más recursos espec. por toque"; }

    internal string xj() { return "+ ressources spé. manuelles"; }

    internal string xk() { return "タップでゲットできるその他の特別資源です"; }

    internal string xl() { return "Больше спецресурсов от касаний"; }

    internal string xm() { return "点按可获更多特殊资源"; }

    internal string xn() { return "Build caves"; }

    internal string xo() { return "Höhlen bauen"; }

    internal string xp() { return "Construye cuevas"; }

    internal string xq() { return "Construire des grottes"; }

    internal string xr() { return "洞くつを掘ります"; }

    internal string xs() { return "Позволяет создавать пещеры"; }

    internal string xt() { return "修建洞穴"; }

    internal string xu() { return "Build an army"; }

    internal string xv() { return "Armee zusammenstellen"; }

    internal string xw() { return "Crea un ejército"; }

    internal string xx() { return "Monter une armée"; }

    internal string xy() { return "軍隊を組織します"; }

    internal string xz() { return "Позволяет строить армию"; }

    internal string ya() { return "建立军队"; }

    internal void yb()
    {
        AdvanceGoal(11);
    }

    internal string yc() { return "Open the trading post"; }

    internal string yd() { return "Handelsposten eröffnen"; }

    internal string ye() { return "Abre un puesto de comercio"; }

    internal string yf() { return "Ouvrir le comptoir commercial"; }

    internal string yg() { return "交易所を開設します"; }

    internal string yh() { return "Позволяет открыть торговлю"; }

    internal string yi() { return "打开商栈"; }

    /// <summary>
    /// The flag is set before tickTraders runs. Reversing the order would make that call run with
    /// the flag still unset. The bool is stored boxed because the field is typed as object.
    /// </summary>
    internal void yj()
    {
        ForceTraderAppearance = (object)(true);
        tickTraders();
        AdvanceGoal(10);
    }

    internal string yk() { return "Open the Clan Hall"; }

    internal string yl() { return "Clan Halle eröffnen"; }

    internal string ym() { return "Abre un sala clan"; }

    internal string yn() { return "Ouvrir le hall de clan"; }

    internal string yo() { return "アジトを開設します"; }

    internal string yp() { return "Позволяет открыть кланхолла"; }

    internal string yq() { return "打开氏族大厅"; }

    /// <summary>
    /// The crew upgrade is applied before the goal advances.
    /// </summary>
    internal void yr()
    {
        GainedCrewUpgrade();
        AdvanceGoal(22);
    }

    /// <summary>
    /// Starts at 0.4 and adds 0.067 per owned count of each of the six listed upgrades, then scales
    /// by TuneFarmerEfficiency. Example: all six owned once with a tune of 1 gives 0.4 + 6·0.067 =
    /// 0.802.
    /// </summary>
    internal float ys() { return (0.4f + 0.067f * (civData["domestication"].owned + civData["ploughshares"].owned + civData["irrigation"].owned + civData["croprotation"].owned + civData["selectivebreeding"].owned + civData["fertilisers"].owned)) * this.TuneFarmerEfficiency; }

    internal string yt() { return "Gather food"; }

    internal string yu() { return "Nahrung besorgen"; }

    internal string yv() { return "Recogen comida"; }

    internal string yw() { return "Trouver des denrées"; }

    internal string yx() { return "食料を集めます"; }

    internal string yy() { return "Собрать пищу"; }

    internal string yz() { return "收集食物"; }

    internal float za() { return 0.5f; }

    internal string zb() { return "Gather wood"; }

    internal string zc() { return "Holz sammeln"; }

    internal string zd() { return "Recogen leña"; }

    internal string ze() { return "Trouver du bois"; }

    internal string zf() { return "木材を集めます"; }

    internal string zg() { return "Собрать дерево"; }

    internal string zh() { return "收集木头"; }

    internal float zi() { return 0.2f; }

    internal string zj() { return "Gather stone"; }

    internal string zk() { return "Steine sammeln"; }

    internal string zl() { return "Recogen piedra"; }

    internal string zm() { return "Trouver des pierres"; }

    internal string zn() { return "石材を集めます"; }

    internal string zo() { return "Собрать камни"; }

    internal string zp() { return "收集石头"; }

    internal float zq() { return 0.5f; }

    /// <summary>
    /// Returns the tannery owned count unchanged, so it rises one for one with tanneries.
    /// </summary>
    internal float zr() { return civData["tannery"].owned; }

    internal string zs() { return "Convert skins to leather"; }

    internal string zt() { return "Verarbeiten Haut zu Leder"; }

    internal string zu() { return "Convierten las pieles en cuero"; }

    internal string zv() { return "Faire du cuir avec des peaux"; }

    internal string zw() { return "動物の皮を皮革製品に加工します"; }

    internal string zx() { return "Сделать кожу из шкур"; }

    internal string zy() { return "将动物毛皮变为皮革"; }

    internal float zz() { return 0.5f; }

    /// <summary>
    /// Returns the smithy owned count unchanged.
    /// </summary>
    internal float aaa() { return civData["smithy"].owned; }

    internal string aab() { return "Convert ore to metal"; }

    internal string aac() { return "Wandeln Erz in Metall um"; }

    internal string aad() { return "Convierten el mineral en metal"; }

    internal string aae() { return "Faire du métal avec du minerai"; }

    internal string aaf() { return "鉱石を金属に加工します"; }

    internal string aag() { return "Выплавить металл из руды"; }

    internal string aah() { return "将矿石变为金属"; }

    internal float aai() { return 0.1f; }

    /// <summary>
    /// Returns the apothecary owned count unchanged.
    /// </summary>
    internal float aaj() { return civData["apothecary"].owned; }

    internal string aak() { return "Cure sick workers"; }

    internal string aal() { return "Heilen die Kranke"; }

    internal string aam() { return "Curan a los enfermos"; }

    internal string aan() { return "Soigner les malades"; }

    internal string aao() { return "病気を治します"; }

    internal string aap() { return "Вылечить больных"; }

    internal string aaq() { return "治疗疾病"; }

    internal float aar() { return 0.05f; }

    /// <summary>
    /// Returns the temple owned count unchanged.
    /// </summary>
    internal float aas() { return civData["temple"].owned; }

    internal string aat() { return "Generate piety, bury corpses"; }

    internal string aau() { return "Stärk. Glauben,begrab. Leichen"; }

    internal string aav() { return "Predican, entierran cadáveres"; }

    internal string aaw() { return "Piété et enterrements"; }

    internal string aax() { return "信仰心を育み、死体を埋葬します"; }

    internal string aay() { return "Поднять веру, похоронить трупы"; }

    internal string aaz() { return "生成虔诚，埋葬尸体"; }

    internal float aba() { return 1f; }

    internal string abb() { return "Build wonder"; }

    internal string abc() { return "Wunder bauen"; }

    internal string abd() { return "Construye maravilla"; }

    internal string abe() { return "Construire merveille"; }

    internal string abf() { return "驚愕の建造物を構築"; }

    internal string abg() { return "Позволяет создавать чудо"; }

    internal string abh() { return "修建奇迹"; }

    internal float abi() { return 0.02f; }

    /// <summary>
    /// Passes the wolf entry to doSlaughter.
    /// </summary>
    internal void abj()
    {
        doSlaughter(civData["wolf"]);
    }

    internal float abk() { return 0.07f; }

    /// <summary>
    /// Passes the bandit entry to doLoot.
    /// </summary>
    internal void abl()
    {
        doLoot(civData["bandit"]);
    }

    internal float abm() { return 0.09f; }

    /// <summary>
    /// doHavoc takes the barbarian entry as object, hence the cast.
    /// </summary>
    internal void abn()
    {
        doHavoc((object)(civData["barbarian"]));
    }

    /// <summary>
    /// A base of 0.05 plus the shared combat modifier. The three methods below use 0.07, 0.14 and
    /// 50 as their bases with the same modifier added.
    /// </summary>
    internal float abo() { return (float)0.05 + calcCombatMods(); }

    /// <summary>
    /// 10 per barracks owned. Example: 3 barracks give 30.
    /// </summary>
    internal float abp() { return 10 * civData["barracks"].owned; }

    internal string abq() { return "Require barracks"; }

    internal string abr() { return "benötigen Baracken"; }

    internal string abs() { return "Necessito: barracones"; }

    internal string abt() { return "besoin: baraquements"; }

    internal string abu() { return "必要とする: 兵士"; }

    internal string abv() { return "нужно: казармы"; }

    internal string abw() { return "需求: 兵营"; }

    internal void abx()
    {
        AdvanceGoal(13);
    }

    internal float aby() { return (float)0.07 + calcCombatMods(); }

    /// <summary>
    /// 10 per range owned.
    /// </summary>
    internal float abz() { return 10 * civData["range"].owned; }

    internal string aca() { return "Require ranges"; }

    internal string acb() { return "benötigen Bogenschießen"; }

    internal string acc() { return "Necessito: tiro con arco"; }

    internal string acd() { return "besoin: tiro con arco"; }

    internal string ace() { return "必要とする: 射手"; }

    internal string acf() { return "нужно: тир"; }

    internal string acg() { return "需求: 射箭范围"; }

    internal float ach() { return (float)0.14 + calcCombatMods(); }

    /// <summary>
    /// 5 per armory owned, half the rate of barracks and ranges.
    /// </summary>
    internal float aci() { return 5 * civData["armory"].owned; }

    internal string acj() { return "Require armories"; }

    internal string ack() { return "benötigen Waffenkammern"; }

    internal string acl() { return "Necessito: armerías"; }

    internal string acm() { return "besoin: arsenaux"; }

    internal string acn() { return "必要とする: 騎士"; }

    internal string aco() { return "нужно: оружейные"; }

    internal string acp() { return "需求: 兵工厂"; }

    /// <summary>
    /// The base of 50 is far above the 0.05–0.14 bases of the other three, and calcCombatMods() is
    /// added to it in the same way.
    /// </summary>
    internal float acq() { return 50f + calcCombatMods(); }

    /// <summary>
    /// One per cave, clamped to the range 0..10, so caves beyond ten add nothing. Example: 14 caves
    /// give 10, and 3 caves give 3.
    /// </summary>
    internal float acr() { return UnityEngine.Mathf.Clamp(1 * civData["cave"].owned, (float)0, (float)10); }

    internal string acs() { return "Require caves"; }

    internal string act() { return "benötigen Höhlen"; }

    internal string acu() { return "Necessito: cuevas"; }

    internal string acv() { return "besoin: grottes"; }

    internal string acw() { return "必要とする: ドラゴン"; }

    internal string acx() { return "нужно: лагеря"; }

    internal string acy() { return "需求: 洞穴"; }

    internal void acz()
    {
        AdvanceGoal(24);
    }

    /// <summary>
    /// Reads the soldier entry's own efficiency. It throws if civData has no "soldier" key, as
    /// every civData lookup in this file does for a missing key.
    /// </summary>
    internal float ada() { return civData["soldier"].efficiency(); }

    internal float adb() { return civData["archer"].efficiency(); }

    internal float adc() { return civData["knight"].efficiency(); }

    internal float ade() { return civData["dragon"].efficiency(); }

    /// <summary>
    /// The product id string is the only thing that tells these five purchase calls apart.
    /// </summary>
    internal void adf()
    {
        Menu.Purchase("gold0");
    }

    internal void adg()
    {
        Menu.Purchase("gold1");
    }

    internal void adh()
    {
        Menu.Purchase("gold2");
    }

    internal void adi()
    {
        Menu.Purchase("gold3");
    }

    internal void adj()
    {
        Menu.Purchase("gold4");
    }

    /// <summary>
    /// Acts only while a timed quantity is pending. A DurationQuantity of zero or less does
    /// nothing. The else belongs to the inner if, as the indentation shows. While Duration() is
    /// still positive only the cost is updated. Once it reaches zero or below, the whole pending
    /// DurationQuantity is handed to FinishPurchase in one call.
    /// </summary>
    internal void adk(CivObj elem)
    {
        if (elem.DurationQuantity > 0)
            if (elem.Duration() > 0)
                UpdateDurationCost(elem);
            else
                FinishPurchase(elem, elem.DurationQuantity);
    }

    /// <summary>
    /// An attacker with none owned does nothing. It first looks for player combatants at its own
    /// place, then falls back to the "party" group. If both are empty it wins outright through
    /// onWin and no combatant is touched.
    /// </summary>
    internal void adl(CivObj attacker)
    {
        // The closure object is built before the owned check, so it exists even when the method
        // returns early.
        Game.l closure = new Game.l();
        closure.afi = attacker;
        if (0 >= attacker.owned)
            return;
        System.Collections.Generic.List<CivObj> combatants = getCombatants(attacker.place, "player");
        if (combatants.Count == 0)
            combatants = getCombatants("party", "player");
        if (combatants.Count == 0)
            attacker.onWin();
        else
            combatants.ForEach(CompilerGenerated.hz.Adapt(new CompilerGenerated.hr(new Game.af(closure, this).Invoke)));
    }

    /// <summary>
    /// Clears the owned count. The returned value is the assigned one, so it is always 0.
    /// </summary>
    internal int adm(CivObj elem) { return (int)(elem.owned = 0); }

    /// <summary>
    /// Same as the method above: clears owned and always returns 0.
    /// </summary>
    internal int adn(CivObj elem) { return (int)(elem.owned = 0); }
}

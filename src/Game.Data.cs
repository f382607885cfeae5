using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Game : MonoBehaviour
{
	public virtual void InitializeTune()
	{
		// Build times are ceil(Scalar * n^Power) seconds: the first tent takes 5 s, the first
		// worker 2 s, the first upgrade 10 s.
		TuneBuildingScalar = 5f;
		TuneBuildingPower = 0.5f;
		TuneUnemployedScalar = 2f;
		TuneUnemployedPower = 0.5f;
		TuneUpgradeScalar = 10f;
		TuneUpgradePower = 0.75f;
		TuneBuyMultiplier = 1.5f;
		TuneArmySize = 1f;
		TuneArmyScalar = 1f;
		TuneIAPTraderFrequency = 0.1f;
		TuneGoldTraderFrequency = 0.1f;
		TuneGoldTraderQuantity = 5;
		TuneTraderResourceScalar = 1f;
		TuneRewardedVideoChance = 0.25f;
		TuneRewardedVideoDelay = 300;
		TuneOfflineRaidKills = 1f;
		TuneOfflineRaidLoot = 1f;
		TuneAsyncRaidNotification = 1f;
		TuneAsyncRaidSession = 1f;
		TuneFarmerEfficiency = 1f;
		TuneTutorial = 1;
		TuneResourceProduction = 1f;
		TuneRaidPayoutLand = 1f;
		TuneRaidPayoutResources = 1f;
		NotificationShortMinimum = 300;
		NotificationLongMinimum = 3600;
		CrewMembersLimit = 20;
		CrewIconsNumber = 20;
		CrewBonusPercentage = 5;
		CrewPietyRequirement = 100;
		ForegroundMoveSpeed = 20f;
		// Content until a save says otherwise.
		Happiness = 1f;
		DarkRed = new Color32(150, 20, 20, 255);
		LightRed = new Color32(255, 90, 90, 255);
		DarkTitle = new Color32(60, 40, 25, 255);
		ResourceNameColor = new Color32(70, 50, 30, 255);
		LordColor = new Color32(255, 200, 40, 255);
		ResourceValueColor = new Color32(240, 230, 200, 255);
		AlmostWhite = new Color32(245, 245, 245, 255);
		// Bandits come at 1000 people (Town), barbarians at 10000 (City); the "metropolis"
		// achievement is at 100000.
		string[] names = { "Village", "Hamlet", "Town", "City", "Metropolis", "Citadel", "Kingdom", "Empire" };
		int[] mins = { 0, 100, 1000, 10000, 100000, 250000, 500000, 1000000 };
		civSizes = new civSize[8];
		for (int i = 0; i < 8; i++)
			civSizes[i] = new civSize { name = names[i], min_pop = mins[i], max_pop = i < 7 ? mins[i + 1] - 1 : 999999999 };
	}

	public virtual civSize GetCivSize(int population)
	{
		for (int i = civSizes.Length - 1; i > 0; i--)
			if (population >= civSizes[i].min_pop)
				return civSizes[i];
		return civSizes[0];
	}

	public virtual void SetupCivData()
	{
		civData = new Dictionary<string, CivObj>();
		// many == null gives a name (resources, upgrades), else singular/plural.
		CivObj Add(string type, string id, string one, string many, Req[] cost, Req[] pre)
		{
			var o = new CivObj(type);
			o.id = id;
			if (many == null) o.name = one;
			else { o.singular = one; o.plural = many; }
			o.require = cost;
			o.prereqs = pre;
			civData.Add(id, o);
			return o;
		}
		Req[] R(params object[] p)
		{
			var r = new Req[p.Length / 2];
			for (int i = 0; i < r.Length; i++) r[i] = new Req((string)p[2 * i], (int)p[2 * i + 1]);
			return r;
		}
		void T(CivObj o, Func<string> en, Func<string> de, Func<string> es, Func<string> fr, Func<string> ja, Func<string> ru, Func<string> zh)
		{
			o.effectText = en; o.effectTextGerman = de; o.effectTextSpanish = es; o.effectTextFrench = fr;
			o.effectTextJapanese = ja; o.effectTextRussian = ru; o.effectTextChinese = zh;
		}
		CivObj Res(string id) { return Add("Resource", id, id, null, R(), R()); }
		void Basic(CivObj o, string special, string activity)
		{
			o.subType = "basic"; o.increment = 1; o.specialChance = 0.1f; o.specialMaterial = special; o.activity = activity;
		}
		CivObj Bld(string id, string one, string many, Req[] cost, Req[] pre) { return Add("Building", id, one, many, cost, pre); }
		CivObj Upg(string id, string name, Req[] cost, Req[] pre) { var o = Add("Upgrade", id, name, null, cost, pre); o.subType = "upgrade"; return o; }
		CivObj Unit(string id, string one, string many, string source, Req[] cost, Req[] pre) { var o = Add("Unit", id, one, many, cost, pre); o.source = source; return o; }
		void Fighter(CivObj o, string place, string alignment, Func<float> efficiency)
		{
			o.place = place; o.alignment = alignment; o.isCombatant = true; o.efficiency = efficiency;
		}

		// Resources; food, wood, stone, herbs, skins, leather, ore and metal stay lootable.
		CivObj c = Res("food"); c.limit = () => (int)jj(); Basic(c, "skins", "farming");
		c = Res("wood"); c.limit = () => (int)jk(); Basic(c, "herbs", "woodcutting");
		c = Res("stone"); c.limit = () => (int)jl(); Basic(c, "ore", "mining");
		Res("skins"); Res("herbs"); Res("ore"); Res("leather"); Res("metal");
		Res("piety").vulnerable = jm;
		Res("gold").vulnerable = jn;
		Res("corpses").vulnerable = jo;

		// Buildings.
		c = Bld("freeLand", "free land", "free land", R(), R()); c.subType = "land"; c.vulnerable = jp; c.initOwned = 1000; c.owned = 1000;
		T(c, jq, jr, js, jt, ju, jv, jw);
		T(Bld("tent", "tent", "tents", R("wood", 2, "skins", 2), R()), jx, jy, jz, ka, kb, kc, kd);
		T(Bld("hut", "hut", "huts", R("wood", 20, "skins", 2), R()), ke, kf, kg, kh, ki, kj, kk);
		T(Bld("cottage", "cottage", "cottages", R("wood", 10, "stone", 30), R("construction", 1)), kl, km, kn, ko, kp, kq, kr);
		T(Bld("house", "house", "houses", R("wood", 30, "stone", 70), R("construction", 1)), ks, kt, ku, kv, kw, kx, ky);
		T(Bld("mansion", "mansion", "mansions", R("wood", 200, "stone", 200, "leather", 20), R("architecture", 1)), kz, la, lb, lc, ld, le, lf);
		T(Bld("barn", "barn", "barns", R("wood", 100), R("masonry", 1)), lg, lh, li, lj, lk, ll, lm);
		T(Bld("woodstock", "woodstock", "woodstocks", R("wood", 100), R("masonry", 1)), ln, lo, lp, lq, lr, ls, lt);
		T(Bld("stonestock", "stonestock", "stonestocks", R("wood", 100), R("masonry", 1)), lu, lv, lw, lx, ly, lz, ma);
		c = Bld("graveyard", "graveyard", "graveyards", R("wood", 50, "stone", 150, "herbs", 50), R("masonry", 1)); c.vulnerable = mb; c.onGain = mj;
		T(c, mc, md, me, mf, mg, mh, mi);
		T(Bld("tannery", "tannery", "tanneries", R("wood", 30, "stone", 70, "skins", 2), R("masonry", 1)), mk, ml, mm, mn, mo, mp, mq);
		T(Bld("smithy", "smithy", "smithies", R("wood", 30, "stone", 70, "ore", 2), R("masonry", 1)), mr, ms, mt, mu, mv, mw, mx);
		T(Bld("apothecary", "apothecary", "apothecaries", R("wood", 30, "stone", 70, "herbs", 2), R("masonry", 1)), my, mz, na, nb, nc, nd, ne);
		c = Bld("temple", "temple", "temples", R("wood", 30, "stone", 120, "herbs", 10), R("masonry", 1)); c.onGain = nm;
		T(c, nf, ng, nh, ni, nj, nk, nl);
		c = Bld("barracks", "barracks", "barracks", R("food", 20, "wood", 60, "stone", 120), R("standard", 1)); c.onGain = n => nu();
		T(c, nn, no, np, nq, nr, ns, nt);
		T(Bld("range", "range", "ranges", R("wood", 100, "stone", 80), R("archery", 1)), nv, nw, nx, ny, nz, oa, ob);
		T(Bld("armory", "armory", "armories", R("wood", 100, "stone", 200, "metal", 20), R("chivalry", 1)), oc, od, oe, of, og, oh, oi);
		T(Bld("cave", "cave", "caves", R("food", 2000, "stone", 1000, "metal", 200), R("dragonlore", 1)), oj, ok, ol, om, oo, op, oq);
		Bld("mill", "mill", "mills", R("wood", 100, "stone", 100), R("wheel", 1));
		Bld("fortification", "fortification", "fortifications", R("stone", 100), R("palisade", 1));

		// Upgrades, in the helpers' order.
		T(Upg("skinning", "Skinning", R("skins", 10), R()), os, ot, ou, ov, ow, ox, oy);
		T(Upg("harvesting", "Harvesting", R("herbs", 10), R()), oz, pa, pb, pc, pd, pe, pf);
		T(Upg("prospecting", "Prospecting", R("ore", 10), R()), pg, ph, pi, pj, pk, pl, pm);
		c = Upg("masonry", "Masonry", R("wood", 50, "stone", 50), R()); c.onGain = n => pu();
		T(c, pn, po, pp, pq, pr, ps, pt);
		T(Upg("domestication", "Domestication", R("leather", 20), R("masonry", 1)), pv, pw, px, py, pz, qa, qb);
		T(Upg("ploughshares", "Ploughshares", R("metal", 20), R("masonry", 1)), qc, qd, qe, qf, qg, qh, qi);
		T(Upg("irrigation", "Irrigation", R("wood", 500, "stone", 200), R("masonry", 1)), qj, qk, ql, qm, qn, qo, qp);
		c = Upg("granaries", "Granaries", R("wood", 500, "stone", 500), R("masonry", 1)); c.onGain = n => qx();
		T(c, qq, qr, qs, qt, qu, qv, qw);
		T(Upg("weaponry", "Weaponry", R("wood", 500, "metal", 500), R("standard", 1)), qy, qz, ra, rb, rc, rd, re);
		T(Upg("shields", "Shields", R("wood", 500, "leather", 500), R("weaponry", 1)), rf, rg, rh, ri, rj, rk, rl);
		T(Upg("archery", "Archery", R("wood", 500, "metal", 50), R("standard", 1)), rm, rn, ro, rp, rq, rr, rs);
		T(Upg("writing", "Writing", R("skins", 500), R("masonry", 1)), rt, ru, rv, rw, rx, ry, rz);
		T(Upg("construction", "Construction", R("wood", 1000, "stone", 1000), R("masonry", 1)), sa, sb, sc, sd, se, sf, sg);
		T(Upg("butchering", "Butchering", R("leather", 500), R("skinning", 1)), sh, si, sj, sk, sl, sm, sn);
		T(Upg("gardening", "Gardening", R("herbs", 500), R("harvesting", 1)), so, sp, sq, sr, ss, st, su);
		T(Upg("extraction", "Extraction", R("ore", 500), R("prospecting", 1)), sv, sw, sx, sy, sz, ta, tb);
		c = Upg("tenements", "Tenements", R("food", 200, "wood", 500, "stone", 500), R("house", 1)); c.onGain = n => tj();
		T(c, tc, td, te, tf, tg, th, ti);
		c = Upg("palisade", "Palisade", R("wood", 2000, "stone", 1000), R("construction", 1)); c.efficiency = tk;
		T(c, tl, tm, tn, to, tp, tq, tr);
		T(Upg("architecture", "Architecture", R("wood", 10000, "stone", 10000), R("construction", 1)), ts, tt, tu, tv, tw, tx, ty);
		T(Upg("flensing", "Flensing", R("metal", 1000), R("butchering", 1)), tz, ua, ub, uc, ud, ue, uf);
		T(Upg("macerating", "Macerating", R("leather", 500, "stone", 500), R("extraction", 1)), ug, uh, ui, uj, uk, ul, um);
		T(Upg("croprotation", "Crop Rotation", R("herbs", 5000, "piety", 1000), R("architecture", 1)), un, uo, up, uq, ur, us, ut);
		T(Upg("selectivebreeding", "Selective Breeding", R("skins", 5000, "piety", 1000), R("architecture", 1)), uu, uv, uw, ux, uy, uz, va);
		T(Upg("fertilisers", "Fertilisers", R("ore", 5000, "piety", 1000), R("architecture", 1)), vb, vc, vd, ve, vf, vg, vh);
		c = Upg("slums", "Slums", R("food", 500, "wood", 1000, "stone", 1000), R("house", 1)); c.onGain = n => vp();
		T(c, vi, vj, vk, vl, vm, vn, vo);
		T(Upg("civilservice", "Civil Service", R("piety", 5000), R("architecture", 1)), vq, vr, vs, vt, vu, vv, vw);
		T(Upg("administration", "Administration", R("stone", 1000, "skins", 1000), R("standard", 1)), vx, vy, vz, wa, wb, wc, wd);
		T(Upg("cityplanning", "City Planning", R("stone", 5000, "piety", 500), R("architecture", 1)), we, wf, wg, wh, wi, wj, wk);
		T(Upg("chivalry", "Chivalry", R("wood", 5000, "metal", 1000), R("archery", 1)), wl, wm, wn, wo, wp, wq, wr);
		T(Upg("aesthetics", "Aesthetics", R("piety", 5000), R("writing", 1)), ws, wt, wu, wv, ww, wx, wy);
		T(Upg("feudalism", "Feudalism", R("piety", 10000), R("civilservice", 1)), wz, xa, xb, xc, xd, xe, xf);
		T(Upg("guilds", "Guilds", R("piety", 10000), R("civilservice", 1)), xg, xh, xi, xj, xk, xl, xm);
		T(Upg("dragonlore", "Dragon Lore", R("stone", 10000, "metal", 5000), R("chivalry", 1)), xn, xo, xp, xq, xr, xs, xt);
		c = Upg("standard", "Battle Standard", R("food", 150, "wood", 100, "stone", 100), R("masonry", 1)); c.subType = "conquest"; c.onGain = n => yb();
		T(c, xu, xv, xw, xx, xy, xz, ya);
		c = Upg("trade", "Trading Post", R("food", 100, "wood", 100), R("masonry", 1)); c.subType = "trade"; c.onGain = n => yj();
		T(c, yc, yd, ye, yf, yg, yh, yi);
		c = Upg("crew", "Clan Hall", R("food", 300, "wood", 300, "stone", 300), R("trade", 1)); c.subType = "crew"; c.onGain = n => yr();
		T(c, yk, yl, ym, yn, yo, yp, yq);
		Upg("wheel", "Wheel", R("wood", 500, "stone", 200), R("masonry", 1));

		// Units. The jobs, labourer and the army are made from idle citizens.
		Unit("unemployed", "idle citizen", "idle citizens", null, R(), R()).HasTimer = true;
		Unit("totalSick", "sick worker", "sick workers", null, R(), R()).subType = "special";
		Unit("cat", "cat", "cats", null, R(), R()).subType = "special";
		c = Unit("farmer", "farmer", "farmers", "unemployed", R(), R()); c.efficiency = ys;
		T(c, yt, yu, yv, yw, yx, yy, yz);
		c = Unit("woodcutter", "woodcutter", "woodcutters", "unemployed", R(), R()); c.efficiency = za;
		T(c, zb, zc, zd, ze, zf, zg, zh);
		c = Unit("miner", "miner", "miners", "unemployed", R(), R()); c.efficiency = zi;
		T(c, zj, zk, zl, zm, zn, zo, zp);
		c = Unit("tanner", "tanner", "tanners", "unemployed", R(), R("tannery", 1)); c.efficiency = zq; c.limit = () => (int)zr();
		T(c, zs, zt, zu, zv, zw, zx, zy);
		c = Unit("blacksmith", "blacksmith", "blacksmiths", "unemployed", R(), R("smithy", 1)); c.efficiency = zz; c.limit = () => (int)aaa();
		T(c, aab, aac, aad, aae, aaf, aag, aah);
		c = Unit("healer", "healer", "healers", "unemployed", R(), R("apothecary", 1)); c.efficiency = aai; c.limit = () => (int)aaj();
		T(c, aak, aal, aam, aan, aao, aap, aaq);
		c = Unit("cleric", "cleric", "clerics", "unemployed", R(), R("temple", 1)); c.efficiency = aar; c.limit = () => (int)aas();
		T(c, aat, aau, aav, aaw, aax, aay, aaz);
		c = Unit("labourer", "labourer", "labourers", "unemployed", R(), R("architecture", 1)); c.place = "wonder"; c.efficiency = aba;
		T(c, abb, abc, abd, abe, abf, abg, abh);
		c = Unit("wolf", "wolf", "wolves", null, R(), R()); Fighter(c, "home", "enemy", abi); c.species = "animal"; c.onWin = abj;
		c.killExhaustion = 0.95f; c.killFatigue = 0.3f;
		c = Unit("bandit", "bandit", "bandits", null, R(), R()); Fighter(c, "home", "enemy", abk); c.onWin = abl; c.lootFatigue = 0.5f;
		c = Unit("barbarian", "barbarian", "barbarians", null, R(), R()); Fighter(c, "home", "enemy", abm); c.onWin = abn;
		c.killExhaustion = 0.4f; c.killFatigue = 0.3f; c.lootFatigue = 0.5f;
		c = Unit("soldier", "soldier", "soldiers", "unemployed", R("leather", 1, "metal", 1), R("barracks", 1)); Fighter(c, "party", "player", abo);
		c.limit = () => (int)abp(); c.onGain = n => abx();
		T(c, abq, abr, abs, abt, abu, abv, abw);
		c = Unit("archer", "archer", "archers", "unemployed", R("wood", 5, "leather", 2), R("range", 1)); Fighter(c, "party", "player", aby);
		c.limit = () => (int)abz();
		T(c, aca, acb, acc, acd, ace, acf, acg);
		c = Unit("knight", "knight", "knights", "unemployed", R("food", 10, "leather", 5, "metal", 5), R("armory", 1)); Fighter(c, "party", "player", ach);
		c.limit = () => (int)aci();
		T(c, acj, ack, acl, acm, acn, aco, acp);
		c = Unit("dragon", "dragon", "dragons", "unemployed", R("food", 1000, "leather", 100, "metal", 100, "piety", 100), R("cave", 1)); Fighter(c, "party", "player", acq);
		c.limit = () => (int)acr(); c.onGain = n => acz();
		T(c, acs, act, acu, acv, acw, acx, acy);
		Fighter(Unit("esoldier", "enemy soldier", "enemy soldiers", null, R(), R()), "party", "enemy", ada);
		Fighter(Unit("earcher", "enemy archer", "enemy archers", null, R(), R()), "party", "enemy", adb);
		Fighter(Unit("eknight", "enemy knight", "enemy knights", null, R(), R()), "party", "enemy", adc);
		Fighter(Unit("edragon", "enemy dragon", "enemy dragons", null, R(), R()), "party", "enemy", ade);
	}
}

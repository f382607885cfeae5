/*
 * Partial Game class members: per-element callbacks, small state-holder classes and iterator-based
 * coroutines. Row-update and tally callbacks take one CivObj at a time and either refresh its
 * purchase row or add its counts into shared objects such as population, OwnedTotals or
 * OwnedCounter. Those holder classes let several callback objects read and write the same state.
 * Battle matchers pick units by alignment and place, and fight actions call doFight for each
 * attacker and defender pair. The generator classes run as Unity coroutines: one checks elapsed
 * time and the server clock after a pause, others poll the crew service, animate notification
 * badges and preview a typed name each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public partial class Game : MonoBehaviour {
    /// <summary>
    /// Clamps owned down to limit() and fires the "Cap" tutorial trigger only when a clamp
    /// happened. For example, owned 12 with limit 10 becomes 10 and triggers. Owned 10 or less
    /// returns before the trigger.
    /// </summary>
    internal void capToLimit(CivObj elem) {

if (elem.owned <= elem.limit()) {return;}
elem.owned=elem.limit();
TutorialTrigger("Cap");}
    /// <summary>
    /// Parameterless wrappers that each pass a fixed slot index, so a no-argument callback can
    /// reach CrewKickButtonEvent. There are twenty kick slots (0 to 19) and five join slots (0 to
    /// 4).
    /// </summary>
    internal void CrewKicked0() { CrewKickButtonEvent(0); }
    internal void CrewKicked1() { CrewKickButtonEvent(1); }
    internal void CrewKicked2() { CrewKickButtonEvent(2); }
    internal void CrewKicked3() { CrewKickButtonEvent(3); }
    internal void CrewKicked4() { CrewKickButtonEvent(4); }
    internal void CrewKicked5() { CrewKickButtonEvent(5); }
    internal void CrewKicked6() { CrewKickButtonEvent(6); }
    internal void CrewKicked7() { CrewKickButtonEvent(7); }
    internal void CrewKicked8() { CrewKickButtonEvent(8); }
    internal void CrewKicked9() { CrewKickButtonEvent(9); }
    internal void CrewKicked10() { CrewKickButtonEvent(10); }
    internal void CrewKicked11() { CrewKickButtonEvent(11); }
    internal void CrewKicked12() { CrewKickButtonEvent(12); }
    internal void CrewKicked13() { CrewKickButtonEvent(13); }
    internal void CrewKicked14() { CrewKickButtonEvent(14); }
    internal void CrewKicked15() { CrewKickButtonEvent(15); }
    internal void CrewKicked16() { CrewKickButtonEvent(16); }
    internal void CrewKicked17() { CrewKickButtonEvent(17); }
    internal void CrewKicked18() { CrewKickButtonEvent(18); }
    internal void CrewKicked19() { CrewKickButtonEvent(19); }
    internal void JoinCrew0() { JoinCrewButton(0); }
    internal void JoinCrew1() { JoinCrewButton(1); }
    internal void JoinCrew2() { JoinCrewButton(2); }
    internal void JoinCrew3() { JoinCrewButton(3); }
    internal void JoinCrew4() { JoinCrewButton(4); }
    /// <summary>
    /// Row filters, each refreshing the purchase row only for elements of one kind. Basic uses
    /// subType "basic". Building accepts subType "normal" or "land". Home, party and wonder test
    /// place instead, so one element can pass more than one of them.
    /// </summary>
    internal void updateBasicRow(CivObj elem) {
        if (elem.subType == "basic") {
        updatePurchaseRow(elem);}
        
    }
    internal void updateBuildingRow(CivObj elem) {
        if (elem.subType == "normal" || elem.subType == "land") {
        updatePurchaseRow(elem);}
        
    }
    internal void updateHomeRow(CivObj elem) {
        if (elem.place == "home") {
        updatePurchaseRow(elem);}
        
    }
    internal void updatePartyRow(CivObj elem) {
        if (elem.place == "party") {
        updatePurchaseRow(elem);}
        
    }
    internal void updateWonderRow(CivObj elem) {
        if (elem.place == "wonder") {
        updatePurchaseRow(elem);}
        
    }
    /// <summary>
    /// Adds the ill count of player-aligned elements to population.totalSick. Other alignments are
    /// skipped.
    /// </summary>
    internal void addSick(CivObj elem) {
        if (elem.alignment == "player") {
        population.totalSick += elem.ill;}
        
    }
    /// <summary>
    /// Counts every vulnerable element, plus the labourer by id even if it is not vulnerable. owned
    /// is added and the sum is truncated to int.
    /// </summary>
    internal void addHealthy(CivObj elem) {
        if (elem.vulnerable() || elem.id == "labourer") {
        population.healthy=(int)(population.healthy+elem.owned);}
        
    }
    /// <summary>
    /// Current population counts only player units of subType "normal" placed in the party, and
    /// leaves out the mechanical species.
    /// </summary>
    internal void addCurrentPopulation(CivObj elem) {
        if (elem.alignment == "player") {
		if (elem.subType == "normal" && elem.place == "party" && elem.species != "mechanical") {
        population.current=(int)(population.current+elem.owned);}}
        
    }
    /// <summary>
    /// Shared holder for a row, so the purchase and cheat actions read row at invoke time.
    /// Reassigning row later changes what they act on.
    /// </summary>
    [Serializable]
    internal class PurchaseRowRef {
        internal RowData row;
    }
    [Serializable]
    internal class OwnedTotals {
        internal int built;
        internal int land;
    }
    [Serializable]
    internal class RowUpdateState {
        internal int count;
        internal bool first;
    }
    [Serializable]
    internal class OwnedCounter {
        internal int count;
    }
    [Serializable]
    internal class BattleSides {
        internal List<CivObj> defenders;
        internal string place;
        internal string defenderAlignment;
        internal string attackerAlignment;
    }
    [Serializable]
    internal class CombatantFilter {
        internal object place;
        internal object alignment;
    }
    [Serializable]
    internal class AttackerRef {
        internal CivObj attacker;
    }
    [Serializable]
    internal class AttackerHolder {
        internal CivObj attacker;
    }
    [Serializable]
    internal class CheatRowAction {
        internal Game game;
        internal Game.PurchaseRowRef rowRef;
        public CheatRowAction(Game a, Game.PurchaseRowRef b) {
            game = a;
            rowRef = b;
        }
        /// <summary>
        /// Cheats by the id of the row's object as it stands when invoked.
        /// </summary>
        public void Invoke() { game.Cheat(rowRef.row.Obj.id); }
    }
    [Serializable]
    internal class BuyPositiveAction {
        internal Game.PurchaseRowRef rowRef;
        internal Game game;
        public BuyPositiveAction(Game.PurchaseRowRef a, Game b) {
            rowRef = a;
            game = b;
        }
        /// <summary>
        /// Buys PurchaseQuantityP of the row's object. The negative action differs only in passing
        /// PurchaseQuantityN.
        /// </summary>
        public void Invoke() { game.doPurchase(rowRef.row.Obj, rowRef.row.PurchaseQuantityP); }
    }
    [Serializable]
    internal class BuyNegativeAction {
        internal Game game;
        internal Game.PurchaseRowRef rowRef;
        public BuyNegativeAction(Game a, Game.PurchaseRowRef b) {
            game = a;
            rowRef = b;
        }
        public void Invoke() { game.doPurchase(rowRef.row.Obj, rowRef.row.PurchaseQuantityN); }
    }
    [Serializable]
    internal class TallyOwned {
        internal Game.OwnedTotals totals;
        public TallyOwned(Game.OwnedTotals a) { totals = a; }
        /// <summary>
        /// Any subType other than "land" goes into built, including basic or wonder elements if
        /// they are passed in.
        /// </summary>
        public void Invoke(CivObj elem) {
            if (elem.subType== "land") {
                totals.land=(int)(totals.land+elem.owned);
            }
            else {
                totals.built=(int)(totals.built+elem.owned);
            }
        }
    }
    [Serializable]
    internal class UpdateRowAction {
        internal Game game;
        internal Game.RowUpdateState state;
        public UpdateRowAction(Game a, Game.RowUpdateState b) {
            game = a;
            state = b;
        }
        /// <summary>
        /// Refreshes every element's row, but counts only those with owned above zero. With owned
        /// values 0, 3 and 1, count rises by 2.
        /// </summary>
        public void Invoke(CivObj elem) {
            game.updatePurchaseRow(elem);
            if (elem.owned > 0) {
            state.first=false;
            state.count+=1;
            }
        }
    }
    [Serializable]
    internal class CountOwnedAction {
        internal Game.OwnedCounter counter;
        public CountOwnedAction(Game.OwnedCounter a) { counter = a; }
        public void Invoke(CivObj elem) {
            // Reads the owned count from civData by the element's id rather than from elem itself,
            // so the stored entry decides.
            if (civData[elem.id].owned > 0) {
            counter.count+=1;}
        }
    }
    [Serializable]
    internal class AttackerMatch {
        internal Game.BattleSides sides;
        public AttackerMatch(Game.BattleSides a) { sides = a; }
        public Boolean Invoke(CivObj elem) {
            // Checks alignment first and place only if that matched. An attacker must share the
            // battle's place.
            bool matches = elem.alignment == sides.attackerAlignment;
            if (matches) {
            matches = elem.place == sides.place;
            }
            return matches;
        }
    }
    [Serializable]
    internal class DefenderMatch {
        internal Game.BattleSides sides;
        public DefenderMatch(Game.BattleSides a) { sides = a; }
        public Boolean Invoke(CivObj elem) {
            bool matches = elem.alignment == sides.defenderAlignment;
            if (matches) {
            matches = elem.place == sides.place;
            }
            return matches;
        }
    }
    [Serializable]
    internal class FightDefenderAction {
        internal Game.AttackerHolder holder;
        internal Game game;
        public FightDefenderAction(Game.AttackerHolder a, Game b) {
            holder = a;
            game = b;
        }
        public void Invoke(CivObj defender) { game.doFight(holder.attacker, defender); }
    }
    [Serializable]
    internal class FightAllAction {
        internal Game.BattleSides sides;
        internal Game game;
        public FightAllAction(Game.BattleSides a, Game b) {
            sides = a;
            game = b;
        }
        /// <summary>
        /// Each attacker fights every defender in turn, so 2 attackers and 3 defenders give 6
        /// doFight calls, in defender list order for each attacker.
        /// </summary>
        public void Invoke(CivObj attacker) {
            Game.AttackerHolder holder = new Game.AttackerHolder();
            holder.attacker = attacker;
            sides.defenders.ForEach(delegate (CivObj defender) { game.doFight(holder.attacker, defender); });
        }
    }
    [Serializable]
    internal class CombatantMatch {
        internal Game.CombatantFilter filter;
        public CombatantMatch(Game.CombatantFilter a) { filter = a; }
        public Boolean Invoke(CivObj elem) {
            // Four tests in order (alignment, place, combatant flag, owned above zero). Each later
            // test runs only if the earlier ones passed, so units with nothing owned are never
            // selected.
            bool matches = object.Equals(elem.alignment, filter.alignment);
            if (matches) {
            matches = object.Equals(elem.place, filter.place);
            }
            if (matches) {
            matches = elem.isCombatant;
            }
            if (matches) {
            matches = elem.owned > 0;
            }
            return matches;
        }
    }
    [Serializable]
    internal class FightAttackerAction {
        internal Game.AttackerRef attackerRef;
        internal Game game;
        public FightAttackerAction(Game.AttackerRef a, Game b) {
            attackerRef = a;
            game = b;
        }
        public void Invoke(CivObj defender) { game.doFight(attackerRef.attacker, defender); }
    }
    [Serializable]
    internal sealed class ServerTimeCheck : Boo.Lang.GenericGenerator<WWW> {
        internal bool pause;
        internal Game game;
        public ServerTimeCheck(bool pause, Game self_) {
            this.pause = pause;
            game = self_;
        }
        public override IEnumerator<WWW> GetEnumerator() {
            DateTime lastPause = default(DateTime);
            bool recheck = false;
            if (!pause) Debug.Log("RETURNED FROM PAUSAAAAA");
            if (pause) PlayerPrefs.SetString("LPTime", DateTime.Now.ToString());
            else
            if (DateTime.TryParse(PlayerPrefs.GetString("LPTime"), out lastPause)) {
                // Elapsed seconds since the stored pause. The absolute value means a clock set
                // back by more than 5 seconds also forces a recheck, and an unreadable or missing
                // stored time forces one too.
                int elapsed = (int)DateTime.Now.Subtract(lastPause).TotalSeconds;
                if (Mathf.Abs(elapsed) > 5)
                recheck = true;
            }
            else
            recheck = true;
            // The request goes out only when resuming, the Splash state is verified,
            // VerifyKillSwitch is off and a recheck is due.
            if (pause || !Splash.Verified || Splash.VerifyKillSwitch || !recheck) yield break;
            WWW request = new WWW("http://game-server.example/System/" + App.SystemName + "/firstScriptAndroid.php?" + Settings.DeviceID);
            yield return request;
            if (string.IsNullOrEmpty(request.error)) {
            // Expects a reply of "1:" followed by whole seconds since the Unix epoch. For example
            // "1:100" sets TheTime to 100 seconds past the epoch. Any other shape, such as "0:100"
            // or three parts, takes the offline branch.
            string[] parts = System.Text.RegularExpressions.Regex.Split(request.text, ":");
            int seconds = 0;
            if (parts.Length == 2 && parts[0] == "1" && int.TryParse(parts[1], out seconds)) {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            Splash.TheTime=epoch.AddSeconds(seconds);
            Debug.Log(Splash.TheTime);
            // Game time (in seconds, truncated to int) at the moment the server time was taken,
            // kept alongside TheTime.
            Game.ReVerifySubtraction=((int)Time.time);
            }
            else {
            // A malformed reply and a failed request both lead to the same result: offline mode,
            // verification cleared, and a localised or English popup.
            Splash.PlayOffline=true;
            Splash.Verified=false;
            if (Settings.Language != "English") game.Popup(Loc.L("errorServer"));
            else
            game.Popup("The server connection has been lost, so the game has switched to offline mode. Please check your internet connection and exit/reopen the app, or continue playing offline with production limits and frozen timers.");
            }
            }
            else {
            Splash.PlayOffline=true;
            Splash.Verified=false;
            if (Settings.Language != "English") game.Popup(Loc.L("errorServer"));
            else
            game.Popup("The server connection has been lost, so the game has switched to offline mode. Please check your internet connection and exit/reopen the app, or continue playing offline with production limits and frozen timers.");
            }
        }
    }
    [Serializable]
    internal sealed class NameEntryPreview : Boo.Lang.GenericGenerator<System.Object> {
        internal Game game;
        public NameEntryPreview(Game self_) { game = self_; }
        public override IEnumerator<System.Object> GetEnumerator() {
            while (true) {
                // Emptiness is tested on CustomPopupNameEntry, while the preview text and length
                // come from CustomPopupNameEntryText. The confirm button is enabled only at three
                // or more characters, so "Al" stays disabled and "Ann" enables it.
                if (game.CustomPopupNameEntry.text != string.Empty) {
                game.CustomPopupText.text="Oh, your name is\n" + game.CustomPopupNameEntryText.text;
                if (game.CustomPopupNameEntryText.text.Length >= 3) game.CustomPopupButton1.interactable=true;
                else
                game.CustomPopupButton1.interactable=false;
                }
                else {
                game.CustomPopupText.text="Oh, your name is\n" + "...?";
                game.CustomPopupButton1.interactable=false;
                }
                // Yields once per frame and never ends on its own, so it keeps running until the
                // coroutine is stopped.
                yield return null;
            }
        }
    }
    [Serializable]
    internal sealed class LandNameEntryPreview : Boo.Lang.GenericGenerator<System.Object> {
        internal Game game;
        public LandNameEntryPreview(Game self_) { game = self_; }
        public override IEnumerator<System.Object> GetEnumerator() {
            while (true) {
                // Same per-frame preview as the name entry, with "The land of" as the prefix.
                if (game.CustomPopupNameEntry.text != string.Empty) {
                game.CustomPopupText.text="The land of\n" + game.CustomPopupNameEntryText.text;
                if (game.CustomPopupNameEntryText.text.Length >= 3) game.CustomPopupButton1.interactable=true;
                else
                game.CustomPopupButton1.interactable=false;
                }
                else {
                game.CustomPopupText.text="The land of\n" + "...?";
                game.CustomPopupButton1.interactable=false;
                }
                yield return null;
            }
        }
    }
    [Serializable]
    internal sealed class NotificationPulse : Boo.Lang.GenericGenerator<System.Object> {
        internal Game game;
        public NotificationPulse(Game self_) { game = self_; }
        public override IEnumerator<System.Object> GetEnumerator() {
            float time = 0f;
            Image[] notifications = new Image[8];
            notifications[0] = game.TapNotification.GetComponent<Image>();
            notifications[1] = game.PopulationNotification.GetComponent<Image>();
            notifications[2] = game.BuildingsNotification.GetComponent<Image>();
            notifications[3] = game.UpgradesNotification.GetComponent<Image>();
            notifications[4] = game.ConquestNotification.GetComponent<Image>();
            notifications[5] = game.TradeNotification.GetComponent<Image>();
            notifications[6] = game.ProfileNotification.GetComponent<Image>();
            notifications[7] = game.CrewNotification.GetComponent<Image>();
            while (true) {
                // Time advances four times faster than real time, and alpha is |sin(time)|. This
                // has period pi, so each badge fades in and out about every 0.785 seconds.
                time+=Time.deltaTime*4;
                for (int i = 0; i < notifications.Length; i++)
                if (notifications[i].gameObject.activeInHierarchy) {
                Color color=notifications[i].color;
                color.a=Mathf.Abs(Mathf.Sin(time));
                notifications[i].color=color;
                }
                yield return null;
            }
        }
    }
    [Serializable]
    internal sealed class CrewCheck : Boo.Lang.GenericGenerator<WWW> {
        internal Game game;
        public CrewCheck(Game self_) { game = self_; }
        public override IEnumerator<WWW> GetEnumerator() {
            // Without a crew owned, both crew menus are hidden and no request is made.
            if (civData["crew"].owned == 0) {
            game.CrewOutMenu.SetActive(false);
            game.CrewInMenu.SetActive(false);
            yield break;}
            // Calls within 60 units of TimeSinceLastCrewButton do nothing. Otherwise the counter
            // resets and the loading wheel replaces both menus while the request runs.
            if (game.TimeSinceLastCrewButton < 60) {
            yield break;}
            game.TimeSinceLastCrewButton=0;
            game.CrewLoadingWheel.SetActive(true);
            game.CrewOutMenu.SetActive(false);
            game.CrewInMenu.SetActive(false);
            WWWForm form = new WWWForm();
            form.AddField("DeviceID", Settings.DeviceID);
            WWW request = new WWW("http://game-server.example/System/CivTapper/CrewCheck2.php", form);
            yield return request;
            if (string.IsNullOrEmpty(request.error)) {
            Debug.Log(request.text);
            // Fixed codes are checked before any parsing. "0", "00" and "-2" report format errors
            // A1 to A3. "-1" clears the saved CrewID to 0, saves it and starts the unfilled-crew
            // listing. Anything else must parse as a crew to enter it.
            if (request.text == "0")
            game.CrewFormatError("A1");
            else
            if (request.text == "00")
            game.CrewFormatError("A2");
            else
            if (request.text == "-2")
            game.CrewFormatError("A3");
            else
            if (request.text == "-1") {
            Saver.Set("CrewID", 0);
            Saver.Save();
            game.StartCoroutine(game.CrewUnfilled());
            }
            else
            if (game.ParseYourCrew(request.text))
            game.InCrew();
            else
            game.CrewFormatError("1");
            }
            else
            game.CrewConnectionError();
        }
    }
    [Serializable]
    internal sealed class CrewUnfilledRequest : Boo.Lang.GenericGenerator<WWW> {
        internal Game game;
        public CrewUnfilledRequest(Game self_) { game = self_; }
        public override IEnumerator<WWW> GetEnumerator() {
            WWW request = new WWW("http://game-server.example/System/CivTapper/CrewUnfilled2.php");
            yield return request;
            if (string.IsNullOrEmpty(request.error)) {
            Debug.Log("CrewUnfilled(): " + request.text);
            // On a parsed list, both search buttons are disabled and the input is cleared before
            // the parsed crews are listed with the false flag.
            if (game.ParseUnfilled(request.text)) {
            game.CrewSearchButton.interactable=false;
            game.CrewSearchCancelButton.interactable=false;
            game.CrewSearchInput.text=string.Empty;
            game.ListJoinableCrews(game.ParsedUnfilledCrew, false);
            }
            else
            game.CrewFormatError("0");
            }
            else
            game.CrewConnectionError();
        }
    }
    [Serializable]
    internal sealed class CrewSearchRequest : Boo.Lang.GenericGenerator<WWW> {
        internal Game game;
        public CrewSearchRequest(Game self_) { game = self_; }
        public override IEnumerator<WWW> GetEnumerator() {
            game.CrewOutMenu.SetActive(false);
            game.CrewLoadingWheel.SetActive(true);
            game.CrewSearchButton.interactable=false;
            // The invite code is read once here, before the request, so later edits to the input
            // do not change this search.
            string inviteCode=game.CrewSearchInput.text;
            Debug.Log("SearchCrew(): " + inviteCode);
            WWWForm form = new WWWForm();
            form.AddField("InviteCode", inviteCode);
            WWW request = new WWW("http://game-server.example/System/CivTapper/CrewSearch2.php", form);
            yield return request;
            // The final else pairs with this error check, so a connection failure shows the
            // connection error. A "0" reply keeps the earlier UnfilledCrews list and shows a
            // NoCode popup.
            if (string.IsNullOrEmpty(request.error))
            if (request.text == "0") {
            game.Popup(Loc.L("NoCode"));
            game.CrewSearchButton.interactable=false;
            game.ListJoinableCrews(game.UnfilledCrews, false);
            }
            else
            if (game.ParseUnfilled(request.text)) {
            game.CrewSearchButton.interactable=false;
            game.ListJoinableCrews(game.ParsedUnfilledCrew, true);
            }
            else
            game.CrewFormatError("2");
            else
            game.CrewConnectionError();
        }
    }
    [Serializable]
    internal sealed partial class RectAnimation : Boo.Lang.GenericGenerator<System.Object> {
        internal Game game;
        public RectAnimation(Game self_) { game = self_; }
        public override IEnumerator<System.Object> GetEnumerator() {
            // Each enumeration gets a fresh enumerator, so state held in its fields is not shared
            // between runs.
            return new RectAnimationEnumerator(game);
        }
        [Serializable]
        internal sealed partial class RectAnimationEnumerator : Boo.Lang.GenericGeneratorEnumerator<System.Object>, System.Collections.IEnumerator {
            /// <summary>
            /// The enumerator holds every value that must survive between steps of the animation as
            /// fields, including the panel and target arrays, flags, indices, speed and
            /// intermediate positions.
            /// </summary>
            internal RectTransform[] panels;
            internal RectTransform[] targets;
            internal bool[] flags;
            internal int index;
            internal float speed;
            internal Vector2 position;
            internal int index2;
            internal Vector2 position2;
            internal int index3;
            internal Vector2 position3;
            internal float value1;
            internal Vector2 position4;
            internal float value2;
            internal Vector2 position5;
            internal float value3;
            internal Vector2 position6;
            internal float value4;
            internal Vector2 position7;
            internal float value5;
            internal Vector2 position8;
            internal Game game;
            public RectAnimationEnumerator(Game self_) { game = self_; }
        }
    }
}

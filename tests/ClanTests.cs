using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The clan hall against the server stand-in that Host.Launch starts. Each test plays on a device
// id of its own; other members and clans are other devices posting to that server.
public class ClanTests : IDisposable
{
	/// <summary>
	/// The id in force before the test, kept for Dispose; xUnit makes a new instance for each test,
	/// so every test gets its own "player-" id.
	/// </summary>
	readonly string device = SystemInfo.deviceUniqueIdentifier;
	public ClanTests() { SystemInfo.deviceUniqueIdentifier = "player-" + Guid.NewGuid(); }
	public void Dispose() { SystemInfo.deviceUniqueIdentifier = device; }

	/// <summary>
	/// Shared by all tests; these posts bypass the game's WWW and build server state that the game
	/// only sees when it asks.
	/// </summary>
	static readonly HttpClient http = new HttpClient();

	/// <summary>
	/// Fields alternate name and value, so Post("p", "A", "1", "B", "2") sends A=1&amp;B=2; a
	/// repeated name keeps its last value; the call blocks on Result and returns the body whatever
	/// the status.
	/// </summary>
	static string Post(string page, params string[] fields)
	{
		var form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
		return http.PostAsync(WWW.ServerAddress + "/" + page, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	// A clan founded by a device; returns its fields as CrewCheck2 gives them (id 0, code 4).
	static string[] Found(string dev, string lord, string name, string tag, int priv = 0)
	{
		// The icon is sent as 1, the motto empty, and priv as its decimal text; the reply is split
		// on '~' into the fields the callers index.
		return Post("CrewCreate2.php", "DeviceID", dev, "PlayerName", lord, "CrewName", name, "CrewTag", tag, "CrewIcon", "1", "CrewMotto", "", "CrewPrivacy", priv.ToString()).Split('~');
	}

	static string Member(string[] clan, string name, int skulls, int trophies)
	{
		// The Guid suffix gives a device id no other test or run shares, so a name like "Bob"
		// always joins as a new device.
		string dev = name + Guid.NewGuid();
		Post("CrewJoin2.php", "DeviceID", dev, "PlayerName", name, "CrewID", clan[0], "InviteCode", clan[4]);
		// Progress carries the skulls and Progress2 the trophies, as the hall later shows them
		// (Bob with 30 and 12 shows Skulls: 30 and Trophies: 12).
		Post("CrewAdvance2.php", "DeviceID", dev, "Progress", skulls.ToString(), "Progress2", trophies.ToString());
		return dev;
	}

	// Launched, past the welcome, with the crew upgrade.
	static TestGame Launch()
	{
		var t = new TestGame().SkipIntro();
		TestGame.Civ("crew").owned = 1;
		return t;
	}

	// Points WWW at a loopback port that answers one request with body, or refuses it if null.
	static TcpListener Serve(string body)
	{
		// Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		WWW.ServerAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		// Stopping right after binding leaves the port closed, so the game's request is refused.
		if (body == null)
			listener.Stop();
		else
			Task.Run(() =>
			{
				using TcpClient c = listener.AcceptTcpClient();
				// The reply goes out without the request being read; Content-Length uses
				// body.Length, a char count, which equals the byte count for the ASCII bodies
				// these tests pass; only one connection is ever answered.
				c.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body));
			});
		return listener;
	}

	/// <summary>
	/// The one-second wait gives the hall's server replies time to be applied before the shown
	/// lines come back.
	/// </summary>
	static List<string> OpenHall(TestGame t) { return t.Run("paneSelect crew", "wait 1"); }

	// The player as lord of a private clan (kept off other tests' lists) with member Bob.
	static TestGame LordWithBob(out string[] clan)
	{
		var t = Launch();
		// Founded under the player's own device id, so the player is the lord.
		clan = Found(SystemInfo.deviceUniqueIdentifier, Menus.PlayerName, "Ravens", "RAV", 1);
		Member(clan, "Bob", 30, 12);
		return t;
	}

	const string Row0 = "PurchaseRowCrewJoin/PurchaseCenter/";

	[Fact]
	public void NotInAClan_TheHallListsJoinableClans_AndJoiningOneShowsIt()
	{
		var t = Launch();
		string[] clan = Found("lord-" + Guid.NewGuid(), "Otto", "Otters", "OTT");
		Member(clan, "Olga", 4, 100000000);
		var shown = OpenHall(t);
		// The 2/20 is lord Otto plus Olga; after the player joins it reads 3/20.
		Assert.Contains(shown, s => s.EndsWith(Row0 + "PurchaseCenterValue: Otters"));
		Assert.Contains(shown, s => s.EndsWith(Row0 + "Stats/MembersBox/Members: 2/20"));
		Assert.Contains(shown, s => s.EndsWith(Row0 + "Stats/SkullsBox/Skulls: 4"));
		shown = t.Run("press PurchaseRowCrewJoin/PurchaseButtonPositive", "wait 1");
		Assert.Contains("MyCrewName: Otters", shown);
		Assert.Contains("MyCrewMembersValue: 3/20", shown);
		Assert.Equal(int.Parse(clan[0]), Saver.GetInt("CrewID"));
	}

	[Fact]
	public void SearchingAnEightCharacterInviteCodeListsThatClan()
	{
		var t = Launch();
		string[] clan = Found("lord-" + Guid.NewGuid(), "Pia", "Pikes", "PIK", 1);
		OpenHall(t);
		// Seven of the eight code characters leave the search button off; the full code turns it
		// on.
		t.Run("type CrewSearchInput " + clan[4].Substring(0, 7), "CrewCheckSearchCode");
		Assert.False(t.Game.CrewSearchButton.interactable);
		t.Run("type CrewSearchInput " + clan[4], "CrewCheckSearchCode");
		Assert.True(t.Game.CrewSearchButton.interactable);
		var shown = t.Run("SearchCrewButton", "wait 1");
		Assert.Contains(shown, s => s.EndsWith(Row0 + "PurchaseCenterValue: Pikes"));
		t.Run("press PurchaseRowCrewJoin/PurchaseButtonPositive", "wait 1");
		Assert.Equal(int.Parse(clan[0]), Saver.GetInt("CrewID"));
	}

	[Fact]
	public void AnUnknownInviteCodeSaysSoAndListsTheClansAgain()
	{
		var t = Launch();
		Found("lord-" + Guid.NewGuid(), "Quin", "Quails", "QUA");
		OpenHall(t);
		// An eight-character code passes the length check, but no clan holds it.
		var shown = t.Run("type CrewSearchInput ZZZZ0000", "CrewCheckSearchCode", "SearchCrewButton", "wait 1");
		Assert.Contains("CustomPopupText: No clan has this invite code.", shown);
		Assert.True(t.Game.CrewOutMenu.activeSelf);
		Assert.False(t.Game.CrewSearchButton.interactable);
	}

	[Fact]
	public void JoiningAFullClanSaysItIsFull()
	{
		var t = Launch();
		string[] clan = Found("lord-" + Guid.NewGuid(), "Finn", "Foxes", "FOX");
		// Nineteen members plus the lord make 20, the cap shown as /20, so the player's join is
		// refused and CrewID stays 0.
		for (int i = 1; i < 20; i++)
			Member(clan, "Fox" + i, 0, 0);
		OpenHall(t);
		t.Run("type CrewSearchInput " + clan[4], "CrewCheckSearchCode", "SearchCrewButton", "wait 1");
		var shown = t.Run("press PurchaseRowCrewJoin/PurchaseButtonPositive", "wait 1");
		Assert.Contains("CustomPopupText: This clan is full", shown);
		Assert.Equal(0, Saver.GetInt("CrewID"));
	}

	[Fact]
	public void CreatingAClan_NameAndTagGateTheNextFields_PietyIsPaidOnce_TheClanShowsItsCode()
	{
		var t = Launch();
		TestGame.Civ("piety").owned = 250;
		OpenHall(t);
		// A three-letter name "Wol" leaves the tag locked, "Wolves" unlocks it; a two-letter tag
		// "wl" leaves the motto locked, "wlf" unlocks it and shows as WLF.
		t.Run("ChangeNotInCrewCategory 1", "type CreateCrewName Wol", "CrewCheckName");
		Assert.False(t.Game.CreateCrewTag.interactable);
		t.Run("type CreateCrewName Wolves", "CrewCheckName", "type CreateCrewTag wl", "CrewCheckTag");
		Assert.True(t.Game.CreateCrewTag.interactable);
		Assert.False(t.Game.CreateCrewMotto.interactable);
		t.Run("type CreateCrewTag wlf", "CrewCheckTag", "wait 1");
		Assert.True(t.Game.CreateCrewMotto.interactable);
		Assert.True(t.Game.CrewCreateButton.interactable);
		var shown = t.Run("CrewCreateButtonEvent", "wait 1");
		Assert.Contains("MyCrewName: Wolves", shown);
		Assert.Contains("MyCrewTag: WLF", shown);
		Assert.Contains("MyCrewInviteCodeValue: " + Saver.Get("CrewInviteCode"), shown);
		Assert.Equal(8, Saver.Get("CrewInviteCode").Length);
		// Founding costs 100 piety, 250 down to 150; leaving the pane, waiting 60 and reopening
		// the hall must not charge it again.
		Assert.Equal(150, TestGame.Civ("piety").owned);
		t.Run("paneSelect population", "wait 60");
		OpenHall(t);
		Assert.Equal(150, TestGame.Civ("piety").owned);
	}

	[Fact]
	public void WithoutThePietyTheCreateButtonStaysOff()
	{
		var t = Launch();
		// One short of the 100 that founding costs.
		TestGame.Civ("piety").owned = 99;
		OpenHall(t);
		t.Run("ChangeNotInCrewCategory 1", "type CreateCrewName Wolves", "CrewCheckName", "type CreateCrewTag WLF", "CrewCheckTag", "wait 1");
		Assert.False(t.Game.CrewCreateButton.interactable);
	}

	[Fact]
	public void InAClan_MembersShowSkullsAndTrophies_TheLordMarked()
	{
		var t = LordWithBob(out _);
		var shown = OpenHall(t);
		// Bob comes first as row 0 and the lord second with "[Lord]"; the clan's 30 skulls are
		// Bob's 30, the new player having none.
		Assert.Contains(shown, s => s.EndsWith("MyCrewMembersRow0/Name: 1. Bob"));
		Assert.Contains(shown, s => s.EndsWith("MyCrewMembersRow0/Skulls: 30"));
		Assert.Contains(shown, s => s.EndsWith("MyCrewMembersRow0/Trophies: 12"));
		Assert.Contains(shown, s => s.EndsWith("MyCrewMembersRow1/Name: 2. [Lord] " + Menus.PlayerName));
		Assert.Contains("MyCrewSkulls: 30", shown);
	}

	[Theory]
	[InlineData(1, "300000030")]
	[InlineData(2, "400000012")]
	public void TheBoardsRankTheClanBySkullsOrTrophies(int tab, string value)
	{
		var t = LordWithBob(out string[] clan);
		// Bert's large totals put Ravens first, so row 0 names it; the test then expects the
		// clan's own rank, 1, in row 7 with row 6 hidden.
		string bert = Member(clan, "Bert", 300000000, 400000000);
		try
		{
			OpenHall(t);
			var shown = t.Run("ChangeInCrewCategory " + tab, "wait 1");
			Assert.Contains("CrewBoardsMenu/Panel/BoardRow0/NameBox/CrewBoardsName: Ravens", shown);
			Assert.Contains("CrewBoardsMenu/Panel/BoardRow7/Number: 1", shown);
			Assert.Contains("CrewBoardsMenu/Panel/BoardRow7/ValueBox/CrewBoardsValue: " + value, shown);
			Assert.False(t.Get<GameObject[]>("CrewBoardsRows")[6].activeSelf);
		}
		finally
		{
			// Bert leaves even when an assertion fails, taking his totals off the server.
			Post("CrewLeave2.php", "DeviceID", bert);
		}
	}

	[Fact]
	public void ABoardFromAServerWhoseSecondListHoldsOnlyYourClanIsShown()
	{
		var t = LordWithBob(out _);
		// The hall opens before Serve, so only the board request reaches the one-shot listener.
		OpenHall(t);
		string server = WWW.ServerAddress;
		const string foxes = "Finn,Foxes,5,3,1,FOX,,2,7,_";
		// The reply is the Foxes entry and five zero entries joined by '~', then '`', a second
		// list with only Foxes, then '`1'; the test expects Foxes in row 6 and the wheel off.
		TcpListener listener = Serve(foxes + "~0~0~0~0~0`" + foxes + "`1");
		try
		{
			var shown = t.Run("ChangeInCrewCategory 1", "wait 1");
			Assert.Contains("CrewBoardsMenu/Panel/BoardRow6/NameBox/CrewBoardsName: Foxes", shown);
			Assert.False(t.Game.CrewLoadingWheel.activeSelf);
		}
		finally
		{
			WWW.ServerAddress = server;
			listener.Stop();
		}
	}

	[Fact]
	public void TheLordChangesTheMotto_AndTheServerKeepsIt()
	{
		var t = LordWithBob(out _);
		OpenHall(t);
		// Two CrewCheck2 posts confirm the server now holds both the clan name and the new motto.
		var shown = t.Run("CrewShowMotto", "type CrewMottoSubmitBox Onward", "CrewMottoSubmit");
		Assert.Contains("MyCrewMessage: [Lord] " + Menus.PlayerName + " - \"Onward\"", shown);
		Assert.Contains("Ravens~", Post("CrewCheck2.php", "DeviceID", SystemInfo.deviceUniqueIdentifier));
		Assert.Contains("~Onward~", Post("CrewCheck2.php", "DeviceID", SystemInfo.deviceUniqueIdentifier));
	}

	[Fact]
	public void TheLordKicksAMember()
	{
		var t = LordWithBob(out _);
		OpenHall(t);
		// Bob is row 0, so KickButton0 removes him: 2/20 drops to 1/20 and the kick menu closes.
		var shown = t.Run("ShowKickCrew", "press KickButton0", "wait 1");
		Assert.Contains("MyCrewMembersValue: 1/20", shown);
		Assert.False(t.Game.CrewKickMenu.activeSelf);
	}

	[Fact]
	public void AMemberWhoIsNotLordHasNoKickOrMottoButton()
	{
		var t = Launch();
		string[] clan = Found("lord-" + Guid.NewGuid(), "Nora", "Newts", "NEW", 1);
		// The player joins by a direct post, so the game learns of the membership only when the
		// hall opens.
		Post("CrewJoin2.php", "DeviceID", SystemInfo.deviceUniqueIdentifier, "PlayerName", Menus.PlayerName, "CrewID", clan[0], "InviteCode", clan[4]);
		Assert.Contains("MyCrewName: Newts", OpenHall(t));
		Assert.False(t.Game.MyCrewKickButton.gameObject.activeSelf);
		Assert.False(t.Game.MyCrewMottoButton.gameObject.activeSelf);
	}

	[Fact]
	public void LeavingAsksFirst_ThenTheClansAreListedAgain()
	{
		var t = LordWithBob(out _);
		OpenHall(t);
		Assert.Contains("CustomPopupText: Are you sure you want to leave your clan?", t.Run("CrewLeaveButtonEvent"));
		// Button 0 cancels and keeps the player in the clan; button 1 confirms, after which the
		// server answers CrewCheck2 with "-1".
		t.Run("PopupButtonPressed 0", "wait 1");
		Assert.True(t.Game.CrewInMenu.activeSelf);
		t.Run("CrewLeaveButtonEvent", "PopupButtonPressed 1", "wait 1");
		Assert.Equal(0, Saver.GetInt("CrewID"));
		Assert.True(t.Game.CrewOutMenu.activeSelf);
		Assert.Equal("-1", Post("CrewCheck2.php", "DeviceID", SystemInfo.deviceUniqueIdentifier));
	}

	[Fact]
	public void AWonRaidAddsSkullsAndTrophiesToThePlayerAndTheClan()
	{
		var t = LordWithBob(out _);
		OpenHall(t);
		TestGame.Civ("standard").owned = 1;
		// One standard and 300 soldiers are meant to win raid 0 within the 20 seconds waited.
		TestGame.Civ("soldier").owned = 300;
		var shown = t.Run("paneSelect conquest", "wait 4", "RaidButtonEvent 0", "wait 20");
		Assert.Contains(shown, s => s.EndsWith("RAID VICTORIOUS!"));
		int skulls = Saver.GetInt("Skulls");
		Assert.True(skulls > 0 && Saver.GetInt("Trophies") > 0);
		shown = OpenHall(t);
		// The clan totals are Bob's 30 skulls and 12 trophies plus whatever the player just
		// earned.
		Assert.Contains("MyCrewSkulls: " + (30 + skulls), shown);
		Assert.Contains("MyCrewTrophies: " + (12 + Saver.GetInt("Trophies")), shown);
	}

	[Fact]
	public void PauseMutesAndResumeRestoresSound_AndTheServerTimeIsCheckedOnResume()
	{
		var t = new TestGame().SkipIntro();
		t.Run("pause");
		Assert.Equal(0, AudioListener.volume);
		Assert.NotEqual("", PlayerPrefs.GetString("LPTime"));
		// LPTime is moved five minutes back and Splash.TheTime cleared, so resume must fetch the
		// time again; it is expected within a minute of UTC now.
		PlayerPrefs.SetString("LPTime", DateTime.Now.AddMinutes(-5).ToString());
		Splash.TheTime = default(DateTime);
		t.Run("resume", "wait 1");
		Assert.Equal(1, AudioListener.volume);
		Assert.InRange((Splash.TheTime - DateTime.UtcNow).TotalSeconds, -60, 60);
	}

	[Theory]
	[InlineData(false, "Error. Try later.")]
	[InlineData(true, "Error. Try later. (1)")]
	public void AServerThatCannotBeReachedOrAnswersGarbage_SaysTryLater_AndTheGameGoesOn(bool garbage, string popup)
	{
		var t = Launch();
		string server = WWW.ServerAddress;
		TcpListener listener = Serve(garbage ? "garbage" : null);
		try
		{
			Assert.Contains("CustomPopupText: " + popup, OpenHall(t));
			Assert.False(t.Game.CrewLoadingWheel.activeSelf);
		}
		finally
		{
			WWW.ServerAddress = server;
			listener.Stop();
		}
		// After the popup is dismissed a tap still adds food, so the failed load left the game
		// running.
		Assert.Contains("ResourceFoodValue: 1", t.Run("PopupButtonPressed 0", "increment food"));
	}
}

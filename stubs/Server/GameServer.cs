// A plain stand-in for the game's PHP server, not the real one: an HTTP server on loopback only
// that keeps players (by DeviceID) and clans in memory, built by the calls themselves, and answers
// the paths the game calls in the formats its code parses: the clan calls (CrewCheck2, CrewUnfilled2,
// CrewSearch2, CrewJoin2, CrewCreate2, CrewLeave2, CrewKick2, CrewMotto2, CrewBoards2,
// CrewAdvance2), raid matchmaking (Raid.php) and the server time (firstScriptAndroid.php).
// Any other path gets 404.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
	/// <summary>
	/// Start binds the listener, where port 0 takes a free port that Address then shows, and
	/// AcceptLoop hands each connection to Serve on its own task until Stop makes the accept throw.
	/// Serve reads the header byte by byte up to the blank line, then exactly Content-Length body
	/// bytes, and merges query and form fields into one dictionary, a body field replacing a query
	/// field of the same name. Handle runs under one lock, so the player and clan tables change for
	/// one request at a time, and it picks its branch by the last path segment alone. A Crew or
	/// Raid call other than the open-clan and code-search ones first finds or creates the player by
	/// DeviceID and stores any name or civilization sent, so an unseen device appears on its first
	/// such call. Leave and Check are shared by the clan branches, Check giving the caller's clan
	/// row or -1 when the player has none.
	/// </summary>
	public sealed class GameServer : IDisposable
	{
		const int MaxMembers = 20;
		const string CodeChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		static readonly string[] Rulers = { "Aldric", "Brenna", "Cassian", "Darius", "Elowen", "Faisal", "Gisela", "Hakon" };
		static readonly string[] Civs = { "Avalon", "Brightmoor", "Carthis", "Dunmere", "Eldoria", "Frostholm" };

		sealed class Player
		{
			public string Id, Name = "", Civ = "";
			public int Skulls, Trophies;
			public Clan Clan;
		}

		sealed class Clan
		{
			public int Id, Icon;
			public string Name, Code, Tag, Motto, Founded;
			public bool Private;
			public Player Admin;
			public List<Player> Members = new List<Player>();
			public int Skulls => Members.Sum(m => m.Skulls);
			public int Trophies => Members.Sum(m => m.Trophies);
		}

		readonly object sync = new object();
		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		readonly List<Clan> clans = new List<Clan>();
		int nextClanId = 1;
		readonly TcpListener listener;

		public string Address { get; }

		GameServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			Task.Run(AcceptLoop);
		}

		public static GameServer Start(int port = 0)
		{
			return new GameServer(port);
		}

		public void Stop()
		{
			listener.Stop();
		}

		public void Dispose()
		{
			Stop();
		}

		async Task AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = await listener.AcceptTcpClientAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(client));
			}
		}

		// Minimal HTTP/1.1: one request per connection, answered with Connection: close.
		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					var head = new MemoryStream();
					while (!EndsWithBlankLine(head))
					{
						int b = stream.ReadByte();
						if (b < 0)
							return;
						head.WriteByte((byte)b);
					}
					string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
					string[] requestLine = lines[0].Split(' ');
					int length = 0;
					foreach (string line in lines)
						if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
							length = int.Parse(line.Substring(15).Trim());
					byte[] body = new byte[length];
					for (int read = 0; read < length; )
					{
						int n = stream.Read(body, read, length - read);
						if (n <= 0)
							return;
						read += n;
					}
					string target = requestLine.Length > 1 ? requestLine[1] : "/";
					int q = target.IndexOf('?');
					string path = q < 0 ? target : target.Substring(0, q);
					var fields = new Dictionary<string, string>();
					if (q >= 0)
						ParseForm(target.Substring(q + 1), fields);
					ParseForm(Encoding.UTF8.GetString(body), fields);
					string answer;
					lock (sync)
						answer = Handle(path.Substring(path.LastIndexOf('/') + 1), fields);
					byte[] content = Encoding.UTF8.GetBytes(answer ?? "Not Found");
					string status = answer == null ? "404 Not Found" : "200 OK";
					byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(header);
					stream.Write(content);
				}
				catch (IOException)
				{
				}
			}
		}

		static bool EndsWithBlankLine(MemoryStream s)
		{
			byte[] b = s.GetBuffer();
			long n = s.Length;
			return n >= 4 && b[n - 4] == '\r' && b[n - 3] == '\n' && b[n - 2] == '\r' && b[n - 1] == '\n';
		}

		static void ParseForm(string text, Dictionary<string, string> fields)
		{
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				fields[Decode(key)] = Decode(value);
			}
		}

		static string Decode(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		static string Field(Dictionary<string, string> f, string name)
		{
			return f.TryGetValue(name, out string v) ? v : "";
		}

		static int IntField(Dictionary<string, string> f, string name)
		{
			int.TryParse(Field(f, name), out int v);
			return v;
		}

		// Returns the answer text, or null for an unknown path (404).
		string Handle(string page, Dictionary<string, string> f)
		{
			if (page == "firstScriptAndroid.php")
				return "1:" + DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (page == "CrewUnfilled2.php")
			{
				var open = clans.Where(c => !c.Private && c.Members.Count < MaxMembers).OrderByDescending(c => c.Trophies).Take(5).Select(Unfilled).ToList();
				return open.Count == 0 ? "0" : string.Join("~", open);
			}
			if (page == "CrewSearch2.php")
			{
				Clan found = clans.FirstOrDefault(c => string.Equals(c.Code, Field(f, "InviteCode"), StringComparison.OrdinalIgnoreCase));
				return found == null ? "0" : Unfilled(found);
			}
			if (!page.StartsWith("Crew") && page != "Raid.php")
				return null;
			Player p = GetPlayer(Field(f, "DeviceID"));
			if (f.ContainsKey("PlayerName"))
				p.Name = Field(f, "PlayerName");
			if (f.ContainsKey("CivName"))
				p.Civ = Field(f, "CivName");
			switch (page)
			{
			case "CrewCheck2.php":
				return Check(p);
			case "CrewJoin2.php":
			{
				Clan c = clans.FirstOrDefault(x => x.Id == IntField(f, "CrewID"));
				if (c == null || (c.Private && !string.Equals(c.Code, Field(f, "InviteCode"), StringComparison.OrdinalIgnoreCase)))
					return "-1";
				if (p.Clan == c)
					return Check(p);
				if (c.Members.Count >= MaxMembers)
					return "-2";
				Leave(p);
				p.Clan = c;
				c.Members.Add(p);
				return Check(p);
			}
			case "CrewCreate2.php":
			{
				Leave(p);
				string code;
				do
					code = RandomText(8);
				while (clans.Any(x => x.Code == code));
				var c = new Clan { Id = nextClanId++, Name = Field(f, "CrewName"), Code = code, Tag = Field(f, "CrewTag"), Icon = IntField(f, "CrewIcon"), Motto = Field(f, "CrewMotto"), Private = Field(f, "CrewPrivacy") == "1", Founded = DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Admin = p };
				c.Members.Add(p);
				p.Clan = c;
				clans.Add(c);
				return Check(p);
			}
			case "CrewLeave2.php":
				Leave(p);
				return "1";
			case "CrewKick2.php":
			{
				Clan c = clans.FirstOrDefault(x => x.Id == IntField(f, "CrewID"));
				if (c == null || c.Admin != p)
					return "-1";
				Player kicked = c.Members.FirstOrDefault(m => m.Name == Field(f, "MemberToKick"));
				if (kicked == null)
					return "-2";
				Leave(kicked);
				return Check(p);
			}
			case "CrewMotto2.php":
				if (p.Clan != null && p.Clan.Admin == p)
					p.Clan.Motto = Field(f, "CrewMotto");
				return "1";
			case "CrewBoards2.php":
			{
				bool career = Field(f, "IsCareer") == "1";
				List<Clan> ranked = clans.OrderByDescending(c => career ? c.Trophies : c.Skulls).ThenBy(c => c.Id).ToList();
				var top = new List<string>();
				for (int i = 0; i < 6; i++)
					top.Add(i < ranked.Count ? Unfilled(ranked[i]) : "0");
				int at = p.Clan == null ? -1 : ranked.IndexOf(p.Clan);
				// The client swaps the first two: this order shows above, yours, below.
				string[] near = at < 0 ? new[] { "0", "0", "0" } : new[] { Slot(ranked, at), Slot(ranked, at - 1), Slot(ranked, at + 1) };
				return string.Join("~", top) + "`" + string.Join("~", near) + "`" + (at + 1);
			}
			case "CrewAdvance2.php":
				p.Skulls += IntField(f, "Progress");
				p.Trophies += IntField(f, "Progress2");
				return RandomText(16);
			case "Raid.php":
			{
				List<Player> others = players.Values.Where(x => x != p && x.Name != "").ToList();
				Player o = others.Count == 0 ? null : others[Random.Shared.Next(others.Count)];
				string ruler = o != null ? Plain(o.Name) : Rulers[Random.Shared.Next(Rulers.Length)];
				string civ = o != null && o.Civ != "" ? Plain(o.Civ) : Civs[Random.Shared.Next(Civs.Length)];
				string tag = o?.Clan != null ? Plain(o.Clan.Tag) : new string(Enumerable.Range(0, 3).Select(_ => (char)('A' + Random.Shared.Next(26))).ToArray());
				int icon = o?.Clan != null ? o.Clan.Icon : Random.Shared.Next(10);
				return "_`" + ruler + "`" + civ + "`" + tag + "`" + icon;
			}
			}
			return null;
		}

		Player GetPlayer(string id)
		{
			if (!players.TryGetValue(id, out Player p))
				players[id] = p = new Player { Id = id };
			return p;
		}

		// Leaving drops the player's conquest skulls, as the client does; the next member becomes
		// admin, and an empty clan is removed.
		void Leave(Player p)
		{
			Clan c = p.Clan;
			if (c == null)
				return;
			c.Members.Remove(p);
			p.Clan = null;
			p.Skulls = 0;
			if (c.Members.Count == 0)
				clans.Remove(c);
			else if (c.Admin == p)
				c.Admin = c.Members[0];
		}

		string Check(Player p)
		{
			Clan c = p.Clan;
			if (c == null)
				return "-1";
			string members = string.Join(",", c.Members.Select(m => m.Name + "," + m.Skulls + "," + m.Trophies));
			return string.Join("~", c.Id, c.Name, p.Skulls, members, c.Code, c.Icon, c.Tag, c.Motto, "_", c.Admin.Name, c.Admin == p ? 1 : 0, p.Trophies, c.Founded, ConquestSecondsLeft(), c.Private ? 1 : 0);
		}

		static string Unfilled(Clan c)
		{
			return string.Join(",", c.Admin.Name, c.Name, c.Skulls, c.Members.Count, c.Icon, c.Tag, c.Motto, c.Trophies, c.Id, "_");
		}

		static string Slot(List<Clan> ranked, int i)
		{
			return i >= 0 && i < ranked.Count ? Unfilled(ranked[i]) : "0";
		}

		// Seconds to the next Monday 00:00 UTC, when the conquest week ends.
		static int ConquestSecondsLeft()
		{
			DateTime now = DateTime.UtcNow;
			int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
			return (int)(now.Date.AddDays(days == 0 ? 7 : days) - now).TotalSeconds;
		}

		// Names are kept as the client escaped them; the raid answer is read without unescaping.
		static string Plain(string escaped)
		{
			return Uri.UnescapeDataString(escaped.Replace('+', ' ')).Replace("`", "");
		}

		static string RandomText(int length)
		{
			return new string(Enumerable.Range(0, length).Select(_ => CodeChars[Random.Shared.Next(CodeChars.Length)]).ToArray());
		}
	}
}

/// <summary>
/// Plain data records with public fields and no behaviour. Crew starts its strings empty and
/// Members as an empty array, so readers can iterate or compare without null checks, but Name stays
/// null until set.
/// </summary>
public class Crew
{
	public int ID;
	public string Name;
	public int Skulls;
	public int Trophies;
	public CrewMember[] Members = new CrewMember[0];
	public string InviteCode = "";
	public int Icon;
	public string Tag = "";
	public string Motto = "";
	public string AdminName = "";
	public bool IsAdmin;
	public string FoundingDate = "";
	public bool IsPrivate;
}

public class CrewMember
{
	public string Name;
	public int Skulls;
	public int Trophies;
}

public class PopulationClass
{
	public int current, cap, healthy, totalSick;
}

public class WonderClass
{
	public int total, food, wood, stone, skins, herbs, ore, leather, metal, piety;
	public bool building, completed;
	public float progress;
}

public class RaidingClass
{
	public bool raiding, victory;
	public int last, epop;
	public Req[] plunderLoot;
}

public class TraderClass
{
	public CivObj requestedmaterial, offeredmaterial;
	public int requestedamount, offeredamount, timer;
}

public class Req
{
	public string id;
	public int Amount;

	/// <summary>
	/// Pairs a resource id with a whole amount; resetRaiding stores an empty Req array to mean no
	/// plunder.
	/// </summary>
	public Req(string id, int amount)
	{
		this.id = id;
		Amount = amount;
	}
}

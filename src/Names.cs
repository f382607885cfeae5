/// <summary>
/// Two fixed lists of twenty names each, for towns and rulers. The arrays are public and static, so
/// every caller shares them and can read or replace entries.
/// </summary>
public static class TownNames
{
	public static string[] Names = {
		"Ashford", "Brightwater", "Coldbrook", "Dunmore", "Eastfield", "Fairhaven", "Greywood",
		"Highcliff", "Ironvale", "Juniper", "Kingsbridge", "Larkspur", "Millbrook", "Northwold",
		"Oakhurst", "Pinecrest", "Redstone", "Silverlake", "Thornbury", "Westmarch"
	};
}

public static class RulerNames
{
	public static string[] Names = {
		"Aldric", "Brenna", "Cedric", "Dagny", "Edric", "Freya", "Gareth", "Helga", "Ivor", "Jorunn",
		"Kendric", "Liora", "Magnus", "Nessa", "Osric", "Petra", "Roland", "Sigrid", "Torvald", "Wendel"
	};
}

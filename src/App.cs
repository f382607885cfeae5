/// <summary>
/// Holds the app's fixed identity strings and the five gold packs, each an IAPProduct that pairs a
/// store id with the name shown to the player.
/// </summary>
public static class App
{
	public static string Name = "Idle Civ";
	public static string BundleID = "com.example.idleciv";
	public static string AppleID = "000000000";
	public static string EvbebexURL = "idleciv";
	public static string SystemName = "CivTapper";

	// The five gold packs, in the order of the IAP rows (gold0 … gold4).
	public static IAPProduct[] IAPProducts = {
		new IAPProduct("gold0", "Pouch of Gold"),
		new IAPProduct("gold1", "Bag of Gold"),
		new IAPProduct("gold2", "Chest of Gold"),
		new IAPProduct("gold3", "Cart of Gold"),
		new IAPProduct("gold4", "Vault of Gold")
	};
}

public class IAPProduct
{
	public string Id;
	string name;

	public IAPProduct(string id, string name)
	{
		Id = id;
		this.name = name;
	}

	/// <summary>
	/// Returns the stored name unchanged; no per-language lookup is done here.
	/// </summary>
	public string NameLocalized() { return name; }
}

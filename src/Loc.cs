/*
 * Maps text keys to what the screen shows. Two fixed tables are built when the class loads, and L
 * picks one by the language name that Settings derives from the device. English is both an entry
 * in Tables and the fallback, so an English device finds the same text either way. Keys are
 * matched case-sensitively and may contain spaces, as in "Finding match".
 */
using System.Collections.Generic;

// The texts of the keys the code asks for, one table per language. A key a language lacks falls
// back to English, and a key English lacks to the key itself.
public static class Loc
{
	/// <summary>
	/// Numbered keys such as CivDescription_1 and _2 or Killed_2 are sentence pieces that callers
	/// join around names and numbers.
	/// </summary>
	static Dictionary<string, string> English = new Dictionary<string, string> {
		{ "CivSize_0", "Village" }, { "CivSize_1", "Hamlet" }, { "CivSize_2", "Town" }, { "CivSize_3", "City" },
		{ "CivSize_4", "Metropolis" }, { "CivSize_5", "Citadel" }, { "CivSize_6", "Kingdom" }, { "CivSize_7", "Empire" },
		{ "happiness_0", "Blissful" }, { "happiness_1", "Happy" }, { "happiness_2", "Content" },
		{ "happiness_3", "Unhappy" }, { "happiness_4", "Angry" },
		{ "Tutorial0", "We are famished and need your help. Please tap a resource button to collect supplies!" },
		{ "Tutorial1", "You have enough resources to purchase a building. Go get one!" },
		{ "Tutorial2", "You have a tent, but there is no one to use it! Collect 20 food so you can create your first worker." },
		{ "Tutorial3", "You can now create your first loyal subject. Make it happen!" },
		{ "Tutorial4", "Your worker is eating food. Hire him as a farmer so he doesn't starve!" },
		// GetProperCivName: "The Village of Rome"; GetProperRulerName: "Ruler (TAG)Bob".
		{ "CivDescription_1", "The" }, { "CivDescription_2", "of" }, { "CivRuler_1", "Ruler" },
		{ "No", "No" }, { "Yes", "Yes" }, { "Error", "Error" }, { "TryLater", "Try later" },
		{ "Lord", "Lord" }, { "Members", "Members" }, { "Leave", "Leave your clan" },
		{ "Raided", "You are being raided" }, { "NoCode", "No clan has this invite code." },
		{ "Sale", "On sale now" }, { "max", "Max" },
		// English puts the number first: "<n> workers got sick".
		{ "Sick_1", "" }, { "Sick_2", "workers got sick" },
		{ "Killed_2", "killed by" }, { "Stolen_2", "stolen by" },
		{ "activity_1", "Found something" }, { "activity_food_2", "while gathering food" },
		{ "activity_wood_2", "while cutting wood" }, { "activity_stone_2", "while mining stone" },
		{ "WonderLimitation", "Required" },
		{ "errorServer", "The server connection has been lost, so the game has switched to offline mode. Please check your internet connection and exit/reopen the app, or continue playing offline with production limits and frozen timers." },
		{ "MatchmakingFailed", "Matchmaking failed. Please check your internet connection and try again later." },
		{ "Finding match", "Finding match" }, { "MY FRIEND CODE", "MY FRIEND CODE" }
	};

	/// <summary>
	/// Only English and German have tables. Spanish, French, Japanese, Russian and Chinese devices
	/// find no table and get the English text.
	/// </summary>
	static Dictionary<string, Dictionary<string, string>> Tables = new Dictionary<string, Dictionary<string, string>> {
		{ "English", English },
		{ "German", new Dictionary<string, string> {
			{ "CivSize_0", "Dorf" }, { "CivSize_1", "Weiler" }, { "CivSize_2", "Kleinstadt" }, { "CivSize_3", "Stadt" },
			{ "CivSize_4", "Metropole" }, { "CivSize_5", "Zitadelle" }, { "CivSize_6", "Königreich" }, { "CivSize_7", "Imperium" },
			{ "happiness_0", "Glückselig" }, { "happiness_1", "Glücklich" }, { "happiness_2", "Zufrieden" },
			{ "happiness_3", "Unglücklich" }, { "happiness_4", "Wütend" },
			{ "CivDescription_1", "Das" }, { "CivDescription_2", "von" }, { "CivRuler_1", "Herrscher" },
			{ "No", "Nein" }, { "Yes", "Ja" }, { "Error", "Fehler" }, { "TryLater", "Versuche es später" },
			{ "Members", "Mitglieder" }, { "Leave", "Clan verlassen" }
		} }
	};

	public static string L(string key)
	{
		Dictionary<string, string> table;
		string text;
		// Both lookups must hit. A German device asking for "Yes" gets "Ja"; asking for "Lord",
		// which German lacks, it falls through and gets "Lord".
		if (Tables.TryGetValue(Settings.Language, out table) && table.TryGetValue(key, out text))
			return text;
		// An unknown key such as "xyz" is returned as "xyz", so a missing entry shows its key
		// rather than failing.
		return English.TryGetValue(key, out text) ? text : key;
	}
}

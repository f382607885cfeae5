using UnityEngine;
using System;
using System.Globalization;

// Every value is kept as text in PlayerPrefs, so Get and GetDate can read any key that Set wrote.
public static class Saver
{
	public static void Set(string name, bool value) { Set(name, value.ToString()); }
	public static void Set(string name, int value) { Set(name, value.ToString(CultureInfo.InvariantCulture)); }
	public static void Set(string name, float value) { Set(name, value.ToString("R", CultureInfo.InvariantCulture)); }
	public static void Set(string name, string value) { PlayerPrefs.SetString(name, value); }

	public static string Get(string name)
	{
		return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetString(name) : "";
	}

	public static int GetInt(string name)
	{
		int v;
		return int.TryParse(Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
	}

	public static float GetFloat(string name)
	{
		float v;
		return float.TryParse(Get(name), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
	}

	public static bool GetBoolean(string name)
	{
		bool v;
		return bool.TryParse(Get(name), out v) && v;
	}

	// Dates are stored by the callers with DateTime.ToString(), i.e. in the current culture.
	public static DateTime GetDate(string name)
	{
		DateTime v;
		return DateTime.TryParse(Get(name), out v) ? v : DateTime.MinValue;
	}

	public static void Save() { PlayerPrefs.Save(); }
}

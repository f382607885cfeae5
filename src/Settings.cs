using UnityEngine;

public static class Settings
{
	// Read from the device each time, so a change of the device language shows at once.
	public static string Language {
		get {
			switch (Application.systemLanguage) {
			case SystemLanguage.German: return "German";
			case SystemLanguage.Spanish: return "Spanish";
			case SystemLanguage.French: return "French";
			case SystemLanguage.Japanese: return "Japanese";
			case SystemLanguage.Russian: return "Russian";
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional: return "Chinese";
			default: return "English";
			}
		}
	}

	public static string DeviceID { get { return SystemInfo.deviceUniqueIdentifier; } }
}

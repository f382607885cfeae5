using System;
using System.Collections;
using UnityEngine;

// The first scene: before the game starts it asks the game's server for the time, which
// Game.NowTime then follows. Without a good answer the game plays offline.
public class Splash : MonoBehaviour
{
	public static bool PlayOffline = false;
	public static bool Verified = false;
	public static bool VerifyKillSwitch = false;
	public static DateTime TheTime;

	// The same request and reply as Game's ServerTimeCheck: "1:<seconds since 1970>".
	public virtual IEnumerator Start()
	{
		WWW request = new WWW("http://game-server.example/System/" + App.SystemName + "/firstScriptAndroid.php?" + Settings.DeviceID);
		yield return request;
		string[] parts = request.text.Split(':');
		int seconds;
		if (string.IsNullOrEmpty(request.error) && parts.Length == 2 && parts[0] == "1" && int.TryParse(parts[1], out seconds)) {
			TheTime = new DateTime(1970, 1, 1).AddSeconds(seconds);
			Game.ReVerifySubtraction = (int)Time.time;
			Verified = true;
		}
		else {
			PlayOffline = true;
			Verified = false;
		}
	}
}

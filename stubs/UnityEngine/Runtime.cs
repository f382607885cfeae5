// Plain stand-in for Unity's runtime services (Time, Debug, Input, Application, PlayerPrefs, Resources, audio, …): not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime => Engine.FrameTime;
	}

	public static class Debug
	{
		/// <summary>
		/// Fixed false in this stub, unlike Unity, which gives true in the editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild => false;
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public static class Resources
	{
		/// <summary>
		/// Any path gives a new Sprite here, and any other type null; Unity gives null when no
		/// asset is at the path.
		/// </summary>
		public static Object Load(string path, Type type) => type == typeof(Sprite) ? new Sprite { name = path } : null;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>
	/// Input stays idle in this stub: no touches, the mouse at zero and no key down, unlike Unity,
	/// which reports the device.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches => new Touch[0];
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetKeyDown(KeyCode key) => false;
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } =
			Enum.TryParse(Environment.GetEnvironmentVariable("CIV_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
		public static string LastOpenedURL;

		public static void OpenURL(string url)
		{
			LastOpenedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.Quit();
			Engine.QuitRequested = true;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = Environment.GetEnvironmentVariable("CIV_DEVICE_ID")
			?? Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	public static class Social
	{
		// Nobody is signed in to a game service here.
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
	}

	// Saved in the file FilePath names: one "type<TAB>key<TAB>value" line per key, with \ tab and newlines escaped.
	public static class PlayerPrefs
	{
		public static string FilePath = Environment.GetEnvironmentVariable("CIV_PREFS") ?? "civ.prefs";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get { if (prefs == null) Load(); return prefs; }
		}

		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unesc(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		internal static void Load()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string v = Unesc(p[2]);
				prefs[Unesc(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
					: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Esc(kv.Key) + "\t"
				+ Esc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteAll() => Prefs.Clear();
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetString(string key, string value) => Prefs[key] = value ?? "";
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void SetFloat(string key, float value) => Prefs[key] = value;
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Does nothing and returns nothing in this stub; Unity's Play starts the default clip and
		/// returns a bool.
		/// </summary>
		public void Play() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float time;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; time = 0; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor = 1;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

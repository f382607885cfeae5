using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Every game shares the engine's statics (clock, objects, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game as the start program does, on a save file of its own, and plays commands.
/// </summary>
public class TestGame
{
	public Game Game;
	public string PrefsFile;

	public TestGame(string language = "English", string prefsFile = null)
	{
		PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "civ-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		PlayerPrefs.FilePath = PrefsFile;
		Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language);
		UnityEngine.Random.InitState(1);
		Game = Host.Launch();
	}

	/// <summary>A second launch on the same save, as after quitting.</summary>
	public TestGame Relaunch()
	{
		Engine.Quit();
		return new TestGame(Application.systemLanguage.ToString(), PrefsFile);
	}

	public List<string> Run(params string[] commands)
	{
		var shown = new List<string>();
		foreach (string command in commands)
			shown.AddRange(Host.Run(Game, command));
		return shown;
	}

	public static CivObj Civ(string id) { return Game.civData[id]; }

	/// <summary>A private field of Game, for state no Text shows.</summary>
	public T Get<T>(string field)
	{
		return (T)typeof(Game).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Game);
	}

	public void Set(string field, object value)
	{
		typeof(Game).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Game, value);
	}

	/// <summary>Answers the first launch's popups: no name, no civ rename.</summary>
	public TestGame SkipIntro()
	{
		Run("PopupButtonPressed 0");
		return this;
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does what Unity would and no more. It makes the Game object with its Menus
/// component, loads it as the blank scene, runs frames, and plays the commands a player types.
/// </summary>
public static class Host
{
	static Stubs.GameServer server;

	/// <summary>
	/// Starts the game server stand-in (once per process) and points WWW at it, unless CIV_SERVER
	/// names a server; runs the first scene, Splash, then launches the game through its first
	/// frame (Start).
	/// </summary>
	public static Game Launch()
	{
		string address = Environment.GetEnvironmentVariable("CIV_SERVER");
		if (server == null && address == null)
			server = Stubs.GameServer.Start();
		WWW.ServerAddress = address ?? server.Address;
		Engine.Reset();
		new GameObject("Splash").AddComponent<Splash>();
		Engine.Frame();
		GameObject obj = new GameObject("Game");
		Game game = obj.AddComponent<Game>();
		Engine.LoadBlankScene(obj.AddComponent<Menus>());
		Engine.LoadBlankScene(game);
		// The scene's name entry shows its typed text in the Text that ConfirmName reads.
		game.CustomPopupNameEntry.textComponent = game.CustomPopupNameEntryText;
		Engine.Frame();
		return game;
	}

	/// <summary>
	/// Plays one command and returns what the screen shows afterwards: the text of every active
	/// Text that changed, named by its object.
	/// </summary>
	public static List<string> Run(Game game, string line)
	{
		var output = new List<string>();
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return output;
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
		case "wait":
			Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "press":
			Button button = Engine.Find(arg)?.GetComponent<Button>();
			if (button == null || !button.interactable || !button.gameObject.activeInHierarchy)
				output.Add("(cannot press " + arg + ")");
			else
				button.onClick.Invoke();
			break;
		case "type":
			string[] parts = arg.Split(new[] { ' ' }, 2);
			Engine.Find(parts[0]).GetComponent<InputField>().text = parts.Length > 1 ? parts[1] : "";
			break;
		case "pause":
			Engine.Pause(true);
			break;
		case "resume":
			Engine.Pause(false);
			break;
		default:
			Call(game, words[0], arg, output);
			break;
		}
		Engine.Frame();
		foreach (var (path, text) in Engine.ChangedTexts())
			output.Add(path + ": " + text);
		return output;
	}

	// Calls no button makes: the store's answer to a paid purchase, the game's own gold, a
	// developer's shortcut. The trade pane buys food, wood or stone, never gold.
	static readonly string[] NotButtons = { "CompletePurchase", "AddCurrency", "ruinFun", "buy gold" };

	// A button's call in the scene: a public method of Game with no argument or one string,
	// number or bool argument. A coroutine method is started as one.
	static void Call(Game game, string name, string arg, List<string> output)
	{
		MethodInfo method = typeof(Game).GetMethods().OrderBy(m => m.GetParameters().Any(p => p.ParameterType == typeof(object))).FirstOrDefault(m => m.Name == name
			&& m.GetParameters().Length == (arg == null ? 0 : 1)
			&& (arg == null || Parse(arg, m.GetParameters()[0].ParameterType) != null));
		if (method == null || NotButtons.Contains(name) || NotButtons.Contains(name + " " + arg))
		{
			output.Add("(no command " + name + ")");
			return;
		}
		object[] args = arg == null ? new object[0] : new[] { Parse(arg, method.GetParameters()[0].ParameterType) };
		object result = method.Invoke(game, args);
		if (result is IEnumerator routine)
			game.StartCoroutine(routine);
	}

	static object Parse(string text, Type type)
	{
		if (type == typeof(string) || type == typeof(object))
			return text;
		if (type == typeof(int) && int.TryParse(text, out int i))
			return i;
		if (type == typeof(float) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		if (type == typeof(bool) && bool.TryParse(text, out bool b))
			return b;
		return null;
	}

	public static void Main()
	{
		Game game = Launch();
		foreach (var (path, text) in Engine.ChangedTexts())
			Console.WriteLine(path + ": " + text);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				foreach (string shown in Run(game, line))
					Console.WriteLine(shown);
			}
			catch (Exception e)
			{
				Console.WriteLine("(" + (e.InnerException ?? e).Message + ")");
			}
			Console.WriteLine(".");
		}
		Engine.Quit();
		server?.Dispose();
	}
}

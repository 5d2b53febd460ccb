using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host, as the program does, over a data folder the test makes.
static class Game
{
	public static readonly string Assets = FindAssets();

	static string FindAssets()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
		return Path.Combine(dir, "StreamingAssets");
	}

	public static string NewData()
	{
		// A new folder each time, so saves from one test never reach another.
		string dir = Path.Combine(Path.GetTempPath(), "princess-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static void WriteConfig(string data, string language, bool fullScreen, string player = "")
	{
		var config = new Hashtable {
			{ "Player_1", player }, { "Player_2", "" }, { "Player_3", "" }, { "Player_4", "" },
			{ "Language", language }, { "SoundVolume", 0.5f }, { "MusicVolume", 0.5f }, { "FullScreen", fullScreen },
			{ "CustomCursor", true }, { "ShowTips", true }, { "CurrentPlayerNumber", 1 }, { "ResolutionValue", false },
			{ "ResolutionIndex", 0 } };
		PListSerializer.SavePlistToFile(Path.Combine(data, "Config.plist"), config);
	}

	public static string Text(string language, string key)
	{
		var file = new Hashtable();
		PListSerializer.LoadPlistFromFile(Path.Combine(Assets, "Language", language, "Text.xml"), file);
		// Every text is looked up in the "Tips" table of the language file.
		return (string)((Hashtable)file["Tips"])[key];
	}

	// Every static of the game's classes as a new process of the game starts with them.
	static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();
	/// <summary>
	/// Runs each class constructor first, so the saved values are the ones the statics start with.
	/// </summary>
	static Game()
	{
		foreach (Type type in typeof(O_Menu).Assembly.GetTypes())
		{
			// Open generic types have no static fields to read.
			if (type.ContainsGenericParameters) continue;
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		}
	}
	static object Copy(object value)
	{
		// Arrays and collections are copied, so a test that fills one leaves the saved start value
		// as it was. Other objects are handed back as they are.
		if (value is Array a) return a.Clone();
		if (value is ICollection) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// A fresh start, as a new process of the game would have: the game's statics as they start,
	// the desktop full screen, the native layer at rest.
	public static void Start(string data)
	{
		// Statics are reset before the host starts, so the game starts from them.
		foreach (var field in initial) field.Key.SetValue(null, Copy(field.Value));
		Screen.SetResolution(1024, 768, true);
		CallNativeCode.indicatorShown = false;
		Debug.output = TextWriter.Null;
		Debug.history.Clear();
		GameHost.Setup(Assets, data);
		GameHost.Start();
	}

	// From a fresh start over a data folder that holds a player, past the intro to the main menu.
	public static string ToMenu(string language = "EN")
	{
		string data = NewData();
		WriteConfig(data, language, true, "Anna");
		Start(data);
		Until(() => GameObject.Find("/_Intro/bClose") != null && UnityEngine.Object.FindObjectOfType(typeof(O_M_Intro)) != null);
		GameHost.Execute("click /_Intro/bClose");
		Until(() => O_Menu.menu && O_Menu.menuLevel2 == 1 && !O_Menu.findMenuObClonesVar && GameObject.Find("/_Intro") == null);
		return data;
	}

	public static void Until(Func<bool> done, float seconds = 30f)
	{
		// On a timeout the message carries up to the last five log lines. With 3 lines logged, it
		// carries all 3.
		Assert.True(Loop.RunUntil(done, seconds), "the game did not get there in time; it logged:\n"
			+ string.Join("\n", Debug.history.GetRange(Math.Max(0, Debug.history.Count - 5), Math.Min(5, Debug.history.Count))));
	}

	public static string TextOf(GameObject go) { return go.GetComponent<TextMesh>().text; }
}

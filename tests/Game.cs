using System;
using System.Collections;
using System.IO;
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
		return (string)((Hashtable)file["Tips"])[key];
	}

	public static void Start(string data)
	{
		Debug.output = TextWriter.Null;
		GameHost.Setup(Assets, data);
		GameHost.Start();
	}

	public static void Until(Func<bool> done, float seconds = 30f)
	{
		Assert.True(Loop.RunUntil(done, seconds), "the game did not get there in time");
	}

	public static string TextOf(GameObject go) { return go.GetComponent<TextMesh>().text; }
}

using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayersSettingsTests
{
	static void ToLevel(int level)
	{
		// A level counts as reached only when the menu exists, menuLevel2 has arrived there and no
		// sliding copies remain.
		Game.Until(() => O_Menu.menu && O_Menu.menuLevel2 == level && !O_Menu.findMenuObClonesVar);
	}

	static void PastIntro(string data)
	{
		Game.Start(data);
		Game.Until(() => GameObject.Find("/_Intro/bClose") != null);
		GameHost.Execute("click /_Intro/bClose");
	}

	[Fact]
	public void FirstRunMakesAPlayerQuitSavesItAndASecondRunReadsItBack()
	{
		string data = Game.NewData();
		File.WriteAllText(Path.Combine(data, "play.url"), "[InternetShortcut]");
		PastIntro(data);
		// On a first run with no player saved, the flow ends at level 8, where the typed name is
		// entered.
		ToLevel(8);
		GameHost.Execute("type Anna");
		GameHost.Execute("click /_Menu/M_NewPlayer/bOk");
		ToLevel(1);
		Assert.Equal(Game.Text("EN", "textWelcome") + "Anna", Game.TextOf(O_M_Menu.playerNameM));
		Assert.True(File.Exists(Path.Combine(data, "Config.plist")) && File.Exists(Path.Combine(data, "Player1.plist")));

		// what a player changes in a session
		O_Menu.language = "FR";
		O_Menu.musicVolume = 0.25f;
		O_Gameplay.currentLevel = 13;
		O_Gameplay.currentEpisode = 2;
		O_Gameplay.playerScore = 4500;
		O_Gameplay.amountCouns = 37;
		// Session changes made just before Alt+F4 must be saved on quit, because the second run
		// below reads them back from the same folder.
		GameHost.Execute("key LeftAlt F4");
		Game.Until(() => Application.quitted);
		string url = "file:///" + data + "/Data/../play.url";
		Assert.Contains(url, Application.openedURLs);
		Assert.Equal(480, PlayerPrefs.GetInt("Screenmanager Resolution Height"));

		PastIntro(data);
		ToLevel(1);
		Assert.Equal(Game.Text("FR", "textWelcome") + "Anna", Game.TextOf(O_M_Menu.playerNameM));
		Assert.Equal(0.25f, O_Menu.musicVolume);
		Assert.Equal(1, O_Menu.currentPlayer);
		// The four numeric fields are packed into float arrays so that a single assertion compares
		// them all.
		Assert.Equal(new float[] { 13, 2, 4500, 37 },
			new float[] { O_Gameplay.currentLevel, O_Gameplay.currentEpisode, O_Gameplay.playerScore, O_Gameplay.amountCouns });

		GameHost.Execute("click /_Menu/M_Menu/bQuit");
		ToLevel(10);
		// Quitting through the menu's confirm screen must also open play.url.
		GameHost.Execute("click /_Menu/M_Quit/bYes");
		Game.Until(() => Application.quitted);
		Assert.Contains(url, Application.openedURLs);
	}

	[Theory]
	[InlineData("/_Loading")]
	[InlineData("/_Intro/bClose")]
	public void ClosingTheWindowOnTheLoadingScreenOrTheIntroQuits(string shown)
	{
		string data = Game.NewData();
		File.WriteAllText(Path.Combine(data, "play.url"), "[InternetShortcut]");
		Game.Start(data);
		Game.Until(() => GameObject.Find(shown) != null);
		// quitted is checked at once, without Game.Until, so the quit has to take effect within
		// the command itself.
		GameHost.Execute("quit");
		Assert.True(Application.quitted);
		Assert.Contains("file:///" + data + "/Data/../play.url", Application.openedURLs);
	}

	[Fact]
	public void NativeCallbacksMarkTheWallpaperAndReturnToTheMainMenu()
	{
		string data = Game.ToMenu();
		CallNativeCode.ShowIndicatorView();
		GameHost.Execute("native _LoadWallPaperComplete 0");
		Assert.Contains("// Unity // Complete save!", Debug.history);
		Assert.False(CallNativeCode.indicatorShown);
		CallNativeCode.ShowIndicatorView();
		GameHost.Execute("native _LoadWallPaperComplete 2");
		Assert.Contains("// Unity // Error Save!", Debug.history);
		// After the callbacks with 0 and 2, the first three entries of wallpaperSetV read 0, 0, 1.
		Assert.Equal(new[] { 0, 0, 1 }, Player.wallpaperSetV[0..3]);
		Assert.False(CallNativeCode.indicatorShown);

		GameHost.Execute("click /_Menu/M_Menu/bOptions");
		ToLevel(5);
		GameHost.Execute("native _DashBoardReturnToMainMenu 0");
		ToLevel(1);

		// Menu level 100 starts a game level, so the next return-to-menu callback has to end that
		// level and save its score.
		O_Menu.menu.SendMessage("MenuLevel", 100);
		Game.Until(() => O_Gameplay.level != null);
		O_Gameplay.playerScore = 640;
		GameHost.Execute("native _DashBoardReturnToMainMenu 0");
		ToLevel(1);
		Assert.Contains("Native: FA_EndLevel Adventure 1 1", Debug.history);
		Assert.True(O_Gameplay.level == null);
		var player = new Hashtable();
		PListSerializer.LoadPlistFromFile(Path.Combine(data, "Player1.plist"), player);
		// The score saved while the level ran is read back from Player1.plist as the float 640.
		Assert.Equal(640f, player["AdventureScore"]);
	}

	[Fact]
	public void OptionsSwitchesWindowModeAndTheNextStartKeepsIt()
	{
		string data = Game.ToMenu();
		GameHost.Execute("click /_Menu/M_Menu/bOptions");
		ToLevel(5);
		GameHost.Execute("click /_Menu/M_Options/bWindowMode");
		// Each click toggles the mode; the wait covers the change still running: windowed gives
		// 800x600, full screen gives 1024x768.
		Game.Until(() => !ObteRia.Scr.settingInProgress && !Screen.fullScreen);
		Assert.Equal((800, 600), (Screen.width, Screen.height));
		GameHost.Execute("click /_Menu/M_Options/bWindowMode");
		Game.Until(() => !ObteRia.Scr.settingInProgress && Screen.fullScreen);
		Assert.Equal((1024, 768), (Screen.width, Screen.height));
		GameHost.Execute("click /_Menu/M_Options/bWindowMode");
		Game.Until(() => !ObteRia.Scr.settingInProgress && !Screen.fullScreen);

		GameHost.Execute("quit");
		Assert.True(Application.quitted);
		// No play.url exists in this folder, so no URL is opened.
		Assert.Empty(Application.openedURLs);
		Game.Start(data);
		Game.Until(() => GameObject.Find("/_Intro/bClose") != null);
		Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Theory]
	[InlineData("language", "FR")]
	[InlineData("soundVolume", 0.4f)]
	[InlineData("musicVolume", 1f)]
	[InlineData("showTips", false)]
	[InlineData("customCursor", false)]
	[InlineData("currentPlayer", 3)]
	public void ConfigKeepsEveryKeysType(string field, object value)
	{
		Game.Start(Game.NewData());
		O_Menu.SetPathes();
		var f = typeof(O_Menu).GetField(field);
		object before = f.GetValue(null);
		f.SetValue(null, value);
		O_Menu.S_Config();
		// The old value is put back in memory before loading, so only the file can return the new
		// one. Assert.Equal on objects also checks the type, so an int 3 that came back as a float
		// would fail.
		f.SetValue(null, before);
		O_Menu.L_Config();
		Assert.Equal(value, f.GetValue(null));
	}

	[Theory]
	[InlineData(1080, 1024, 768)]
	[InlineData(769, 1024, 768)]
	[InlineData(768, 800, 600)]
	[InlineData(601, 800, 600)]
	[InlineData(600, 640, 480)]
	[InlineData(481, 640, 480)]
	public void WindowHeightStepsByTheWorkArea(int workHeight, int width, int height)
	{
		Game.Start(Game.NewData());
		Resolution desktop = Screen.currentResolution;
		Screen.currentResolution.height = workHeight;
		try
		{
			IEnumerator change = ObteRia.Scr.ChangeRes(false);
			// The coroutine is drained inline so that the resolution is set before the assertion.
			while (change.MoveNext()) { }
			Assert.Equal((width, height, false), (Screen.width, Screen.height, Screen.fullScreen));
		}
		finally { Screen.currentResolution = desktop; Screen.SetResolution(1024, 768, true); }
	}
}

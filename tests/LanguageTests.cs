/*
 * Walks the options menu to the language and credits screens and checks each shown text against
 * that language's Text.xml, read through Game.Text. Open clicks a button and waits for menuLevel2
 * to reach the next screen and for findMenuObClonesVar to clear. Choosing a language leads to a
 * confirm screen. OK applies the language to the menus and saves it to Config.plist, while Close
 * keeps the old one.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class LanguageTests
{
	static void Open(string button, int level)
	{
		GameHost.Execute("click " + button);
		Game.Until(() => O_Menu.menuLevel2 == level && !O_Menu.findMenuObClonesVar);
	}

	static string Shown(string path) { return Game.TextOf(GameObject.Find(path)); }

	[Fact]
	public void YesSwitchesEveryTextToTheChosenLanguage()
	{
		string data = Game.ToMenu();
		Open("/_Menu/M_Menu/bOptions", 5);
		Open("/_Menu/M_Options/bLanguage", 25);
		Assert.Equal(Game.Text("EN", "language6"), Shown("/_Menu/M_Language/textLan6"));
		// The texture is kept so the check below can show that a new one is loaded for RU.
		Texture shortMessages = O_M_Loading.ShortMessagesTex;

		Open("/_Menu/M_Language/M_Language/lan06", 26);
		Assert.Equal(Game.Text("EN", "language6"), Shown("/_Menu/M_LanguageConfirm/textLan"));
		// The confirm screen's lan renderer shows lan06 at texture offset (0.25, 0.5).
		Assert.Equal(new Vector2(0.25f, 0.5f), O_M_LanguageConfirm.lan.renderer.material.mainTextureOffset);

		Open("/_Menu/M_LanguageConfirm/bOk", 1);
		// Picking lan06 and then OK sets RU, and the main menu, options and confirm texts are all
		// rebuilt in it.
		Assert.Equal("RU", O_Menu.language);
		foreach (string b in new[] { "Adventure", "Options", "Quit", "Extras" })
			Assert.Equal(Game.Text("RU", "button" + b), Shown("/_Menu/M_Menu/b" + b));
		Assert.Equal(Game.Text("RU", "textWelcome") + "Anna", Shown("/_Menu/M_Menu/playerName"));
		Assert.Equal(Game.Text("RU", "buttonLanguage"), Shown("/_Menu/M_Options/bLanguage"));
		Assert.Equal(Game.Text("RU", "titleLanguageConfirm"), Shown("/_Menu/M_LanguageConfirm/textTitle"));
		Assert.NotSame(shortMessages, O_M_Loading.ShortMessagesTex);
		Assert.Equal(File.ReadAllBytes(Path.Combine(Game.Assets, "Language/RU/ShortMessages.png")), ((Texture2D)O_M_Loading.ShortMessagesTex).imageBytes);

		// Config.plist already holds RU by the time the quit command returns.
		GameHost.Execute("quit");
		var config = new Hashtable();
		PListSerializer.LoadPlistFromFile(Path.Combine(data, "Config.plist"), config);
		Assert.Equal("RU", config["Language"]);
	}

	[Fact]
	public void NoLeavesTheLanguageAsItWas()
	{
		Game.ToMenu("FR");
		Open("/_Menu/M_Menu/bOptions", 5);
		Open("/_Menu/M_Options/bLanguage", 25);
		Open("/_Menu/M_Language/M_Language/lan04", 26);
		Open("/_Menu/M_LanguageConfirm/bClose", 25);
		Assert.Equal("FR", O_Menu.language);
		Assert.Equal(Game.Text("FR", "buttonOptions"), Shown("/_Menu/M_Menu/bOptions"));
	}

	[Fact]
	public void CreditsShowTheirTextsAndCloseToOptions()
	{
		Game.ToMenu("DE");
		Open("/_Menu/M_Menu/bOptions", 5);
		Open("/_Menu/M_Options/bCredits", 21);
		for (int n = 0; n <= 17; n++)
			Assert.Equal(Game.Text("DE", "textCredits" + n), Shown("/_Menu/M_Credits/page0/text" + n));
		Assert.Equal(Game.Text("DE", "buttonClose"), Shown("/_Menu/M_Credits/bClose"));
		Open("/_Menu/M_Credits/bClose", 5);
		Open("/_Menu/M_Options/bCredits", 21);
		// Escape on the credits screen also leads back to options (5), as bClose does.
		GameHost.Execute("key Escape");
		Game.Until(() => O_Menu.menuLevel2 == 5 && !O_Menu.findMenuObClonesVar);
	}
}

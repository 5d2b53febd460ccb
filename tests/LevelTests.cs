/*
 * Plays hidden-object levels from the adventure menu. It checks how a level is built from its
 * file, how clicking every O_HO whose nec is 1 wins it, how running out of time or menu level 87
 * loses it, and how it is torn down. Play writes a config and a Player1.plist at the given level
 * and starts the game. That player's Adventure button leads straight to screen 12, while the
 * player from Game.ToMenu passes the difficulty screen (9) first. FindAll clicks each needed
 * object by name under LevelHO. Rebuilt tells a freshly built level from the one passed in.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The hidden-object level played from the adventure, its end screens, its clean-up.
public class LevelTests
{
	static void Screen(int level) { Game.Until(() => O_Menu.menuLevel2 == level && !O_Menu.findMenuObClonesVar); }
	static GameObject Find(string path) { return GameObject.Find(path); }
	/// <summary>
	/// Returns only the level's direct children.
	/// </summary>
	static Transform[] Level() { return O_Gameplay.level.transform.Cast<Transform>().ToArray(); }
	static bool Has(string name) { return Level().Any(t => t.name == name); }
	/// <summary>
	/// A found object drops out of this list, as the empty check after FindAll shows.
	/// </summary>
	static O_HO[] Necessary() { return O_Gameplay.level.GetComponentsInChildren<O_HO>().Where(h => h.nec == 1).ToArray(); }
	static void FindAll() { foreach (O_HO ho in Necessary()) GameHost.Execute("click /_Gameplay/LevelHO/" + ho.name); }
	/// <summary>
	/// A null old accepts any built level, as long as play is on (100) and the level time is above
	/// 0.
	/// </summary>
	static bool Rebuilt(GameObject old) { return O_Menu.menuLevel2 == 100 && O_Gameplay.level != old && O_M_Console.timeLevel > 0; }

	// A fresh start over a player at this adventure level (score 500), then Adventure → Play.
	static void Play(int level)
	{
		string data = Game.NewData();
		Game.WriteConfig(data, "EN", true, "Anna");
		// (level + 9) / 10 is the episode: 1 for levels 1 to 10, and 7 for level 70.
		PListSerializer.SavePlistToFile(data + "/Player1.plist", new Hashtable {
			{ "AdventureScore", 500f }, { "AdventureCurrentLevel", level }, { "AdventureCurrentEpisode", (level + 9) / 10 },
			{ "AdventureAmountCouns", 0 }, { "ArcadeScore", 0f }, { "ArcadeCurrentLevel", 1 }, { "ArcadeAmountCouns", 0 } });
		Game.Start(data);
		Game.Until(() => Object.FindObjectOfType(typeof(O_M_Intro)) != null);
		GameHost.Execute("click /_Intro/bClose");
		Screen(1);
		GameHost.Execute("click /_Menu/M_Menu/bAdventure");
		Screen(12);
		GameHost.Execute("click /_Menu/M_Adventure/bPlay");
		Game.Until(() => O_Menu.menuLevel2 == 100);
		Loop.Run(0.1f);
	}

	[Fact]
	public void AdventurePlayBuildsTheLevelAndFindingEveryObjectWinsIt()
	{
		Game.ToMenu();
		GameHost.Execute("click /_Menu/M_Menu/bAdventure");
		Screen(9);
		GameHost.Execute("click /_Menu/M_Difficulty/bOk");
		Screen(12);
		GameHost.Execute("click /_Menu/M_Adventure/bPlay");
		// Level 1 has three needed objects, its console shows TaskLevel1, and no device icon is
		// drawn.
		Game.Until(() => O_LevelHO.amountNecHO == 3);
		Assert.Equal(Game.Text("EN", "TaskLevel1"), Game.TextOf(Find("/_Menu/M_Console/textTask")));
		Assert.DoesNotContain(new[] { "dagger", "torch", "magicStick" }, d => Find("/_Menu/M_Console/" + d).renderer.enabled);
		Loop.Run(2);
		Assert.True(Find("/_Menu/M_Console/timeBar").transform.localScale.x < 1);

		// The flower starts at scale 0. Once sm_Perfect has appeared it reaches full size, and
		// sm_FlyTime follows.
		Transform flower = Level().Single(t => t.name == "HO_Flower");
		Assert.Equal(0, flower.localScale.x);
		FindAll();
		Assert.Equal(0, O_LevelHO.amountNecHO);
		Assert.Empty(Necessary());
		Game.Until(() => Has("sm_Perfect(Clone)"));
		Game.Until(() => flower.localScale.x == 1);
		Game.Until(() => Has("sm_FlyTime(Clone)"));
		Game.Until(() => O_Menu.menuLevel == 94);
		Assert.True(O_Gameplay.endLevel);
	}

	[Theory]
	[InlineData(3, 12, "Episode 1-3")]
	[InlineData(70, 98, "Episode 7-10")] // the adventure's last: congratulations
	public void LevelCompleteTalliesTheResultAndDoneGoesOn(int level, int next, string played)
	{
		Play(level);
		// (level + 1) / 2 picks the task text: level 3 shows TaskLevel2 and level 70 shows
		// TaskLevel35.
		Assert.Equal(Game.Text("EN", "TaskLevel" + (level + 1) / 2), Game.TextOf(Find("/_Menu/M_Console/textTask")));
		// Five seconds before the last find show as 00:05 spent, with no time bonus.
		Loop.Run(5);
		FindAll();
		Game.Until(() => O_Menu.menuLevel == 94);
		Loop.Step();
		Assert.True(O_M_LevelComplete.body.animation.isPlaying);
		var totals = new List<string>();
		// The total is recorded each frame until the result's level reaches 21. Its distinct
		// values show it counting up by 50 from empty to the player's 500.
		Game.Until(() => { totals.Add(Game.TextOf(O_M_LevelResult.textTotalScore)); return O_M_LevelResult.level == 21; });
		Assert.Equal(92, O_Menu.menuLevel);
		Assert.Equal(played, Game.TextOf(O_M_LevelResult.textLevel));
		Assert.Equal("00:05", Game.TextOf(O_M_LevelResult.textTimeSpent));
		Assert.Equal("0", Game.TextOf(O_M_LevelResult.textTimeBonus));
		Assert.Equal("0", Game.TextOf(O_M_LevelResult.textLevelScore));
		Assert.Equal(new[] { "", "50", "100", "150", "200", "250", "300", "350", "400", "450", "500" }, totals.Distinct());

		GameHost.Execute("click /_Menu/M_LevelResult/bClose");
		Screen(next);
		// For level 3 the log reads FA_EndLevel Adventure 1 3, which is the episode followed by
		// the level.
		Assert.Contains("Native: FA_EndLevel Adventure " + (level + 9) / 10 + " " + level, Debug.history);
		// After level 3 the adventure screen offers level 4, and Play builds it with its
		// HO1_Tip-91_Nec-1 object.
		if (next == 12)
		{
			Assert.Equal("Episode 1-4", Game.TextOf(Find("/_Menu/M_Adventure/textLevel")));
			GameHost.Execute("click /_Menu/M_Adventure/bPlay");
			Game.Until(() => Rebuilt(null) && Has("HO1_Tip-91_Nec-1"));
			Assert.Equal(4, O_Gameplay.currentLevel);
		}
		else
		{
			// After level 70 the congratulations screen runs (timeCr above 0), and closing it
			// leads to the main menu.
			Assert.True(O_M_Congratulations.timeCr > 0);
			GameHost.Execute("click /_Menu/M_CongratulationsTable/bClose");
			Screen(1);
		}
	}

	[Fact]
	public void TimeIsUpThenTryAgainAddsTenCoinsAndRebuildsTheLevel()
	{
		Play(1);
		GameObject played = O_Gameplay.level;
		// Level 1's time runs out within 210 s (menuLevel 97), and its table follows at 96.
		// Closing the table rebuilds the level with three needed objects and raises the coins from
		// 0 to 10.
		Game.Until(() => O_Menu.menuLevel == 97, 210);
		Loop.Step();
		Assert.True(O_M_TimeIsUp.body.animation.isPlaying);
		Screen(96);
		GameHost.Execute("click /_Menu/M_TimeIsUpTable/bClose");
		Game.Until(() => Rebuilt(played));
		Assert.Equal(3, Necessary().Length);
		Assert.Equal(10, Player.adventureAmountCouns);
		Assert.Equal("10", Game.TextOf(Find("/_Menu/M_Console/textCoins")));
	}

	[Fact]
	public void YouLoseThenTryAgainRebuildsTheLevel()
	{
		Play(1);
		GameObject played = O_Gameplay.level;
		Screen(100);
		// Sending menu level 87 straight to the menu object loses the level, and the table at 86
		// follows.
		O_Menu.menu.SendMessage("MenuLevel", 87);
		Loop.Step();
		Assert.True(O_M_YouLose.body.animation.isPlaying);
		Screen(86);
		GameHost.Execute("click /_Menu/M_YouLoseTable/bClose");
		Game.Until(() => Rebuilt(played));
		Assert.Equal(3, Necessary().Length);
	}

	[Fact]
	public void LeavingALevelFreesItsObjectsAndTextures()
	{
		Play(1);
		Texture[] pictures = O_Gameplay.level.GetComponentsInChildren<O_HO>().Select(h => h.renderer.material.mainTexture).ToArray();
		// Four of level 1's objects carry a texture. The bRelax click alone destroys the level,
		// every one of those textures and the LevelHO child.
		Assert.Equal(4, pictures.Count(p => p != null));
		FindAll();
		Screen(92);
		GameObject played = O_Gameplay.level;
		GameHost.Execute("click /_Menu/M_LevelResult/M_LevelResult/bRelax");
		Assert.True(played == null && pictures.All(p => p == null));
		Assert.DoesNotContain(O_Menu.gameplay.transform.Cast<Transform>(), t => t.name == "LevelHO");
		// Relax (93) leads back to the adventure screen, now on level 2.
		Screen(93);
		GameHost.Execute("click /_Menu/M_Relax");
		Screen(12);
		Assert.Equal("Episode 1-2", Game.TextOf(Find("/_Menu/M_Adventure/textLevel")));
	}

	/// <summary>
	/// Each case lists the level, its O_HO count, its needed count, its HO_Flower count, whether a
	/// blackHole is built, and timeLevel.
	/// </summary>
	[Theory]
	[InlineData(1, 4, 3, 1, false, 200)]
	[InlineData(3, 5, 4, 1, true, 300)]
	[InlineData(71, 0, 0, 0, false, 0)] // no file: an empty level, won at once
	public void LevelFileBuildsItsObjects(int level, int objects, int necessary, int flowers, bool blackHole, float time)
	{
		Play(level);
		Assert.Equal(objects, O_Gameplay.level.GetComponentsInChildren<O_HO>().Length);
		Assert.Equal(necessary, O_LevelHO.amountNecHO);
		Assert.Equal(necessary, Necessary().Length);
		Assert.Equal(flowers, Level().Count(t => t.name == "HO_Flower"));
		Assert.Equal(blackHole, Has("blackHole(Clone)"));
		Assert.Equal(time, O_M_Console.timeLevel);
		if (objects == 0) Game.Until(() => O_Menu.menuLevel == 94);
	}

	[Theory]
	[InlineData(2, 240)]
	[InlineData(3, 300)]
	public void TimeBarShrinksAndTimeLeftGoesIn20SecondSteps(int level, float timeLevel)
	{
		Play(level);
		Loop.Run(3);
		// The bar's width is the share of time left, 1 − timeGameplay / timeLevel, to four places.
		Assert.Equal(1 - O_M_Console.timeGameplay / timeLevel, Find("/_Menu/M_Console/timeBar").transform.localScale.x, 4);
		FindAll();
		// Once everything is found, time freezes and the rest is counted off in 20 s steps. The
		// time added is a whole number of steps, and the bar stops at the first step that brings
		// it to 0.1 or less, since one more step (20 / 240 ≈ 0.083 for level 2) would lift it
		// above 0.1.
		Game.Until(() => O_Gameplay.timeFreeze);
		float found = O_M_Console.timeGameplay;
		Game.Until(() => O_Menu.menuLevel == 94);
		float steps = (O_M_Console.timeGameplay - found) / 20;
		Assert.Equal(System.Math.Round(steps), steps, 3);
		Assert.InRange(O_M_Console.scaleTimeBar, 0f, 0.1f);
		Assert.True(O_M_Console.scaleTimeBar + 20 / timeLevel > 0.1f);
	}

	[Theory]
	[InlineData(0f, "00:00")]
	[InlineData(59.9f, "00:59")]
	[InlineData(65f, "01:05")]
	[InlineData(3600f, "60:00")]
	public void ResultShowsTimeAsMinutesAndSeconds(float seconds, string shown)
	{
		var result = new GameObject("M_LevelResult").AddComponent<O_M_LevelResult>();
		// TimeToHumanTime is private, so it is reached by reflection. 59.9 s shows 00:59, so
		// seconds are cut rather than rounded, and minutes go past 59, as 60:00 shows.
		MethodInfo text = typeof(O_M_LevelResult).GetMethod("TimeToHumanTime", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(shown, text.Invoke(result, new object[] { seconds }));
	}
}

/*
 * Drives the game through the Game, Loop and GameHost test helpers and checks the menu flow: the
 * intro slides, the Options screen sliding in and out, the buttons kept for each platform, and the
 * easing helper Utilites.CurveValue3. Each test starts from fresh data or from the menu, sends
 * clicks and keys as GameHost.Execute commands, and waits with Game.Until until the game reaches
 * the state it needs. Results are read back from static fields on O_Menu, O_Gameplay and
 * CallNativeCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class MenuTests
{
	// The six slides one after another, each waiting for a click (or Skip on the first), then the screen change to the menu.
	[Theory, InlineData(6), InlineData(1)]
	public void IntroSlidesWaitForClicksAndEndInTheMenu(int slides)
	{
		string data = Game.NewData();
		Game.WriteConfig(data, "FR", true, "Anna");
		Game.Start(data);
		// Waiting first matters, because the cast on the next line would otherwise run on a null
		// result while the scene is still loading.
		Game.Until(() => Object.FindObjectOfType(typeof(O_M_Intro)) != null);
		var intro = (O_M_Intro)Object.FindObjectOfType(typeof(O_M_Intro));
		GameObject text = intro.transform.Find("text").gameObject, click = intro.transform.Find("textClickAnywhere").gameObject;
		var introFrost = intro.transform.Find("camera").GetComponent<FrostEffect>();
		var seen = new List<string>();
		// With slides = 6 every slide is clicked through in turn; with slides = 1 only the first
		// slide is read, and its bClose button skips the rest.
		for (int n = 1; n <= slides; n++)
		{
			// A slide counts as ready only when its text matches the localized "Intro" + n and the
			// click hint is fully opaque.
			Game.Until(() => Game.TextOf(text) == Game.Text("FR", "Intro" + n) && click.renderer.material.color.a == 1f);
			// The text is recorded after two idle seconds, so a slide that moves on without a
			// click would be recorded wrongly and fail the final comparison.
			Loop.Run(2f);
			seen.Add(Game.TextOf(text));
			GameHost.Execute(slides == 1 ? "click /_Intro/bClose" : "click /_Intro/text");
		}
		float frost = 0f, menuFrost = 0f;
		Game.Until(() =>
		{
			// The "text &&" test stops reading once the intro object is destroyed; any slide that
			// appears after the last click would lengthen seen and fail the comparison below.
			if (text && Game.TextOf(text) != seen[seen.Count - 1]) seen.Add(Game.TextOf(text));
			frost = Math.Max(frost, introFrost.FrostAmount);
			// The menu camera's frost is sampled only after the intro frost has peaked at 1, so
			// both must reach full frost, intro first.
			if (O_Menu.Camera2d && frost == 1f) menuFrost = Math.Max(menuFrost, O_Menu.Camera2d.GetComponent<FrostEffect>().FrostAmount);
			return GameObject.Find("/_Intro") == null;
		});
		Assert.Equal(Enumerable.Range(1, slides).Select(n => Game.Text("FR", "Intro" + n)), seen);
		Assert.Equal(1f, frost);
		Assert.Equal(1f, menuFrost);
		Assert.NotNull(Object.FindObjectOfType(typeof(O_Gameplay)));
		Assert.False(CallNativeCode.indicatorShown);
		Assert.Equal(1, O_Menu.menuLevel2);
	}

	// The pointer lights Options, a click slides its screen in, Escape slides the main menu back; a frost screen change holds it.
	[Fact]
	public void OptionsSlidesInAndEscapeGoesBack()
	{
		Game.ToMenu();
		GameObject bOptions = GameObject.Find("/_Menu/M_Menu/bOptions");
		Input.pointerObject = bOptions;
		Loop.Step();
		Assert.Same(bOptions, O_Cursor.globalPicketObject);
		Assert.Equal(1.03f, bOptions.transform.localScale.x);
		GameHost.Execute("click /_Menu/M_Menu/bOptions");
		// menuLevel changes as soon as the click lands, while the moving copy of M_Options stands
		// in for the real screen, which stays inactive until the move ends.
		Assert.Equal(5, O_Menu.menuLevel);
		GameObject clone = GameObject.Find("/_Menu/M_Options(Clone)");
		Assert.NotNull(clone.GetComponent<O_MenuObClones>());
		Assert.Equal(-7.25f, clone.transform.localPosition.y);
		Assert.False(O_Menu.M_Options.active);
		// menuLevel2 catching up and findMenuObClonesVar clearing mark the end of the slide.
		Game.Until(() => O_Menu.menuLevel2 == 5 && !O_Menu.findMenuObClonesVar);
		Assert.True(O_Menu.M_Options.active);
		Assert.False(O_Menu.M_Menu.active);
		Loop.Run(1f);
		Assert.Null(Object.FindObjectOfType(typeof(O_MenuObClones)));

		Create.ScreenChange();
		// While the screen change is running, the first Escape leaves menuLevel at 5; only the
		// second one goes back to 1.
		GameHost.Execute("key Escape");
		Game.Until(() => !O_Menu.findMenuObClonesVar);
		Assert.Equal(5, O_Menu.menuLevel);
		GameHost.Execute("key Escape");
		Assert.Equal(1, O_Menu.menuLevel);
		Game.Until(() => O_Menu.menuLevel2 == 1 && !O_Menu.findMenuObClonesVar);
		Assert.True(O_Menu.M_Menu.active);
		Assert.False(O_Menu.M_Options.active);
	}

	// O_M_Menu.Start and U_M_Menu keep each platform's own buttons: the store answers unpaid, MSM4A is unregistered.
	[Theory]
	[InlineData(Platform.AppStore, "bAdventure bOptions bExtras bFreeGames bBuyNow buyNowSparks M_Menu/bRateItNow M_Menu/biSplash", "bProfiles bQuit bScores playerName")]
	[InlineData(Platform.MacApp, "bAdventure bOptions bProfiles bExtras bQuit playerName", "bScores bFreeGames bBuyNow buyNowSparks M_Menu/bRateItNow M_Menu/biSplash")]
	[InlineData(Platform.MSM4A, "bAdventure bOptions bProfiles bExtras bQuit bBuyNow M_Menu/bElvinexGames", "bScores bFreeGames M_Menu/bRateItNow M_Menu/biSplash")]
	public void MainMenuKeepsThePlatformsButtons(int platform, string shown, string gone)
	{
		string data = Game.NewData();
		Game.WriteConfig(data, "EN", true, "Anna");
		Game.Start(data);
		Loop.LoadScene("_Gameplay");
		// The platform is set after the scene loads but before any time runs, so the menu's setup
		// reads it.
		O_Menu.ourPlatform = platform;
		Loop.Run(0.5f);
		var left = new Dictionary<string, GameObject>();
		foreach (Transform t in O_Menu.M_Menu.transform) left[t.name] = t.gameObject;
		// Buttons nested under the inner M_Menu are keyed as "M_Menu/name", which matches the
		// names in the InlineData strings.
		foreach (Transform t in O_Menu.M_Menu.transform.Find("M_Menu")) left["M_Menu/" + t.name] = t.gameObject;
		foreach (string name in shown.Split(' '))
		{
			BoxCollider box = left[name].GetComponent<BoxCollider>();
			// A button with no BoxCollider still counts as shown; the name is passed as the
			// failure message.
			Assert.True(left[name].active && left[name].renderer.enabled && (box == null || box.enabled), name);
		}
		foreach (string name in gone.Split(' ')) Assert.False(left.ContainsKey(name), name);
	}

	// Utilites.CurveValue3 eases toward its target, never past it, and then returns the target itself.
	[Theory, InlineData(0f, 1f, 0.4f), InlineData(1f, 0f, 0.6f), InlineData(0f, 1f, 2f), InlineData(0f, 7.25f, 18f)]
	public void CurveValue3ReachesItsTarget(float value, float target, float speed)
	{
		Loop.Reset();
		for (int n = 0; n < 500 && value != target; n++)
		{
			Loop.Step();
			float next = Utilites.CurveValue3(value, target, speed);
			// The test requires next to stay between value and target. For example, with value 0
			// and target 1, target - next must lie in [0, 1].
			Assert.InRange(target - next, Math.Min(0f, target - value), Math.Max(0f, target - value));
			// Every step must move, so the loop ends only when value equals the target exactly,
			// within the 500-step cap.
			Assert.NotEqual(value, next);
			value = next;
		}
		Assert.Equal(target, value);
	}
}

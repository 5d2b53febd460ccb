/*
 * Checks the loading screen: while the busy indicator is shown, it displays the EN loading
 * picture, runs windowed as the config asks and has the tip texts loaded, and it then hands over
 * to the intro's first slide.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void LoadingScreenReadsTheConfigAndGivesWayToTheIntro()
	{
		string data = Game.NewData();
		Game.WriteConfig(data, "EN", false);
		Game.Start(data);

		Game.Until(() => CallNativeCode.indicatorShown);
		GameObject back = GameObject.Find("/_Loading/M_Loading/Back");
		var picture = (Texture2D)back.renderer.sharedMaterial.mainTexture;
		// The backdrop texture must match the language's Loading.jpg byte for byte.
		Assert.Equal(File.ReadAllBytes(Path.Combine(Game.Assets, "Language/EN/Loading.jpg")), picture.imageBytes);
		Assert.False(Screen.fullScreen);
		Assert.Equal(Game.Text("EN", "Intro1"), (string)text.tips["Intro1"]);

		Game.Until(() => !CallNativeCode.indicatorShown && GameObject.Find("/_Loading") == null);
		var intro = (O_M_Intro)Object.FindObjectOfType(typeof(O_M_Intro));
		Assert.True(intro.levelBeh >= -1);
		Assert.Equal(Game.Text("EN", "Intro1"), Game.TextOf(intro.transform.Find("text").gameObject));
	}
}

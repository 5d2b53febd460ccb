/*
 * Tests of background changes, music, focus and sound throttling. Each test starts with
 * Game.ToMenu, drives the game through GameHost input lines, Loop and direct calls, and waits on
 * conditions with Game.Until.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BackgroundAudioTests
{
	[Fact]
	public void AMenuChangeBringsItsEpisodesBackgroundInAndFadesTheOldOneOut()
	{
		Game.ToMenu();
		GameObject old = BG.back;
		Assert.Equal("BG01", old.name);

		// Switching to Arcade should swap BG01 for BG02: the old background gets O_DisappearingBG,
		// is still alive once faded below half alpha, and is then destroyed.
		UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Arcade, U_Dict.Left, 14);
		Game.Until(() => old.GetComponent<O_DisappearingBG>());
		var fade = old.GetComponent<O_DisappearingBG>();
		Game.Until(() => fade.matBase != null && fade.matBase.color.a < 0.5f);
		Assert.True(old);
		Game.Until(() => !old);
		Assert.Equal("BG02", BG.back.name);
		Assert.Equal(2, BG.back.GetComponent<BGa>().tip);
	}

	[Fact]
	public void MusicFollowsMenusPlayAndLevelCompleteAndFocus()
	{
		Game.ToMenu();
		Game.Until(() => O_Audio.musicMenu.isPlaying && O_Audio.musicMenu.volume == O_Menu.musicVolume);
		Assert.False(O_Audio.musicGPReal.isPlaying);
		Loop.Focus(false);
		Game.Until(() => AudioListener.pause);
		Assert.Equal(10, Application.targetFrameRate);
		Loop.Focus(true);
		Game.Until(() => !AudioListener.pause);
		Assert.Equal(300, Application.targetFrameRate);

		GameHost.Execute("click /_Menu/M_Menu/bAdventure");
		// Waits for menuLevel2 to reach 9, then 12, with findMenuObClonesVar false, before each
		// following click.
		Game.Until(() => O_Menu.menuLevel2 == 9 && !O_Menu.findMenuObClonesVar);
		GameHost.Execute("click /_Menu/M_Difficulty/bOk");
		Game.Until(() => O_Menu.menuLevel2 == 12 && !O_Menu.findMenuObClonesVar);
		GameHost.Execute("click /_Menu/M_Adventure/bPlay");
		Game.Until(() => O_Audio.musicGPReal.isPlaying && O_Audio.musicGPReal.volume == O_Menu.musicVolume);
		Assert.False(O_Audio.musicMenu.isPlaying);
		Assert.Equal("gp1", O_Audio.musicGPReal.clip.name);

		// Clicking every HO1_ object should end the level; 94 is the menu level O_Gameplay.Update
		// sends on a finished level, after which no music should be playing.
		foreach (Transform ho in GameObject.Find("/_Gameplay/LevelHO").transform)
			if (ho.name.StartsWith("HO1_")) GameHost.Execute("click /_Gameplay/LevelHO/" + ho.name);
		Game.Until(() => O_Menu.menuLevel == 94);
		Game.Until(() => !O_Audio.musicGPReal.isPlaying);
		Assert.False(O_Audio.musicMenu.isPlaying || O_Audio.victory.isPlaying);
	}

	[Theory]
	[InlineData("SoundFlyObjectScore", "soundSourceLow", "FX_Coin", 0.15f)]
	[InlineData("SoundEndOfMoving", "soundSourceLow2", "Piets01P", 0.1f)]
	[InlineData("SoundDestroyPiece", "soundSourceLow", "Piets01D", 0.1f)]
	[InlineData("SoundDestroyBlock3", "soundSourceLow", "Piets03D", 0.1f)]
	[InlineData("Sound_Dev05_EN", "soundSource", "Dev05_EN", 0.15f)]
	[InlineData("Sound_Blast", "soundSource", "FX_Blast", 0.15f)]
	[InlineData("Sound_Bonus6EN", "soundSource", "Bonus6EN", 0.15f)]
	[InlineData("Sound_Bonus5EN", "soundSource", "Bonus5EN", 0.15f)]
	[InlineData("SoundDestroyIce", "soundSource", "Piets05D", 0.08f)]
	[InlineData("SoundBonusSc", "soundSource", "BonusSc", 0.2f)]
	public void EachSoundPlaysAtMostOnceWithinItsInterval(string sound, string source, string clip, float interval)
	{
		Game.ToMenu();
		var src = (AudioSource)typeof(O_Audio).GetField(source).GetValue(null);
		var shot = (AudioClip)typeof(O_Audio).GetField(clip).GetValue(null);
		System.Action play = () => typeof(O_Audio).GetMethod(sound).Invoke(null, null);

		// Two plays at once count once; a third just inside the interval is dropped, and one 0.04
		// s later, past it, plays: for 0.15 s, at 0.13 s and 0.17 s.
		play();
		play();
		Loop.Run(interval - 0.02f);
		play();
		Assert.Equal(1, src.oneShots.Count(s => s == shot));
		Loop.Run(0.04f);
		play();
		Assert.Equal(2, src.oneShots.Count(s => s == shot));
	}

	[Fact]
	public void ChangeGPMusicRotatesTheFourGameTracks()
	{
		Game.ToMenu();
		AudioSource[] tracks = { O_Audio.musicGP1, O_Audio.musicGP2, O_Audio.musicGP3, O_Audio.musicGP4 };
		// Five calls cycle gp1 to gp4 and wrap to gp1, with only the track in musicGPReal playing
		// each time.
		foreach (string name in new[] { "gp1", "gp2", "gp3", "gp4", "gp1" })
		{
			O_Audio.ChangeGPMusic();
			Assert.Equal(name, O_Audio.musicGPReal.clip.name);
			Assert.Equal(new[] { O_Audio.musicGPReal }, tracks.Where(t => t.isPlaying));
		}
	}
}

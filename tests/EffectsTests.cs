/*
 * Drives the running game through GameHost commands and Loop stepping to check the tip popups, the
 * card mini-game, the butterflies, the timed popups, the menu animations and the DetectLeaks
 * overlay. ToPlay reaches the play screen through the main menu, difficulty and adventure screens.
 * Each Click waits for menuLevel2 to reach the expected value and for findMenuObClonesVar to
 * clear, so the next command lands on a settled screen. Under hangs a new empty object below an
 * existing path, so components added to it act inside the game's own hierarchy. Each test begins
 * from Game.ToMenu, whose fresh start resets the game's statics, so no state carries over between
 * tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Tips, the card puzzle, the butterflies, the effects and the leak overlay.
public class EffectsTests
{
	/// <summary>
	/// Game.Until fails the test after 30 seconds of game time and reports the last five log lines.
	/// </summary>
	static void Click(string path, int level)
	{
		GameHost.Execute("click " + path);
		Game.Until(() => O_Menu.menuLevel2 == level && !O_Menu.findMenuObClonesVar);
	}

	static void ToPlay()
	{
		Game.ToMenu();
		Click("/_Menu/M_Menu/bAdventure", 9);
		Click("/_Menu/M_Difficulty/bOk", 12);
		Click("/_Menu/M_Adventure/bPlay", 100);
		// Gives the play screen one second of game time before the test goes on.
		Loop.Run(1f);
	}

	/// <summary>
	/// Returns the first O_M_Tips in the scene, or null when no tip is showing; tests poll it to
	/// see a tip appear, leave and be replaced.
	/// </summary>
	static O_M_Tips Tip() { return (O_M_Tips)Object.FindObjectOfType(typeof(O_M_Tips)); }

	/// <summary>
	/// GameObject.Find returns null for a path that does not exist, so a wrong path throws here.
	/// </summary>
	static GameObject Under(string path, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = GameObject.Find(path).transform;
		return go;
	}

	[Fact]
	public void ATipShowsFreezesTimeWaitsForAClickAndChains()
	{
		ToPlay();
		// With showTips off, Create.Tips must make no popup and leave tipsHave false.
		O_Menu.showTips = false;
		Create.Tips(1);
		Loop.Step();
		Assert.True(Tip() == null && !O_Menu.tipsHave);
		O_Menu.showTips = true;
		Create.Tips(1);
		// After 0.04 s the tip is still growing, which is why its scale is checked below 1 before
		// the wait for full size.
		Loop.Run(0.04f);
		O_M_Tips tip = Tip();
		Assert.Equal(Game.Text("EN", "Tips1"), Game.TextOf(tip.transform.Find("textOb").gameObject));
		var picture = (Texture2D)tip.transform.Find("M_Tips/plane").gameObject.renderer.sharedMaterial.mainTexture;
		// For tip 1 the picture must hold exactly the bytes of Texture/A1.png.
		Assert.Equal(File.ReadAllBytes(Path.Combine(Game.Assets, "Texture/A1.png")), picture.imageBytes);
		Assert.True(tip.transform.localScale.x < 1f);
		// From here, through the growth and two more seconds, timeGameplay must not change: play
		// time stays frozen while the tip waits.
		float time = O_M_Console.timeGameplay;
		Game.Until(() => tip.transform.localScale.x == 1f);
		Loop.Run(2f);
		Assert.True(tip != null && O_M_Console.timeGameplay == time);
		// A click on a path that matches no object still dismisses the tip; one step later it is
		// shrinking.
		GameHost.Execute("click /nothing");
		Loop.Step();
		Assert.InRange(tip.transform.localScale.x, 0.01f, 0.99f);
		Game.Until(() => tip == null);
		// One frame after tip 1 is gone, tip 2 is showing.
		Loop.Step();
		Assert.Equal(2, Tip().tip);
		// play breaks off under the tip: it goes, and time runs again
		GameHost.Execute("native _DashBoardReturnToMainMenu 0");
		Game.Until(() => Tip() == null && !O_Gameplay.timeFreeze && O_Menu.menuLevel == 1);
	}

	/// <summary>
	/// Each case gives the first tip and the whole sequence that must follow it: 1 runs on to 4, 6
	/// to 7, 8 to 9, and 5 shows alone.
	/// </summary>
	[Theory]
	[InlineData(1, new[] { 1, 2, 3, 4 })]
	[InlineData(6, new[] { 6, 7 })]
	[InlineData(8, new[] { 8, 9 })]
	[InlineData(5, new[] { 5 })]
	public void TipsChainInTurnAndStopAfterTheLast(int first, int[] chain)
	{
		ToPlay();
		Create.Tips(first);
		var shown = new System.Collections.Generic.List<int>();
		// Each pass records the showing tip, waits a second, clicks and waits for it to go; the
		// Loop.Step lets the next tip appear. The cap of nine passes keeps an endless chain from
		// hanging, and the list comparison then fails.
		for (O_M_Tips tip; (tip = Tip()) != null && shown.Count < 9; Loop.Step())
		{
			shown.Add(tip.tip);
			Loop.Run(1f);
			GameHost.Execute("click /nothing");
			Game.Until(() => tip == null);
		}
		Assert.Equal(chain, shown);
	}

	static O_Card Card(int number, int index, float x)
	{
		// The name card{number} lets clicks reach the card by path, and the BoxCollider gives the
		// click something to hit.
		GameObject go = Under("/_Gameplay/MiniGame7", "card" + number);
		go.AddComponent<BoxCollider>();
		go.transform.position = new Vector3(x, 0, -10);
		O_Card card = go.AddComponent<O_Card>();
		card.number = number;
		card.index = index;
		return card;
	}

	/// <summary>
	/// Returns the texture in the material's _Clouds slot; comparing it by reference with the mask
	/// textures reads the card's state.
	/// </summary>
	static Texture Clouds(O_Card card) { return card.renderer.material.GetTexture("_Clouds"); }

	[Fact]
	public void CardsSwapOnClicksLockInPlaceAndTheLastEndsTheLevel()
	{
		ToPlay();
		// Each of the eleven materials carries its own 1×1 texture, so Clouds can be matched to a
		// mask index by reference.
		Material[] masks = O_MiniGame7.mat_mask = Enumerable.Range(0, 11).Select(i => new Material((Shader)null) { mainTexture = new Texture2D(1, 1) }).ToArray();
		O_MiniGame7.index_mask = new[] { 0, 5, 6, 7 };
		O_MiniGame7.amountTask = 3;
		O_MiniGame7.itsload = O_MiniGame7.LoadTexturesComplete = true;
		Under("/_Gameplay", "MiniGame7");
		// a and b begin on each other's places: card 1 has index 2 at x 2, card 2 has index 1 at x
		// 0, while card 3 has index 3 and shows masks[7], which is index_mask[3].
		O_Card a = Card(1, 2, 2f), b = Card(2, 1, 0f), c = Card(3, 3, 4f);
		Loop.Run(0.1f);
		Assert.Equal(masks[7].mainTexture, Clouds(c));
		Assert.Equal(0f, O_Gameplay.playerScoreTemp);

		GameHost.Execute("click /_Gameplay/MiniGame7/card1");
		// The first click marks card1 at once, switching its clouds to mask 9.
		Assert.Equal(masks[9].mainTexture, Clouds(a));
		GameHost.Execute("click /_Gameplay/MiniGame7/card2");
		// The second click swaps the pair's positions. a now shows mask 5 (index_mask[1]) and b
		// shows mask 6 (index_mask[2]).
		Game.Until(() => Clouds(a) == masks[5].mainTexture && Clouds(b) == masks[6].mainTexture);
		Assert.Equal(new Vector3(0, 0, -10), a.transform.position);
		Assert.Equal(new Vector3(2, 0, -10), b.transform.position);
		// Each swapped card gets an O_Blast under MiniGame7 at its new position.
		var sparks = GameObject.Find("/_Gameplay/MiniGame7").GetComponentsInChildren<O_Blast>().Select(x => x.transform.position);
		Assert.Contains(a.transform.position, sparks);
		Assert.Contains(b.transform.position, sparks);
		// With every card in place the level ends at menuLevel 94 and the score rises from 0 to
		// 250.
		Game.Until(() => O_Menu.menuLevel == 94);
		Assert.Equal(250f, O_Gameplay.playerScore);
	}

	[Fact]
	public void ButterfliesGrowSparkleMoveAndFallWhenTheGameBreaksOff()
	{
		ToPlay();
		var flies = new O_Butterfly[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = Under("/_Gameplay", "butterfly" + i);
			go.transform.localPosition = new Vector3(i, 1, 0);
			go.transform.localScale = new Vector3(0.1f, 0.1f, 1);
			flies[i] = go.AddComponent<O_Butterfly>();
			flies[i].anchorPos = go.transform.localPosition;
		}
		flies[1].isTarget = true;
		Loop.Run(4.9f);
		Assert.Equal(1f, flies[0].transform.localScale.x);
		// After 4.9 s the plain butterfly has grown to 1 and the target to 1.2. The target's
		// sparkle comes only within the next 0.2 s.
		Assert.Equal(1.2f, flies[1].transform.localScale.x);
		Assert.Null(GameObject.Find("Sparkle(Clone)"));
		Loop.Run(0.2f);
		Assert.Equal(flies[1].transform.position, GameObject.Find("Sparkle(Clone)").transform.position);

		O_Butterfly f = flies[0];
		var t = f.transform;
		Vector3 touch = new Vector3(2, -1, 0);
		int shots = O_Audio.soundSource.oneShots.Count;
		// Each call moves the butterfly one step. A hundred steps with the fourth argument (1, 0,
		// 0) take it from x 0 to between 0.9 and 0.93.
		for (int i = 0; i < 100; i++) f.moveOutTouch(f.gameObject, t.localPosition, f.anchorPos, new Vector3(1, 0, 0));
		Assert.InRange(t.localPosition.x, 0.9f, 0.93f);
		for (int i = 0; i < 100; i++) f.moveBack(f.gameObject, t.localPosition, f.anchorPos);
		Assert.InRange(Vector3.Distance(t.localPosition, f.anchorPos), 0f, 0.011f);
		for (int i = 0; i < 100; i++) f.moveInTouch(f.gameObject, t.localPosition, ref touch);
		Assert.InRange(Vector3.Distance(t.localPosition, touch), 0f, 0.011f);
		// Across all three loops, exactly one new one-shot sound is played, either herb1 or herb2.
		Assert.Contains(O_Audio.soundSource.oneShots.Skip(shots).Single(), new[] { O_Audio.herb1, O_Audio.herb2 });
		t.localPosition = f.anchorPos;

		// breakstab, timed from now, starts the break-off. After 0.3 s each butterfly has left its
		// anchor by less than 0.11, after 2.5 s it is more than 1 below the anchor and turned, and
		// after 4.1 s both are destroyed.
		O_MiniGame1.breakstab = true;
		O_MiniGame1.startbreakstab = Time.time;
		Loop.Run(0.3f);
		foreach (var b in flies) Assert.InRange(Vector3.Distance(b.transform.localPosition, b.anchorPos), 0.0001f, 0.11f);
		Loop.Run(2.2f);
		foreach (var b in flies) Assert.True(b.transform.localPosition.y < b.anchorPos.y - 1 && b.transform.localEulerAngles.z != 0);
		Loop.Run(1.6f);
		Assert.True(flies[0] == null && flies[1] == null);
	}

	/// <summary>
	/// A positive tip gives the popup an O_Bonus1000. Otherwise butterflyHint gets O_Butterfly_Hint
	/// and any other prefab gets O_Butterfly_Artifact.
	/// </summary>
	static GameObject Popup(GameObject prefab, int tip = 0)
	{
		var go = (GameObject)Object.Instantiate(prefab);
		if (tip > 0) go.AddComponent<O_Bonus1000>().tip = tip;
		else go.AddComponent(prefab == res.butterflyHint ? typeof(O_Butterfly_Hint) : typeof(O_Butterfly_Artifact));
		return go;
	}

	[Fact]
	public void EffectsEndByThemselvesAndTheMenuFlashesAndTurns()
	{
		Game.ToMenu();
		GameObject menu = GameObject.Find("/_Menu/M_Menu");
		GameObject left = Under("/_Menu/M_Menu", "diamL1"), right = Under("/_Menu/M_Menu/M_Menu/borderQuit", "diamR2");
		// The animation SetAnimDiam starts turns the two named objects in opposite directions, by
		// 18° each over 0.9 s.
		Utilites.SetAnimDiam(menu);
		Create.Blast(left, 0);
		GameObject blast = GameObject.Find("/_Menu/M_Menu/Blast(Clone)"), hint = Popup(res.butterflyHint);
		GameObject artifact = Popup(res.butterflyArtifact), bonus200 = Popup(res.bonus200, 1), bonus1000 = Popup(res.bonus1000, 2);
		Loop.Step();
		// The angles are read one step in, so the turn is measured from there.
		float l = left.transform.localEulerAngles.z, r = right.transform.localEulerAngles.z;
		Loop.Run(0.9f);
		// The checks bracket each lifetime: the blast ends between 0.9 and 1.1 s, the hint and
		// both bonus popups between 1.1 and 3.5 s, and the artifact between 3.5 and 5.1 s.
		Assert.True(blast && hint && artifact && bonus200 && bonus1000);
		Assert.Equal(18f, left.transform.localEulerAngles.z - l, 2);
		Assert.Equal(-18f, right.transform.localEulerAngles.z - r, 2);
		Loop.Run(0.2f);
		Assert.True(!blast && hint && artifact && bonus200 && bonus1000);
		Loop.Run(2.4f);
		Assert.True(!hint && artifact && !bonus200 && !bonus1000);
		Loop.Run(1.6f);
		Assert.False(artifact);

		GameObject flash = null;
		// Within 2 s the menu gets a light1 flash, an O_Blast placed away from the origin, and it
		// is gone within the next 1.05 s.
		Game.Until(() => (flash = menu.GetComponentsInChildren<O_Blast>().Select(x => x.gameObject).FirstOrDefault(g => g.name == "light1(Clone)")) != null, 2f);
		Assert.NotEqual(Vector3.zero, flash.transform.localPosition);
		Game.Until(() => flash == null, 1.05f);
	}

	[Fact]
	public void TheLeakOverlayListsTheCounts()
	{
		ToPlay();
		GameObject level = Under("/_Gameplay", "Level");
		// C_FieldObject makes three field objects, which are moved under Level; the overlay counts
		// them as levelAmount 3.
		for (int i = 0; i < 3; i++) O_Level.C_FieldObject(i, 1, 0, 1).transform.parent = level.transform;
		DetectLeaks leaks = Under("/_Gameplay", "leaks").AddComponent<DetectLeaks>();
		Loop.Step();
		// The overlay draws no labels until showCounts is set.
		Assert.Empty(GUILayout.labels);
		leaks.showCounts = true;
		Loop.Step();
		Assert.Contains("levelAmount: 3", GUILayout.labels);
		// The texture label must match Resources.FindObjectsOfTypeAll at that frame, and 17 labels
		// are drawn in all.
		Assert.Contains("Textures: " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length, GUILayout.labels);
		Assert.Equal(17, GUILayout.labels.Count);
	}
}

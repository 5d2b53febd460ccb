using UnityEngine;
using Xunit;

// The match-3 bonuses and the magic devices, on a field laid under the level.
public class BonusTests
{
	// Main menu → Adventure → Play builds the level; a 6×4 field is laid under it as the level would, at
	// z 5 (where C_Effect puts a fired bonus: bomb and rainbow measure in 3-D): a piece of tip ix % 3 + 1
	// in each cell; with a bonus tip, that bonus at (4, 1) above the free cells (4, 2) and (5, 3).
	static O_Bonus Field(int bonus = 0)
	{
		// Each click is followed by a wait on both the screen number and the end of the clone
		// search, so the next click lands on a screen that is fully built.
		Game.ToMenu();
		GameHost.Execute("click /_Menu/M_Menu/bAdventure");
		Game.Until(() => O_Menu.menuLevel2 == 9 && !O_Menu.findMenuObClonesVar);
		GameHost.Execute("click /_Menu/M_Difficulty/bOk");
		Game.Until(() => O_Menu.menuLevel2 == 12 && !O_Menu.findMenuObClonesVar);
		GameHost.Execute("click /_Menu/M_Adventure/bPlay");
		Game.Until(() => O_Menu.menuLevel2 == 100 && O_Level.levelTransform);
		O_Bonus b = null;
		// Field cells are 1-based: ix runs 1..6 and iy runs 1..4. Every cell is marked as part of
		// the field in fieldDim.
		for (int ix = 1; ix <= 6; ix++) for (int iy = 1; iy <= 4; iy++)
		{
			O_Level.fieldDim[ix, iy] = 1;
			// These two cells stay empty so the bonus has somewhere to fall. The test expects it
			// to come to rest at (5, 3).
			if (bonus > 0 && (ix == 4 && iy == 2 || ix == 5 && iy == 3)) continue;
			// Column tips repeat 2, 3, 1, so a full row reads "231231". For example, ix 4 gives 4
			// % 3 + 1 = 2.
			int tip = bonus > 0 && ix == 4 && iy == 1 ? bonus : ix % 3 + 1;
			var go = new GameObject(tip > 99 ? "bonus" : "piece");
			go.transform.parent = O_Level.levelTransform;
			// Cell (ix, iy) sits at (1 - ix, 1 - iy), so (5, 3) is at (-4, -2). The asserts on x
			// and y below rely on this.
			go.transform.localPosition = new Vector3(1 - ix, 1 - iy, 5);
			O_Level.fieldDim2[ix, iy] = tip;
			if (tip > 99) { b = go.AddComponent<O_Bonus>(); b.ix = ix; b.iy = iy; b.tip = tip; }
			else { var p = go.AddComponent<O_Piece>(); p.ix = ix; p.iy = iy; p.tip = tip; }
		}
		return b;
	}

	// What occupies each cell, row by row: the piece's tip, '.' free.
	static string Cells()
	{
		string s = "";
		// Each row ends in "/", and 0 prints as '.'.
		for (int iy = 1; iy <= 4; iy++, s += "/") for (int ix = 1; ix <= 6; ix++) s += O_Level.fieldDim2[ix, iy] == 0 ? "." : "" + O_Level.fieldDim2[ix, iy];
		return s;
	}

	[Theory]
	[InlineData(100, 1001, "bCoin", "231.31/231.31/2312.1/231231/")] // coin
	[InlineData(108, 1001, "bookOpen", "231.31/231.31/2312.1/231231/")] // mana
	[InlineData(102, 1001, null, "231.31/231..1/231.../2312.1/")] // bomb: within 1.2
	[InlineData(107, 1001, null, "231..1/231..1/2312.1/2312.1/")] // lightning: the column
	[InlineData(106, 3, null, "231.33/233.33/2333.3/233333/")] // rainbow: within 2.8, the tip it was given
	[InlineData(103, 1001, null, "231.31/231.31/.....1/231231/")] // petard along the row
	[InlineData(104, 1001, null, "231.31/231.31/2312../231231/")] // the other petard
	[InlineData(105, 1001, null, "231.31/231.31/2312.1/2312.1/")] // weight down the column
	public void BonusFallsIntoFreeCellsAndFiresItsEffectWhenDamaged(int tip, int damage, string flyTo, string cells)
	{
		O_Bonus b = Field(tip);
		// The mana case measures where the fly ends against the book, so the book is put at a
		// known place first.
		O_M_Console.bookOpen.transform.position = new Vector3(0, 5, 0);
		// permitMoving == 1 at (5, 3) is taken as the bonus having landed.
		Game.Until(() => b.ix == 5 && b.iy == 3 && b.permitMoving == 1);
		Assert.Equal(-4, b.transform.localPosition.x);
		Assert.InRange(b.transform.localPosition.y, -2.03f, -1.97f);
		Vector2 frame = b.renderer.material.mainTextureOffset;
		Loop.Run(0.1f);
		// A changed texture offset shows the bonus animates while it rests.
		Assert.NotEqual(frame, b.renderer.material.mainTextureOffset);

		// Rainbow is given 3 rather than 1001, and the expected cells show that tip spread around
		// it.
		b.SendMessage("ApplyDamage", damage);
		Vector3 end = Vector3.zero;
		// end keeps the fly's last seen position. The wait ends only once both the bonus and the
		// fly are gone.
		Game.Until(() => { GameObject f = GameObject.Find("flyOb"); if (f) end = f.transform.position; return !b && !f; });
		Assert.Equal(cells, Cells());
		// Only the coin adds a coin. The fresh start leaves the count at 0.
		Assert.Equal(flyTo == "bCoin" ? 1 : 0, O_Gameplay.amountCouns);
		if (flyTo != null) Assert.InRange(Vector3.Distance(GameObject.Find("/_Menu/M_Console/" + flyTo).transform.position, end), 0, 1);
	}

	[Theory]
	[InlineData("Clover", 0, "....../.3..../....../....../")] // every piece not held
	[InlineData("Banner", 0, "....../.3..../....../....../")] // the no-moves banner's clover
	[InlineData("Dagger", 1, "231.31/23.231/2.1231/.31231/")] // the dagger's trail, diagonally
	[InlineData("Wind", 0, "231231/....../231231/231231/")] // both ways along the row
	[InlineData("Torch", 2, "..1231/.31231/231231/231231/")] // burnt within 1.4
	[InlineData("MagicStick", 3, "23.23./23.23./23.23./23.23./")] // every piece of the cell's tip
	public void MagicDevicesWorkOnTheField(string device, int used, string cells)
	{
		Field();
		// Holds cell (2, 2), whose tip is 3. The clover keeps that piece, so the expected row
		// reads ".3....".
		O_Level.fieldDim3[2, 2] = 1;
		// One of each device is owned and the cursor is set, so afterwards the test can check that
		// the used one is spent.
		O_Gameplay.amountDagger = O_Gameplay.amountTorch = O_Gameplay.amountMagicStick = O_Gameplay.cursorMagicDeviceTip = 1;
		O_M_Console.D_CursorMagicDevices();
		GameObject at = O_Level.levelTransform.Find("piece").gameObject, banner; // the piece at (1, 1)
		switch (device)
		{
			case "Clover": O_Bonus.Effect_Clover(at, 1, 1, 0); break;
			case "Dagger": O_Bonus.Effect_Dagger(4, 1); break;
			case "Wind": O_Bonus.Effect_Wind(4, 2); break;
			case "Torch":
				O_Bonus.Effect_Torch(at, 1, 1);
				Loop.Run(0.9f); // the fire has grown and dies down
				Assert.All(Object.FindObjectsOfType(typeof(O_BurningingPiece)), b => Assert.InRange(((O_BurningingPiece)b).transform.localScale.x, 0.4f, 1f));
				break;
			case "MagicStick": O_Bonus.Effect_MagicStick(3, 2); break;
			case "Banner":
				O_Level.calcNoMovedLaunch = true;
				banner = (GameObject)Object.Instantiate(res.mNoMoved);
				banner.AddComponent<O_M_NoMoved>();
				Loop.Run(1);
				Assert.Equal("231231/231231/231231/231231/", Cells());
				banner.transform.Find("M_NoMoved").localPosition = -Vector3.up; // the animation takes it below the field
				Game.Until(() => !O_Level.calcNoMovedLaunch && !banner);
				break;
		}
		Loop.Run(3);
		Assert.Equal(cells, Cells());
		Game.Until(() => Object.FindObjectsOfType(typeof(O_Bonus)).Length == 0); // the wind leaves the field
		if (used == 0) return;
		string[] icons = { "dagger", "torch", "magicStick" };
		Assert.Equal(0, O_Gameplay.cursorMagicDeviceTip);
		// used picks the device: 1 dagger, 2 torch, 3 magic stick. This matches icons[used - 1].
		Assert.Equal(0, used == 1 ? O_Gameplay.amountDagger : used == 2 ? O_Gameplay.amountTorch : O_Gameplay.amountMagicStick);
		Assert.False(GameObject.Find("/_Menu/M_Console/" + icons[used - 1]).renderer.enabled);
	}

	[Theory]
	[InlineData(1, 200)]
	[InlineData(2, 1000)]
	public void BonusPopupSendsItsEightPiecesToTheScore(int tip, float score)
	{
		Game.ToMenu();
		// The expected score is the gain added to whatever the fresh start holds.
		score += O_Gameplay.playerScore;
		var popup = (GameObject)Object.Instantiate(tip == 1 ? res.bonus200 : res.bonus1000);
		popup.AddComponent<O_Bonus1000>().tip = tip;
		Loop.Run(0.5f);
		// its animation carries the pieces down to the right
		for (int i = 0; i < 8; i++) popup.transform.Find((tip == 1 ? "Bonus200" : "Bonus1000") + "/flyOb" + i).localPosition = new Vector3(1, -1, 0);
		Game.Until(() => !popup && !GameObject.Find("flyOb"));
		Assert.Equal(score, O_Gameplay.playerScore);
	}

	[Theory]
	[InlineData(1, 0, true)]
	[InlineData(501, 0, true)]
	[InlineData(598, 0, true)]
	[InlineData(0, 0, false)]
	[InlineData(2, 0, false)]
	[InlineData(500, 0, false)]
	[InlineData(599, 0, false)]
	[InlineData(1, 3, false)]
	[InlineData(550, 103, false)]
	public void WhatCellFindsAFreeCell(int cell, int occupant, bool free)
	{
		// Cells 1 and 501..598 count as free when nobody occupies them. The values 0, 2, 500 and
		// 599 do not, and an occupant such as 3 or 103 makes any cell taken.
		O_Level.fieldDim[3, 3] = cell;
		O_Level.fieldDim2[3, 3] = occupant;
		Assert.Equal(free, O_Bonus.WhatCell(3, 3));
	}

	// The piece at (1, 1): its tip (0 gone), its cell's occupant, the cell held, the burning pieces.
	[Theory]
	[InlineData(1001, "0000", "0000")]
	[InlineData(5000, "0000", "0000")]
	[InlineData(2004, "4400", "4400")]
	[InlineData(6000, "0011", "0000")]
	[InlineData(7, "2200", "2200")]
	public void PieceAnswersTheDamageCodes(int code, string now, string later)
	{
		Field();
		O_Piece p = O_Level.levelTransform.Find("piece").GetComponent<O_Piece>();
		// The piece's tip starts at 1 % 3 + 1 = 2. Codes 1001 and 5000 remove it at once, 2004
		// makes it 4, and 7 leaves it. 6000 removes it, holds the cell and burns until the 1.2 s
		// are up.
		p.SendMessage("ApplyDamage", code);
		System.Func<string> piece = () => "" + (p ? p.tip : 0) + O_Level.fieldDim2[1, 1] + O_Level.fieldDim3[1, 1] + Object.FindObjectsOfType(typeof(O_BurningingPiece)).Length;
		// One step lets the damage be handled before the first reading.
		Loop.Step();
		Assert.Equal(now, piece());
		Loop.Run(1.2f);
		Assert.Equal(later, piece());
	}

	[Theory]
	[InlineData(7, "7")]      // the tip it was given
	[InlineData(1001, "123")] // else one of the tips in play
	public void RainbowChoosesTheTip(int tip, string choice)
	{
		Field();
		O_Bonus.Effect_Rainbow(O_Level.levelTransform.Find("piece").gameObject, tip, "Rainbow");
		string tips = "";
		// The cells with ix + iy < 6 are the 3×3 corner without (3, 3), which is 8 cells. (3, 3)
		// lies √8 ≈ 2.83 from (1, 1), just past 2.8.
		for (int ix = 1; ix <= 3; ix++) for (int iy = 1; iy <= 3; iy++) if (ix + iy < 6) tips += O_Level.fieldDim2[ix, iy];
		Assert.Equal(new string(tips[0], 8), tips);
		Assert.Contains(tips[0], choice);
	}
}

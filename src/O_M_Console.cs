/*
 * The in-game console. While menuLevel is 100 it advances the gameplay clock unless time is
 * frozen, turns the time left into a bar scale, refreshes score, coins, task and bar, and sends
 * menu level 97 when time runs out. Awake caches the children that the static methods use.
 */
using UnityEngine;

public class O_M_Console : MonoBehaviour {
	public static float timeLevel;
	public static float timeGameplay;
	public static float scaleTimeBar = 1;
	public static float gamePause;
	public static float globalAlpha = 1;
	public static GameObject bCoin;
	public static GameObject bookOpen;
	public static GameObject scorePivot;

	static GameObject textScore, textCoins, textTask, timeBar;
	static GameObject dagger, torch, magicStick;

	void Update() {
		// timeLevel is 0 until the level's file has been read; a level without a file has no time (the level freezes it)
		if (O_Menu.menuLevel != 100 || timeLevel == 0 && !O_Gameplay.timeFreeze) return;
		if (!O_Gameplay.timeFreeze) {
			timeGameplay += Time.deltaTime;
			O_M_LevelResult.timeSpent += Time.deltaTime;
		}
		// Worked example: timeLevel 120 with 30 s played gives 1 - 30/120 = 0.75; with no level
		// time the scale is 0.
		scaleTimeBar = timeLevel == 0 ? 0 : 1 - timeGameplay / timeLevel;
		U_M_Console();
		if (scaleTimeBar <= 0 && !O_Gameplay.timeFreeze && !O_Gameplay.endLevel) {
			O_Menu.menu.SendMessage("MenuLevel", 97);
		}
	}

	public static void U_M_Console() {
		// The shown score is the banked plus the pending score, rounded up: 120 + 4.2 shows 125.
		Utilites.U_Text(textScore, string.Empty + Mathf.Ceil(O_Gameplay.playerScore + O_Gameplay.playerScoreTemp));
		Utilites.U_Text(textCoins, string.Empty + O_Gameplay.amountCouns);
		Utilites.U_Text(textTask, O_LevelHO.levelTask);
		// The bar's x scale is clamped to 0..1, so overtime never flips or overgrows it.
		timeBar.transform.localScale = new Vector3(Utilites.FixValue(scaleTimeBar, 0, 1), 1, 1);
	}

	/// <summary>
	/// Each device icon's renderer is shown only while the player holds at least one of that
	/// device.
	/// </summary>
	public static void D_CursorMagicDevices() {
		Utilites.HS_Diam(dagger, O_Gameplay.amountDagger > 0);
		Utilites.HS_Diam(torch, O_Gameplay.amountTorch > 0);
		Utilites.HS_Diam(magicStick, O_Gameplay.amountMagicStick > 0);
	}

	// Awake, not Start: O_Menu calls U_M_Console as soon as it shows the panel
	void Awake() {
		bCoin = transform.Find("bCoin").gameObject;
		bookOpen = transform.Find("bookOpen").gameObject;
		scorePivot = transform.Find("scorePivot").gameObject;
		textScore = transform.Find("textScore").gameObject;
		textCoins = transform.Find("textCoins").gameObject;
		textTask = transform.Find("textTask").gameObject;
		timeBar = transform.Find("timeBar").gameObject;
		dagger = transform.Find("dagger").gameObject;
		torch = transform.Find("torch").gameObject;
		magicStick = transform.Find("magicStick").gameObject;
	}
}

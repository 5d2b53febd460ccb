using UnityEngine;

public class O_Gameplay : MonoBehaviour {
	public static string gameMode = "Adventure";
	public static int currentLevel = 1;
	public static int currentEpisode = 1;
	public static float playerScore;
	public static float playerScoreTemp;
	public static int amountCouns;
	public static bool endLevel;
	public static bool endAdventure;
	public static bool timeFreeze;
	public static bool shortMessages;
	public static int itsEditor;
	public static GameObject editor;
	public static GameObject level;
	public static int cursorMagicDeviceTip;
	public static int amountDagger;
	public static int amountTorch;
	public static int amountMagicStick;
	public static int accuracyAmateurTrophy7;

	public const int levelsInEpisode = 10;
	const int adventureEpisodes = 7;
	public static bool won;

	void Awake() {
		editor = transform.Find("Editor").gameObject;
	}

	void Update() {
		// menuLevel2 == 100: the level of this play is built (a finished level's endLevel can outlive it)
		if (endLevel && O_Menu.menuLevel == 100 && O_Menu.menuLevel2 == 100) {
			playerScore += playerScoreTemp;
			playerScoreTemp = 0;
			// Set before GameplayToPlayer, so NextLevel moves the player on.
			won = true;
			// 10 levels times 7 episodes: winning level 70 ends the adventure.
			endAdventure = gameMode == "Adventure" && currentLevel == levelsInEpisode * adventureEpisodes;
			Player.GameplayToPlayer();
			O_Menu.menu.SendMessage("MenuLevel", 94);
		}
	}

	// The level the player goes on with: after a won level, the next one (the player's place; the level
	// played stays in currentLevel until the next one is built).
	public static int NextLevel() {
		// Won level 12 gives 13; a won level 70 in Adventure stays 70.
		return won && !endAdventure ? currentLevel + 1 : currentLevel;
	}
}

/*
 * Holds the current player's Adventure and Arcade progress in static fields and moves it between a
 * per-player plist file and O_Gameplay. Load and CreateNew reset to a fresh profile first; Load
 * then overlays the file if it exists and copies the result into the gameplay. GameplayToPlayer
 * copies back, moving past a won level through O_Gameplay.NextLevel, and Save writes the fields to
 * Player<n>.plist under the config path.
 */
using System.Collections;
using System.IO;

public class Player
{
	public static float adventureScore;
	public static int adventureCurrentLevel = 1;
	public static int adventureCurrentEpisode = 1;
	public static int adventureAmountCouns;
	public static float arcadeScore;
	public static int arcadeCurrentLevel = 1;
	public static int arcadeAmountCouns;
	public static int[] wallpaperSetV = new int[10];

	static string PathOf(int n)
	{
		return PathUtils.GetPathConfig() + "/Player" + n + ".plist";
	}

	static void Fresh()
	{
		adventureScore = 0;
		adventureCurrentLevel = 1;
		adventureCurrentEpisode = 1;
		adventureAmountCouns = 0;
		arcadeScore = 0;
		arcadeCurrentLevel = 1;
		arcadeAmountCouns = 0;
	}

	public static void CreateNew(int n, string name)
	{
		O_Menu.playerName[n] = name;
		O_Menu.currentPlayer = n;
		Fresh();
		Save(n);
	}

	// the player's progress, into the gameplay too (S_Config saves the gameplay's back)
	public static void Load(int n)
	{
		// Fresh first, so a missing file leaves the player at level 1 with no score rather than
		// keeping another player's values.
		Fresh();
		if (File.Exists(PathOf(n)))
		{
			Hashtable h = new Hashtable();
			PListSerializer.LoadPlistFromFile(PathOf(n), h);
			// Each value must unbox to the exact type Save stored: float for the scores, int for
			// the rest.
			adventureScore = (float)h["AdventureScore"];
			adventureCurrentLevel = (int)h["AdventureCurrentLevel"];
			adventureCurrentEpisode = (int)h["AdventureCurrentEpisode"];
			adventureAmountCouns = (int)h["AdventureAmountCouns"];
			arcadeScore = (float)h["ArcadeScore"];
			arcadeCurrentLevel = (int)h["ArcadeCurrentLevel"];
			arcadeAmountCouns = (int)h["ArcadeAmountCouns"];
		}
		PlayerToGameplay();
	}

	public static void Save(int n)
	{
		Hashtable h = new Hashtable();
		h["AdventureScore"] = adventureScore;
		h["AdventureCurrentLevel"] = adventureCurrentLevel;
		h["AdventureCurrentEpisode"] = adventureCurrentEpisode;
		h["AdventureAmountCouns"] = adventureAmountCouns;
		h["ArcadeScore"] = arcadeScore;
		h["ArcadeCurrentLevel"] = arcadeCurrentLevel;
		h["ArcadeAmountCouns"] = arcadeAmountCouns;
		PListSerializer.SavePlistToFile(PathOf(n), h);
	}

	public static void SetCurrent()
	{
		Load(O_Menu.currentPlayer);
		SetMMenuPlayerName();
	}

	public static void PlayerToGameplay()
	{
		// won is cleared so NextLevel, read by GameplayToPlayer, advances only after this play is
		// won; Arcade keeps no episode, so currentEpisode is left as it was.
		O_Gameplay.won = false;
		switch (O_Gameplay.gameMode)
		{
		case "Adventure":
			O_Gameplay.currentLevel = adventureCurrentLevel;
			O_Gameplay.currentEpisode = adventureCurrentEpisode;
			O_Gameplay.playerScore = adventureScore;
			O_Gameplay.amountCouns = adventureAmountCouns;
			break;
		case "Arcade":
			O_Gameplay.currentLevel = arcadeCurrentLevel;
			O_Gameplay.playerScore = arcadeScore;
			O_Gameplay.amountCouns = arcadeAmountCouns;
			break;
		}
	}

	public static void GameplayToPlayer()
	{
		switch (O_Gameplay.gameMode)
		{
		case "Adventure":
			adventureCurrentLevel = O_Gameplay.NextLevel();
			// Ten levels an episode: level 10 gives 9/10+1 = 1, level 11 gives 10/10+1 = 2.
			adventureCurrentEpisode = (adventureCurrentLevel - 1) / O_Gameplay.levelsInEpisode + 1;
			adventureScore = O_Gameplay.playerScore;
			adventureAmountCouns = O_Gameplay.amountCouns;
			break;
		case "Arcade":
			arcadeCurrentLevel = O_Gameplay.NextLevel();
			arcadeScore = O_Gameplay.playerScore;
			arcadeAmountCouns = O_Gameplay.amountCouns;
			break;
		}
	}

	public static void SetMMenuPlayerName()
	{
		if (O_M_Menu.playerNameM != null)
			Utilites.U_Text(O_M_Menu.playerNameM, (string)text.tips["textWelcome"] + O_Menu.playerName[O_Menu.currentPlayer]);
	}
}

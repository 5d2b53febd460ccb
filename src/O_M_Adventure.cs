/*
 * Adventure menu screen: each frame it lights its buttons and handles the click O_Cursor recorded,
 * clearing it so no other screen acts on it. Play loads the player's adventure place into the
 * gameplay and leaves for menu level 100; Close returns to the main menu.
 */
using UnityEngine;

public class O_M_Adventure : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bPlayName = "bPlay";
	public GameObject bClose, bPlay;

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bPlay, 1);
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
	}

	void O_Clicked(string name)
	{
		switch (name)
		{
		case bPlayName:
			O_Gameplay.gameMode = "Adventure";
			Player.PlayerToGameplay();
			Create.ScreenChange();
			// Zeroed so O_Gameplay, which also waits for menuLevel2 == 100, ends no level before
			// the new one is built.
			O_Menu.menuLevel2 = 0;
			UMenu.MenuOb(O_Menu.M_Adventure, null, U_Dict.Down, 100);
			O_Cursor.globalClickedObject = null;
			break;
		case bCloseName:
			UMenu.MenuOb(O_Menu.M_Adventure, O_Menu.M_Menu, U_Dict.Right, 1);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	//----- the player's episode and level (ten levels an episode); back from a won level, the next one
	public static void U_M_Adventure()
	{
		if (O_Menu.menuLevel > 80)
			Player.GameplayToPlayer();
		int episode = Player.adventureCurrentEpisode;
		// Level within the episode: stored level 23 in episode 3 gives 23 - 20 = 3, shown as 3-3
		// after the textEpisode text.
		int level = Player.adventureCurrentLevel - (episode - 1) * O_Gameplay.levelsInEpisode;
		Utilites.U_Text(O_Menu.M_Adventure.transform.Find("textLevel").gameObject, (string)text.tips["textEpisode"] + episode + "-" + level);
	}

	void AllText()
	{
		Utilites.SetText("textTitle", gameObject, "titleAdventure");
		Utilites.SetText(bPlayName, gameObject, "buttonPlay");
		Utilites.SetText(bCloseName, gameObject, "buttonBack");
	}

	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(gameObject);
		bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bPlay = UMenu.SetButton(gameObject, string.Empty, bPlayName);
		AllText();
	}
}

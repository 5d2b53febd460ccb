/*
 * Options panel with four buttons. Language refreshes and opens the language panel at level 25,
 * Credits opens the credits at 21, and Close returns to the main menu at 1. Window Mode requests
 * the opposite of the current screen mode.
 */
using UnityEngine;

public class O_M_Options : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bLanguageName = "bLanguage";
	public const string bCreditsName = "bCredits";
	public const string bWindowModeName = "bWindowMode";
	public GameObject bClose, bLanguage, bCredits, bWindowMode;

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bLanguage, 1);
		UMenu.ButtonLight(bCredits, 1);
		UMenu.ButtonLight(bWindowMode, 1);
		// Every panel reads the same global click, and each case below clears it so it is handled
		// once.
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
	}

	void O_Clicked(string name)
	{
		switch (name)
		{
		case bLanguageName:
			// The language panel is refreshed through its static hook before it slides up.
			O_M_Language.U_M_Language();
			UMenu.MenuOb(O_Menu.M_Options, O_Menu.M_Language, U_Dict.Up, 25);
			O_Cursor.globalClickedObject = null;
			break;
		case bCreditsName:
			UMenu.MenuOb(O_Menu.M_Options, O_Menu.M_Credits, U_Dict.Up, 21);
			O_Cursor.globalClickedObject = null;
			break;
		case bWindowModeName:
			// No mode switch happens here: fullScreen records the wanted mode, the opposite of
			// Screen.fullScreen now, and buttonPressed is raised along with it.
			O_Menu.buttonPressed = true;
			O_Menu.fullScreen = !Screen.fullScreen;
			O_Cursor.globalClickedObject = null;
			break;
		case bCloseName:
			UMenu.MenuOb(O_Menu.M_Options, O_Menu.M_Menu, U_Dict.Down, 1);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	public static void U_M_Options()
	{
	}

	void AllText()
	{
		Utilites.SetText("textTitle", gameObject, "titleOptions");
		Utilites.SetText(bLanguageName, gameObject, "buttonLanguage");
		Utilites.SetText(bCreditsName, gameObject, "buttonCredits");
		Utilites.SetText(bWindowModeName, gameObject, "buttonWindowMode");
		Utilites.SetText(bCloseName, gameObject, "buttonClose");
	}

	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(gameObject);
		bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bLanguage = UMenu.SetButton(gameObject, string.Empty, bLanguageName);
		bCredits = UMenu.SetButton(gameObject, string.Empty, bCreditsName);
		bWindowMode = UMenu.SetButton(gameObject, string.Empty, bWindowModeName);
		AllText();
	}
}

/*
 * Quit confirmation panel. Yes quits through O_Menu.Quit; Close, which is labelled No, slides back
 * down to the main menu at level 1.
 */
using UnityEngine;

public class O_M_Quit : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bYesName = "bYes";
	public GameObject bClose, bYes;

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bYes, 1);
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
	}

	void O_Clicked(string name)
	{
		switch (name)
		{
		case bYesName:
			// Here the click is cleared before O_Menu.Quit runs, not after, so it is already gone
			// whatever Quit does.
			O_Cursor.globalClickedObject = null;
			O_Menu.Quit();
			break;
		case bCloseName:
			UMenu.MenuOb(O_Menu.M_Quit, O_Menu.M_Menu, U_Dict.Down, 1);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	void AllText()
	{
		Utilites.SetText("textTitle", gameObject, "titleQuit");
		Utilites.SetText("text", gameObject, "textQuit");
		Utilites.SetText(bYesName, gameObject, "buttonYes");
		// The close button carries the No label.
		Utilites.SetText(bCloseName, gameObject, "buttonNo");
	}

	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(gameObject);
		bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bYes = UMenu.SetButton(gameObject, string.Empty, bYesName);
		AllText();
	}
}

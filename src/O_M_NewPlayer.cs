/*
 * New-player panel. Typed letters and digits build the name. Ok with a non-empty name creates the
 * player in a free slot, saves the config, makes that player current and returns to the main menu.
 */
using UnityEngine;

public class O_M_NewPlayer : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bOkName = "bOk";
	public GameObject bOk;
	public GameObject textName;
	public string playerName = string.Empty;

	void Update()
	{
		UMenu.ButtonLight(bOk, 1);
		foreach (char c in Input.inputString)
		{
			// Backspace on an empty name does nothing; any other character that is not a letter or
			// digit, such as a space, is dropped.
			if (c == '\b')
			{
				if (playerName.Length > 0) playerName = playerName.Substring(0, playerName.Length - 1);
			}
			else if (char.IsLetterOrDigit(c))
				playerName += c;
		}
		Utilites.U_Text(textName, playerName);
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
	}

	void O_Clicked(string name)
	{
		switch (name)
		{
		case bOkName:
			if (playerName != string.Empty)
			{
				// Slots 1 to 3 are searched for the first empty name: names in 1 and 2 give n = 3,
				// and if all three are taken, n stops at 4.
				int n = 1;
				while (n < 4 && !string.IsNullOrEmpty(O_Menu.playerName[n])) n++;
				Player.CreateNew(n, playerName);
				Player.PlayerToGameplay(); // so that S_Config's GameplayToPlayer keeps the fresh progress
				O_Menu.S_Config();
				Player.SetCurrent();
				O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_NewPlayer, O_Menu.M_Menu, U_Dict.Up, 1);
			}
			O_Cursor.globalClickedObject = null;
			break;
		case bCloseName:
			// Close leaves the panel only when O_Menu.AnyPlayerHome is true; otherwise the click
			// is just consumed.
			if (O_Menu.AnyPlayerHome())
				UMenu.MenuOb(O_Menu.M_NewPlayer, O_Menu.M_Menu, U_Dict.Down, 1);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	void AllText()
	{
		Utilites.SetText("textTitle", gameObject, "titleNewPlayer");
		Utilites.SetText("text", gameObject, "textEnterName");
		Utilites.SetText(bOkName, gameObject, "buttonOk");
	}

	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(gameObject);
		bOk = UMenu.SetButton(gameObject, string.Empty, bOkName);
		textName = gameObject.transform.Find("textName").gameObject;
		AllText();
	}
}

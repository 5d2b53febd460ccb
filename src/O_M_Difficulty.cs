/*
 * Difficulty panel with Ok and Close buttons. Ok prepares the adventure panel and slides left to
 * it at level UP.Adventure; Close slides right back to the main menu at level 1. Each handled
 * click is cleared.
 */
using UnityEngine;

public class O_M_Difficulty : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bOkName = "bOk";
	public GameObject bClose, bOk;

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bOk, 1);
		// A name that no case handles leaves globalClickedObject set.
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
	}

	void O_Clicked(string name)
	{
		switch (name)
		{
		case bOkName:
			O_M_Adventure.U_M_Adventure();
			UMenu.MenuOb(O_Menu.M_Difficulty, O_Menu.M_Adventure, U_Dict.Left, UP.Adventure);
			O_Cursor.globalClickedObject = null;
			break;
		case bCloseName:
			UMenu.MenuOb(O_Menu.M_Difficulty, O_Menu.M_Menu, U_Dict.Right, 1);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	public static void U_M_Difficulty()
	{
	}

	/// <summary>
	/// Utilites.SetText takes each label from text.tips by key and registers it for later language
	/// switches.
	/// </summary>
	void AllText()
	{
		Utilites.SetText("textTitle", gameObject, "titleDifficulty");
		Utilites.SetText(bOkName, gameObject, "buttonOk");
		Utilites.SetText(bCloseName, gameObject, "buttonBack");
	}

	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(gameObject);
		bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bOk = UMenu.SetButton(gameObject, string.Empty, bOkName);
		AllText();
	}
}

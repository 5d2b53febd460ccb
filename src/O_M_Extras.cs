/*
 * Extras panel with only a Close button, which slides left back to the main menu at level 1 and
 * clears the click.
 */
using UnityEngine;

public class O_M_Extras : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public GameObject bClose;

	void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
	}

	/// <summary>
	/// The cursor reports the clicked GameObject, so it is matched by its child name, bClose.
	/// </summary>
	void O_Clicked(string name)
	{
		switch (name)
		{
		case bCloseName:
			UMenu.MenuOb(O_Menu.M_Extras, O_Menu.M_Menu, U_Dict.Left, 1);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	public static void U_M_Extras()
	{
	}

	void AllText()
	{
		Utilites.SetText("textTitle", gameObject, "titleExtras");
		Utilites.SetText(bCloseName, gameObject, "buttonClose");
	}

	void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam(gameObject);
		bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		AllText();
	}
}

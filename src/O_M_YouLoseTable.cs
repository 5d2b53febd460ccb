/*
 * Runs a lose-screen panel: Start centres it on its parent, sets its texts and looks up its close
 * button, and every frame Update highlights that button and passes the name of any globally
 * clicked object to O_Clicked. Only the close button's name is handled: it records the current
 * time, changes the screen, deletes the level and sends the menu to level 100.
 */
using UnityEngine;

public class O_M_YouLoseTable : MonoBehaviour {

public GameObject bClose;
public const string bCloseName = "bClose";
private string menuChildName = "M_YouLoseTable/";

private string clickedName; 

//---------------------------------------------------------------------------
void Update() {

 UMenu.ButtonLight(bClose,1);
 if (O_Cursor.globalClickedObject)
  {
  O_Clicked(O_Cursor.globalClickedObject.name);
  }

} // End function Update
//---------------------------------------------------------------------------
void O_Clicked(string name) {


 switch (name) {
 //-------------
 case bCloseName: 
  O_Level.timeCr = Time.time;
  Create.ScreenChange();
  Delete.Level();
  O_Menu.menuLevel2 = 0;

  O_Menu.menu.SendMessage("MenuLevel",100);
  // Clearing the shared click keeps the next Update from handling the same click again.
  O_Cursor.globalClickedObject = null;
 break;
 //-------------

 } //End switch

} // End function O_Clicked
//---------------------------------------------------------------------------
public static void U_M_YouLoseTable() {

} // End function U_M_YouLoseTable
//---------------------------------------------------------------------------
void AllText() {
 Utilites.SetText(bCloseName,gameObject,"buttonTryAgain");
 Utilites.SetText("textYouLose",gameObject,"textYouLose");
} // End function AllText
//---------------------------------------------------------------------------
void Start() {

 transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

 Utilites.SetAnimDiam(gameObject);
 AllText();
 // Any inspector value in bClose is replaced here, so Update lights the button returned by
 // SetButton.
 bClose = UMenu.SetButton(gameObject,string.Empty,bCloseName);

} // End function Start
//---------------------------------------------------------------------------
} // End class O_M_YouLoseTable

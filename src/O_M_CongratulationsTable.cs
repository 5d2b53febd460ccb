/*
 * The panel shown after the congratulations, with one close button. Clicking it deletes the level,
 * slides down to the main menu at level 1 and consumes the click.
 */
using UnityEngine;

public class O_M_CongratulationsTable : MonoBehaviour {

public GameObject bClose;
public const string bCloseName = "bClose";

//---------------------------------------------------------------------------
void Update() {

 UMenu.ButtonLight(bClose,1);
 // Any clicked object is passed on, but O_Clicked acts only on the name bClose; any other name
 // leaves the click in place.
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
  Delete.Level();
  UMenu.MenuOb(O_Menu.M_CongratulationsTable,O_Menu.M_Menu,"Down",1);
  O_Cursor.globalClickedObject = null;
 break;
 //-------------

 } //End switch

} // End function O_Clicked
//---------------------------------------------------------------------------
void Start() {

 transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

 // Gives the diamL and diamR children, at any depth, their FX_MenuDiam animation.
 Utilites.SetAnimDiam(gameObject);
 Utilites.SetText(bCloseName,gameObject,"buttonClose");
 bClose = UMenu.SetButton(gameObject,string.Empty,bCloseName);

} // End function Start
//---------------------------------------------------------------------------
} // End class O_M_CongratulationsTable

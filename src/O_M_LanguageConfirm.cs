/*
 * Runs a language-change confirmation menu: each frame it highlights both buttons and handles
 * whatever the cursor clicked, either going back to the language menu or switching language and
 * moving to a refreshed main menu. Start caches the buttons and the static lan and go that
 * U_M_LanguageConfirm uses, so that method needs Start to have run first.
 */
using UnityEngine;
public class O_M_LanguageConfirm : MonoBehaviour
{
	public const string bCloseName="bClose";
	public const string bOkName="bOk";
	public GameObject bClose;
	public GameObject bOk;
	public static GameObject lan;
	public static GameObject go;
	private string clickedName;
	private string menuChildName="M_LanguageConfirm/";

void Update()
    {
UMenu.ButtonLight(bClose, 1);
UMenu.ButtonLight(bOk, 1);
       // Each handled case clears the global click so the same click does not fire again next
       // frame.
       if(O_Cursor.globalClickedObject){O_Clicked(O_Cursor.globalClickedObject.name);}
    }
void O_Clicked(string name)
    {
switch(name){
case bCloseName:UMenu.MenuOb(O_Menu.M_LanguageConfirm, O_Menu.M_Language, "Down", 25);O_Cursor.globalClickedObject=null;break;
case bOkName:O_M_Language.Switch();O_M_Menu.U_M_Menu();UMenu.MenuOb(O_Menu.M_LanguageConfirm, O_Menu.M_Menu, "Up", 1);O_Cursor.globalClickedObject=null;break;
}
    }
public static void U_M_LanguageConfirm(int languageTip)
    {
// With languageTip 2, this shows frame 2 on lan and the text key "language2".
if(lan!=null){Utilites.SetTextureCadr(lan, languageTip);}Utilites.SetText("textLan", go, "language"+languageTip, null);
    }
void AllText()
    {
Utilites.SetText(bCloseName, gameObject, "buttonNo", null);
Utilites.SetText(bOkName, gameObject, "buttonYes", null);
Utilites.SetText("textTitle", gameObject, "titleLanguageConfirm", null);
Utilites.SetText("text", gameObject, "textLanguageConfirm", null);
    }
    void Start()
    {
transform.localPosition=new Vector3(0, 0, 0);
Utilites.SetAnimDiam(gameObject);
AllText();
bClose=UMenu.SetButton(gameObject, string.Empty, bCloseName);
bOk=UMenu.SetButton(gameObject, string.Empty, bOkName);
lan=gameObject.transform.Find(menuChildName+"lan01").gameObject;
go=gameObject;
    }
}

/*
 * Runs the language-choice menu. Start builds a close button and nine language buttons, and each
 * frame Update highlights them and passes any clicked object to O_Clicked. Picking a language
 * stores its code in the static language field and opens the confirmation menu, while the close
 * button returns to the options menu. Switch later pushes the stored code out to the rest of the
 * interface.
 */
using UnityEngine;
using System.Collections.Generic;
public class O_M_Language : MonoBehaviour
{
	public GameObject bClose;
	public GameObject bOk;
	private string clickedName;
	private string menuChildName="M_Language/";
	public static GameObject[] lan=new GameObject[12];
	public const string bCloseName="bClose";
	private int amountLanguages=9;
	public static string language="EN";
	public static GameObject go;
	public static List<Component> textObList=new List<Component>();

void Update()
    {
UMenu.ButtonLight(bClose, 1);
for(int amountL=1;amountL<=amountLanguages;amountL++){if(lan[amountL]!=null){UMenu.ButtonLight(lan[amountL], 0);}}
       if(O_Cursor.globalClickedObject){O_Clicked(O_Cursor.globalClickedObject.name);}
    }
void O_Clicked(string name)
    {
// Button names are matched against slots 1..9, and the matching slot number is used both as the
// language index for SelectedLanguage and as the index for the confirmation menu.
for(int lang=1;lang<=amountLanguages;lang++){if(lan[lang].name==name){SelectedLanguage(lang);O_M_LanguageConfirm.U_M_LanguageConfirm(lang);UMenu.MenuOb(O_Menu.M_Language, O_Menu.M_LanguageConfirm, "Up", 26);break;}}
        switch(name){
case bCloseName:UMenu.MenuOb(O_Menu.M_Language, O_Menu.M_Options, "Down", UP.Options);O_Cursor.globalClickedObject=null;break;
        }
    }
public static void SelectedLanguage(int tip)
    {
switch(tip){
case 1:language="EN";break;
case 2:language="FR";break;
case 3:language="IT";break;
case 4:language="DE";break;
case 5:language="ES";break;
case 6:language="RU";break;
case 7:language="NA";break;
case 8:language="PT";break;
case 9:language="SW";break;
// Any index outside 1..9, such as 0, falls back to English.
default:language="EN";break;
}
    }
public static void Switch()
    {
O_Menu.language=language;
O_Menu.matGO.SendMessage("ReLoadShortMessages");
text.Reload();
// Every LanguageSwitch registered in textObList refreshes itself, and entries that compare equal
// to null, such as destroyed objects, are skipped.
foreach(LanguageSwitch l in textObList){if(l!=null){l.SwitchLanguage();}}
Player.SetMMenuPlayerName();
    }
void AllText()
    {
Utilites.SetText(bCloseName, gameObject, "buttonClose", null);
Utilites.SetText("textTitle", gameObject, "titleLanguage", null);
for(int a=1;a<=amountLanguages;a++){Utilites.SetText("textLan"+a, gameObject, "language"+a, null);}
    }
public static void U_M_Language()
    {
    }
    void Start()
    {
transform.localPosition=new Vector3(0, 0, 0);
Utilites.SetAnimDiam(gameObject);
AllText();
bClose=UMenu.SetButton(gameObject, string.Empty, bCloseName);
for(int a=1;a<=amountLanguages;a++){lan[a]=UMenu.SetButton(gameObject, menuChildName, "lan0"+a);Utilites.SetTextureCadr(lan[a], a);}
    }
}

/*
 * Runs the whole menu system from one integer, menuLevel, that this class and other scripts set.
 * Awake loads paths, bundled settings and the saved config, then picks the starting screen. Start
 * caches each screen root under /_Menu and the gameplay root. Each frame, Update syncs fullscreen
 * state and calls HideShowMenuOb. That method sets the music mode, hides all screens once per
 * level change, and shows and sets up the screen for the new level. It records the shown level in
 * menuLevel2 so that setup runs once. Quit saves config, the current player and scores before
 * exiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

//---------------------------------------------------------------------------
public class O_Menu : MonoBehaviour {
//----------
public static int ourPlatform = 1;
public static int ourPlatformD = 1;
public static bool cheats = true;
public static bool cheatsPermit = true;
public static bool payWallDisable = false;
public static GameObject Camera2d;
public static GameObject plane;
//----------
public static GameObject menu;
public static GameObject cursor;
public static GameObject gameplay;
public static GameObject matGO;
//----------
public static GameObject M_BG;
public static GameObject M_BG_Border;
//---
public static GameObject M_Menu;
public static GameObject M_Options;
public static GameObject M_Profiles;
public static GameObject M_ProfDelete;
public static GameObject M_ProfNew;
public static GameObject M_Achievements;
public static GameObject M_Scores;
public static GameObject M_Help;
public static GameObject M_NewPlayer;
public static GameObject M_Console;
//---
public static GameObject M_GamePause;
public static GameObject M_Quit;
public static GameObject M_Adventure;
public static GameObject M_Arcade;
public static GameObject M_LevelResult;
public static GameObject M_Relax;
//---
public static GameObject M_LevelComplete;
public static GameObject M_Difficulty;
//---
public static GameObject M_TimeIsUpTable;
public static GameObject M_TimeIsUp;
public static GameObject M_Congratulations;
public static GameObject M_CongratulationsTable;
public static GameObject M_Extras;
public static GameObject M_BuyNow;
public static GameObject M_BuyNowELVINEX;
public static GameObject M_RateItNow;
public static GameObject M_Credits;
public static GameObject M_ResetGame;
public static GameObject M_YouLoseTable;
public static GameObject M_YouLose;
public static GameObject M_LanguageConfirm;
public static GameObject M_Language;
public static GameObject menuClone;
private GameObject menuMain;
private GameObject menuOptions;
/// <summary>
/// Requested screen, read each frame by HideShowMenuOb: 1 opens M_Menu, and values above 80 are
/// in-game screens that keep gameplay active.
/// </summary>
public static int menuLevel;
/// <summary>
/// Level whose screen has already been set up; while it differs from menuLevel, the switch case's
/// entry block runs, then copies menuLevel here.
/// </summary>
public static int menuLevel2;
/// <summary>
/// Last level that got the hide-all pass. Cases 88 to 90 and levels with no case never update
/// menuLevel2. This field stops those levels from hiding every screen again each frame.
/// </summary>
public static int menuLevelOLD;
public static bool  otherMenu;
/// <summary>
/// While true, HideShowMenuOb skips both the hide-all pass and the switch. Level 7 sets it; an
/// incoming O_MenuObClones object clears it near the centre.
/// </summary>
public static bool  findMenuObClonesVar = false;
public static bool  findMenuObClones2Var = false;
public static bool  focus = false;
public static bool  tipsHave = false;
/// <summary>
/// A request to toggle fullscreen; Update consumes it on the next frame.
/// </summary>
public static bool  buttonPressed = false;
public static string language = "EN";
/// <summary>
/// Key-value store that S_Config writes to Config.plist and L_Config reads back; both use the same
/// key names.
/// </summary>
public static Hashtable configHash = new Hashtable();
public static bool moreGames;
public static float screenChangeTime;
//Config-----------
 public static float soundVolume = 0.75f;
 public static float musicVolume = 0.75f;
 public static bool  customCursor = true;
 public static bool  customCursorOLD = false;
 public static bool  fullScreen = true;
 public static bool  showTips = true;
 public static bool  resolutionValue = false;
public static int resolutionIndex = 0;
//Config-----------
 public static GameObject pivot;

private bool showBFGbanner;
public static string pathConfig;
public static string pathApplicationData;
/// <summary>
/// The shown code uses only slots 1 to 4 as profiles; an empty string marks a free slot.
/// </summary>
public static string[] playerName = { string.Empty, string.Empty, string.Empty, string.Empty,string.Empty };
public static string version;
public static string moreGames01;
/// <summary>
/// Index into playerName; it is saved as CurrentPlayerNumber and selects which player file is
/// loaded and saved.
/// </summary>
public static int currentPlayer;

//UI---------
public static string monoKok;
public static string monoUok;

//---------------------------------------------------------------------------
public static void SetPathes() {
 pathApplicationData = PathUtils.GetAppPath();
 pathConfig = PathUtils.GetPathConfig();
 if (!Directory.Exists(pathConfig)) {
  Directory.CreateDirectory(pathConfig);
 }
}
//---------------------------------------------------------------------------
public static void SetPlatform() {
 ourPlatform = 2;
 cheats = false;
}
//---------------------------------------------------------------------------
public static void SetUI() {
 monoKok = "YOUR_PRODUCT_KEY";
 monoUok = @"http://www.regnow.com/softsell/nph-softsell.cgi?item=YOUR_ITEM_ID";
 switch (ourPlatform) {
 case (1):

 break;
 }
}
//---------------------------------------------------------------------------
void Update() {
if (ObteRia.Scr.fullScreen != Screen.fullScreen) {
Debug.Log("O_Menu Update fullScreen: " + ObteRia.Scr.fullScreen +"->"+ Screen.fullScreen);
ObteRia.Scr.fullScreen = Screen.fullScreen;
StartCoroutine(ObteRia.Scr.ChangeRes(Screen.fullScreen));
}

// The coroutine gets the opposite of the current state, so one request flips fullscreen once.
if (buttonPressed) {
buttonPressed = false;
Debug.Log("O_Menu Update buttonPressed: " + !Screen.fullScreen+"->"+!Screen.fullScreen);
StartCoroutine(ObteRia.Scr.ChangeRes(!Screen.fullScreen));
}

// Runs every frame, even with no level change, because it also sets the music mode and handles
// Alt+F4 and Escape.
HideShowMenuOb(menuLevel);
} // End function Update
//---------------------------------------------------------------------------
public static void O_Cheats() {
 if (Input.GetKeyDown(KeyCode.LeftControl)) {
  O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
  Create.ScreenChange();
 }
 cheats = false;
} // End function O_Cheats
//---------------------------------------------------------------------------
void HideShowMenuOb(int menuLevel) {

 // Reset each frame. Only the cases for 86, 91, 92, 93, 95, 96, 98 and 99 set it true, and only
 // while the switch is not skipped.
 otherMenu = false;

 // Stays null where no case assigns it, for example levels 87, 91, 94, 97, 99 and 100, so Escape
 // closes nothing there.
 GameObject menuOb = null;

 if ((Input.GetKey(KeyCode.LeftAlt)) && (Input.GetKeyDown(KeyCode.F4)))
  {
  Quit();
  }

 //-----ClosedCounter--------------
 if (menuLevel > 80)
  {
  O_Audio.gameplayMusicEnable = 1;
  //<Win>
  if (menuLevel == 94 || menuLevel == 92)
   {
   if ((Time.time - O_M_LevelComplete.timeCr) < 6)
    {
    O_Audio.gameplayMusicEnable = -1;
    }
   }

  //<You Lose>
  if (menuLevel == 86 || menuLevel == 87)
   {
   if ((Time.time - O_M_YouLose.timeCr) < 6)
    {
    O_Audio.gameplayMusicEnable = -1;
    }
   }

  //<Time Is Up>
  if (menuLevel == 96 || menuLevel == 97)
   {
   if ((Time.time - O_M_TimeIsUp.timeCr) < 6)
    {
    O_Audio.gameplayMusicEnable = -1;
    }
   }

  //<Congratulations>
  if (menuLevel == 98 || menuLevel == 99)
   {
   // The congratulations screen uses a longer 14-second window and mode 2 instead of -1.
   if ((Time.time - O_M_Congratulations.timeCr) < 14)
    {
    O_Audio.gameplayMusicEnable = 2;
    }
   }
  }//if (menuLevel > 80)
else
 {
 O_Audio.gameplayMusicEnable = 0;
 }
 // Checked last, so the intro overrides every mode chosen above.
 if (O_M_Intro.introHave)
  {
  O_Audio.gameplayMusicEnable = -1;
  }
 //-----ClosedCounter------End-----

 if (menuLevel != menuLevel2) {
  if (menuLevel != menuLevelOLD) {
  if (!findMenuObClonesVar){
  menuLevelOLD = menuLevel;

  //-----Hidden---------------------------------

   //--Big------
  Utilites.HideEntity(M_Menu);
  Utilites.HideEntity(M_Options);
  Utilites.HideEntity(M_Profiles);
  Utilites.HideEntity(M_ProfDelete);
  Utilites.HideEntity(M_ProfNew);
  Utilites.HideEntity(M_Scores);
  Utilites.HideEntity(M_Help);
  Utilites.HideEntity(M_Quit);
  Utilites.HideEntity(M_Adventure);
  Utilites.HideEntity(M_Arcade);
  Utilites.HideEntity(M_GamePause);
  Utilites.HideEntity(M_NewPlayer);
  Utilites.HideEntity(M_LevelResult);
  Utilites.HideEntity(M_CongratulationsTable);
  Utilites.HideEntity(M_TimeIsUpTable);
  Utilites.HideEntity(M_YouLoseTable);
  Utilites.HideEntity(M_Relax);
  Utilites.HideEntity(M_Difficulty);
  Utilites.HideEntity(M_Extras);
  Utilites.HideEntity(M_BuyNow);
  Utilites.HideEntity(M_BuyNowELVINEX);
  Utilites.HideEntity(M_RateItNow);
  Utilites.HideEntity(M_Achievements);
  Utilites.HideEntity(M_Credits);
  Utilites.HideEntity(M_ResetGame);
  Utilites.HideEntity(M_Language);
  Utilites.HideEntity(M_LanguageConfirm);
  
  //--Big-----End-(

  //--Medium------
  if ((menuLevel != 86) && (menuLevel != 87))
   {
   Utilites.HideEntity(M_YouLose);
   }
  // M_LevelComplete is also left alone at level 81.
  if ((menuLevel != 94) && (menuLevel != 92) && (menuLevel != 81))
   {
   Utilites.HideEntity(M_LevelComplete);
   }
  if ((menuLevel != 96) && (menuLevel != 97))
   {
   Utilites.HideEntity(M_TimeIsUp);
   }
  if ((menuLevel != 98) && (menuLevel != 99))
   {
   Utilites.HideEntity(M_Congratulations);
   }
  //--Medium-----End-(

  if (menuLevel > 80) {
  gameplay.SetActiveRecursively(true);
   Utilites.HideEntity(M_BG_Border);
   Utilites.D_Particles();
  } else {
  Utilites.HideEntity(M_Console);
  Utilites.HideEntity(gameplay);
   Utilites.ShowEntity(M_BG_Border);
  }

  O_Gameplay.editor.SetActiveRecursively(false);

   } //if (!findMenuObClonesVar)


  }} // if (menuLevel != menuLevel2)

  // Each case follows one pattern. On a level's first frame, menuLevel differs from menuLevel2, so
  // the case sets menuLevel2 and shows its screen. On every frame it sets menuOb, so Escape can
  // close that screen.
  if (!findMenuObClonesVar) {

 // These three levels do nothing and never set menuLevel2.
 switch (menuLevel) {
  case 88:
  break;

  case 89:
  break;

  case 90:
  break;

 case 1:
  if (menuLevel != menuLevel2) {
   menuLevel2 = 1;
   O_M_Menu.U_M_Menu();
   Utilites.ShowMenu(M_Menu);
  O_M_Menu.U_M_Menu();
  }
  menuOb = M_Menu;
 break;
 case 2:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 2;
  Utilites.ShowMenu(M_Profiles);
  }
  menuOb = M_Profiles;
 break;
 case 3:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 3;
  Utilites.ShowMenu(M_ProfDelete);
  }
 menuOb = M_ProfDelete;
 break;
 case 4:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 4;
  Utilites.ShowMenu(M_ProfNew);
  }
 menuOb = M_ProfNew;
 break;
 case 5:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 5;
  Utilites.ShowMenu(M_Options);
  }
 menuOb = M_Options;
 break;
 case 6:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 6;
  Utilites.ShowMenu(M_Scores);
  }
 menuOb = M_Scores;
 break;
 case 7:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 7;
  Utilites.ShowMenu(M_Help);
  // Blocks further hide and switch passes until an incoming O_MenuObClones object reaches the
  // centre and clears the flag.
  findMenuObClonesVar = true;
  O_M_Help.U_M_Help();
  }
 menuOb = M_Help;
 break;
 case 8:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 8;
  Utilites.ShowMenu(M_NewPlayer);
  }
 menuOb = M_NewPlayer;
 break;
 case 9:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 9;
  Utilites.ShowMenu(M_Difficulty);
  }
 menuOb = M_Difficulty;
 break;
 case 10:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 10;
  Utilites.ShowMenu(M_Quit);
  }
 menuOb = M_Quit;
 break;
  case 11:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 11;
  Utilites.ShowMenu(M_Achievements);
  }
 menuOb = M_Achievements;
 break;
  case 12:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 12;
  Utilites.ShowMenu(M_Adventure);
  }
 menuOb = M_Adventure;
 break;
  case 14:
  if (menuLevel != menuLevel2){
  menuLevel2 = 14;
  Utilites.ShowMenu(M_Arcade);
  O_M_Arcade.U_M_Arcade();
  }
 menuOb = M_Arcade;
 break;
  case 16:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 16;
  Utilites.ShowMenu(M_Extras);
  }
 menuOb = M_Extras;
 break;
  case 17:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 17;
  Utilites.ShowMenu(M_BuyNow);
  }
 menuOb = M_BuyNow;
 break;
  case 18:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 18;
  Utilites.ShowMenu(M_RateItNow);
  }
 menuOb = M_RateItNow;
 break;
 case 19:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 19;
  Utilites.ShowMenu(M_BuyNowELVINEX);
  }
 menuOb = M_BuyNowELVINEX;
 break;
  case 20:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 20;
  Utilites.ShowMenu(M_ResetGame);
  }
 menuOb = M_ResetGame;
 break;
  case 21:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 21;
  Utilites.ShowMenu(M_Credits);
  }
 menuOb = M_Credits;
 break;
   case 25:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 25;
  Utilites.ShowMenu(M_Language);
  }
 menuOb = M_Language;
 break;
  case 26:
  if (menuLevel != menuLevel2) {
  menuLevel2 = 26;
  Utilites.ShowMenu(M_LanguageConfirm);
  }
 menuOb = M_LanguageConfirm;
 break;


 // Reached from 87 once O_M_YouLose's animation ends. Shows the animation object beside the table,
 // and the table becomes the Escape target.
 case 86:
  otherMenu = true;
 if (menuLevel != menuLevel2) {
 menuLevel2 = 86;
 Utilites.HideEntity(M_Console);
 Utilites.ShowEntity(M_YouLose);

 Utilites.ShowMenu(M_YouLoseTable);
 }
 menuOb = M_YouLoseTable;
 break;
 // Entering 87 starts the lose sound, timer and animation; menuOb stays null, so Escape does
 // nothing until the move to 86.
 case 87:
  if (menuLevel != menuLevel2) {
  O_M_YouLose.U_M_YouLose();
  menuLevel2 = 87;

  Utilites.ShowMenu(M_YouLose);
  }
 break;

  case 91:
  otherMenu = true;
  if (menuLevel != menuLevel2) {
  menuLevel2 = 91;
  Utilites.HideEntity(M_Console);

  Utilites.ShowMenu(M_GamePause);
  }
 break;

  case 92:
   O_Gameplay.shortMessages = true;
  otherMenu = true;
  if (menuLevel != menuLevel2) {
  menuLevel2 = 92;
  Utilites.HideEntity(M_Console);

  Utilites.ShowMenu(M_LevelResult);
  Utilites.ShowEntity(M_LevelComplete);
  }
   menuOb = M_LevelResult;
 break;

 case 93:
  otherMenu = true;
  if (menuLevel != menuLevel2) {
  menuLevel2 = 93;
   Utilites.HideEntity(M_Console);

  Utilites.ShowMenu(M_Relax);
  }
  menuOb = M_Relax;
 break;

 // Entering 94 starts the level-complete sequence, and O_M_LevelComplete.timeCr drives the music
 // window above.
 case 94:
  O_Gameplay.shortMessages = true;
  if (menuLevel != menuLevel2) {
   O_M_LevelComplete.U_M_LevelCompleted();
  menuLevel2 = 94;

  Utilites.ShowMenu(M_LevelComplete);
  }
 break;

 case 95:
  otherMenu = true;
  if (menuLevel != menuLevel2) {
  menuLevel2 = 95;
  Utilites.HideEntity(M_Console);
  O_M_Help.U_M_Help();
  Utilites.ShowMenu(M_Help);
  // Assigned only inside the entry block, so from the second frame at level 95 onward, Escape
  // finds menuOb null.
  menuOb = M_Help;
  }
 break;

 case 96:
  otherMenu = true;
  if (menuLevel != menuLevel2) {
  menuLevel2 = 96;
  Utilites.HideEntity(M_Console);
  Utilites.ShowEntity(M_TimeIsUp);

  Utilites.ShowMenu(M_TimeIsUpTable);
  }
 menuOb = M_TimeIsUpTable;
 break;
 // Same flow as 87: entering 97 starts the time-up sequence, whose timeCr feeds the music window
 // above.
 case 97:
  if (menuLevel != menuLevel2) {
   O_M_TimeIsUp.U_M_TimeIsUp();
   menuLevel2 = 97;
  Utilites.ShowMenu(M_TimeIsUp);
  }
 break;

  case 98:
  otherMenu = true;
  if (menuLevel != menuLevel2) {
   menuLevel2 = 98;
   Utilites.HideEntity(M_Console);
   Utilites.ShowEntity(M_Congratulations);
   Utilites.ShowMenu(M_CongratulationsTable);
  }
 menuOb = M_CongratulationsTable;
 break;

 case 99:
 otherMenu = true;
  if (menuLevel != menuLevel2) {
   O_M_Congratulations.U_M_Congratulations();
   menuLevel2 = 99;

  Utilites.ShowMenu(M_Congratulations);
  }
 break;
  // A new level is built only when arriving from a screen below 80. Example: 1 to 100 builds one,
  // but 91 to 100 reuses the current level. The console is shown and refreshed whenever it is
  // found inactive.
  case 100:
   if ((menuLevel != menuLevel2)&&(menuLevel2 < 80))
    {
    O_M_Console.globalAlpha = 1;
    Create.Level();
    }
   menuLevel2 = 100;
   if (!M_Console.active)
    {
    Utilites.ShowEntity(M_Console);
    O_M_Console.U_M_Console();
    }
  break;

} // switch (menuLevel)

} // if (!findMenuObClonesVar)

// The click time is recorded on Button, and the current screen object gets an O_Clicked message
// with "bClose".
if (Input.GetKeyDown(KeyCode.Escape)) {
 Button.timeCrMenuOb = Time.time;
 if (menuOb!=null) {
 menuOb.SendMessage("O_Clicked","bClose");
 }
}

} // End function HideShowMenuOb
//---------------------------------------------------------------------------
static bool quitAsked;
/// <summary>
/// The first quit request is cancelled so play.url can be opened outside the editor and Quit can
/// save first. Quit's own Application.Quit then fires this handler again.
/// </summary>
void OnApplicationQuit () {
 // the second pass, asked by Quit() below, lets the application quit
 if (quitAsked) {return;}
 quitAsked = true;
 Application.CancelQuit ();
 // The play.url file sits one folder above the application's data folder.
 string url = Application.dataPath + "/../play.url";
 if (System.IO.File.Exists(url) && !Application.isEditor) {
 if (Stat.isLog) {Debug.Log("Do open URL from " + url);}
 Application.OpenURL("file:///" + url);
 }
 Quit();
} // End function OnApplicationQuit
//---------------------------------------------------------------------------
public static void Quit () {
 CallNativeCode.FA_EndGame();

 S_Config();

O_M_Scores.S_Scores();

	/////////////////////////////////////////////
	// RESET TO 480 X 640 FOR WEB PREVIEW SCREEN
	/////////////////////////////////////////////
	
	PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
	PlayerPrefs.SetInt("Screenmanager Resolution Height", 480);
	PlayerPrefs.SetInt("Screenmanager Resolution Width", 640);

Application.Quit();
} // End function Quit
//---------------------------------------------------------------------------
void MenuLevel(int mL) {
menuLevel = mL;
if (menuLevel == 101) {menuLevel = 1; Utilites.ShowEntity(cursor);}
} // End function MenuLevel
//---------------------------------------------------------------------------
void Start() {
pivot = new GameObject("pivot");

useGUILayout = false;
showBFGbanner = false;
System.GC.Collect();

Camera2d = gameObject.transform.Find("Camera2d").gameObject;
// On iPhone the 2D camera is nudged slightly off the origin; other platforms keep it at 0,0.
if (Application.platform == RuntimePlatform.IPhonePlayer)
	 {Camera2d.transform.localPosition = new Vector3(-0.005f,-0.005f,10.0f);}
	 else
	 {Camera2d.transform.localPosition = new Vector3(0.0f,0.0f,10.0f);}
 
Player.SetCurrent();

menu = gameObject;
M_BG = GameObject.Find("/_Menu/M_BG");
M_BG_Border = M_BG.transform.Find("M_Ramka/borderBG").gameObject;
M_Menu = SetMenuTable("M_Menu",true);
M_Options = SetMenuTable("M_Options",false);
M_Profiles = SetMenuTable("M_Profiles",false);
M_ProfDelete = SetMenuTable("M_ProfDelete",false);
M_ProfNew = SetMenuTable("M_ProfNew",false);
M_Scores = SetMenuTable("M_Scores",false);
M_Help = SetMenuTable("M_Help",false);
M_NewPlayer = SetMenuTable("M_NewPlayer",false);
M_Console = SetMenuTable("M_Console",false);
M_GamePause = SetMenuTable("M_GamePause",false);
M_Quit = SetMenuTable("M_Quit",false);
M_Adventure = SetMenuTable("M_Adventure",false);
M_Arcade = SetMenuTable("M_Arcade",false);
M_Relax = SetMenuTable("M_Relax",false);
M_LevelResult = SetMenuTable("M_LevelResult",false);
M_LevelComplete = SetMenuTable("M_LevelComplete",false);
M_Difficulty = SetMenuTable("M_Difficulty",false);
M_TimeIsUpTable = SetMenuTable("M_TimeIsUpTable",false);
M_TimeIsUp = SetMenuTable("M_TimeIsUp",false);
M_Congratulations = SetMenuTable("M_Congratulations",false);
M_CongratulationsTable = SetMenuTable("M_CongratulationsTable",false);
M_Extras = SetMenuTable("M_Extras",false);
M_BuyNow = SetMenuTable("M_BuyNow",false);
M_BuyNowELVINEX = SetMenuTable("M_BuyNowELVINEX",false);
M_RateItNow = SetMenuTable("M_RateItNow",false);
M_Achievements = SetMenuTable("M_Achievements",false);
M_Credits = SetMenuTable("M_Credits",false);
M_ResetGame = SetMenuTable("M_ResetGame",false);
M_YouLoseTable = SetMenuTable("M_YouLoseTable",false);
M_YouLose = SetMenuTable("M_YouLose",false);
M_Language = SetMenuTable("M_Language",true);
M_LanguageConfirm = SetMenuTable("M_LanguageConfirm",true);

cursor = GameObject.Find("/_Menu/Cursor");
// Read from inside M_Console, so it must follow that assignment.
plane = M_Console.transform.Find("M_Console/piece").gameObject;
matGO = transform.Find("mat").gameObject;

gameplay = GameObject.Find("/_Gameplay");
// Gameplay starts inactive; HideShowMenuOb reactivates it on the first level above 80.
gameplay.SetActiveRecursively(false);

} // End function Start
//---------------------------------------------------------------------------
GameObject SetMenuTable(string name,bool hide) {
GameObject go = GameObject.Find("/_Menu/"+name);
go.SetActiveRecursively(hide);
return go;
} // End function SetMenuTable
//---------------------------------------------------------------------------
void Awake() {

 SetPathes();
 SetPlatform();
 L_Setting();
 L_Config();
 SetUI();
text.Load();

if (!AnyPlayerHome()) {
 switch (ourPlatform) {
 case (5):
   currentPlayer = 1;
   playerName[currentPlayer] = "Player";
   Player.CreateNew(1,"Player");
   Player.SetCurrent();
  menuLevel = 1;
 break;
 default:
   menuLevel = 8;
 break;
 }
} else {
 menuLevel = 1;
 }

} //End function Awake
//---------------------------------------------------------------------------
public static bool AnyPlayerHome() {
bool ret;
if ((playerName[1] == string.Empty)&&
    (playerName[2] == string.Empty)&&
    (playerName[3] == string.Empty)&&
    (playerName[4] == string.Empty)) {
ret = false;
} else {
ret = true;
}
return ret;
}
//---------------------------------------------------------------------------
public static void S_Config() {
 Utilites.HashSet(configHash,"Player_1",playerName[1]);
 Utilites.HashSet(configHash,"Player_2",playerName[2]);
 Utilites.HashSet(configHash,"Player_3",playerName[3]);
 Utilites.HashSet(configHash,"Player_4",playerName[4]);
 Utilites.HashSet(configHash,"Language",language);
 Utilites.HashSet(configHash,"SoundVolume",soundVolume);
 Utilites.HashSet(configHash,"MusicVolume",musicVolume);
 Utilites.HashSet(configHash,"FullScreen",fullScreen);
 Utilites.HashSet(configHash,"CustomCursor",customCursor);
 Utilites.HashSet(configHash,"ShowTips",showTips);
 Utilites.HashSet(configHash,"CurrentPlayerNumber",currentPlayer);
 Utilites.HashSet(configHash,"ResolutionValue",resolutionValue);
 Utilites.HashSet(configHash,"ResolutionIndex",resolutionIndex);

 string config = pathConfig + "/Config.plist";
 PListSerializer.SavePlistToFile(config,configHash);

 Player.GameplayToPlayer();
 Player.Save(currentPlayer);
} // End function S_Config
//---------------------------------------------------------------------------
public static void L_Config() {
 string config = pathConfig + "/Config.plist";
 if (System.IO.File.Exists(config)) {
  PListSerializer.LoadPlistFromFile(config,configHash);

  playerName[1] = (string)configHash["Player_1"];
  playerName[2] = (string)configHash["Player_2"];
  playerName[3] = (string)configHash["Player_3"];
  playerName[4] = (string)configHash["Player_4"];
  language = (string)configHash["Language"];
  currentPlayer = (int)configHash["CurrentPlayerNumber"];

  soundVolume = (float)configHash["SoundVolume"];
  musicVolume = (float)configHash["MusicVolume"];
  fullScreen = Screen.fullScreen;
  customCursor = (bool)configHash["CustomCursor"];
  showTips = (bool)configHash["ShowTips"];
  resolutionValue = (bool)configHash["ResolutionValue"];
  Player.Load(currentPlayer);
 } else {
 S_Config();
 }
} // End function L_Config
//---------------------------------------------------------------------------
void L_Setting() {

 string setting = Application.streamingAssetsPath + "/Settings.xml";
 Hashtable settHash = new Hashtable();
 if (System.IO.File.Exists(setting)) {
  PListSerializer.LoadPlistFromFile(setting, settHash);
  language = (string)settHash["Language"];

  moreGames = (bool)settHash["MoreGames"];
  moreGames01 = (string)settHash["MoreGames01"];
  version = (string)settHash["BuildVersion"];
  version = L_Version();
 } else {
  language = "EN";
 }

 cheats = false;
 payWallDisable = false;
 if (cheatsPermit) {
  cheats = false;
  payWallDisable = false;
 }
 cheats = false;
} // End function L_Setting
//---------------------------------------------------------------------------
string L_Version() {
  string ver;
  if (CallNativeCode.GetBuildVersion() != string.Empty) {
  ver = CallNativeCode.GetBuildVersion(); 
  }else{
  ver = version;
  }
  
 cheatsPermit = true;

 if (ver.Substring(0,1) == "0") {
  cheatsPermit = true;
}
 return ver;
} // End function L_Version
//---------------------------------------------------------------------------
}// End Class

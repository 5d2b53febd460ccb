/*
 * Drives the end-of-level results screen. ZeroVariable must run first, because it stores the score
 * baseline that the level score is taken from. U_M_LevelResult then fills the statistics, adds the
 * time bonus to the score and shows the episode's princess, season and level label. Each frame
 * Update swaps the relax button's highlight, turns Escape or a click into O_Clicked, advances the
 * reveal step held in level through O_Steps and animates the artifact in FX.
 */
using UnityEngine;
using System;
public class O_M_LevelResult : MonoBehaviour
{
		public static GameObject[] princess=new GameObject[8];
		public GameObject bClose;
		public static GameObject bRelax;
		public static GameObject bRelax2;
		public static GameObject textSeason;
		public static GameObject textLevel;
		public static GameObject textTopCollapse;
		public static GameObject textPiecesDestroyed;
		public static GameObject textCellsDestroyed;
		public static GameObject textBlocksDestroyed;
		public static GameObject textTimeSpent;
		public static GameObject textTimeBonus;
		public static GameObject textCoinsFound;
		public static GameObject textTotalCoins;
		public static GameObject textLevelScore;
		public static GameObject textTotalScore;
		public static GameObject artefact;
		public static GameObject artifactPivot1;
		public static GameObject artifactPivot2;
		private float artRoll;
		private float artRollD;
		private float artY;
		private float artYD;
		public static float artScale;

		//====================================================================================Variables
		public const string bCloseName="bClose";
		public const string bRelaxName="bRelax";
		private string clickedName;
		private string menuChildName="M_LevelResult/";
		/// <summary>
		/// Reveal step of O_Steps: 0 starts, 1 to 9 reveal one statistic each, 20 writes every
		/// value at once and 21 is idle.
		/// </summary>
		public static int level;
		private float levelTime;
		/// <summary>
		/// Running value of a count-up; it must be 0 when a count-up starts, and it is reset to 0
		/// when one ends.
		/// </summary>
		private float tempFloat;
		private float tempFloatD;
		//==============================================================Variables for transfer to the next level
		public   static Material artefactMat;
		public   static float topCollapse;
		public   static float piecesDestroyed;
		public   static float cellsDestroyed;
		public   static float blocksDestroyed;
		public   static float timeSpent;
		public   static float timeBonus;
		public   static float coinsFound;
		public   static float totalCoins;
		public   static float levelScore;
		public   static float totalScore;
		public   static Texture2D artefTexture;

void Update()
    {
UMenu.ButtonLight(bClose, 1);
// While the cursor picks bRelax, its alternate bRelax2 is drawn instead, as a hover highlight.
if(O_Cursor.globalPicketObject==bRelax){bRelax2.renderer.enabled=true;bRelax.renderer.enabled=false;}else{bRelax2.renderer.enabled=false;bRelax.renderer.enabled=true;}
        // Escape counts as the close button; with no click the name is empty and O_Clicked does
        // nothing.
        if(Input.GetKeyDown(KeyCode.Escape)){clickedName=bCloseName;}
        else if(O_Cursor.globalClickedObject){clickedName=O_Cursor.globalClickedObject.name;}
        else{clickedName=string.Empty;}
        O_Clicked(clickedName);
O_Steps();
FX();
    }

public static void O_Clicked(string name)
    {
switch(name){
// The first close during the reveal jumps to step 20 so that all values appear at once. A close
// after that leaves the screen and destroys the copied artifact texture two seconds later.
// Clearing the click keeps it from being handled again on the next frame.
case bCloseName:if(level<20){level=20;}else{GoNext(O_Menu.M_LevelResult);UnityEngine.Object.Destroy(artefTexture, 2);}O_Cursor.globalClickedObject=null;break;
// Relax hides the artifact, removes the level and opens the relax menu instead of the next level.
case bRelaxName:artefact.transform.localScale=new Vector3(0, 0, 0);Delete.Level();UMenu.MenuOb(O_Menu.M_LevelResult, O_Menu.M_Relax, "Up", 93);O_Cursor.globalClickedObject=null;UnityEngine.Object.Destroy(artefTexture, 2);break;
        }
    }
/// <summary>
/// Every mode ends with Delete.Level(), even a mode that no case matches. Arcade and TrophyWay
/// share the route to menu level 100, while Adventure either ends at menu level 99 or returns to
/// the adventure menu.
/// </summary>
public static void GoNext(GameObject menuGo)
    {
switch(O_Gameplay.gameMode){
case "Adventure":if(O_Gameplay.endAdventure){UMenu.MenuOb(menuGo, null, "Down", 99);O_Menu.menuLevel=99;}else{Create.ScreenChange();O_M_Adventure.U_M_Adventure();O_Menu.menu.SendMessage("MenuLevel", UP.Adventure);}break;
case "Arcade":Create.ScreenChange();O_Menu.menuLevel2=0;O_Menu.menu.SendMessage("MenuLevel", 100);break;
case "TrophyWay":Create.ScreenChange();O_Menu.menuLevel2=0;O_Menu.menu.SendMessage("MenuLevel", 100);break;
}
Delete.Level();
    }


    void FX()
    {
// The target tilt swings between -6 and 6 degrees, and artRoll follows it through
// Utilites.CurveValue.
artRollD=Mathf.Sin(Time.time*2.2f)*6;artRoll=Utilites.CurveValue(artRoll, artRollD, 2f);artefact.transform.localEulerAngles=new Vector3(0, 0, artRoll);
// Cos lies in -1..1, so the scale pulses between about 1.017 and 1.183; artScale is static, and
// U_M_LevelResult reuses its last value.
artScale=1.1f-Mathf.Cos(Time.time*1.8f)/12;artefact.transform.localScale=new Vector3(artScale, artScale, artScale);
artYD=1.1f-Mathf.Cos(Time.time*1.8f)/4;
artifactPivot2.transform.localPosition=new Vector3(0, artYD*0.6f, 0);
// Pivot 1 spins at 260 degrees per second, and its scale is set back to 1 every frame after
// U_M_LevelResult shrinks it to 0.
artifactPivot1.transform.Rotate(0, 0, 260*Time.deltaTime);artifactPivot1.transform.localScale=new Vector3(1, 1, 1);

    }
    void O_Steps()
    {
switch(level){case 0:level=1;break;
case 1:O_StepVar2(textTopCollapse, topCollapse);break;
case 2:O_StepVar2(textPiecesDestroyed, piecesDestroyed);break;
// cellsDestroyed has no reveal step of its own and first appears at step 20.
case 3:O_StepVar2(textBlocksDestroyed, blocksDestroyed);break;
case 4:O_StepVarTime2(textTimeSpent, timeSpent);break;
case 5:O_StepVar2(textTimeBonus, timeBonus);break;
case 6:O_StepVar2(textCoinsFound, coinsFound);break;
case 7:O_StepVar2(textTotalCoins, totalCoins);break;
case 8:O_StepVar(textLevelScore, levelScore);break;
case 9:O_StepVar(textTotalScore, totalScore);break;
case 10:level=20;break;//Finish

case 20://Finish
Utilites.U_Text(textTopCollapse, string.Empty+topCollapse);
Utilites.U_Text(textPiecesDestroyed, string.Empty+piecesDestroyed);
Utilites.U_Text(textCellsDestroyed, string.Empty+cellsDestroyed);
Utilites.U_Text(textBlocksDestroyed, string.Empty+blocksDestroyed);
Utilites.U_Text(textTimeSpent, TimeToHumanTime(timeSpent));
Utilites.U_Text(textTimeBonus, string.Empty+timeBonus);
Utilites.U_Text(textCoinsFound, string.Empty+coinsFound);
Utilites.U_Text(textTotalCoins, string.Empty+totalCoins);
Utilites.U_Text(textLevelScore, string.Empty+levelScore);
Utilites.U_Text(textTotalScore, string.Empty+(int)totalScore);
level=21;
break;
    }
    }
    void O_StepVar2(GameObject textObject, float destination)
    {
// Reveals the whole floored value at once, at most once every 0.2 s, then moves to the next step.
if((Time.time-levelTime)>0.2f){levelTime=Time.time;O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);Create.Sparks(textObject, 10);level=level+1;Utilites.U_Text(textObject, string.Empty+(Mathf.Floor(destination)));}
    }
    void O_StepVarTime2(GameObject textObject, float destination)
    {
if((Time.time-levelTime)>0.2f){levelTime=Time.time;string textTime=TimeToHumanTime(destination);O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);Create.Sparks(textObject, 10);level=level+1;Utilites.U_Text(textObject, textTime);}
    }
    /// <summary>
    /// Formats seconds as mm:ss: 125.7 gives min 2 and sec floor(5.7)=5, so "02:05". One-digit
    /// parts get a leading zero, and minutes above 99 keep all their digits.
    /// </summary>
    string TimeToHumanTime(float destination)
    {float min=Mathf.Floor(destination/60);float sec=Mathf.Floor(destination-min*60);
string minText=string.Empty+min;if(minText.Length==1){minText="0"+minText;}
string secText=string.Empty+sec;if(secText.Length==1){secText="0"+secText;}
return minText+":"+secText;
    }
    void O_StepVar(GameObject textObject, float destination)
    {
// Counts up by a tenth of the destination, at least 1, every 0.07 s: 250 goes 25, 50 ... 250 over
// ten ticks, and 5 goes 1 to 5 over five ticks. A destination of 0 is clamped at once and finishes
// on the first tick. The final value gets the end sound and sparks, and earlier values get a
// click.
if((Time.time-levelTime)>0.07f){levelTime=Time.time;float velocity=destination/10;if(velocity<1){velocity=1;}tempFloat=tempFloat+velocity;if(tempFloat>destination){tempFloat=destination;}int tempInt=(int)Mathf.Floor(tempFloat);string tempText=string.Empty+tempInt;
if(tempFloat==destination){O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);Create.Sparks(textObject, 10);tempFloat=0;level=level+1;}else{O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);}
Utilites.U_Text(textObject, tempText);
}
    }
    void O_StepVarTime(GameObject textObject, float destination)
    {string endTextTime;
// Same count-up as O_StepVar, shown as mm:ss, but with no time gate, so it advances on every call.
float velocity=destination/10;if(velocity<1){velocity=1;}tempFloat=tempFloat+velocity;if(tempFloat>destination){tempFloat=destination;}
float min=Mathf.Floor(tempFloat/60);float sec=Mathf.Floor(tempFloat-min*60);
string minText=string.Empty+min;if(minText.Length==1){minText="0"+minText;}
string secText=string.Empty+sec;if(secText.Length==1){secText="0"+secText;}
endTextTime=minText+":"+secText;
if(tempFloat==destination){O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);Create.Sparks(textObject, 10);tempFloat=0;level++;}else{O_Audio.soundSource.PlayOneShot(O_Audio.Piets01P);}
Utilites.U_Text(textObject, endTextTime);
    }



public static void ZeroVariable()
    {
// levelScore keeps the rounded-up score at this point as a baseline, and U_M_LevelResult later
// subtracts it to get the score earned in the level.
topCollapse=0;piecesDestroyed=0;cellsDestroyed=0;blocksDestroyed=0;timeSpent=0;timeBonus=0;coinsFound=0;totalCoins=0;levelScore=Mathf.Ceil(O_Gameplay.playerScore);totalScore=0;level=0;
Utilites.U_Text(textTopCollapse, string.Empty);
Utilites.U_Text(textPiecesDestroyed, string.Empty);
Utilites.U_Text(textCellsDestroyed, string.Empty);
Utilites.U_Text(textBlocksDestroyed, string.Empty);
Utilites.U_Text(textTimeSpent, string.Empty);
Utilites.U_Text(textTimeBonus, string.Empty);
Utilites.U_Text(textCoinsFound, string.Empty);
Utilites.U_Text(textTotalCoins, string.Empty);
Utilites.U_Text(textLevelScore, string.Empty);
Utilites.U_Text(textTotalScore, string.Empty);
    }

    
public static void U_M_LevelResult()
   {
// Object.Instantiate makes a copy, so the texture destroyed on leaving is this copy and not
// O_Level's texture.
if(O_Level.artefTexture!=null){artefTexture=(Texture2D)UnityEngine.Object.Instantiate(O_Level.artefTexture);artefactMat.mainTexture=artefTexture;}

// Each full tenth of the time bar is worth 100 points: a bar at 0.47 gives floor(4.7)*100 = 400.
timeBonus=Mathf.Floor(O_M_Console.scaleTimeBar*10)*100;
O_Gameplay.playerScore=O_Gameplay.playerScore+timeBonus;
// Example: a baseline of 1200 and a score of 1830.4 plus a bonus of 400 give 2230.4, so the total
// is 2231 and the level score is 2231-1200 = 1031.
levelScore=Mathf.Ceil(O_Gameplay.playerScore)-levelScore;totalScore=Mathf.Ceil(O_Gameplay.playerScore);
totalCoins=O_Gameplay.amountCouns;
artifactPivot1.transform.localScale=new Vector3(0, 0, 0);

bRelax2.renderer.enabled=false;bRelax.renderer.enabled=true;
artefact.transform.localScale=new Vector3(artScale, artScale, artScale);

int act=BG.episode;
// Episodes 1 to 7 keep their number; any other value uses episode 1's princess.
switch(act){case 1:act=1;break;case 2:act=2;break;case 3:act=3;break;case 4:act=4;break;case 5:act=5;break;case 6:act=6;break;case 7:act=7;break;default:act=1;break;}
for(int a=1;a<=7;a++){if(a==act){Utilites.HS_Diam(princess[a], true);princess[a].renderer.material.color=new Color(1, 1, 1, 1);}else{Utilites.HS_Diam(princess[a], false);}}
string tempText=string.Empty;
// For an episode outside 1..7 the season text stays empty, even though princess 1 is shown.
switch(BG.episode){case 1:tempText=(string)text.tips["seasonPrincessAPRIL"];break;case 2:tempText=(string)text.tips["seasonPrinceOCTOBER"];break;case 3:tempText=(string)text.tips["seasonPrincessSPRINGTIME"];break;case 4:tempText=(string)text.tips["seasonPrincessSUMMER"];break;case 5:tempText=(string)text.tips["seasonPrincessAUTUMN"];break;case 6:tempText=(string)text.tips["seasonPrinceJANUARY"];break;case 7:tempText=(string)text.tips["seasonSnowQueen"];break;}
Utilites.U_Text(textSeason, tempText);

float levelForText=0;

// Converts the overall level into a level within the episode. Arcade and TrophyWay use 20 levels
// per episode, so level 45 in episode 3 shows 45-40 = 5; any other mode shows 0.
switch(O_Gameplay.gameMode){
case "Adventure":levelForText=O_Gameplay.currentLevel-(BG.episode-1)*O_Gameplay.levelsInEpisode;break;
case "Arcade":levelForText=O_Gameplay.currentLevel-(BG.episode-1)*20;break;
case "TrophyWay":levelForText=O_Gameplay.currentLevel-(BG.episode-1)*20;break;
}
Utilites.U_Text(textLevel, (string)text.tips["textEpisode"]+BG.episode+"-"+levelForText);

    }


    void AllText()
    {
Utilites.SetText(bCloseName, gameObject, "buttonDone", null);
Utilites.SetText("textTopCollapse", gameObject, "textTopCollapse", null);
Utilites.SetText("textGemsDestroyed", gameObject, "textGemsDestroyed", null);
Utilites.SetText("textBlocksDestroyed", gameObject, "textBlocksDestroyed", null);
Utilites.SetText("textTimeSpent", gameObject, "textTimeSpent", null);
Utilites.SetText("textTimeBonus", gameObject, "textTimeBonus", null);
Utilites.SetText("textCoinsFound", gameObject, "textCoinsFound", null);
Utilites.SetText("textTotalCoins", gameObject, "textTotalCoins", null);
Utilites.SetText("textArtifact", gameObject, "textArtifact", null);
Utilites.SetText("textLevelScore", gameObject, "textLevelScore", null);
Utilites.SetText("textTotalScore", gameObject, "textTotalScore", null);
    
    }
    void Start()
    {
transform.localPosition=new Vector3(0, 0, 0);
Utilites.SetAnimDiam(gameObject);
AllText();
bClose=UMenu.SetButton(gameObject, string.Empty, bCloseName);
bRelax=UMenu.SetButton(gameObject, menuChildName, bRelaxName);
for(int a=1;a<=7;a++){princess[a]=gameObject.transform.Find(menuChildName+"Princ0"+a).gameObject;}
textLevel=gameObject.transform.Find("textEpisode").gameObject;
textSeason=gameObject.transform.Find("textSeason").gameObject;
textTopCollapse=gameObject.transform.Find("textTopCollapse2").gameObject;
textPiecesDestroyed=gameObject.transform.Find("textPiecesDestroyed2").gameObject;
textCellsDestroyed=gameObject.transform.Find("textCellsDestroyed2").gameObject;
textBlocksDestroyed=gameObject.transform.Find("textBlocksDestroyed2").gameObject;
textTimeSpent=gameObject.transform.Find("textTimeSpent2").gameObject;
textTimeBonus=gameObject.transform.Find("textTimeBonus2").gameObject;
textCoinsFound=gameObject.transform.Find("textCoinsFound2").gameObject;
textTotalCoins=gameObject.transform.Find("textTotalCoins2").gameObject;
textLevelScore=gameObject.transform.Find("textLevelScore2").gameObject;
textTotalScore=gameObject.transform.Find("textTotalScore2").gameObject;
bRelax2=gameObject.transform.Find(menuChildName+"bRelax2").gameObject;
artefact=gameObject.transform.Find(menuChildName+"artefact").gameObject;
// The artifact gets its own white Transparent/Diffuse material so that U_M_LevelResult can swap
// its texture.
artefactMat=new Material(Shader.Find("Transparent/Diffuse"));
artefactMat.color=new Color(1, 1, 1, 1);
artefact.renderer.material=artefactMat;
artifactPivot1=gameObject.transform.Find("artifactPivot1").gameObject;
artifactPivot2=gameObject.transform.Find("artifactPivot1/artifactPivot2").gameObject;
    }
}

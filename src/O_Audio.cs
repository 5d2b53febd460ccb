/*
 * Audio hub kept in static fields so any script can play sounds. Start is a coroutine that spreads
 * loading over several frames: it adds looping music AudioSources and three effect sources to this
 * object and loads clips from Resources. Each frame, Update copies O_Menu.soundVolume to the
 * effect sources and chooses a target music channel from gameplayMusicEnable. It eases each
 * channel's fade level with Utilites.CurveValue3 and starts or stops tracks as their scaled volume
 * crosses 0.02. Focus lowers the frame rate and pauses audio when focus is lost. The static Sound*
 * helpers drop repeats that come faster than a set gap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class O_Audio : MonoBehaviour {
public static GameObject M_Camera;
//music-----
public static AudioSource musicMenu;
public static AudioSource musicGPReal;
public static AudioSource musicGP1;
public static AudioSource musicGP2;
public static AudioSource musicGP3;
public static AudioSource musicGP4;
public static AudioSource victory;
//music----

public static AudioSource soundSource;
public static AudioSource soundSourceLow;
public static AudioSource soundSourceLow2;
//sounds
public static AudioClip menu_go;
public static AudioClip menu_MC;
public static AudioClip menu_MM;
public static AudioClip menu_No;
public static AudioClip Piets01D;
public static AudioClip Piets01P;
public static AudioClip BonusSc;
public static AudioClip FX_Coff;
public static AudioClip FX_Coin;
public static AudioClip demonsIceFalling;
public static AudioClip wood;
public static AudioClip fire;
public static AudioClip wind;
public static AudioClip sparksLeaf;
public static AudioClip sparksFlower;
public static AudioClip Bonus3EN;
public static AudioClip Bonus4EN;
public static AudioClip Bonus5EN;
public static AudioClip Bonus6EN;
public static AudioClip Dev01_EN;
public static AudioClip Dev01_P;
public static AudioClip Dev02_EN;
public static AudioClip Dev02_P;
public static AudioClip dev03_P_loop;
public static AudioClip Dev04_EN;
public static AudioClip Dev04_P;
public static AudioClip Dev05_EN;
public static AudioClip Dev05_P;
public static AudioClip FX_Blast;
public static AudioClip FX_CTLC;
public static AudioClip FX_PNM;
public static AudioClip bonusMana;
public static AudioClip bonusMana2;
public static AudioClip MENU_OV;
public static AudioClip Piets02D;
public static AudioClip Piets03D;
public static AudioClip Piets05D;
public static AudioClip TimeAlrm;
public static AudioClip TimeOut;
public static AudioClip iceFly;
public static AudioClip ladybug;
public static AudioClip bee;
public static AudioClip herb1;
public static AudioClip herb2;
public static AudioClip bonusSc2;
public static AudioClip fire2;
public static AudioClip blast2;
public static AudioClip beeShock;
public static AudioClip iceShock;
//sounds
public static int gameplayMusicEnable;
/// <summary>
/// Index 1–4 of the current gameplay track. It starts at 0 and is advanced by ChangeGPMusic.
/// </summary>
public static int changeGPMusicTip;
float speed;
/// <summary>
/// Each pair holds a channel's fade level and its per-frame target (0 or 1). The audible volume is
/// the fade level times O_Menu.musicVolume.
/// </summary>
float musicMenuVolume;
float musicMenuVolumeD;
float musicGP1Volume;
float musicGP1VolumeD;
float musicVicVolume;
float musicVicVolumeD;

/// <summary>
/// Time.time of the last play of each throttled sound. Each helper compares it against its own
/// minimum gap.
/// </summary>
public static float sound_Bonus5EN_Time;
public static float sound_Dev05_EN_Time;
public static float sound_Blast_Time;
public static float sound_Bonus6EN_Time;
public static float soundBonusScTime;
public static float soundDestroyIceTime;
public static float soundDestroyPieceTime;
public static float SoundDestroyBlock3Time;
public static float soundEndOfMovingTime;
public static float soundFlyObjectScoreTime;
/// <summary>
/// Written by OnApplicationFocus and, in fullscreen, by FocusFullScreen. Read by Focus.
/// </summary>
public static bool focus;
/// <summary>
/// Awake time. The menu music target stays 0 until 0.6 s after it.
/// </summary>
float timeHave;
void Update(){
	// soundSource is null until Start has passed its music-loading frames. All three effect
	// sources are created together, so one check covers them.
	if(soundSource!=null){
	soundSource.volume=O_Menu.soundVolume;
	soundSourceLow.volume=O_Menu.soundVolume;
	soundSourceLow2.volume=O_Menu.soundVolume;
	}
	//music
	speed=1;
	// Targets are reset each frame, so only the channel chosen below fades in and every other
	// channel fades toward 0.
	musicMenuVolumeD=0.0f;
	musicGP1VolumeD=0.0f;
	musicVicVolumeD=0.0f;
	switch(gameplayMusicEnable){
	case -1:	break;
	case 1:		musicGP1VolumeD=1.0f;	break;
	case 2:		musicVicVolumeD=1.0f;	break;
	// Example: if Awake ran at Time.time 2.0, menu music starts fading in only once Time.time
	// passes 2.6.
	default:	if(Time.time-timeHave>0.6f){musicMenuVolumeD=1.0f;} break;
	}
	//music
	Focus();
	{
	musicVicVolume	 = Utilites.CurveValue3 (musicVicVolume,  musicVicVolumeD,   speed);
	musicMenuVolume  = Utilites.CurveValue3 (musicMenuVolume, musicMenuVolumeD,  speed);
	musicGP1Volume	 = Utilites.CurveValue3 (musicGP1Volume,  musicGP1VolumeD,   speed);
	volVic=O_Menu.musicVolume*musicVicVolume;
	volMenu=O_Menu.musicVolume*musicMenuVolume;
	volGP=O_Menu.musicVolume*musicGP1Volume;
	// Play or Stop happens only on frames where the scaled volume changed. Below 0.02 the track is
	// stopped, so it restarts from the beginning when it fades back in.
	if(volMenu!=volMenuOLD){
	volMenuOLD=volMenu;
	if(volMenu<0.02f){if(musicMenu.isPlaying){musicMenu.Stop();}}else{if(!musicMenu.isPlaying){musicMenu.Play();}}
	}
	// The volume is written only above the threshold, because below it the track is stopped.
	if(volMenu>0.02f){musicMenu.volume=volMenu;}
	if(volVic!=volVicOLD){
	volVicOLD=volVic;
	if(volVic<0.02f){if(victory.isPlaying){victory.Stop();}}else{if(!victory.isPlaying){victory.Play();}}
	}
	if(volVic>0.02f){victory.volume=volVic;}
	if(volGP!=volGPOLD){
	volGPOLD=volGP;
	if(volGP<0.02f){if(musicGPReal.isPlaying){musicGPReal.Stop();}}else{if(!musicGPReal.isPlaying){musicGPReal.Play();}}
	}
	if(volGP>0.02f){musicGPReal.volume=volGP;}
	
	// The gameplay track gets volGP on every frame, even when it is below 0.02.
	if(musicGPReal!=null){
	musicGPReal.volume=volGP;
	}
	}
}
/// <summary>
/// Stops all four gameplay tracks and cycles changeGPMusicTip 1→2→3→4→1. For example, 4 becomes 5,
/// wraps to 1 and selects musicGP1; the initial 0 also leads to musicGP1. The new track starts at
/// once, and Update then applies the current volGP to it. Start must have loaded the tracks first.
/// </summary>
public static void ChangeGPMusic(){
musicGP1.Stop();
musicGP2.Stop();
musicGP3.Stop();
musicGP4.Stop();
changeGPMusicTip=changeGPMusicTip+1;
if(changeGPMusicTip>4){changeGPMusicTip=1;}
switch(changeGPMusicTip){
case 2: musicGPReal=musicGP2;break;
case 3: musicGPReal=musicGP3;break;
case 4: musicGPReal=musicGP4;break;
default:musicGPReal=musicGP1;break;
}
musicGPReal.Play();
}
/// <summary>
/// When focused, sets 300 fps, background running and unpaused audio. When unfocused with
/// O_Menu.menuLevel above 80, settings are left unchanged. Otherwise, outside the editor, it drops
/// to 10 fps, pauses the AudioListener and stops background running.
/// </summary>
void Focus(){
FocusFullScreen();
if(focus){
Application.targetFrameRate = 300;
Application.runInBackground=true;
AudioListener.pause=false;
}else{
	if(O_Menu.menuLevel>80){//90=in game menu
	if(O_Menu.menuLevel2==91){
	if(Time.time-O_M_Console.gamePause>0.8){
	}}}else{
		if(!Application.isEditor){
Application.targetFrameRate = 10;
AudioListener.pause=true;
Application.runInBackground=false;
		}}}
}
/// <summary>
/// Platform 3 ignores focus events, platform 5 always counts as focused, and all others take the
/// reported state.
/// </summary>
void OnApplicationFocus (bool state) {
	if(O_Menu.ourPlatform!=3){
if(O_Menu.ourPlatform==5){focus=true;}else{focus=state;}
	}
}
		/// <summary>
		/// In fullscreen (except platform 5), focus is recomputed every frame. It counts as lost
		/// when OnGUI has not run for over 1 second, and this overrides the value set by
		/// OnApplicationFocus.
		/// </summary>
		void FocusFullScreen(){
		if(Screen.fullScreen&&O_Menu.ourPlatform!=5){
	 if(Time.time - frameCountTime>1){focus=false;}else{focus=true;}
		}
		}
		float frameCountTime;
		/// <summary>
		/// Records the last time OnGUI was called, which FocusFullScreen uses as a liveness signal.
		/// </summary>
		void OnGUI () {
		frameCountTime=Time.time;
		}
/// <summary>
/// Example: calls at t = 1.00, 1.10 and 1.20 play at 1.00 and 1.20. At 1.10 only 0.10 s has passed,
/// which is not over the 0.15 s gap.
/// </summary>
public static void SoundFlyObjectScore(){
if(Time.time-soundFlyObjectScoreTime>0.15f){
soundFlyObjectScoreTime=Time.time;
soundSourceLow.PlayOneShot(FX_Coin);
}}
/// <summary>
/// This sound goes to soundSourceLow2, the lowest-priority source (256), so it is the first to be
/// cut when voices run short.
/// </summary>
public static void SoundEndOfMoving(){
if(Time.time-soundEndOfMovingTime>0.1f){
soundEndOfMovingTime=Time.time;
soundSourceLow2.PlayOneShot(Piets01P);
}}
public static void SoundDestroyPiece(){
if(Time.time-soundDestroyPieceTime>0.1f){
soundDestroyPieceTime=Time.time;
soundSourceLow.PlayOneShot(Piets01D);
}}
public static void SoundDestroyBlock3(){
	if(Time.time-SoundDestroyBlock3Time>0.1f){
		SoundDestroyBlock3Time=Time.time;
		soundSourceLow.PlayOneShot(Piets03D);
	}}
public static void Sound_Dev05_EN(){
	if(Time.time-sound_Dev05_EN_Time>0.15f){
		sound_Dev05_EN_Time=Time.time;
		soundSource.PlayOneShot(Dev05_EN);
	}}
public static void Sound_Blast(){
	if(Time.time-sound_Blast_Time>0.15f){
		sound_Blast_Time=Time.time;
		soundSource.PlayOneShot(FX_Blast);
	}}
public static void Sound_Bonus6EN(){
if(Time.time-sound_Bonus6EN_Time>0.15f){
sound_Bonus6EN_Time=Time.time;
soundSource.PlayOneShot(Bonus6EN);
}}
public static void Sound_Bonus5EN(){
if(Time.time-sound_Bonus5EN_Time>0.15f){
sound_Bonus5EN_Time=Time.time;
soundSource.PlayOneShot(Bonus5EN);
}}
/// <summary>
/// It uses a shorter 0.08 s gap than the other helpers.
/// </summary>
public static void SoundDestroyIce(){
if(Time.time-soundDestroyIceTime>0.08f){
soundDestroyIceTime=Time.time;
soundSource.PlayOneShot(Piets05D);
}}
/// <summary>
/// It uses the longest gap, 0.2 s.
/// </summary>
public static void SoundBonusSc(){
if(Time.time-soundBonusScTime>0.2f){
soundBonusScTime=Time.time;
soundSource.PlayOneShot(BonusSc);
}}
/// <summary>
/// Each yield return null ends the frame, so loading is split into steps instead of stalling one
/// frame. Update may run between steps.
/// </summary>
IEnumerator Start () {
	M_Camera=this.gameObject;
	focus=true;
	//music
	musicMenu=L_Music("menu",1);
		yield return null;
	musicGP1=L_Music("gp1",0);
		yield return null;
	musicGP2=L_Music("gp2",0);
		yield return null;
	musicGP3=L_Music("gp3",0);
		yield return null;
	musicGP4=L_Music("gp4",0);
		yield return null;
	victory=L_Music("victory",0);
		yield return null;
	// Gameplay music defaults to gp1 until ChangeGPMusic picks another track.
	musicGPReal=musicGP1;
	// In AudioSource.priority a lower number means more important: 128 for main effects, then 200
	// and 256 for the two low sources.
	soundSource=M_Camera.AddComponent<AudioSource>();
	soundSource.priority=128;
	soundSourceLow=M_Camera.AddComponent<AudioSource>();
	soundSourceLow.priority=200;
	soundSourceLow2=M_Camera.AddComponent<AudioSource>();
	soundSourceLow2.priority=256;
	//music
	//sounds
	 menu_go=Resources.Load("Audio/Sound/menu_go") as AudioClip;
	 menu_MC=Resources.Load("Audio/Sound/menu_MC") as AudioClip;
	 menu_MM=Resources.Load("Audio/Sound/menu_MM") as AudioClip;
	 menu_No=Resources.Load("Audio/Sound/No") as AudioClip;
	 Piets01D=Resources.Load("Audio/Sound/Piets01D") as AudioClip;
	 Piets01P=Resources.Load("Audio/Sound/Piets01P") as AudioClip;
	 BonusSc=Resources.Load("Audio/Sound/BonusSc") as AudioClip;
	 FX_Coff=Resources.Load("Audio/Sound/FX_Coff") as AudioClip;
	 FX_Coin=Resources.Load("Audio/Sound/FX_Coin") as AudioClip;
		yield return null;
	Bonus3EN=Resources.Load("Audio/Sound/Bonus3EN") as AudioClip;
	Bonus4EN=Resources.Load("Audio/Sound/Bonus4EN") as AudioClip;
	Bonus5EN=Resources.Load("Audio/Sound/Bonus5EN") as AudioClip;
	Bonus6EN=Resources.Load("Audio/Sound/Bonus6EN") as AudioClip;
	Dev01_EN=Resources.Load("Audio/Sound/Dev01_EN") as AudioClip;
	Dev01_P=Resources.Load("Audio/Sound/Dev01_P") as AudioClip;
	Dev02_EN=Resources.Load("Audio/Sound/Dev02_EN") as AudioClip;
	Dev02_P=Resources.Load("Audio/Sound/Dev02_P") as AudioClip;
	dev03_P_loop=Resources.Load("Audio/Sound/dev03_P_loop") as AudioClip;
	Dev04_EN=Resources.Load("Audio/Sound/Dev04_EN") as AudioClip;
	Dev04_P=Resources.Load("Audio/Sound/Dev04_P") as AudioClip;
	Dev05_EN=Resources.Load("Audio/Sound/Dev05_EN") as AudioClip;
	Dev05_P=Resources.Load("Audio/Sound/Dev05_P") as AudioClip;
	FX_Blast=Resources.Load("Audio/Sound/FX_Blast") as AudioClip;
		yield return null;
	FX_CTLC=Resources.Load("Audio/Sound/FX_CTLC") as AudioClip;
	FX_PNM=Resources.Load("Audio/Sound/FX_PNM") as AudioClip;
	bonusMana=Resources.Load("Audio/Sound/bonusMana") as AudioClip;
	bonusMana2=Resources.Load("Audio/Sound/bonusMana2") as AudioClip;
	MENU_OV=Resources.Load("Audio/Sound/MENU_OV") as AudioClip;
	Piets02D=Resources.Load("Audio/Sound/Piets02D") as AudioClip;
	Piets03D=Resources.Load("Audio/Sound/Piets03D") as AudioClip;
	Piets05D=Resources.Load("Audio/Sound/Piets05D") as AudioClip;
	TimeAlrm=Resources.Load("Audio/Sound/TimeAlrm") as AudioClip;
	TimeOut=Resources.Load("Audio/Sound/TimeOut") as AudioClip;
		yield return null;
	herb1=Resources.Load("Audio/Sound/herb1") as AudioClip;
	herb2=Resources.Load("Audio/Sound/herb2") as AudioClip;
	bonusSc2=Resources.Load("Audio/Sound/bonusSc2") as AudioClip;
	fire2=Resources.Load("Audio/Sound/fire2") as AudioClip;
	blast2=Resources.Load("Audio/Sound/blast2") as AudioClip;
	beeShock=Resources.Load("Audio/Sound/beeShock") as AudioClip;
	iceShock=Resources.Load("Audio/Sound/iceShock") as AudioClip;
		yield return null;
	sparksFlower=Resources.Load("Audio/Sound/sparksFlower") as AudioClip;
	sparksLeaf=Resources.Load("Audio/Sound/sparksLeaf") as AudioClip;
	wind=Resources.Load("Audio/Sound/wind") as AudioClip;
	ladybug=Resources.Load("Audio/Sound/ladybug") as AudioClip;
	bee=Resources.Load("Audio/Sound/bee") as AudioClip;
	fire=Resources.Load("Audio/Sound/fire") as AudioClip;
	wood=Resources.Load("Audio/Sound/wood") as AudioClip;
	demonsIceFalling=Resources.Load("Audio/Sound/demonsIceFalling") as AudioClip;
	iceFly=Resources.Load("Audio/Sound/iceFly") as AudioClip;
	//sounds
}
/// <summary>
/// Adds a looping AudioSource to M_Camera with a clip loaded from Audio/Music. Every track starts
/// at volume 0 and is not played here; Update's fade starts it.
/// </summary>
AudioSource L_Music(string name, float volume){
AudioClip clip;
AudioSource audioCo=M_Camera.AddComponent<AudioSource>();
clip=Resources.Load("Audio/Music/"+name) as AudioClip;
audioCo.clip=clip;
audioCo.loop=true;
audioCo.volume=0;
return audioCo;
}
float volMenu;
float volVic;
float volVicOLD;
float volMenuOLD;
float volGP;
float volGPOLD;
void Awake () {
timeHave=Time.time;
}
}

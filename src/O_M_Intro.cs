/*
 * Plays the game's intro as a timed state machine driven by levelBeh. Awake reads the settings,
 * the config and the localized tips. Start builds the materials, loads the two background
 * textures, hides the characters and text, and starts the looping music at zero volume. Each
 * Update then runs the current step: it cross-fades the backgrounds, grows and shrinks the
 * character sprites in turn, shows six dialogue texts, and at each prompt waits for a mouse press.
 * The skip button or the end of the last step jumps to 100, which loads _Gameplay additively, runs
 * screen transitions and then tears the intro down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class O_M_Intro : MonoBehaviour
{
	/// <summary>
	/// Used both as the child name given to UMenu.SetButton and SetText and as the case label
	/// O_Clicked matches clicked object names against.
	/// </summary>
	public const string bCloseName		= "bClose";
	public GameObject bClose;
	public GameObject borderSkip;
	public GameObject back1;
	public GameObject back1_1;
	public GameObject back2;
	public GameObject boderText;
	public GameObject ringFlowers;
	public GameObject camera2d;
	public GameObject cursor;
	
	/// <summary>
	/// Time.time when the current step began; timed steps compare Time.time - timeCr with their
	/// duration and reset it when they move on.
	/// </summary>
	private float timeCr;
	/// <summary>
	/// Set true in Start and false in cleanup step 200; static, so it can be read without a
	/// reference to this object.
	/// </summary>
	public static bool introHave;
	public Texture tex1, tex2;
	public Material mat1, mat1_1, mat2, matIntro, matRing, matRingFlowers;
	public string pathApplicationData;
	public string language;
	public Hashtable textHash, tips;	
	/// <summary>
	/// Current step: -100 before the first Update, -1 to 24 for the story, 100 to 200 for the exit,
	/// and 999 when finished, which no case matches.
	/// </summary>
	public int levelBeh;
	public float soundVolume;
	public float musicVolume;
	public float musicIntroVolume;
	/// <summary>
	/// Target volume; musicIntroVolume eases toward it each frame while levelBeh is below 110.
	/// </summary>
	public float musicIntroVolumeD;
	public static bool customCursor;
	public static AudioSource musicIntro, soundSource;

	public static AudioClip menu_MM, menu_MC;
	
	public static bool fullScreen  = false;

	//--- Scenario ---//
	public GameObject Princ01, Princ02, Princ06, Princ07, textClickAnywhere, z_text;
	//--- /Scenario ---//

	//--- Show objects ---//
	private float show_time_princ = 10f;
	/// <summary>
	/// Rates passed as the third argument of Utilites.CurveValue3: 1 for character sprites, 2 for
	/// dialogue text.
	/// </summary>
	private float show_speed_princ = 1f;
	private float show_time_dialog = 2f;
	private float show_speed_dialog = 2f;
	//--- /Show objects ---//

	//--- Shader effect ---//
	public GameObject FlySphere;
	public GameObject Snow; public GameObject Snow_Inst;
	public GameObject M_Intro_Anime;
	//--- Shader effect ---//

	Color tColor;
	/// <summary>
	/// In most steps alpha tracks whatever is fading in and alpha2 whatever is fading out; a prompt
	/// click sets both to 1.
	/// </summary>
	float val, alpha, alpha2;
	/// <summary>
	/// Adds a fixed 0.02 only while i is below limit, so it can overshoot by less than one step:
	/// 0.99 with limit 1 gives 1.01, and further calls return 1.01 unchanged.
	/// </summary>
	float changeValue (float i, float limit)
	{
		if(limit > i) 
			i += 0.02f;
		return i;
	}
	/// <summary>
	/// Same as changeValue with a step of 0.01.
	/// </summary>
	float changeValuePrinc (float i, float limit)
	{
		if(limit > i) 
			i += 0.01f;
		return i;
	}
	/// <summary>
	/// Downward counterpart: subtracts 0.02 while i is above limit, e.g. 0.01 toward 0 gives -0.01.
	/// </summary>
	float changeValueMin (float i, float limit)
	{
		if(limit < i) 
			i -= 0.02f;
		return i;
	}
	float changeValuePrincMin (float i, float limit)
	{
		if(limit < i) 
			i -= 0.01f;
		return i;
	}
	/// <summary>
	/// Runs after Awake and relies on it: SetText reads tips, and ringFlowers and back1_1 are found
	/// there.
	/// </summary>
	void Start ()
	{
		introHave = true;
		camera2d = gameObject.transform.Find("camera").gameObject;

		// The Windows player offsets the camera by -0.005 on x and y; other platforms place it at
		// the origin; both use z 20.
		if(Application.platform == RuntimePlatform.WindowsPlayer)
			camera2d.transform.localPosition = new Vector3(-0.005f, -0.005f, 20f);
		else
			camera2d.transform.localPosition = new Vector3(0f, 0f, 20f);

		// bClose must exist before matIntro is built, because matIntro borrows its texture from
		// bClose's shared material.
		bClose = UMenu.SetButton (this.gameObject, "", bCloseName);
		pathApplicationData = PathUtils.GetAppPath();
		// Each background gets its own material instance; step 200 destroys mat1, mat2, mat1_1,
		// matRingFlowers and matRing.
		mat1 = new Material(Shader.Find("Transparent/Diffuse"));
		mat2 = new Material(Shader.Find("Transparent/Diffuse"));
		mat1_1 = new Material(Shader.Find("Transparent/Diffuse"));
		matRingFlowers = new Material(Shader.Find("Transparent/Diffuse"));
		matRing = new Material(Shader.Find("Transparent/Diffuse"));
		matIntro = new Material(Shader.Find("Transparent/Diffuse"));
		matIntro.mainTexture = bClose.renderer.sharedMaterial.mainTexture;

		// Textures load synchronously here, so every background material has its texture before
		// the first frame.
		LoadTexture1();
		LoadTexture2();

		cursor = gameObject.transform.Find("Cursor").gameObject;

		borderSkip = gameObject.transform.Find("M_Intro/borderSkip").gameObject;
		back1 = gameObject.transform.Find("M_Intro/back1").gameObject;
		back2 = gameObject.transform.Find("M_Intro/back2").gameObject;
		boderText = gameObject.transform.Find("M_Intro/boderText").gameObject;

		// borderSkip, back1 and boderText share the one mat1 instance.
		borderSkip.renderer.material = mat1;
		back1.renderer.material = mat1;
		boderText.renderer.material = mat1;
		ringFlowers.renderer.material = matRingFlowers;
		back1_1.renderer.material = matRing;
		back2.renderer.material = mat2;

		// Passing a material replaces the object's shared material; the skip button gets null and
		// keeps its own.
		SetText("textClickAnywhere", this.gameObject, "textClickAnywhere", matIntro);

		SetText(bCloseName, this.gameObject, "buttonSkip", null);
		SetText("text", this.gameObject, "Intro1", matIntro);

		//--- Sound ---//
		soundSource = camera2d.AddComponent<AudioSource>();
		soundSource.volume = soundVolume;
		
		menu_MC = Resources.Load("Audio/Sound/menu_MC") as AudioClip;
		menu_MM = Resources.Load("Audio/Sound/menu_MM") as AudioClip;
		
		//--- Music ---//
		musicIntro = L_Music("gp4", 1f);
		musicIntro.volume = 0f;
		Snow = Resources.Load("Prefabs/Snow") as GameObject;
		FlySphere = gameObject.transform.Find("M_Intro/FlySphere").gameObject;
		// The snow instance sits at FlySphere's origin with its FlySnow emitter off; step -1 turns
		// it on after 2 s and step 0 turns it off. FlySphere's own mesh is hidden.
		Snow_Inst = Instantiate(Snow) as GameObject;
		Snow_Inst.transform.parent = FlySphere.transform;
		Snow_Inst.transform.localPosition = Vector3.zero;
		Snow_Inst.transform.FindChild("FlySnow").particleEmitter.emit = false;
		FlySphere.GetComponent<MeshRenderer>().enabled = false;

		M_Intro_Anime = gameObject.transform.Find("M_Intro").gameObject;
		// Stopped here so that step -1 can start "idle" after its 2-second delay.
		M_Intro_Anime.animation["idle"].speed = 1f;
		M_Intro_Anime.animation.Stop();

		Princ01 = gameObject.transform.Find("M_Intro/Princ01").gameObject;
		Princ02 = gameObject.transform.Find("M_Intro/Princ02").gameObject;
		Princ06 = gameObject.transform.Find("M_Intro/Princ06").gameObject;
		Princ07 = gameObject.transform.Find("M_Intro/Princ07").gameObject;
		
		z_text = gameObject.transform.Find("text").gameObject;
		textClickAnywhere = gameObject.transform.Find("textClickAnywhere").gameObject;
		
		// Hides the characters and all text before the first frame.
		GameObject[] masGO = new GameObject[] {Princ01, Princ02, Princ06, Princ07, 
												boderText, z_text, textClickAnywhere};
		z_initGameObjects(masGO);

		// -100 matches no case, so the first Update only runs the one-time block, which moves to
		// -1.
		levelBeh = -100;
	}
	bool matAssigned = false;
	bool mat_load_complete = false;
	void Update ()
	{
		// Runs on the first Update only: ringFlowers becomes transparent, the zero scale set in
		// Awake is restored to one, and step -1's timer starts.
		if (!matAssigned) {
			ringFlowers.renderer.sharedMaterial.color = new Color(1f,1f,1f,0f);
			matAssigned = true;
			levelBeh = -1;
			ringFlowers.transform.localScale = Vector3.one;
			back1_1.transform.localScale = Vector3.one;
			timeCr = Time.time;
		}
		
		//--- Не оригинальные сетки разрешения и полного окна ---//
		if(ObteRia.Scr.fullScreen != Screen.fullScreen) {
			ObteRia.Scr.fullScreen = Screen.fullScreen;
			StartCoroutine(ObteRia.Scr.ChangeRes(Screen.fullScreen));
		}

		// GetMouseButton is true on every frame the button is held, but only the prompt steps
		// advance, by one each. A held button therefore moves 3 to 4, and about 2 s later, once 4
		// and 5 have each run their 1 s, moves 6 to 7.
		if (Input.GetMouseButton(0)) {
			if(levelBeh == 3 || levelBeh == 6 || levelBeh == 10
			|| levelBeh == 14 || levelBeh == 18 || levelBeh == 22){
				levelBeh ++;
				timeCr = Time.time;
				alpha = 1f;
				alpha2 = 1f;
			}
		}

		switch (levelBeh) {
				
		// Four-second opening hold. alpha and alpha2 are forced to 0 and 1 each frame, ready for
		// step 0's cross-fade. On the frame timeCr resets, the later 0.5 s and 2 s checks see
		// almost no elapsed time.
		case -1:
			mat1_1.color = new Color(1f,1f,1f,0f);
			if(Time.time - timeCr > 4.0f){
				levelBeh = 0;
				timeCr = Time.time;
			}
			alpha = 0f;
			alpha2 = 1f;

			if(Time.time - timeCr > 0.5f){
				musicIntroVolumeD = musicVolume;
			}

			if(Time.time - timeCr > 2.0f){
				if(!M_Intro_Anime.animation.isPlaying){
					M_Intro_Anime.animation.Play("idle");
					Snow_Inst.transform.FindChild("FlySnow").particleEmitter.emit = true;
				}
			}
		break;

		// ringFlowers fades in as back1_1 fades out at rate 0.4 for 4 s. Then the snow stops and
		// alpha is reset for the first character.
		case 0:
			alpha = Utilites.CurveValue3(alpha, 1f, 0.4f);
			alpha2 = Utilites.CurveValue3(alpha2, 0f, 0.4f);
			Utilites.EntityMatAlpha(ringFlowers, alpha);
			Utilites.EntityMatAlpha(back1_1, alpha2);
			if(Time.time - timeCr > 4.0f){
				levelBeh = 1;
				timeCr = Time.time;
				alpha = 0f;
				Snow_Inst.transform.FindChild("FlySnow").particleEmitter.emit = false;
			}
		break;
			
		// Princ07 grows from zero scale and fades in. After 1 s the text step starts, with alpha
		// back at 0.
		case 1:
			val = Utilites.CurveValue3(Princ07.transform.localScale.x, 1f, 0.8f);
			Princ07.transform.localScale = new Vector3(val, val, val);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_princ);
			Utilites.EntityMatAlpha(Princ07, alpha);
			if(Time.time - timeCr >= 1f){
				levelBeh = 2;
				mat_load_complete = false;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		// mat_load_complete limits the material assignment to once per step; it is cleared on
		// leaving so step 3 can assign again.
		case 2:
			if(!mat_load_complete)
			{
				z_text.renderer.material = matIntro;
				boderText.renderer.material = mat1;
				mat_load_complete = true;
			}
			
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha);
			Utilites.EntityMatAlpha(boderText, alpha);
			if(Time.time - timeCr > 1f){
				levelBeh = 3;
				mat_load_complete = false;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		// A prompt step has no timer; only the mouse press handled above leaves it.
		case 3:
			if(!mat_load_complete)
			{
				textClickAnywhere.renderer.material = matIntro;
				mat_load_complete = true;
			}
			
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha);
		break;

		// Fades out the text, prompt and border from the alpha2 of 1 set by the click; Princ07
		// stays on screen.
		case 4:
			alpha2 = Utilites.CurveValue3(alpha2, 0f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha2);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
			Utilites.EntityMatAlpha(boderText, alpha2);
			if(Time.time - timeCr > 1f){
				levelBeh = 5;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		// SetText runs on every frame of this step, re-applying Intro2 and matIntro; the same
		// holds for Intro3 to Intro6 below.
		case 5:
			SetText("text", this.gameObject, "Intro2", matIntro);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha);
			Utilites.EntityMatAlpha(boderText, alpha);
			if(Time.time - timeCr > 1f){
				levelBeh = 6;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		case 6:
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha);
		break;

		// Steps 7, 11, 15 and 19 run for 2 s, fading the text and shrinking the current character.
		// alpha is not reset, so the next grow step starts from whatever value it reached.
		case 7:
			if(Time.time - timeCr > 2f){
				levelBeh = 8;
				timeCr = Time.time;
			}
			alpha2 = Utilites.CurveValue3(alpha2, 0f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha2);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
			Utilites.EntityMatAlpha(boderText, alpha2);

			val = Utilites.CurveValue3(Princ07.transform.localScale.x, 0f, show_speed_princ);
			alpha = Utilites.CurveValue3(alpha, 0f, show_speed_princ);
			Princ07.transform.localScale = new Vector3(val, val, val);
			Utilites.EntityMatAlpha(Princ07, alpha);
		break;

		// Steps 8, 12, 16 and 20 bring in the next character, in the order Princ06, Princ02,
		// Princ07, Princ01, each for 1 s.
		case 8:
			val = Utilites.CurveValue3(Princ06.transform.localScale.x, 1f, show_speed_princ);
			Princ06.transform.localScale = new Vector3(val, val, val);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_princ);
			Utilites.EntityMatAlpha(Princ06, alpha);
			if(Time.time - timeCr >= 1f){
				levelBeh = 9;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		case 9:
			SetText("text", this.gameObject, "Intro3", matIntro);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha);
			Utilites.EntityMatAlpha(boderText, alpha);
			if(Time.time - timeCr > 1f){
				levelBeh = 10;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		case 10:
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha);
		break;

		case 11:
			if(Time.time - timeCr > 2f){
				levelBeh = 12;
				timeCr = Time.time;
			}
			alpha2 = Utilites.CurveValue3(alpha2, 0f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha2);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
			Utilites.EntityMatAlpha(boderText, alpha2);
			
			val = Utilites.CurveValue3(Princ06.transform.localScale.x, 0f, show_speed_princ);
			alpha = Utilites.CurveValue3(alpha, 0f, show_speed_princ);
			Princ06.transform.localScale = new Vector3(val, val, val);
			Utilites.EntityMatAlpha(Princ06, alpha);
		break;

		case 12:
			val = Utilites.CurveValue3(Princ02.transform.localScale.x, 1f, show_speed_princ);
			Princ02.transform.localScale = new Vector3(val, val, val);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_princ);
			Utilites.EntityMatAlpha(Princ02, alpha);
			if(Time.time - timeCr >= 1f){
				levelBeh = 13;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		case 13:
			SetText("text", this.gameObject, "Intro4", matIntro);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha);
			Utilites.EntityMatAlpha(boderText, alpha);
			if(Time.time - timeCr > 1f){
				levelBeh = 14;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		case 14:
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha);
		break;

		case 15:
			if(Time.time - timeCr > 2f){
				levelBeh = 16;
				timeCr = Time.time;
			}
			alpha2 = Utilites.CurveValue3(alpha2, 0f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha2);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
			Utilites.EntityMatAlpha(boderText, alpha2);
			
			val = Utilites.CurveValue3(Princ02.transform.localScale.x, 0f, show_speed_princ);
			alpha = Utilites.CurveValue3(alpha, 0f, show_speed_princ);
			Princ02.transform.localScale = new Vector3(val, val, val);
			Utilites.EntityMatAlpha(Princ02, alpha);
		break;

		case 16:
			val = Utilites.CurveValue3(Princ07.transform.localScale.x, 1f, show_speed_princ);
			Princ07.transform.localScale = new Vector3(val, val, val);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_princ);
			Utilites.EntityMatAlpha(Princ07, alpha);
			if(Time.time - timeCr >= 1f){
				levelBeh = 17;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;
		
		case 17:
			SetText("text", this.gameObject, "Intro5", matIntro);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha);
			Utilites.EntityMatAlpha(boderText, alpha);
			if(Time.time - timeCr > 1f){
				levelBeh = 18;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		case 18:
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha);
		break;

		case 19:
			if(Time.time - timeCr > 2f){
				levelBeh = 20;
				timeCr = Time.time;
			}
			alpha2 = Utilites.CurveValue3(alpha2, 0f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha2);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
			Utilites.EntityMatAlpha(boderText, alpha2);
			
			val = Utilites.CurveValue3(Princ07.transform.localScale.x, 0f, show_speed_princ);
			alpha = Utilites.CurveValue3(alpha, 0f, show_speed_princ);
			Princ07.transform.localScale = new Vector3(val, val, val);
			Utilites.EntityMatAlpha(Princ07, alpha);
		break;

		case 20:
			val = Utilites.CurveValue3(Princ01.transform.localScale.x, 1f, show_speed_princ);
			Princ01.transform.localScale = new Vector3(val, val, val);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_princ);
			Utilites.EntityMatAlpha(Princ01, alpha);
			if(Time.time - timeCr >= 1f){
				levelBeh = 21;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;
		
		case 21:
			SetText("text", this.gameObject, "Intro6", matIntro);
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha);
			Utilites.EntityMatAlpha(boderText, alpha);
			if(Time.time - timeCr > 1f){
				levelBeh = 22;
				timeCr = Time.time;
				alpha = 0f;
			}
		break;

		case 22:
			alpha = Utilites.CurveValue3(alpha, 1f, show_speed_dialog);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha);
		break;

		// Last exit. It sets alpha to 1 and alpha2 to 0 on leaving, because step 24 reverses the
		// opening cross-fade.
		case 23:
			alpha2 = Utilites.CurveValue3(alpha2, 0f, show_speed_dialog);
			Utilites.EntityMatAlpha(z_text, alpha2);
			Utilites.EntityMatAlpha(textClickAnywhere, alpha2);
			Utilites.EntityMatAlpha(boderText, alpha2);

			val = Utilites.CurveValue3(Princ01.transform.localScale.x, 0f, show_speed_princ);
			alpha = Utilites.CurveValue3(alpha, 0f, show_speed_princ);
			Princ01.transform.localScale = new Vector3(val, val, val);
			Utilites.EntityMatAlpha(Princ01, alpha);
			if(Time.time - timeCr > 2f){
				levelBeh = 24;
				timeCr = Time.time;
				alpha = 1f;
				alpha2 = 0f;
			}
		break;

		// Opposite of step 0: ringFlowers and back2 fade out while back1_1 fades back in, for 3 s.
		case 24:
			if(Time.time - timeCr > 3.0f){
				levelBeh = 100;
				timeCr = Time.time;
			}
			alpha = Utilites.CurveValue3(alpha, 0f, 0.4f);
			alpha2 = Utilites.CurveValue3(alpha2, 1f, 0.4f);
			Utilites.EntityMatAlpha(ringFlowers, alpha);
			Utilites.EntityMatAlpha(back2, alpha);
			Utilites.EntityMatAlpha(back1_1, alpha2);
		break;

		// Reached from step 24 or from the skip button. It lasts one frame: it shows the native
		// indicator, starts the additive load, removes the cursor and sets the music target to 0.
		case 100:
			CallNativeCode.ShowIndicatorView();
			levelBeh = 105;
			timeCr = Time.time;
			StartCoroutine(LoadGame());
			Object.Destroy(cursor);
			musicIntroVolumeD = 0f;
		break;

		// After 1 s, sends StartScreenChangeAndWait with argument 1 to the components on camera2d.
		case 105:
			if(Time.time - timeCr > 1f)
			{
				timeCr = Time.time;
				camera2d.SendMessage("StartScreenChangeAndWait", 1);
				levelBeh = 110;
			}
		break;

		// After a further 0.8 s, calls Create.ScreenChange(2). From here on, the music volume is
		// no longer eased.
		case 110:
			if(Time.time - timeCr > 0.8f)
			{
				timeCr = Time.time;
				Create.ScreenChange(2);
				levelBeh = 190;
			}
		break;

		case 190:
			if(Time.time - timeCr > 0.6f)
			{
				levelBeh = 200;
			}
		break;

		// Runs once and then sets 999, so no case repeats. It destroys the loaded textures, the
		// materials and the music source, deactivates the hierarchy, switches camera2d back on and
		// destroys the whole object 2 s later.
		case 200:
			introHave = false;
			CallNativeCode.HideIndicatorView();
			Object.Destroy(tex2);
			Object.Destroy(tex1);
			Object.Destroy(mat1);
			Object.Destroy(mat2);
			Object.Destroy(mat1_1);
			Object.Destroy(matRingFlowers);
			Object.Destroy(matRing);
			Object.Destroy(musicIntro);
			gameObject.SetActiveRecursively(false);
			camera2d.active = true;
			Object.Destroy(this.gameObject, 2f);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			levelBeh = 999;
		break;
		}
		
		// The fade to zero started at step 100 gets about 1.8 s (1 s at 105, 0.8 s at 110) before
		// it stops.
		if(levelBeh < 110){	
			musicIntroVolume = Utilites.CurveValue3(musicIntroVolume, musicIntroVolumeD, 1f);
			musicIntro.volume = musicIntroVolume;
		}
		
		// Only before step 100 do the skip button highlight, the ring turn at 10 degrees per
		// second, and clicks get dispatched, so the exit sequence cannot be entered twice.
		if(levelBeh < 100) {
			UMenu.ButtonLight(bClose, 1);
			ringFlowers.transform.Rotate(0f,0f, 10f * Time.deltaTime);
			
			if(O_Cursor.globalClickedObject) {
				O_Clicked(O_Cursor.globalClickedObject.name);
			}
		}
	}
	/// <summary>
	/// Polls the additive load once per frame, then switches off the AudioListener on the intro
	/// camera.
	/// </summary>
	IEnumerator LoadGame()
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync("_Gameplay");
		while (!async.isDone) {
			yield return null;
		}
		transform.FindChild("camera").GetComponent<AudioListener>().enabled = false;
	}
	/// <summary>
	/// For bCloseName, it jumps to the exit sequence only if that has not begun, and it clears
	/// globalClickedObject in either case, so the click is handled once.
	/// </summary>
	void O_Clicked (string name)
	{
		switch(name)
		{
		case bCloseName:
			if(levelBeh < 100)
			{
				levelBeh = 100;
			}
		
				O_Cursor.globalClickedObject = null;
				break;
		}
	}

	/// <summary>
	/// Coroutine form of LoadTexture1: it fetches IntroBG1.png through WWW with a file URL and
	/// assigns it once the download yields.
	/// </summary>
	IEnumerator LoadTexture1Old()
	{
		string url = "file:///" + Application.streamingAssetsPath + "/Texture/IntroBG1.png";
		WWW www = new WWW(url);
		yield return www;
		mat1.mainTexture = www.texture;
		matRingFlowers.mainTexture = www.texture;
		tex1 = mat1.mainTexture;
	}
	
	/// <summary>
	/// Loads IntroBG1.png through FileUtils with 1024x1024 parameters and reads the result from
	/// tlp.tex. One texture serves mat1 and matRingFlowers, and tex1 keeps it for destruction at
	/// step 200.
	/// </summary>
	void LoadTexture1()
	{
		string full_path = Application.streamingAssetsPath +  "/Texture/IntroBG1.png";
		
		TextureLoadParam tlp = TextureLoadParam.Create(full_path, 1024, 1024);
		FileUtils.LoadTexture(tlp);
		
		mat1.mainTexture = tlp.tex;
		matRingFlowers.mainTexture = tlp.tex;
		
		tex1 = mat1.mainTexture;
	}

	IEnumerator LoadTexture2Old()
	{
		string url = "file:///" + Application.streamingAssetsPath + "/Texture/IntroBG2.jpg";
		WWW www = new WWW(url);
		yield return www;
		mat2.mainTexture = www.texture;
		tex2 = mat2.mainTexture;

		matRing.mainTexture = www.texture;
		mat1_1.mainTexture = tex2;
	}
	
	/// <summary>
	/// Same loader for IntroBG2.jpg; one texture is shared by mat2, matRing and mat1_1, and tex2
	/// keeps it.
	/// </summary>
	void LoadTexture2()
	{
		string full_path = Application.streamingAssetsPath +  "/Texture/IntroBG2.jpg";
		
		TextureLoadParam tlp = TextureLoadParam.Create(full_path, 1024, 1024);
		FileUtils.LoadTexture(tlp);
		
		mat2.mainTexture = tlp.tex;
		tex2 = mat2.mainTexture;
		
		matRing.mainTexture = tlp.tex;
		mat1_1.mainTexture = tex2;
	}
	
	/// <summary>
	/// Finds goName under parent and writes the tip stored under textName. A missing key yields
	/// null from the Hashtable indexer; a missing child makes the .gameObject access throw.
	/// </summary>
	private void SetText(string goName, GameObject parent, string textName, Material mat)
	{
		GameObject goText = parent.transform.Find(goName).gameObject;
		Utilites.U_Text(goText, (string) tips[textName]);
		if(mat != null) goText.renderer.sharedMaterial = mat;
	}	
	
	/// <summary>
	/// Adds a new AudioSource to camera2d on each call, looping the clip from Resources/Audio/Music
	/// at volume 0.
	/// </summary>
	AudioSource L_Music(string name, float volume)
	{
		AudioSource audioSource = camera2d.AddComponent<AudioSource>();
		
		AudioClip clip = Resources.Load("Audio/Music/" + name) as AudioClip;
		audioSource.clip = clip;
		audioSource.loop = true;
		audioSource.volume = 0f;
		audioSource.Play();
		
		return audioSource;
	}
	
	/// <summary>
	/// Unity calls Awake before Start. It reads the language, volumes and cursor setting, then
	/// loads the localized tips that Start needs.
	/// </summary>
	void Awake ()
	{
		Application.targetFrameRate = 300;
		string path = Application.streamingAssetsPath + "/Settings.xml";
		Hashtable settHash = new Hashtable();
		
		if (System.IO.File.Exists(path)) {
			PListSerializer.LoadPlistFromFile(path, settHash);
			language = (string) settHash["Language"];
		}
		else
			language = "EN";
		
		// Stores the current full-screen state in the static field.
		fullScreen = Screen.fullScreen;
		
		O_Menu.SetPlatform();
		
		path = PathUtils.GetPathConfig() + "/Config.plist";
		Hashtable configHash = new Hashtable();
		
		// The values are unboxed by direct casts, so the plist must hold a float, a float, a bool
		// and a string under these keys. A missing file gives 0.7, 0.7, true and "EN".
		if (System.IO.File.Exists(path)) {
			PListSerializer.LoadPlistFromFile(path, configHash);
			soundVolume = (float) configHash["SoundVolume"];
			musicVolume = (float) configHash["MusicVolume"];
			customCursor = (bool) configHash["CustomCursor"];
			language = (string) configHash["Language"];
			O_Menu.language = language;
		}
		else {
			soundVolume = 0.7f;
			musicVolume = 0.7f;
			customCursor = true;
			
			language = "EN";
			O_Menu.language = language;
		}	
		// Text.xml for the chosen language; its "Tips" sub-table is what SetText reads.
		path = Application.streamingAssetsPath + "/Language/" + language + "/Text.xml";
		textHash = new Hashtable();
		PListSerializer.LoadPlistFromFile(path, textHash);
		tips = (Hashtable) textHash["Tips"];

		ringFlowers = gameObject.transform.Find("M_Intro/ringFlowers").gameObject;
		back1_1 = gameObject.transform.Find("M_Intro/back1_1").gameObject;

		// Zero scale hides these two until the first Update restores them.
		ringFlowers.transform.localScale = Vector3.zero;
		back1_1.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// The four text names are made transparent through Utilites.EntityMatAlpha. Every other
	/// object, meaning the characters, gets a transparent per-object material colour and zero
	/// scale, so a grow step starts from nothing.
	/// </summary>
	void z_initGameObjects(GameObject[] masGO){	
		foreach(GameObject k in masGO){
			if(k.name == "text" || k.name == "textClickAnywhere" ||
			   k.name == "boderText" || k.name == "ringFlowers"){
				Utilites.EntityMatAlpha(k, 0f);
			}
			else{
				k.renderer.material.color = new Color(1f,1f,1f,0f);
				k.transform.localScale = new Vector3(0f, 0f, 0f);
			}
		}
	}
	
	/// <summary>
	/// Static, so it stays set across the second OnApplicationQuit call triggered by Quit.
	/// </summary>
	static bool quitAsked;
	void OnApplicationQuit()
	{
		// the second pass, asked by Quit() below, lets the application quit
		if (quitAsked) return;
		quitAsked = true;
		Application.CancelQuit();
		
		// play.url is looked for in the folder above the data folder, and only outside the editor.
		var path = Application.dataPath +  "/../play.url";
		if (System.IO.File.Exists(path) && (!Application.isEditor)) {
			if (Stat.isLog) Debug.Log("Do open URL from " + path);
			Application.OpenURL("file:///" + path);
		}
		Quit();
	}
	
	/// <summary>
	/// Writes windowed mode at 640x480 under the standalone player's screen-manager keys, then
	/// calls Application.Quit, which re-enters OnApplicationQuit.
	/// </summary>
	public static void Quit() {
		PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
		PlayerPrefs.SetInt("Screenmanager Resolution Height", 480);
		PlayerPrefs.SetInt("Screenmanager Resolution Width", 640);
		Application.Quit();
	}
}

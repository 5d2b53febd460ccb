/*
 * Drives the animated effects of one instantiated background, whose variant is given by tip. Start
 * names the object, finds the body child "BG0"+tip, caches its shared materials and per-variant
 * speeds, and for variant 8 collects the lightning frames. Update then calls FX every frame, which
 * resets material colours and runs the variant's animation step. The frame helpers share the varr
 * array as timers and counters, and the obj/obj2 arrays as 1-based frame lists filled by the
 * matching Set method, so each step method needs its Set method run first.
 */
using UnityEngine;

public class BGa:MonoBehaviour
{
	public
		int tip;

	private
		GameObject body,
					sky,
					anyObj;
	public
	Transform anyObjTr;

	private
		float 
					skyOffsetX,
					skyTime;
	public
	Texture		
					texBase,
					texSky,
					texPers;
	private
	Material
					matBase,
					matSky,
					matBaseF,
					matBaseW,
					matFlag;
	private
		float 	
					bgColor,
					skySpeed;
	public
	bool
		enabledd;
	/// <summary>
	/// Slot 0 is never filled; frames are stored from index 1 to match the numbered child names.
	/// </summary>
	private
		GameObject[]
					obj = new GameObject[20],
					obj2 = new GameObject[20];
	/// <summary>
	/// The meaning of each slot depends on the effect. In the lightning code, 1 is the last strike
	/// time, 2 the wait, 3 the first frame of the pair, 4 the phase and 5 the last step time. In
	/// the water code, 1 and 4 are timers and 2 and 3 are frame counters.
	/// </summary>
	private
		float[]
					varr = new float[20];
	private
		float
					timeFirework,
					timeFirework2,
					speedBuyNow,
					speedBuyNowD;

	private
	int levelBeh2 = 1;


	private
	float 
					speedAnim, timeLevelBeh2,
					alpha1LevelBeh2, alpha2LevelBeh2, alpha3LevelBeh2;

		
	private
		float
		alpha4LevelBeh2, alpha5LevelBeh2;

	void Update ()
	{
		FX(); 
	}

	private void FX()
	{
		// These are shared materials, so setting their colour affects every renderer that uses
		// them, not just this background.
		matBase.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
		// Variants 2 and 7 fall to default and touch only the sky, since Start caches no water,
		// flow or flag material for them.
		switch (tip)
		{
		case 1 :
			matBaseW.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			O_StopAnim();
			break;
		case 3 :
			matBaseW.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matBaseF.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			break;
		case 4 :
			matBaseW.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matBaseF.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matFlag.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			O_StopAnim();
			break;
		case 5 :
			matBaseW.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			break;
		case 6 :
			matBaseW.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			break;
		case 8 :
			O_Lightings();
			break;
		default :
			matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			break;
		}
	}

	private void O_StopAnim()
	{
		float anispeed = 0f;
		// A stopAnim of 1 freezes the idle clip; any other value restores the variant speed set in
		// Start.
		if (BG.stopAnim == 1) {anispeed = 0f;} else {anispeed = speedAnim;}
		body.animation["idle"].speed = anispeed;
	} // END O_StopAnim()

	private void O_WaterFlow01()
	{
		// Advances one frame per 0.08 s, cycling 1 to 5; the loop over 8 objects still hides
		// frames 6 to 8, so only the current frame is visible.
		if (Time.time - varr[4] > 0.08f)
		{
			varr[4] = Time.time;
			varr[3] ++;
			if (varr[3] > 5) {varr[3] = 1;}
		}
		for (int i = 1; i <= 8; i++)
		{
			if (i == varr[3]) { obj2[i].renderer.enabled = true; } else { obj2[i].renderer.enabled = false; }
		}
	} // END O_WaterFlow01()

	private void O_WaterFlow03()
	{
		// Runs two independent cycles: the flow frames step every 0.04 s and the water frames
		// every 0.08 s, and each wraps after 8.
		if (Time.time - varr[1] > 0.04f)
		{
			varr[1] = Time.time;
			varr[2] ++;
			if (varr[2] > 8) {varr[2] = 1;}
		}
		for (int i = 1; i <=8; i++)
		{
			if (i == varr[2]){ obj[i].renderer.enabled = true; } else { obj[i].renderer.enabled = false; }
		}
		if (Time.time - varr[4] > 0.08f)
		{
			varr[4] = Time.time;
			varr[3] ++;
			if (varr[3] > 8) {varr[3] = 1;}
		}
		for (int i = 1; i <= 8; i++)
		{
			if (i == varr[3]) { obj2[i].renderer.enabled = true; } else { obj2[i].renderer.enabled = false; }
		}
	} // END O_WaterFlow03()

	private void O_WaterFlow04()
	{
		if (Time.time - varr[1] > 0.04f)
		{
			varr[1] = Time.time;
			varr[2] ++;
			if (varr[2] > 8) {varr[2] = 1;}
		}
		for (int i = 1; i <=8; i++)
		{
			if (i == varr[2]){ obj[i].renderer.enabled = true; } else { obj[i].renderer.enabled = false; }
		}
		if (Time.time - varr[4] > 0.08f)
		{
			varr[4] = Time.time;
			varr[3] ++;
			// Water here has 11 frames, so it wraps after 11 while flow still wraps after 8.
			if (varr[3] > 11) {varr[3] = 1;}
		}
		for (int i = 1; i <=11; i++)
		{
			if (i == varr[3]) { obj2[i].renderer.enabled = true; } else { obj2[i].renderer.enabled = false; }
		}
	} // END O_WaterFlow04()

	private void O_WaterFlow05()
	{
		if (Time.time - varr[4] > 0.08f)
		{
			varr[4] = Time.time;
			varr[3] ++;
			if (varr[3] > 10) {varr[3] = 1;}
		}
		for (int i = 1; i <= 10; i++)
		{
			if (i == varr[3]) { obj2[i].renderer.enabled = true; } else { obj2[i].renderer.enabled = false; }
		}
	} // END O_WaterFlow05()

	private void O_WaterFlow06()
	{
		if (Time.time - varr[4] > 0.08f)
		{
			varr[4] = Time.time;
			varr[3] ++;
			if (varr[3] > 8) {varr[3] = 1;}
		}
		for (int i = 1; i <= 8; i++)
		{
			if (i == varr[3]) { obj2[i].renderer.enabled = true; } else { obj2[i].renderer.enabled = false; }
		}
	} // END O_WaterFlow06()
	private void O_Lightings()
	{
		float skyBright = 0.88f;
		// varr[2] is the random pause between strikes, 1 to 2 seconds; the first strike waits for
		// the 4 s set by SetLightnings.
		if (Time.time - varr[1] > varr[2])
		{
			varr[1] = Time.time;
			varr[2] = Random.Range(1f, 2f);
			// Integer Random.Range excludes its upper bound, so this yields 1, 3, 5 or 7. With the
			// +1 frame used later, the pair reaches at most 8; for example, 7 gives frames 7 and
			// 8.
			varr[3] = 2 * Random.Range(1, 5) - 1;
			varr[4] = 1;
			switch (Random.Range(1, 3))
			{
			case 1 :
			break;
			case 2 :
			break;
			}
		}
		// Moves one phase per 0.05 s: show frame A, hide it, show frame B, then dim the sky to
		// 0.88 and hide all eight frames.
		if (Time.time - varr[5] > 0.05f)
		{
			varr[5] = Time.time;
			switch ((int)varr[4])
			{
			case 1 : // ВКЛЮЧАЕМ 1-Й ФРЕЙМ
				obj[(int)varr[3]].renderer.enabled = true;
				varr[4] = 2;
				matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			break;
			case 2 : // ОТКЛЮЧАЕМ 1-Й ФРЕЙМ
				obj[(int)varr[3]].renderer.enabled = false;
				varr[4] = 3;
				matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			break;
			case 3 : //ВКЛЮЧАЕМ 2-Й ФРЕЙМ
				obj[(int)varr[3] + 1].renderer.enabled = true;
				varr[4] = 4;
				matSky.SetColor("_Color", new Color(1f, 1f ,1f , 1f));
			break;
			case 4 : // ОТКЛЮЧАЕМ 2-Й ФРЕЙМ И ВСЕ СТАВИМ НА ПАУЗУ
				matSky.SetColor("_Color", new Color(skyBright, skyBright ,skyBright , 1f));
				obj[(int)varr[3] + 1].renderer.enabled = false;
				for (int i = 1; i <= 8; i++)
				{
					obj[i].renderer.enabled = false;
				}
				// Gives 0 or 1. With 1 the same frame pair flashes again at once; with 0 no case
				// matches, and the sky stays dimmed until the next strike resets the phase to 1.
				varr[4] = Random.Range(0, 2);
			break;
			}
		}
	}// END O_Lightings()

	private void MakeAction(int act)
	{
	}
	private void DoFireworks()
	{
		  if(Time.time - timeFirework > timeFirework2)
		  { 
			timeFirework = Time.time;
			timeFirework2 = Random.Range(0.2f, 0.8f);
		}

	} // DoFireworks


	private void O_SkyTexture()
	{	
		// Steps at most once per 0.03 s, so at 0.0005 per step the offset grows by up to about
		// 0.017 per second.
		if (Time.time - skyTime > 0.03f)
		{
			skyTime = Time.time;
			skyOffsetX += skySpeed;
			matSky.SetTextureOffset("_MainTex", new Vector2(skyOffsetX,0));
		}
	} // O_SkyTexture

	private void SetLightnings()
	{
		varr[2] = 4;
		for (int i = 1; i <= 8; i++) 
		{
			// Paths are relative to this object, under the body child named "BG0"+tip; for tip 8
			// and i of 3 this is BG08/Lighting03.
			obj[i] = this.gameObject.transform.Find("BG0"+tip+"/Lighting0"+i).gameObject;
			obj[i].renderer.enabled = false;
		}
	} // END SetLightnings()

	private void SetWaterFlow01()
	{
		for (int i = 1; i <= 8; i++) 
		{
			obj2[i] = this.gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
			obj2[i].renderer.enabled = false;
		}
		obj2[1].renderer.enabled = true;
	} // END SetWaterFlow01()

	private void SetWaterFlow03()
	{
		for (int i = 1; i <= 8; i++) 
		{
			obj[i] = this.gameObject.transform.Find("BG0"+tip+"/Flow0"+i).gameObject;
			obj[i].renderer.enabled = false;
		}
		for (int i = 1; i <= 8; i++) 
		{
			obj2[i] = this.gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
			obj2[i].renderer.enabled = false;
		}
		obj[1].renderer.enabled = true;
		obj2[1].renderer.enabled = true;
	} // END SetWaterFlow03()

	private void SetWaterFlow04()
	{
		for (int i = 1; i <= 8; i++) 
		{
			obj[i] = this.gameObject.transform.Find("BG0"+tip+"/Flow0"+i).gameObject;
			obj[i].renderer.enabled = false;
		}
		for (int i = 1; i <= 11; i++) 
		{
			// For i of 10 and 11 the name becomes water010 and water011, because the "0" prefix is
			// fixed.
			obj2[i] = this.gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
			obj2[i].renderer.enabled = false;
		}
		obj[1].renderer.enabled = true;
		obj2[1].renderer.enabled = true;
	} // END SetWaterFlow04()

	private void SetWaterFlow05()
	{
		for (int i = 1; i <= 10; i++) 
		{
			obj2[i] = this.gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
			obj2[i].renderer.enabled = false;
		}
		obj2[1].renderer.enabled = true;
	} // END SetWaterFlow05()

	private void SetWaterFlow06()
	{
		for (int i = 1; i <= 8; i++) 
		{
			obj2[i] = this.gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
			obj2[i].renderer.enabled = false;
		}
		obj2[1].renderer.enabled = true;
	} // END SetWaterFlow06()

	void  Start ()
	{
		enabledd = false;
		bgColor = 1f;
		speedAnim = 0.4f;
		skySpeed = 0.0002f;
		speedAnim = 0.1f;

		transform.localPosition = new Vector3 (0, 0, -200);
		// Renames the instance after its variant; tip has already been assigned by BG.C_BG by the
		// time Start runs.
		name = "BG0"+tip;
		body = this.gameObject.transform.Find("BG0"+tip).gameObject;
		matSky = body.transform.Find("sky").gameObject.renderer.sharedMaterial;
		matBase = body.transform.Find("base").gameObject.renderer.sharedMaterial;
		matSky.SetColor("_Color", new Color(bgColor,bgColor,bgColor, 1f));
		matBase.SetColor("_Color", new Color(bgColor,bgColor,bgColor, 1f));
		// Variants 2 and 7 take no case and keep the defaults above: speedAnim 0.1 and skySpeed
		// 0.0002.
		switch (tip)
		{
		case 1 :
			matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			speedAnim = 0.1f;
			skySpeed = -0.0005f;
		break;
		case 3 :
			matBaseF = body.transform.Find("Flow01").gameObject.renderer.sharedMaterial;
			matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			speedAnim = 0.1f;
		break;
		case 4 :
			matBaseF = body.transform.Find("Flow01").gameObject.renderer.sharedMaterial;
			matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			matFlag = body.transform.Find("castle01/Flag01").gameObject.renderer.sharedMaterial;
			speedAnim = 0.1f;
		break;
		case 5 :
			matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			speedAnim = 0.1f;
		break;
		case 6 :
			matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			speedAnim = 0.1f;
		break;
		case 8 :
			speedAnim = 0.4f;
			skySpeed = 0.0005f;
			SetLightnings();
			matSky.SetColor("_Color", new Color(0.88f,0.88f,0.88f, 1f));
		break;
		}
		body.animation["idle"].speed = speedAnim;
		body.animation.Play();
	} //Start()


	private void SetButt(GameObject obj)
	{
	}

	private void SetMaterial(GameObject obj)
	{
		GameObject tempobj;
		// Walks the whole hierarchy depth first: children named sky get matSky, all others get
		// matBase, and each is reset to unit scale.
		foreach(Transform child in obj.transform)
		{ 
			tempobj = child.gameObject;
			if (tempobj.name == "sky")
			{tempobj.renderer.material = matSky;}
			else
			{tempobj.renderer.material = matBase;}
			tempobj.transform.localScale = new Vector3(1f,1f,1f);
			SetMaterial(tempobj);
		}
	}
} // END class BGa :MonoBehaviour

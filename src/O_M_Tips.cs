/*
 * Shows one numbered tip panel. Start chooses a picture, position and pointing arrow from tip.
 * Update runs a state machine that grows the panel, waits for a click, shrinks it and destroys it,
 * while FX animates the picture every frame. While the panel exists Update sets
 * O_Gameplay.timeFreeze each frame, and it is cleared only in the final state. Pictures come
 * either from a PNG in StreamingAssets/Texture, destroyed on close, or from the shared res.bonuses
 * or res.spells materials, which are left alone. Tips 1, 2, 3, 6 and 8 open the next tip on close
 * while menuLevel is 100.
 */
using System;
using System.Collections;
using UnityEngine;

public class O_M_Tips : MonoBehaviour
{
	
	private void Update()
	{
		O_Gameplay.timeFreeze = true;
		this.FX();
		// Leaving menu level 100 sends any state below 99 straight to shrinking; states 99 and 100
		// continue.
		if (O_Menu.menuLevel != 100 && this.levelBeh < 99)
		{
			this.levelBeh = 99;
		}
		switch (this.levelBeh)
		{
		case 0:
			// Advances once tex1 exists, or at once for tips that use a shared material and so
			// cleared removeTex.
			if (this.tex1 != null || !this.removeTex)
			{
				this.levelBeh = 10;
			}
			break;
		case 10:
			// Moves on to state 20 only when scale equals maxScale exactly; if
			// O_Menu.findMenuObClonesVar is set while growing, it skips to shrinking.
			this.scale = Utilites.CurveValue3(this.scale, this.scaleD, 1.6f * this.maxScale);
			transform.localScale = new Vector3(this.scale, this.scale, this.scale);
			if (this.scale == this.maxScale)
			{
				this.levelBeh = 20;
			}
			if (O_Menu.findMenuObClonesVar)
			{
				this.levelBeh = 99;
			}
			break;
		case 20:
			// Any click, anywhere, starts the shrink.
			if (O_Cursor.wasClick)
			{
				this.levelBeh = 99;
			}
			break;
		case 99:
			// Shrinks toward 0.01, not 0, and state 100 begins when scale equals that value.
			this.scale = Utilites.CurveValue3(this.scale, 0.01f, 3.9f);
			transform.localScale = new Vector3(this.scale, this.scale, this.scale);
			if (this.scale == 0.01f)
			{
				this.levelBeh = 100;
			}
			break;
		case 100:
			// Clears tipsHave, opens a follow-up tip if the menu is still at 100, and destroys
			// tex1 only when the panel loaded it. It then releases the time freeze and destroys
			// the material made in Start and the panel itself.
			O_Menu.tipsHave = false;
			if (O_Menu.menuLevel == 100)
			{
				this.C_Other();
			}
			if (this.removeTex)
			{
				UnityEngine.Object.Destroy(this.tex1);
			}
			O_Gameplay.timeFreeze = false;
			UnityEngine.Object.Destroy(this.mat1);
			UnityEngine.Object.Destroy(gameObject);
			break;
		}
	}
	
	/// <summary>
	/// Sways the picture by up to 4 degrees and shakes the arrow child by up to 0.08 units every
	/// frame, then for animated tips steps an atlas frame at most once every 0.04 s.
	/// </summary>
	private void FX()
	{
		float swing = Mathf.Cos(Time.time * 2.5f);
		this.plane.transform.localEulerAngles = new Vector3(0f, 0f, swing * 4f);
		swing = Mathf.Cos(Time.time * 12f);
		this.arrowChild.transform.localPosition = new Vector3(swing * 0.08f, 0f, 0f);
		switch (this.tip)
		{
		case 1:
			break;
		// Loops 16 frames: cadr 0..15 gives cells 9..24.
		case 25:
			if (Time.time - this.cadrTime > 0.04f)
			{
				this.cadrTime = Time.time;
				this.cadr += 1f;
				if (this.cadr > 15f)
				{
					this.cadr = 0f;
				}
				Utilites.SetTextureCadr(this.plane, (int)(this.cadr + 8f + 1f), true);
			}
			break;
		case 31:
			// Loops 8 frames: cadr 0..7 gives cells 25..32.
			if (Time.time - this.cadrTime > 0.04f)
			{
				this.cadrTime = Time.time;
				this.cadr += 1f;
				if (this.cadr > 7f)
				{
					this.cadr = 0f;
				}
				Utilites.SetTextureCadr(this.plane, (int)(this.cadr + 24f + 1f), true);
			}
			break;
		case 35:
			// Loops 4 frames: cadr 0..3 gives cells 5..8.
			if (Time.time - this.cadrTime > 0.04f)
			{
				this.cadrTime = Time.time;
				this.cadr += 1f;
				if (this.cadr > 3f)
				{
					this.cadr = 0f;
				}
				Utilites.SetTextureCadr(this.plane, (int)(this.cadr + 4f + 1f), true);
			}
			break;
		case 42:
			// Loops 8 frames: cadr 0..7 gives cells 33..40.
			if (Time.time - this.cadrTime > 0.04f)
			{
				this.cadrTime = Time.time;
				this.cadr += 1f;
				if (this.cadr > 7f)
				{
					this.cadr = 0f;
				}
				Utilites.SetTextureCadr(this.plane, (int)(this.cadr + 32f + 1f), true);
			}
			break;
		// Bonus tips loop 32 frames offset by cadrOffset, e.g. tip 11 with offset 96 gives cells
		// 97..128.
		case 19:
		case 21:
		case 23:
		case 11:
		case 13:
		case 15:
			if (Time.time - this.cadrTime > 0.04f)
			{
				this.cadrTime = Time.time;
				this.cadr += 1f;
				if (this.cadr > 31f)
				{
					this.cadr = 0f;
				}
				Utilites.SetTextureCadr(this.plane, (int)(this.cadr + 1f + this.cadrOffset), true);
			}
			break;
		}
	}
	
	private IEnumerator LoadPlaneTextureOld(string texName)
	{
		// Clamps tip to 0..100 with Utilites.FixValue; the switch in Start has already chosen by
		// the unclamped value, so the clamp reaches FX and C_Other.
		this.tip = (int)Utilites.FixValue(this.tip, 0f, 100f);
		string url = "file:///" + Application.streamingAssetsPath + "/Texture/" + texName + ".png";
		print("url Tips " + url);
		WWW www = new WWW(url);
		yield return www;
		this.mat1.mainTexture = www.texture;
		this.tex1 = this.mat1.mainTexture;
	}
	
	/// <summary>
	/// Reads param.tex right after FileUtils.LoadTexture returns, so tex1 is set before Start
	/// finishes and state 0 can advance on the first Update.
	/// </summary>
	private void LoadPlaneTexture(string texName)
	{
		this.tip = (int)Utilites.FixValue(this.tip, 0f, 100f);
		string filePath = Application.streamingAssetsPath + "/Texture/" + texName + ".png";
		TextureLoadParam param = TextureLoadParam.Create(filePath, 1024, 1024);
		FileUtils.LoadTexture(param);
		this.mat1.mainTexture = param.tex;
		this.tex1 = this.mat1.mainTexture;
	}
	
	private void C_Other()
	{
		// Chains 1→2→3→4, 6→7 and 8→9; every other tip ends without a follow-up.
		switch (this.tip)
		{
		case 1:
			Create.Tips(2);
			break;
		case 2:
			Create.Tips(3);
			break;
		case 3:
			Create.Tips(4);
			break;
		case 6:
			Create.Tips(7);
			break;
		case 8:
			Create.Tips(9);
			break;
		}
	}
	
	private void Start()
	{
		O_Audio.SoundBonusSc();
		// Defaults to owning the texture; the bonus and spell cases clear this so the shared
		// atlases are never destroyed.
		this.removeTex = true;
		this.textOb = gameObject.transform.Find("textOb").gameObject;
		this.chain = null;
		this.bonus = null;
		this.scale = 0f;
		// Grows from 0 toward maxScale, a public field that Start does not set.
		this.scaleD = this.maxScale;
		// The text comes from text.tips under the key "Tips" plus the number, e.g. Tips12.
		Utilites.U_Text(this.textOb, (string)text.tips["Tips" + this.tip]);
		float arrowX = 0f;
		float arrowY = 0f;
		float arrowAngle = 90f;
		bool showArrow = false;
		this.arrowParent = gameObject.transform.Find("M_Tips/arrowParent").gameObject;
		// The arrow parent's own renderer stays hidden; the child is the part FX moves.
		this.arrowParent.renderer.enabled = false;
		this.arrowChild = gameObject.transform.Find("M_Tips/arrowParent/arrowChild").gameObject;
		this.plane = gameObject.transform.Find("M_Tips/plane").gameObject;
		this.plane.transform.localPosition = new Vector3(2f, 0f, 0f);
		// Each panel gets a new Material, destroyed in state 100 even when a case replaces it on
		// the renderer.
		this.mat1 = new Material(Shader.Find("Transparent/Diffuse"));
		this.plane.renderer.material = this.mat1;
		// Each case picks the picture and, where showArrow is set, the arrow's local offset and
		// angle; globalX and globalY change only for some tips, otherwise their public values
		// stand.
		switch (this.tip)
		{
		case 1:
			this.LoadPlaneTexture("A1");
			showArrow = true;
			this.globalX = -12.18f;
			this.globalY = -7f;
			arrowX = 0f;
			arrowY = -1.53f;
			arrowAngle = -90f;
			break;
		case 2:
			this.LoadPlaneTexture("A37");
			showArrow = true;
			arrowX = 0f;
			arrowY = 1.21f;
			break;
		case 3:
			this.LoadPlaneTexture("A38");
			showArrow = true;
			arrowX = 0f;
			arrowY = -1.39f;
			arrowAngle = -90f;
			break;
		case 4:
			this.LoadPlaneTexture("A62");
			showArrow = true;
			this.globalX = -6.26f;
			this.globalY = -4.359f;
			arrowX = 1.1f;
			arrowY = 1.419f;
			arrowAngle = 90f;
			break;
		case 5:
			this.LoadPlaneTexture("A36");
			showArrow = true;
			this.globalX = -9.52f;
			this.globalY = -4.26f;
			arrowX = 1.11f;
			arrowY = -1.61f;
			arrowAngle = 180f;
			break;
		case 6:
			this.LoadPlaneTexture("A47");
			break;
		case 7:
			this.LoadPlaneTexture("A48");
			showArrow = true;
			this.globalX = -1.468f;
			this.globalY = -0.452f;
			arrowX = -1.85f;
			arrowY = -1.72f;
			arrowAngle = 198f;
			break;
		case 8:
			this.LoadPlaneTexture("A49");
			showArrow = true;
			arrowY = 1.394f;
			break;
		case 9:
			this.LoadPlaneTexture("A50");
			showArrow = true;
			this.globalX = -6.314f;
			this.globalY = -7.24f;
			arrowX = 1.272f;
			arrowY = -1.5f;
			arrowAngle = -90f;
			break;
		case 10:
			this.LoadPlaneTexture("A51");
			break;
		case 11:
			// Bonus tips put the shared res.bonuses atlas on sharedMaterial and pick a 32-frame
			// block with cadrOffset.
			this.removeTex = false;
			this.plane.renderer.sharedMaterial = res.bonuses;
			this.plane.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			this.cadrOffset = 96f;
			break;
		case 12:
			this.LoadPlaneTexture("A52");
			break;
		case 13:
			this.removeTex = false;
			this.plane.renderer.sharedMaterial = res.bonuses;
			this.plane.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			this.cadrOffset = 128f;
			break;
		case 14:
			this.LoadPlaneTexture("A53");
			break;
		case 15:
			this.removeTex = false;
			this.plane.renderer.sharedMaterial = res.bonuses;
			this.plane.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			this.cadrOffset = 160f;
			break;
		case 16:
			this.LoadPlaneTexture("A51");
			break;
		case 17:
			this.LoadPlaneTexture("A34");
			showArrow = true;
			arrowX = 1.84f;
			arrowY = -1.81f;
			arrowAngle = -90f;
			break;
		case 18:
			this.LoadPlaneTexture("A55");
			break;
		case 19:
			this.removeTex = false;
			this.plane.renderer.sharedMaterial = res.bonuses;
			this.plane.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			this.cadrOffset = 192f;
			break;
		case 20:
			this.LoadPlaneTexture("A56");
			break;
		case 21:
			this.removeTex = false;
			this.plane.renderer.sharedMaterial = res.bonuses;
			this.plane.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			this.cadrOffset = 224f;
			break;
		case 22:
			this.LoadPlaneTexture("A57");
			break;
		case 23:
			this.removeTex = false;
			this.plane.renderer.sharedMaterial = res.bonuses;
			this.plane.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			this.cadrOffset = 64f;
			break;
		case 24:
			this.LoadPlaneTexture("HO45");
			break;
		case 25:
			// Spell tips use res.spells with no offset; FX picks their frames by tip number.
			this.removeTex = false;
			this.plane.renderer.material = res.spells;
			this.plane.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			showArrow = true;
			arrowX = 4.61f;
			arrowY = -1.35f;
			arrowAngle = -90f;
			break;
		case 26:
			this.LoadPlaneTexture("A58");
			break;
		case 27:
			this.LoadPlaneTexture("HO55");
			break;
		case 28:
			this.LoadPlaneTexture("A13");
			showArrow = true;
			this.globalX = -7.36f;
			this.globalY = -7.26f;
			arrowX = 1.272f;
			arrowY = -1.5f;
			arrowAngle = -90f;
			break;
		case 29:
			this.LoadPlaneTexture("A60");
			break;
		case 30:
			this.LoadPlaneTexture("HO53");
			break;
		case 31:
			this.removeTex = false;
			this.plane.renderer.material = res.spells;
			this.plane.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			showArrow = true;
			this.globalX = -6.3f;
			this.globalY = -6.13f;
			arrowX = 2.2f;
			arrowY = -1.6f;
			arrowAngle = -90f;
			break;
		case 32:
			this.LoadPlaneTexture("HO92");
			break;
		case 33:
			this.LoadPlaneTexture("HO58");
			break;
		case 34:
			this.LoadPlaneTexture("HO48");
			break;
		case 35:
			this.removeTex = false;
			this.plane.renderer.material = res.spells;
			this.plane.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			showArrow = true;
			this.globalX = -6.3f;
			this.globalY = -6.13f;
			arrowX = 2.16f;
			arrowY = -2.91f;
			arrowAngle = 0f;
			break;
		case 36:
			this.LoadPlaneTexture("HO83");
			break;
		case 37:
			this.LoadPlaneTexture("HO35");
			break;
		case 38:
			this.LoadPlaneTexture("HO61");
			break;
		case 39:
			this.LoadPlaneTexture("HO22");
			break;
		case 40:
			this.LoadPlaneTexture("HO65");
			break;
		case 41:
			this.LoadPlaneTexture("HO88");
			break;
		case 42:
			this.removeTex = false;
			this.plane.renderer.material = res.spells;
			this.plane.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			showArrow = true;
			arrowX = 3.03f;
			arrowY = -2.14f;
			arrowAngle = -45f;
			break;
		case 43:
			this.LoadPlaneTexture("HO70");
			break;
		case 44:
			this.LoadPlaneTexture("HO74");
			break;
		case 45:
			this.LoadPlaneTexture("HO74");
			break;
		case 46:
			this.LoadPlaneTexture("HO87");
			break;
		case 47:
			this.LoadPlaneTexture("HO54");
			break;
		case 48:
			this.LoadPlaneTexture("HO91");
			break;
		case 49:
			this.LoadPlaneTexture("HO48");
			break;
		case 50:
			this.LoadPlaneTexture("HO48");
			break;
		case 51:
			this.LoadPlaneTexture("HO84");
			break;
		case 52:
			this.LoadPlaneTexture("A61");
			break;
		case 53:
			this.LoadPlaneTexture("HO77");
			break;
		case 54:
			this.LoadPlaneTexture("HO75");
			break;
		case 55:
			this.LoadPlaneTexture("HO48");
			break;
		default:
			// Any other tip, including 0 and values above 55, shows A63.
			this.LoadPlaneTexture("A63");
			break;
		}
		// The panel's z is fixed at 10 whatever the tip.
		transform.localPosition = new Vector3(this.globalX, this.globalY, 10f);
		if (showArrow)
		{
			this.arrowParent.transform.localEulerAngles = new Vector3(0f, 0f, arrowAngle);
			this.arrowParent.transform.localPosition = new Vector3(arrowX, arrowY, 0f);
		}
		else
		{
			// Tips without an arrow deactivate the whole arrow hierarchy instead of placing it.
			this.arrowParent.SetActiveRecursively(false);
		}
	}
	
	private GameObject C_Bonus(int tip, float scale)
	{
		// Passes tip as the last argument to O_Level.C_FieldObject and parents the result at a
		// fixed offset with uniform scale.
		GameObject go = O_Level.C_FieldObject(0, 0, 3, tip);
		go.transform.parent = gameObject.transform;
		go.transform.localPosition = new Vector3(2.39f, -0.05f, 0f);
		go.transform.localScale = new Vector3(scale, scale, scale);
		return go;
	}
	
	/// <summary>
	/// Set before Start; it selects the text, picture, arrow, animation and follow-up tip.
	/// </summary>
	public int tip;
	
	public float maxScale;
	
	public float globalX;
	
	public float globalY;
	
	private float scale;
	
	private float scaleD;
	
	private float cadrTime;
	
	/// <summary>
	/// Frame counter held as a float and cast to int when a cell is picked.
	/// </summary>
	private float cadr;
	
	/// <summary>
	/// First cell of a bonus tip's block, minus one.
	/// </summary>
	private float cadrOffset;
	
	/// <summary>
	/// 0 waits for a picture, 10 grows, 20 waits for a click, 99 shrinks, 100 cleans up.
	/// </summary>
	private int levelBeh;
	
	private GameObject textOb;
	
	private GameObject arrowParent;
	
	private GameObject arrowChild;
	
	private GameObject plane;
	
	private GameObject chain;
	
	private GameObject bonus;
	
	/// <summary>
	/// True when the panel loaded tex1 itself and must destroy it on close.
	/// </summary>
	private bool removeTex;
	
	public Texture tex1;
	
	public Material mat1;

	public GameObject[] princess = new GameObject[6];
}

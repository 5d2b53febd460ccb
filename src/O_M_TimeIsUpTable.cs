/*
 * Runs the time-up result panel: Start builds a close button, three princess figures and a coin,
 * and FX animates the coin and its pivots every frame. U_M_TimeIsUpTable is static and reads the
 * static princess array, so an instance's Start must have filled it first. It leaves only the
 * current episode's princess visible. Clicks arrive through O_Cursor.globalClickedObject, and the
 * close handler clears it once it has acted.
 */
using UnityEngine;

public class O_M_TimeIsUpTable : MonoBehaviour
{
	
	private void Start()
	{
		transform.localPosition = new Vector3(0f, 0f, 0f);
		Utilites.SetAnimDiam(gameObject);
		this.AllText();
		this.bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		for (int i = 1; i <= 3; i++)
		{
			// Fills slots 1 to 3; slot 0 of princess is never set.
			princess[i] = gameObject.transform.Find(this.menuChildName + "Princ0" + i).gameObject;
		}
		artifactPivot1 = gameObject.transform.Find("artifactPivot1").gameObject;
		artifactPivot2 = gameObject.transform.Find("artifactPivot1/artifactPivot2").gameObject;
		this.coin = O_Level.C_FieldObject(0, 0, 3, 101);
		this.coin.transform.parent = gameObject.transform;
		this.coin.transform.localPosition = new Vector3(0f, 1.05f, 0f);
		this.coin.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
	}
	
	private void Update()
	{
		UMenu.ButtonLight(this.bClose, 1);
		if (O_Cursor.globalClickedObject)
		{
			this.O_Clicked(O_Cursor.globalClickedObject.name);
		}
		this.FX();
	}
	
	private void O_Clicked(string name)
	{
		// Sets O_Level.timeCr, changes the screen and deletes the level, then sends menu level 100
		// to O_Menu.menu.
		if (name == bCloseName)
		{
			O_Level.timeCr = Time.time;
			Create.ScreenChange();
			Delete.Level();
			O_Menu.menuLevel2 = 0;
			O_Menu.menu.SendMessage("MenuLevel", 100);
			// Adventure and Arcade each add 10 to their own counter; any other gameMode adds
			// nothing.
			switch (O_Gameplay.gameMode)
			{
			case "Adventure":
				Player.adventureAmountCouns += 10;
				break;
			case "Arcade":
				Player.arcadeAmountCouns += 10;
				break;
			}
			O_Cursor.globalClickedObject = null;
		}
	}
	
	private void FX()
	{
		// Steps at most once every 0.04 s; cadr 0..31 maps to texture cells 33..64, e.g. 31 gives
		// 64 and the next step wraps to 0, giving 33.
		if (Time.time - this.cadrTime > 0.04f)
		{
			this.cadrTime = Time.time;
			this.cadr++;
			if (this.cadr > 31)
			{
				this.cadr = 0;
			}
			Utilites.SetTextureCadr(this.coin, this.cadr + 1 + 32, true);
		}
		// The target roll swings between -6 and +6 degrees, and artRoll is passed through
		// CurveValue toward it.
		this.artRollD = 6f * Mathf.Sin(Time.time * 2.2f);
		this.artRoll = Utilites.CurveValue(this.artRoll, this.artRollD, 2f);
		this.coin.transform.localEulerAngles = new Vector3(0f, 0f, this.artRoll);
		// Scale runs between (1.1 - 1/12) * 0.74 ≈ 0.752 and (1.1 + 1/12) * 0.74 ≈ 0.876,
		// replacing the 0.9 set in Start.
		this.artScale = (1.1f - Mathf.Cos(Time.time * 1.8f) / 12f) * 0.74f;
		this.coin.transform.localScale = new Vector3(this.artScale, this.artScale, this.artScale);
		this.artYD = 1.1f - Mathf.Cos(Time.time * 1.8f) / 4f;
		artifactPivot2.transform.localPosition = new Vector3(0f, this.artYD * 0.24f, 0f);
		// The static pivot turns 300 degrees per second scaled by deltaTime.
		artifactPivot1.transform.Rotate(0f, 0f, 300f * Time.deltaTime);
		artifactPivot1.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	public static void U_M_TimeIsUpTable()
	{
		int shown;
		// Episodes 1 to 3 select their own figure; any other episode falls back to figure 1.
		switch (BG.episode)
		{
		case 1:
			shown = 1;
			break;
		case 2:
			shown = 2;
			break;
		case 3:
			shown = 3;
			break;
		default:
			shown = 1;
			break;
		}
		for (int i = 1; i <= 3; i++)
		{
			if (i == shown)
			{
				// The chosen figure gets full alpha and the others alpha 0, alongside the HS_Diam
				// call.
				Utilites.HS_Diam(princess[i], true);
				princess[i].renderer.material.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				Utilites.HS_Diam(princess[i], false);
				princess[i].renderer.material.color = new Color(1f, 1f, 1f, 0f);
			}
		}
	}
	
	private void AllText()
	{
		Utilites.SetText(bCloseName, gameObject, "buttonTryAgain", null);
		Utilites.SetText("textTimeIsOver", gameObject, "textTimeIsOver", null);
	}
	
	public const string bCloseName = "bClose";
	
	public GameObject bClose;
	
	public GameObject text;
	
	public GameObject coin;
	
	private string clickedName;
	
	/// <summary>
	/// Static, so a later instance's Start replaces the pivots that FX moves.
	/// </summary>
	public static GameObject artifactPivot1;
	
	public static GameObject artifactPivot2;
	
	private float cadrTime;
	
	private int cadr;
	
	private float artRollD;
	
	private float artRoll;
	
	private float artScale;
	
	private float artYD;
	
	private string menuChildName = "M_TimeIsUpTable/";

	public static GameObject[] princess = new GameObject[4];
}

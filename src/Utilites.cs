/*
 * Static helpers shared by menus and pieces: easing toward a target, sprite-sheet frames,
 * localized text, and alpha and visibility changes. Several of them recurse over every child, so
 * they reach a whole hierarchy.
 */
using UnityEngine;
using System.Collections;

public class Utilites
{
	/// <summary>
	/// Eases like CurveValue but snaps to the target once within 0.01, so equality tests such as
	/// O_HO_Flower's can succeed.
	/// </summary>
	public static float CurveValue3(float value, float target, float speed)
	{
		float result = CurveValue(value, target, speed);
		if (Mathf.Abs(target - result) < 0.01f) return target;
		return result;
	}

	public static float CurveValue(float value, float target, float speed)
	{
		// Each frame closes a share of the gap, speed times delta time times 3, capped at 1. At
		// speed 2 and 60 fps that share is 0.1, so 10 toward 19 goes to 10.9.
		return value + (target - value) * Mathf.Min(1f, speed * Time.deltaTime * 3f);
	}

	public static float FixValue(float v, float min, float max)
	{
		return Mathf.Clamp(v, min, max);
	}

	//----- frame cadr (1-based) of an n x n sprite sheet, rows from the top
	public static void SetTextureCadr(GameObject go, int cadr)
	{
		SetCadr(go, cadr, 4);
	}

	public static void SetTextureCadr(GameObject go, int cadr, bool big)
	{
		SetCadr(go, cadr, big ? 16 : 4);
	}

	static void SetCadr(GameObject go, int cadr, int n)
	{
		int c = cadr - 1;
		float size = 1f / n;
		// Reading material gives the renderer its own copy, so one object's frame change leaves
		// the others on the shared material alone.
		Material m = go.renderer.material;
		m.mainTextureScale = new Vector2(size, size);
		// Example with n = 4 and cadr = 6: c is 5, giving column 1 and row 1, so the offset is
		// (0.25, 0.5) and the scale 0.25.
		m.mainTextureOffset = new Vector2((c % n) * size, 1f - (c / n + 1) * size);
	}

	public static void U_Text(GameObject go, string s)
	{
		go.GetComponent<TextMesh>().text = s;
	}

	public static void SetText(string name, GameObject parent, string key)
	{
		SetText(name, parent, key, null);
	}

	public static void SetText(string name, GameObject parent, string key, Material mat)
	{
		GameObject go = parent.transform.Find(name).gameObject;
		// The label is looked up in text.tips by key. A LanguageSwitch is added and listed only
		// once per object, and it keeps the latest key.
		U_Text(go, (string)text.tips[key]);
		if (mat != null) go.renderer.sharedMaterial = mat;
		LanguageSwitch ls = go.GetComponent<LanguageSwitch>();
		if (ls == null)
		{
			ls = go.AddComponent<LanguageSwitch>();
			O_M_Language.textObList.Add(ls);
		}
		ls.textName = key;
	}

	public static void SetAnimDiam(GameObject menu)
	{
		foreach (Transform child in menu.transform)
		{
			GameObject go = child.gameObject;
			// diamL children get tip 1 and diamR children -1; the recursion covers grandchildren
			// as well.
			if (go.name.StartsWith("diamL")) go.AddComponent<FX_MenuDiam>().tip = 1;
			if (go.name.StartsWith("diamR")) go.AddComponent<FX_MenuDiam>().tip = -1;
			SetAnimDiam(go);
		}
	}

	public static void EntityMatAlpha(GameObject go, float alpha)
	{
		Color c = go.renderer.material.color;
		c.a = alpha;
		// Color is a struct, so it is read, changed and then written back.
		go.renderer.material.color = c;
	}

	public static void EntityAlpha(GameObject go, float alpha)
	{
		// Objects without a renderer are skipped, but their children are still visited.
		if (go.renderer) EntityMatAlpha(go, alpha);
		foreach (Transform child in go.transform)
			EntityAlpha(child.gameObject, alpha);
	}

	public static void EntityColor(GameObject go, float r, float g, float b, float a)
	{
		go.renderer.material.color = new Color(r, g, b, a);
	}

	public static void HideEntity(GameObject go)
	{
		if (go != null) go.SetActiveRecursively(false);
	}

	public static void ShowEntity(GameObject go)
	{
		if (go != null) go.SetActiveRecursively(true);
	}

	//----- shows the menu and removes the clone that slid in
	public static void ShowMenu(GameObject go)
	{
		ShowEntity(go);
		if (O_Menu.menuClone != null) Object.Destroy(O_Menu.menuClone);
		O_Menu.menuClone = null;
	}

	//----- the menu's leftover effects when play starts
	public static void D_Particles()
	{
		foreach (O_Blast blast in Object.FindObjectsOfType(typeof(O_Blast)))
			Object.Destroy(blast.gameObject);
	}

	public static void HS_Diam(GameObject go, bool show)
	{
		if (go != null) go.renderer.enabled = show;
	}

	public static void HS_Button(GameObject go, bool show)
	{
		HS_Diam(go, show);
		// Also turns the BoxCollider off, so the cursor's raycast no longer picks the button.
		if (go != null) go.GetComponent<BoxCollider>().enabled = show;
	}

	public static void DestroyComponents(GameObject go, string typeName)
	{
		Component c = go.GetComponent(typeName);
		if (c != null) Object.Destroy(c);
		foreach (Transform child in go.transform)
			DestroyComponents(child.gameObject, typeName);
	}

	public static void HashSet(Hashtable h, string key, object value)
	{
		h[key] = value;
	}

	public static float DistanceZ(GameObject a, GameObject b)
	{
		Vector3 d = a.transform.position - b.transform.position;
		// Measures in the x-y plane only and ignores z: (0, 0, 5) to (3, 4, 0) gives 5.
		return Mathf.Sqrt(d.x * d.x + d.y * d.y);
	}
}

/*
 * Holds the level's shared statics, among them three 12 by 12 grids, and builds field objects from
 * the bonus sheet.
 */
using UnityEngine;

public class O_Level : MonoBehaviour {
	public static int[,] fieldDim = new int[12, 12];
	public static int[,] fieldDim2 = new int[12, 12];
	public static int[,] fieldDim3 = new int[12, 12];
	public static Transform levelTransform;
	public static float globalAlpha = 1;
	public static float pieceBlastActivated;
	public static float bonusActivatedTime;
	public static float timeCr;
	public static float calcNoMovedTime2;
	public static bool calcNoMovedLaunch;
	public static Texture2D artefTexture;
	public static Texture2D demonTexture;

	public static GameObject C_FieldObject(int ix, int iy, float z, int tip) {
		GameObject go = (GameObject)Instantiate(res.plane);
		go.name = "fieldObject";
		go.renderer.sharedMaterial = res.bonuses;
		if (tip >= 100) {
			// Tips from 100 up step 32 frames on the 16 by 16 sheet: tip 101 gives frame 33, the
			// start of the third row.
			Utilites.SetTextureCadr(go, (tip - 100) * 32 + 1, true);
		}
		// Cell (1, 1) sits at the origin; cell (3, 2) goes to (-2, -1, z).
		go.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), z);
		go.SetActiveRecursively(true);
		return go;
	}
}

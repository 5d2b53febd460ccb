/*
 * Static shared state for the first mini game: arrays of butterflies, objects, textures and
 * materials that start empty, plus single objects and break timing.
 */
using UnityEngine;

public class O_MiniGame1 : MonoBehaviour {
	public static bool breakstab;
	public static float startbreakstab;
	public static GameObject[] butterflies = new GameObject[0];
	public static GameObject[] objects = new GameObject[0];
	public static Texture2D[] textures = new Texture2D[0];
	public static Material[] materials = new Material[0];
	public static GameObject plane, butterfly, butterflyTarget;
	public static Texture2D tex, tex1, tex2;
	public static Material mater, mater2;
}

/*
 * Static shared state for the second mini game: arrays of flowers, objects, textures and materials
 * that start empty, plus single objects.
 */
using UnityEngine;

public class O_MiniGame2 : MonoBehaviour {
	public static GameObject[] flowers = new GameObject[0];
	public static GameObject[] objects = new GameObject[0];
	public static Texture2D[] textures = new Texture2D[0];
	public static Material[] materials = new Material[0];
	public static GameObject flower, flowerTarget, plane;
	public static Texture2D tex, tex2;
	public static Material mater, mater2;
}

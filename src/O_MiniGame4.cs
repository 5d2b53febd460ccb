using UnityEngine;

/// <summary>
/// Static shared state for the fourth mini game: arrays of textures, materials, flowers and shields
/// that start empty, plus single objects.
/// </summary>
public class O_MiniGame4 : MonoBehaviour {
	public static Texture2D[] textures = new Texture2D[0];
	public static Material[] materials = new Material[0];
	public static GameObject[] flowers_obj = new GameObject[0];
	public static GameObject[] shields = new GameObject[0];
	public static GameObject soldier1, soldier2, soldier3, soldier4;
	public static GameObject bita, fireball, smoky, bug;
}

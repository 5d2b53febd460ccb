using UnityEngine;

/// <summary>
/// Static shared state for the fifth mini game: materials, bee textures and lives in arrays that
/// start empty.
/// </summary>
public class O_MiniGame5 : MonoBehaviour {
	public static Material[] materials = new Material[0];
	public static Texture2D[] textures_bee = new Texture2D[0];
	public static Material[] materials_bee = new Material[0];
	public static GameObject[] life = new GameObject[0];
	public static GameObject bee_plane, honey;
	public static Material mat_bee;
}

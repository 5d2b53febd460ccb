using UnityEngine;

/// <summary>
/// Static shared state for the sixth mini game: frozen objects, materials and single objects.
/// </summary>
public class O_MiniGame6 : MonoBehaviour {
	public static GameObject[] freeze_obj = new GameObject[0];
	public static Component snow_comp;
	public static Material mat_generator, mat_ice;
	public static GameObject princ, snowflake, trail, plane;
}

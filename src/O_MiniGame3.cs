using UnityEngine;

/// <summary>
/// Static shared state for the third mini game: two arrays that start empty and one object.
/// </summary>
public class O_MiniGame3 : MonoBehaviour {
	public static GameObject[] Clevers = new GameObject[0];
	public static GameObject[] Objects = new GameObject[0];
	public static GameObject clever;
}

using UnityEngine;
public class Button : MonoBehaviour {
	
	public GameObject parent;
	public static float timeCrMenuOb;
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown()
	{
	}
	
	void Start()
	{
	}


} // END class Button : MonoBehaviour

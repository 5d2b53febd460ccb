/*
 * Removes its game object about one second after Start, detaching children first.
 */
using UnityEngine;
public class O_Blast : MonoBehaviour {
	public float timeCreated;
	public float timeLife;
	void Update () {
		timeLife=Time.time-timeCreated;
		if(timeLife>1.0f){
transform.DetachChildren ();
Destroy(gameObject);
		}
	}
	void Start () {
		timeCreated=Time.time;
	}
}

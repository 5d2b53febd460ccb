/*
 * Spins this object about its own Z axis at tip × 20 degrees per second.
 */
using UnityEngine;
public class FX_MenuDiam : MonoBehaviour {
	public int tip;
	private Transform goTr;
	void Update () {
		goTr.Rotate (0, 0, tip * 20 * Time.deltaTime);
	}
	void Start () {
		goTr = gameObject.transform;
	}
}

/*
 * A flower kept at zero size until levelBeh turns 0, then eased up to scale2.
 */
using UnityEngine;

public class O_HO_Flower : MonoBehaviour {
	public int tip;
	public float scale2;
	public int levelBeh = 1;
	float scale;

	void Update() {
		switch (levelBeh) {
			case 0:
				// bloom: its hidden object was found
				scale = Utilites.CurveValue3(scale, scale2, 2f);
				transform.localScale = new Vector3(scale, scale, scale);
				// CurveValue3 snaps onto scale2 once near, so this equality is reached.
				if (scale == scale2) levelBeh = 2;
				break;
			case 1:
				// waits hidden
				transform.localScale = new Vector3(0, 0, 0);
				break;
		}
	}
}

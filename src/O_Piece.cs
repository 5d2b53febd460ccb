/*
 * A field piece at grid cell (ix, iy) with type tip, reacting to damage codes. A code either
 * destroys it, sets it burning or changes its type, and fieldDim2 is kept in step each time.
 */
using UnityEngine;

public class O_Piece : MonoBehaviour {
	public int ix;
	public int iy;
	public int tip;

	void ApplyDamage(int code) {
		switch (code) {
			case 1001:
			case 5000:
				O_Level.fieldDim2[ix, iy] = 0;
				O_Audio.SoundDestroyPiece();
				Create.Sparks(gameObject, 0);
				Destroy(gameObject);
				break;
			case 6000:
				Burn();
				break;
			default:
				// Codes 2001 to 2999 turn the piece into type code - 2000: for example, 2005 gives
				// tip 5, frame 5 of the 16 by 16 sheet.
				if (code > 2000 && code < 3000) {
					tip = code - 2000;
					O_Level.fieldDim2[ix, iy] = tip;
					Utilites.SetTextureCadr(gameObject, tip, true);
				}
				break;
		}
	}

	// the cell stays held (fieldDim3) until O_BurningingPiece has burnt out
	void Burn() {
		GameObject go = (GameObject)Instantiate(res.plane);
		go.name = "burningPiece";
		go.transform.parent = O_Level.levelTransform;
		go.transform.localPosition = transform.localPosition;
		O_BurningingPiece fire = go.AddComponent<O_BurningingPiece>();
		fire.ix = ix;
		fire.iy = iy;
		go.SetActiveRecursively(true);
		O_Level.fieldDim3[ix, iy] = 1;
		O_Level.fieldDim2[ix, iy] = 0;
		Destroy(gameObject);
	}
}

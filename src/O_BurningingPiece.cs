/*
 * Shows a short-lived fire sprite that swells from 0.6 toward 1.5, switches at 1.2 to shrinking
 * toward 0.4, and cycles texture frames 1 to 16 every 0.04 s. After 1.1 s it sets
 * O_Level.fieldDim3 at ix, iy back to 0, releasing the bonus tile it was holding, and destroys
 * itself.
 */
using UnityEngine;

public class O_BurningingPiece : MonoBehaviour {
	private float		                    timeCr;
	private float		                    timeCadr;  
	private float		                    x;
	private float		                    y;
	private float		                    z;
	private float		                    scale = 0.6f;  

	private int		                      cadr;  
	private int		                      levelBehaviour;  
	private Transform		                goTransform;  
	public int		                      ix;  
	public int		                      iy;  


	void Update(){
		switch (levelBehaviour){
			case 0 : 
			//extend
				scale = Utilites.CurveValue3(scale, 1.5f, 1f);
				if (scale >= 1.2f) {
					levelBehaviour = 1;
				}
				break;
			case 1 : 
			//shrink
				scale = Utilites.CurveValue3(scale, 0.4f, 1f);
				// State 100 has no case, so once the scale exactly reaches 0.4 it stays there
				// until the timer ends.
				if (scale == 0.4f) {
					levelBehaviour = 100;
				}
				break;
		}
		goTransform.localScale = new Vector3 (scale, scale, scale);
		// The rise grows with scale, so at 1.2 the sprite sits about 0.33 above its start.
		goTransform.localPosition = new Vector3 (x, y + scale / 3.6f, z);
		if (Time.time - timeCadr > 0.04f){	
			timeCadr = Time.time;
			cadr += 1;
			if(cadr > 16){
				cadr = 1;
			}		
			Utilites.SetTextureCadr(gameObject, cadr);
			renderer.material = mat.fire1;
		}
		if (Time.time - timeCr > 1.1f){
			O_Level.fieldDim3 [ix, iy] = 0;
			Destroy(gameObject);
		}
	}
	void Start(){
		scale = 0.6f;
		goTransform = gameObject.transform;
		timeCr = Time.time;
		cadr = Random.Range (1, 16);
		x = transform.localPosition.x;
		y = transform.localPosition.y;
		z = transform.localPosition.z;
	}
}

/*
 * A hidden object, textured from HO<tip>.png and tinted by r, g, b and alpha. Only when nec is 1
 * does it get a collider, so only then can it be clicked, found and removed.
 */
using UnityEngine;

public class O_HO : MonoBehaviour {
	public int tip;
	public int nec;
	public float r, g, b;
	public float x, y, z;
	public float roll;
	public float alpha;
	public float scale;

	void Start() {
		TextureLoadParam param = TextureLoadParam.Create(Application.streamingAssetsPath + "/Texture/HO" + tip + ".png", 512, 512);
		FileUtils.LoadTexture(param);
		Material mat = new Material(Shader.Find("Transparent/Diffuse"));
		mat.mainTexture = param.tex;
		mat.color = new Color(r, g, b, alpha);
		renderer.material = mat;
		if (nec == 1) {
			gameObject.AddComponent("BoxCollider");
		}
	}

	void Update() {
		if (O_Cursor.globalClickedObject == gameObject && nec == 1) {
			O_Cursor.globalClickedObject = null;
			O_LevelHO.amountNecHO -= 1;
			O_LevelHO.LookForHOFlower(x, y);
			Create.Sparks(gameObject, 0);
			O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
			// Start made this texture and material for this object alone, so they are destroyed
			// along with it.
			Destroy(renderer.material.mainTexture);
			Destroy(renderer.material);
			Destroy(gameObject);
		}
	}
}

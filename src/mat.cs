/*
 * Creates the shared fire1 material at start. It can also reload the current language's
 * ShortMessages texture, destroying the old one first.
 */
using UnityEngine;

public class mat : MonoBehaviour
{
	public static Material fire1;

	void Start()
	{
		fire1 = new Material(Shader.Find("Transparent/Diffuse"));
	}

	void ReLoadShortMessages()
	{
		if (O_M_Loading.ShortMessagesTex != null) Destroy(O_M_Loading.ShortMessagesTex);
		TextureLoadParam tlp = TextureLoadParam.Create(Application.streamingAssetsPath + "/Language/" + O_Menu.language + "/ShortMessages.png", 512, 1024);
		FileUtils.LoadTexture(tlp);
		O_M_Loading.ShortMessagesTex = tlp.tex;
	}
}

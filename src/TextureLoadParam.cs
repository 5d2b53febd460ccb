/*
 * Carries a texture request to FileUtils.LoadTexture: path and size go in, and the loaded texture
 * comes out in tex.
 */
using UnityEngine;

public class TextureLoadParam
{
	public string path;
	public int width;
	public int height;
	public Texture2D tex;

	public static TextureLoadParam Create(string path, int w, int h)
	{
		TextureLoadParam p = new TextureLoadParam();
		p.path = path;
		p.width = w;
		p.height = h;
		return p;
	}
}

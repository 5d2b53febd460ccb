/*
 * Loads p.path's image into a new p.tex; a missing file leaves tex unset.
 */
using UnityEngine;
using System.IO;

public class FileUtils
{
	public static void LoadTexture(TextureLoadParam p)
	{
		if (!File.Exists(p.path)) return;
		p.tex = new Texture2D(p.width, p.height);
		p.tex.LoadImage(File.ReadAllBytes(p.path));
	}
}

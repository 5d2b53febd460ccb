/*
 * Loads the text table for O_Menu.language from streaming assets into static Hashtables, keeping
 * the "Tips" entry separately.
 */
using UnityEngine;
using System.Collections;

public class text : MonoBehaviour 
{
	public static Hashtable textHash = null ;
	public static Hashtable tips;
		static public bool load = false;
		public static string pathToTextFile = null; 



	public static void Reload ()
	{
		// Rereads the file for the current language into the existing textHash, so Load must have
		// created that table first.
		pathToTextFile = Application.streamingAssetsPath + "/Language/" + O_Menu.language + "/Text.xml";
		PListSerializer.LoadPlistFromFile(pathToTextFile, textHash);
		tips = (Hashtable) textHash["Tips"];
	} // END Reload()
	
	public static void Load() 
	{
			pathToTextFile = Application.streamingAssetsPath + "/Language/" + O_Menu.language + "/Text.xml";
			// The load flag makes repeat calls only recompute the path; a language change is read
			// through Reload.
			if (!load) 
			{
				load = true;
				textHash = new Hashtable();
				PListSerializer.LoadPlistFromFile(pathToTextFile, textHash);
				tips = (Hashtable) textHash["Tips"];
				SetWindowTitle();
			}
	}

	public static void SetWindowTitle () 
	{
			switch (Application.platform) 
			{
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.IPhonePlayer:
					break;
				case RuntimePlatform.OSXPlayer:
					break;
				case RuntimePlatform.WindowsPlayer:
					break;
			}
	} // END SetWindowTitle()
}

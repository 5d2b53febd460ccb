/*
 * Gives the game's data folder and, for the config, the persistent data folder.
 */
using UnityEngine;

public class PathUtils
{
	public static string GetAppPath()
	{
		return Application.dataPath;
	}

	public static string GetPathConfig()
	{
		return Application.persistentDataPath;
	}
}

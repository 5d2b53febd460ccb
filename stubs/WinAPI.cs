// Stands in for the desktop's work area: the screen's current resolution.
using UnityEngine;

public class WinAPI
{
	public static Rect GetDeskWorkRect()
	{
		return new Rect(0, 0, Screen.currentResolution.width, Screen.currentResolution.height);
	}
}

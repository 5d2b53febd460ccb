/*
 * Handles string callbacks: logs a wallpaper save result and flags failed codes, and returns the
 * dashboard to the main menu, first saving player state when menuLevel exceeds 80.
 */
using UnityEngine;
using System;

public class CallUnityCode : MonoBehaviour
{
	public void _LoadWallPaperComplete(string with_error)
  {
		// Non-numeric text makes ToInt32 throw; zero means success.
		int e_error = Convert.ToInt32(with_error);
		if (e_error == 0)
    {
			Debug.Log("// Unity // Complete save!");

		} else
    {
			Debug.Log("// Unity // Error Save!");
			Player.wallpaperSetV[e_error] = 1;
		}
		CallNativeCode.HideIndicatorView();
	}

	// MENU
   
	// DashBoard
	public void _DashBoardReturnToMainMenu(string with_error)
  {
    if(O_Menu.menuLevel > 80)
    {
      // Copies gameplay state into the player before saving, so the save reflects the level just
      // left.
      Player.GameplayToPlayer();
      Player.Save(O_Menu.currentPlayer);
      Delete.Level();
      O_Menu.menu.SendMessage("MenuLevel", 1);
    }
    else
    {
      O_Menu.menu.SendMessage("MenuLevel", 1);
    }
	}
}

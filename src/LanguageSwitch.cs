/*
 * Sets this object's text from the tips entry keyed by textName, keeping its shared material.
 */
using UnityEngine;

public class LanguageSwitch : MonoBehaviour 
{
  private Material mat;
  public  string textName = string.Empty;

    public void SwitchLanguage()
	{
      // Saved so the shared material is restored after U_Text runs.
      mat  = gameObject.renderer.sharedMaterial;
      Utilites.U_Text(gameObject, (string) text.tips[textName]);
      gameObject.renderer.sharedMaterial = mat;
    }
}

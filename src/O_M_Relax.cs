/*
 * Centres this menu on its parent and labels it, then on a left mouse click passes O_Menu.M_Relax
 * to O_M_LevelResult.GoNext.
 */
using UnityEngine;

public class O_M_Relax : MonoBehaviour
{
	
	private void Start()
	{
		transform.localPosition = new Vector3(0f, 0f, 0f);
		this.AllText();
	}
	
	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			O_M_LevelResult.GoNext(O_Menu.M_Relax);
		}
	}
	
	private void AllText()
	{
		Utilites.SetText("textClickAnywhere", gameObject, "textClickAnywhere", null);
	}
}

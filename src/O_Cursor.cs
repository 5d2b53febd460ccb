using UnityEngine;

public class O_Cursor : MonoBehaviour
{
	public static GameObject globalPicketObject;
	public static GameObject globalClickedObject;
	public static bool wasClick;
	public static Transform cursorTransform;
	static float clickTime = -1f;

	void Update()
	{
		cursorTransform = transform;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			globalPicketObject = hit.collider.gameObject;
			transform.position = hit.point;
		}
		else
			globalPicketObject = null;
		wasClick = Input.GetMouseButtonDown(0);
		// one click a frame, however many cursors: a click handled this frame is not set again
		if (wasClick && clickTime != Time.time)
		{
			clickTime = Time.time;
			globalClickedObject = globalPicketObject;
		}
	}
}

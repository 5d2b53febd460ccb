/*
 * Plays a time-up animation, then opens the time-up table once the animation stops while
 * O_Menu.menuLevel is 97. Start must have found body before U_M_TimeIsUp plays it.
 */
using UnityEngine;

public class O_M_TimeIsUp : MonoBehaviour
{
	
	private void Start()
	{
		transform.localPosition = new Vector3(0f, 0f, 0f);
		body = gameObject.transform.Find("M_TimeIsUp").gameObject;
		body.animation["idle"].speed = 0.3f;
	}
	
	private void Update()
	{
		if (!body.animation.isPlaying && !otherMenuInvite && O_Menu.menuLevel == 97)
		{
			// Setting the flag first stops later frames, where the animation is still stopped,
			// from opening the table again until U_M_TimeIsUp clears it.
			otherMenuInvite = true;
			O_M_TimeIsUpTable.U_M_TimeIsUpTable();
			UMenu.MenuOb(null, O_Menu.M_TimeIsUpTable, "Down", 96);
		}
	}
	
	public static void U_M_TimeIsUp()
	{
		O_Audio.soundSource.PlayOneShot(O_Audio.TimeOut);
		timeCr = Time.time;
		body.animation.Play();
		otherMenuInvite = false;
	}
	
	public static GameObject body;
	
	public static bool otherMenuInvite;
	
	public static float timeCr;
}

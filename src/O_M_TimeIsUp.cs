using UnityEngine;

public class O_M_TimeIsUp : MonoBehaviour
{
	
	private void Start()
	{
		base.transform.localPosition = new Vector3(0f, 0f, 0f);
		O_M_TimeIsUp.body = base.gameObject.transform.Find("M_TimeIsUp").gameObject;
		O_M_TimeIsUp.body.animation["idle"].speed = 0.3f;
	}
	
	private void Update()
	{
		if (!O_M_TimeIsUp.body.animation.isPlaying && !O_M_TimeIsUp.otherMenuInvite && O_Menu.menuLevel == 97)
		{
			O_M_TimeIsUp.otherMenuInvite = true;
			O_M_TimeIsUpTable.U_M_TimeIsUpTable();
			UMenu.MenuOb(null, O_Menu.M_TimeIsUpTable, "Down", 96);
		}
	}
	
	public static void U_M_TimeIsUp()
	{
		O_Audio.soundSource.PlayOneShot(O_Audio.TimeOut);
		O_M_TimeIsUp.timeCr = Time.time;
		O_M_TimeIsUp.body.animation.Play();
		O_M_TimeIsUp.otherMenuInvite = false;
	}
	
	public static GameObject body;
	
	public static bool otherMenuInvite;
	
	public static float timeCr;
}

/*
 * Plays the congratulations animation and, once it has ended, hands over to the congratulations
 * table. The handover happens once per U_M_Congratulations call, and only while the menu level is
 * 99.
 */
using UnityEngine;

public class O_M_Congratulations : MonoBehaviour {
public static GameObject body;

public static bool otherMenuInvite;
public static float timeCr;
//---------------------------------------------------------------------------
void Update () {

 if (!(body.animation.isPlaying))
  {
  if (!(otherMenuInvite))
   {
   if (O_Menu.menuLevel == 99)
    {
    // This is set first; otherwise every later frame with the animation stopped would open the
    // table again.
    otherMenuInvite = true;
    UMenu.MenuOb(null,O_Menu.M_CongratulationsTable,"Down",98);
    }
   }
  }

} // End function Update
//---------------------------------------------------------------------------
public static void U_M_Congratulations () {
 timeCr = Time.time;
 body.animation.Play();
 otherMenuInvite = false;
}
//---------------------------------------------------------------------------
void Start () {

 transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
 body = gameObject.transform.Find("M_Congratulations").gameObject;

 // At speed 0.3 the idle clip takes 1/0.3, about 3.3 times its normal length.
 body.animation["idle"].speed = 0.3f;

} // End function Start
//---------------------------------------------------------------------------
} // End class O_M_Congratulations

/*
 * Plays a bonus sound and a slowed child animation, fires the clover effect once when the child
 * sinks below zero height, then destroys itself and clears the level's launch flag when the
 * animation ends.
 */
using UnityEngine;

public class O_M_NoMoved : MonoBehaviour {

    private GameObject body;
    private bool launch;

	void Update () {
        // Refreshed every frame while this object exists.
        O_Level.calcNoMovedTime2 = Time.time;
        
        if ((body.transform.localPosition.y < 0) && (!launch)) {
            // Set first so the clover effect fires only once.
            launch = true;
            O_Bonus.Effect_Clover(null,0,0,0); 
             
        }
        
        if (!body.animation.isPlaying) {
            Destroy (gameObject);
            // Cleared only after the animation stops.
            O_Level.calcNoMovedLaunch = false;
        }
       
	}
    
    void Start () {
        
        O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
        
        body = gameObject.transform.Find("M_NoMoved").gameObject;
        
        // The idle clip plays at 0.3 times normal speed.
        body.animation["idle"].speed = 0.3f;
        body.animation.Play();
        
	}
}

/*
 * Plays BonusSc, runs the Butterfly_Hint child's idle animation at 0.6 speed, and destroys itself
 * when it ends.
 */
using UnityEngine;
public class O_Butterfly_Hint : MonoBehaviour {
GameObject body;
	void Update () {
if(!body.animation.isPlaying){
			Destroy(gameObject);
		}
	}
	void Start () {
		O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
		body=gameObject.transform.Find("Butterfly_Hint").gameObject;
		body.animation["idle"].speed=0.6f;
		body.animation.Play();
		body.renderer.material.color=new Color(1.0f,1.0f,1.0f,1.0f);
	}
}

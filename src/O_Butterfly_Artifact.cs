/*
 * Plays BonusSc, runs the Butterfly_Artifact child's idle animation at 0.4 speed, and destroys
 * itself when it ends.
 */
using UnityEngine;
public class O_Butterfly_Artifact : MonoBehaviour {
GameObject body;
	void Update () {
if(!body.animation.isPlaying){
			Destroy(gameObject);
		}
	}
	void Start () {
		O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
		body=gameObject.transform.Find("Butterfly_Artifact").gameObject;
		body.animation["idle"].speed=0.4f;
		body.animation.Play();
		body.renderer.material.color=new Color(1.0f,1.0f,1.0f,1.0f);
	}
}

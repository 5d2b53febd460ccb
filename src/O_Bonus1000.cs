/*
 * Bonus pop-up: plays a coin sound and runs the idle animation of its Bonus200 (tip 1) or
 * Bonus1000 (tip 2) child. From 0.4 s after Start, each of its eight flyOb children that moves
 * past local x > 0.56, y < −0.18 is hidden and handed to Create.FlyOb3 with the score pivot and
 * value 1000 + tip. The object destroys itself once the animation stops.
 */
using UnityEngine;
public class O_Bonus1000 : MonoBehaviour {
	string menuChildName;
	public GameObject body;
	public int tip;
	public GameObject[] flyOb=new GameObject[8];
	public Transform[] flyObTr=new Transform[8];
	public int[] flyObC=new int[8];
	float x;
	float y;
	void Update () {
		if(Time.time-timeCr>0.4f){
			for(int i=0;i<=7;i++){
				// flyObC marks pieces already handed over, so each is sent only once.
				if(flyObC[i]!=1){
					x=flyObTr[i].localPosition.x;
					y=flyObTr[i].localPosition.y;
					if((x>0.56f)&&(y<-0.18f)){
						flyObC[i]=1;
						Create.FlyOb3(flyOb[i],flyOb[i],O_M_Console.scorePivot,1000+tip);
						flyOb[i].renderer.enabled=false;
					}
				}
			}
		}
		if(!body.animation.isPlaying){
			Destroy(gameObject);
		}
	}
	float timeCr;
	Transform goTransform;
	void Start () {
		O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
		timeCr=Time.time;
		goTransform=gameObject.transform;
		switch(tip){
		case 1:	menuChildName = "Bonus200/";
				body=goTransform.Find("Bonus200").gameObject;
			break;
		case 2: menuChildName = "Bonus1000/";
				body=goTransform.Find("Bonus1000").gameObject;
			break;
		}
		body.animation["idle"].speed=0.6f;
		body.animation.Play();
		for(int i=0;i<=7;i++){
			flyObC[i]=0;
		flyOb[i]=goTransform.Find(menuChildName+"flyOb"+i).gameObject;
		flyObTr[i]=flyOb[i].transform;
		}
	}
}

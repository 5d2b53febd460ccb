/*
 * Fades the background whose child is named "BG0" plus tip, then removes it. Start finds that
 * child and caches the shared materials of its sky, its base, and the water, flow or flag parts
 * for that tip. Each frame, Update lowers alpha from 1 by six per second and writes it into those
 * materials, then destroys the object once alpha drops below zero. Because shared materials are
 * changed, every renderer using them fades too. The SetWaterFlow methods hide a range of numbered
 * water or flow children and show only the first one.
 */
using UnityEngine;
public class O_DisappearingBG : MonoBehaviour {
	
public Material matSky;
public Material matBase;
public Material matBaseF;
public Material matBaseW;
public Material matFlag;
float timeCr;
float alpha;
float timeLife;
public int tip;
void Update () {
	timeLife=Time.time-timeCr;
	// For example, 0.1 seconds after Start alpha is 1 - 0.6 = 0.4, and it goes negative just after
	// 1/6 second.
	alpha=1.0f-timeLife*6.0f;
	matSky.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
	matBase.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
	// Any tip with no case here, such as 2, fades only sky and base.
	switch(tip){
	case 3:	matBaseF.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
			matBaseW.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
			break;
	case 4:	matBaseF.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
			matBaseW.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
			matFlag.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
			break;
	case 1:			
	case 5:
	case 6:	matBaseW.SetColor("_Color",new Color(1.0f,1.0f,1.0f,alpha));
			break;
	}
	if(alpha<0){
	Destroy(gameObject);
	}
}
/// <summary>
/// Slots are used from index 1, so index 0 stays empty; SetWaterFlow04 fills obj2 up to index 11.
/// </summary>
GameObject[] obj=new GameObject[20];
GameObject[] obj2=new GameObject[20];
public GameObject body;
void SetWaterFlow01(){
	// body is set in Start, so this must run after Start.
	for(int i=1;i<=8;i++){obj2[i]=body.transform.Find("water0"+i).gameObject;obj2[i].renderer.enabled=false;}obj2[1].renderer.enabled=true;
}
void SetWaterFlow03(){
for(int i=1;i<=8;i++){obj[i]=gameObject.transform.Find("BG0"+tip+"/Flow0"+i).gameObject;obj[i].renderer.enabled=false;}
for(int i=1;i<=8;i++){obj2[i]=gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;obj2[i].renderer.enabled=false;}
obj[1].renderer.enabled=true;
obj2[1].renderer.enabled=true;
}
void SetWaterFlow04(){
for(int i=1;i<=8;i++){obj[i]=gameObject.transform.Find("BG0"+tip+"/Flow0"+i).gameObject;obj[i].renderer.enabled=false;}
for(int i=1;i<=11;i++){obj2[i]=gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;obj2[i].renderer.enabled=false;}
obj[1].renderer.enabled=true;
obj2[1].renderer.enabled=true;
}
void SetWaterFlow05(){
for(int i=1;i<=10;i++){obj2[i]=body.transform.Find("water0"+i).gameObject;obj2[i].renderer.enabled=false;}obj2[1].renderer.enabled=true;
}
void SetWaterFlow06(){
	for(int i=1;i<=8;i++){obj2[i]=gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;obj2[i].renderer.enabled=false;}
	obj2[1].renderer.enabled=true;
}
void Start () {
	timeCr=Time.time;
// body has to be found before the lookups below, which all search under it.
body=gameObject.transform.Find("BG0"+tip).gameObject;
matSky=body.transform.Find("sky").gameObject.renderer.sharedMaterial;
matBase=body.transform.Find("base").gameObject.renderer.sharedMaterial;
switch(tip){
		case 1:
			matBaseW=body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			break;
		case 3:
			matBaseF=body.transform.Find("Flow01").gameObject.renderer.sharedMaterial;
			matBaseW=body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			break;
		case 4:
			matBaseF=body.transform.Find("Flow01").gameObject.renderer.sharedMaterial;
			matBaseW=body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			matFlag=body.transform.Find("castle01/Flag01").gameObject.renderer.sharedMaterial;
			break;
		case 5:
			matBaseW=body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			break;
		case 6:
			matBaseW=body.transform.Find("water01").gameObject.renderer.sharedMaterial;
			break;
		}
}
}

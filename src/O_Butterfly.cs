/*
 * Drives one butterfly sprite. After a random delay it grows to its full scale, and the three move
 * methods pull it toward an anchor, push it away, or return it, each marking its state in direct.
 * When O_MiniGame1.breakstab is set, it shakes, then spins and falls, then is destroyed. A target
 * butterfly is drawn larger and otherwise emits sparks every five seconds.
 */
using UnityEngine;

public class O_Butterfly : MonoBehaviour 
{	
	public Material         mat;
	public float 			      burntime;
	public float 			      rnd;
	public int type;
	public bool isTarget;

	public Vector3 			    anchorPos;
	public Vector3 			    viewPosMouse;
	public Vector3 			    curPos;
	public Vector3 			    pushPos;

	private float 		      rnd_startfall;
	private float 		      rnd_speedrotate;
	private float 		      rnd_speedfall;
	private float 		      lastshow;
	
	private int direct;
	float time;
	float scale_val;

	Vector2 pos; 			// Координаты точки;
	Vector2 gravity; 		// Сила тяготения, которая воздействует на снаряд;
	Vector2 direction;
	float duration = 2f;

	public void moveInTouch(GameObject gO, Vector3 curPosClever, ref Vector3 anchorPos)
	{
		// Slerp with t = deltaTime*3 covers a fraction of the remaining gap each frame, so motion
		// eases out and stops within 0.01.
		if (Vector2.Distance(curPosClever, anchorPos) > 0.01f ) {
			gO.transform.localPosition = Vector3.Slerp(curPosClever, anchorPos, Time.deltaTime * 3f);
		}
		// The sound plays once on entering the touch state; calling moveOutTouch or moveBack
		// re-arms it.
		if (direct != 1) {
			int rnd = Random.Range(0, 2);
			if (rnd == 1) {
				O_Audio.soundSource.PlayOneShot(O_Audio.herb1);
			} else {
				O_Audio.soundSource.PlayOneShot(O_Audio.herb2);
			}
			direct = 1;
		}
	}
	public void moveOutTouch(GameObject gO, Vector3 curPosClever, Vector3 endPos, Vector3 pushPower)
	{
		if (Vector2.Distance(curPosClever, endPos) < 0.9f) {
			// 60*0.02 gives 1.2 units per second along the push direction, applied only while
			// within 0.9 of endPos.
			gO.transform.Translate(Time.deltaTime * 60f * pushPower.normalized * 0.02f, Space.World);
		}
		direct = 2;
	}
	public void moveBack(GameObject gO, Vector3 curPos, Vector3 endPos) 
	{
		if (Vector2.Distance(curPos, endPos) > 0.01f ) {
			gO.transform.localPosition = Vector3.Slerp(curPos, endPos, Time.deltaTime * 3f);
		} 
		direct = 3;
	}

	void Start()
	{
		if (isTarget) {
			scale_val = 1.2f;
		}
		else {
			scale_val = 1.0f;
		}
		time = Time.time;
		rnd_speedrotate = Random.Range(100, 150);
		// Staggers each butterfly's shake end by up to 0.5 s.
		rnd_startfall = Random.value / 2f;
		rnd_speedfall = Random.Range(15, 40);
		burntime = Time.time;
		rnd = Random.value;
		lastshow = Time.time;
	}

	void Update()
	{
		// rnd delays growth by up to 1 s per butterfly.
		if (Time.time - burntime > rnd) {
			if (gameObject.transform.localScale.x < scale_val){
				float val = Utilites.CurveValue3(gameObject.transform.localScale.x, scale_val, 2f);
				gameObject.transform.localScale = new Vector3(val, val, 1);
			} 
		}

		// Если закончилось время мини-игры крыльев то отпускаем бабочек
		if (O_MiniGame1.breakstab) {
			if (Time.time - O_MiniGame1.startbreakstab - rnd_startfall < 0.7f) {
				// Немного подрагиваем
				float power = Utilites.CurveValue(0.8f, 0f, 1f);
				float rand_x = Random.Range(-0.1f, 0.1f) * power;
				float rand_y = Random.Range(-0.1f, 0.1f) * power;
				gameObject.transform.localPosition = new Vector3(anchorPos.x + rand_x, anchorPos.y + rand_y, anchorPos.z);
			}
			else if (Time.time - O_MiniGame1.startbreakstab < 3.0f) {
				// Вращаем бабочку и задаем ей движение к низу
				gameObject.transform.Rotate(Vector3.forward * Time.deltaTime * rnd_speedrotate);
				// direction starts at zero and loses deltaTime/4 per frame, so after one second it
				// is about -0.25 and the drop speed is about 17.5 units per second.
				pos = gameObject.transform.position; 			
				gravity = new Vector2(0, -Time.deltaTime / 4);	// эмитируем «ускорение свободного падения»;
				pos = pos + direction * Time.deltaTime * 70;
				direction = direction + gravity;
				gameObject.transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
			}
			else if (Time.time - O_MiniGame1.startbreakstab < 4.0f) {
				// Уничтожаем бабочку
				Destroy(gameObject);
			}
		} 
		else if (isTarget && Time.time - lastshow > 5f) {
			Create.Sparks(gameObject, 100);
			lastshow = Time.time;
		}
	}
}

using UnityEngine;

public class O_Card : MonoBehaviour 
{
	/// <summary>
	/// hang: waits at its anchor and breathes; move: slides to new_pos; fix: locked in its home
	/// slot and ignores clicks.
	/// </summary>
	enum list_state
	{
		hang,
		move,
		fix
	}

	private float      		breath_phase;
	private list_state 		state;	
	private bool 			highlight;
	private Vector3 		anchor;
	private Vector3 		viewPosMouse;

	public int				mat_index;
	public int 				index;	
	// порядковый номер карточки
	public int 				number;
	public Vector3			new_pos;
	// Скорость и время плавного подхвата бабочки
	float 					smoothTime = 0.2f;        
	Vector3 				velocity = Vector3.zero;  
	Vector3 				velocity1 = Vector3.zero; 

	public void light_manage(bool flag)
	{
		highlight = flag;
		// т.к. используем шейдер - то иначе не меняется! 
		renderer.material.SetTexture("_Clouds", O_MiniGame7.mat_mask[10].mainTexture); 
	}

	// ДЫХАНИИЕ!!!!! Генерируем от `breath_phase` изменения оси Y
	float breath()
	{
		float ret = Mathf.Sin(breath_phase);
		breath_phase += Time.deltaTime * 3.5f;
		return ret / 30f;
	}

	void Start()
	{
		state = list_state.move;
		new_pos = transform.position;
		breath_phase = Random.Range(0, 3);
		anchor = new Vector3(transform.position.x, transform.position.y, -9f);
	}

	void Update()
	{
		// While any of these hold, the card neither moves nor accepts clicks.
		if (Input.touchCount > 1) {
			return;
		}
		if (O_Menu.menuLevel == 91) {
			return;
		}
		if (O_Menu.tipsHave) {
			return;
		}
		if (O_Menu.menuLevel == 87) {
		 	return;
		}
		if (!O_MiniGame7.LoadTexturesComplete) {
		 	return;
		}

		// fix - это карточка с бабочкой которая находится на своем месте. 
		if (state == list_state.move) {
			transform.position = Vector3.SmoothDamp(transform.position, new_pos, ref velocity1, smoothTime);	
		}

		// Arrival counts once the card is within 0.01 of new_pos, so a swap decrements
		// count_replace twice.
		if (Vector3.Distance(transform.position, new_pos) < 0.01f && state == list_state.move) {
			transform.position = new Vector3(new_pos.x, new_pos.y, -10f);
			light_manage(false);
			// Score, sound and breath reset apply only after the player has swapped; itsload is
			// cleared on the first swap.
			if (O_MiniGame7.itsload == false) {
				breath_phase = 0f;
			}
			// index equals number only when the card is in its home slot.
			if (index == number) {
				// скрываем маску которая закрывала вид на бабочку
				renderer.material.SetTexture("_Clouds", O_MiniGame7.mat_mask[O_MiniGame7.index_mask[index]].mainTexture);
				// уменьшаем количество необходимых карточек в списке
				O_MiniGame7.reduce_amountTask();
				// высекаем искорки
				Create.Sparks(gameObject, 100);
				// запускаем музыку задвигаивания карточки
				if (O_MiniGame7.itsload == false) {
				    O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
				    O_Gameplay.playerScoreTemp += 125;
				}
				// переводим карточку из `move` в `fix`
				state = list_state.fix;
			} else { 
				// если карточка не совпала - то она остается в состоянии `hang`
				state = list_state.hang;
			}
			O_MiniGame7.count_replace--;
		}

		viewPosMouse = O_Cursor.cursorTransform.position; // положение мыши;
		viewPosMouse = new Vector3(viewPosMouse.x, viewPosMouse.y, 0);

		// если карточка `hang` то мы этот момент подхватываем его, дыхание+ипманим его Y по закону в функции `breath`
		// как только начинаем передвигать - то он переходит в состояние `move` и подхватывается `SmoothDamp`
		if (state == list_state.hang) {
			// Y bobs around the anchor by at most ±1/30.
			transform.position = new Vector3(transform.position.x, anchor.y + breath(), -10f);
		}

		// разворачиваем карточку
		if (Input.GetMouseButtonDown(0) && state == list_state.hang && Vector2.Distance(transform.position, viewPosMouse) < 0.5f && state != list_state.fix) {
			// Первую карточку выбираем без переставления
			if (O_MiniGame7.select_counter == 0) {
			    O_MiniGame7.sel1_comp = gameObject.GetComponent<O_Card>();
			    O_MiniGame7.select_counter++;
				// Т.к. используем шейдер - то иначе не работает!
				renderer.material.SetTexture("_Clouds", O_MiniGame7.mat_mask[9].mainTexture);
				// подсвечиваем выделенные карточки
				highlight = true;
			}
			else if (O_MiniGame7.select_counter == 1) {
				// если совпали две позиции одно и того же индекса то мы не переставляем!!!!!
				if (O_MiniGame7.sel1_comp.index == index) {
					light_manage(false);
					O_MiniGame7.select_counter = 0;
					return;
				}
				// Первая карточка отъезжает с прежнего положения 
				O_MiniGame7.sel1_comp.new_pos = anchor;
				O_MiniGame7.sel1_comp.state = list_state.move;
				// Вторая карточка без стопорания отьезжает на место первой карточки
				O_MiniGame7.sel2_comp = gameObject.GetComponent<O_Card>();
				O_MiniGame7.sel2_comp.state = list_state.move;
				O_MiniGame7.sel2_comp.new_pos = O_MiniGame7.sel1_comp.anchor;
				// Переставляем карточки переставляя карточки при помощи их индекса,
				// т.к. при загрузке уровня, они стоят по порядку.
				int tmp = O_MiniGame7.sel2_comp.index;
				O_MiniGame7.sel2_comp.index = O_MiniGame7.sel1_comp.index;
				O_MiniGame7.sel1_comp.index = tmp;
				// также для анимации переставляем их по якорям 
				Vector3 tmpv3 = O_MiniGame7.sel2_comp.anchor;
				O_MiniGame7.sel2_comp.anchor = O_MiniGame7.sel1_comp.anchor;
				O_MiniGame7.sel1_comp.anchor = tmpv3;
				O_MiniGame7.select_counter++;
				renderer.material.SetTexture("_Clouds", O_MiniGame7.mat_mask[9].mainTexture);
				O_MiniGame7.select_counter = 0;
				O_MiniGame7.itsload = false;
				// Музыка переставляния карточек
				int rand = Random.Range(0, 2);
				if (rand == 1) {
				    O_Audio.soundSource.PlayOneShot(O_Audio.herb1);
				}
				else {
				    O_Audio.soundSource.PlayOneShot(O_Audio.herb2);
				}
			}
		}
	}
}

/*
 * Runs one bonus tile on the level grid as a state machine held in levelBehaviour. In state 0 the
 * tile eases its scale, falls into free cells below while mirroring its cell in the shared
 * O_Level.fieldDim2 grid, and cycles texture frames. An ApplyDamage message moves it to 91; after
 * a delay it passes through 99, 98 and 100, where C_Effect fires the type's effect and the cell is
 * cleared before destruction. Types 103, 104 and 105 instead switch to 81 and fly, damaging nearby
 * objects each frame. The static Effect_* methods scan every child of O_Level.levelTransform and
 * send ApplyDamage codes to objects picked by name and distance.
 */
using UnityEngine;

public class O_Bonus : MonoBehaviour {
	/// <summary>
	/// Type code: picks the texture block in Start, the effect in C_Effect and the flight in state
	/// 81.
	/// </summary>
	public int	                          tip;
	/// <summary>
	/// Grid column; screen x is -(ix - 1), so ix 4 sits at x -3.
	/// </summary>
	public int	                          ix; 
	/// <summary>
	/// Grid row, growing downward: falling adds 1 and screen y is -(iy - 1).
	/// </summary>
	public int	                          iy; 
	/// <summary>
	/// Set to 1 by MoveDown only while the tile rests on its target cell and at least 0.3 s have
	/// passed since timeCr; FoundCell moves only then.
	/// </summary>
	public int	                          permitMoving;
	public int	                          endOfMoving;
	/// <summary>
	/// Set after each move, so diagonal slides are tried only on the step right after a move; a
	/// tile that came to rest does not later slide sideways.
	/// </summary>
	public int	                          endOfMoving2;
	/// <summary>
	/// The last damage code; C_Effect passes it to Effect_Rainbow as the colour type.
	/// </summary>
	public int	                          applyDamageNtip;
	public float                        x;
	public float                        xD;
	public float                        y;
	public float                        yD;
	public float                        yDown;
	public float                        yDownD;
	public float                        z;
	public float                        timeCr;
	public float                        scale;
	public float                        scaleD;
	public float                        scaleReal;
	/// <summary>
	/// Last applied scale, so localScale is written only when the value changes.
	/// </summary>
	public float                        scaleOLD;
	public float                        scaleDSpeed;
	public float                        visota;
	public float                        queue;
	public float                        startBlastAnalizTime;
	public float                        xSin;
	public float                        ySin;
	public float                        xSinFaza;
	public float                        ySinFaza;
	public float                        xSinS;
	public float                        ySinS;

	public int                          levelBehaviour;

	private GameObject							child;
	private GameObject							body;
	private GameObject							chain;
	private GameObject							sparkle;
	private Transform								goTransform;

	/// <summary>
	/// Static and overwritten by every Start, so it holds the most recently started bonus.
	/// </summary>
	public static GameObject				go;
	
	private float                   cadrTime;
	private float                   yawOffset;
	/// <summary>
	/// Sign of MovePetardLeft's x speed: 1, or -1 for tip 121.
	/// </summary>
	private float                   petardDirection;
	private int                     cadr;
	private int                     cadrOffset;
	

	void Update(){
		switch (levelBehaviour) {
			case 0 :
			//feel
				scaleD = 1.1f;
				scaleDSpeed = 3;
				scale = Utilites.CurveValue3(scale, scaleD, scaleDSpeed);
				// The level's global alpha also scales the tile, so a fade-out shrinks it.
				scaleReal = scale * O_Level.globalAlpha;
				if (scaleOLD != scaleReal) {
					scaleOLD = scaleReal;
					goTransform.localScale = new Vector3 (scaleReal, scaleReal, scaleReal);
				}
				// A nonzero fieldDim3 cell blocks falling and frame animation, and MoveDown drops
				// the wobble there.
				if (O_Level.fieldDim3[ix,iy]==0){
					FoundCell();
				}
				MoveDown();
				FX();
				break;
			case 81:
			//boost move
				switch (tip) {
					case 108:
					case 106:
					case 101:
						break;
					case 103:
						MovePetardLeft();
						break;
					case 104:
						MovePetardRight();
						break;
					case 105:
						MoveWeight();
						break;
					case 109:
						break;
					case 110:
						break;
					case 111:
						break;
					case 112:
						break;
					case 150:
						MoveDaggerTrail();
						break;
					case 121:
						MovePetardLeft();
						break;
					case 122:
						MovePetardRight();
						break;
				}
				break;
			case 91:
				// For tip 102 ApplyDamage set timeCr 0.3 s ahead, so a bomb waits 0.4 s here while
				// other types wait 0.1 s.
				if (Time.time - timeCr > 0.1) {
					levelBehaviour = 99;
				}
				break;
			case 99 :
				// The state is set before C_Effect so that C_Effect's switch to 81 for flying
				// types overrides it.
				levelBehaviour = 98; 
				C_Effect(gameObject);
				break;
			case 98 :
				scaleD = 0f; 
				scaleDSpeed = 6; 
				scale = 0f; 
				levelBehaviour = 100; 
				break;
			case 100 :
				// Stamping pieceBlastActivated holds back every bonus's FoundCell for 0.2 s.
				O_Level.fieldDim2[ix,iy] = 0;
				O_Level.pieceBlastActivated = Time.time;
				Destroy(gameObject);
				break;
		} 
	}
	void FoundCell(){
		// Checks below, below-right and below-left; at (3,4) these are (3,5), (4,5) and (2,5).
		bool cellO_O = WhatCell(ix, iy + 1);
		bool cellOO_ = WhatCell(ix + 1, iy + 1);
		bool cellO__ = WhatCell(ix - 1, iy + 1);
		if (O_Gameplay.itsEditor == 0 && permitMoving == 1) {
			// Falling waits 0.2 s after any piece blast and 0.5 s after any bonus activation.
			if (Time.time - O_Level.pieceBlastActivated > 0.2 && Time.time - O_Level.bonusActivatedTime > 0.5) {
				if (cellO_O) {
					endOfMoving2 = 1;
					// The old cell is cleared and tip written to the new one at once, so other
					// tiles see the new cell as occupied before MoveDown has eased the sprite
					// there.
					O_Level.fieldDim2[ix,iy] = 0;
					iy = iy + 1;
					O_Level.fieldDim2[ix,iy] = tip;
				} 
				else if (endOfMoving2 == 1) {
					endOfMoving2 = 0;
					// The right diagonal wins over the left when both are free.
					if (cellOO_) {
						O_Level.fieldDim2[ix,iy] = 0;
						iy = iy + 1;
						ix = ix + 1;
						O_Level.fieldDim2[ix,iy] = tip;
						endOfMoving2 = 1;
					} 
					else if (cellO__) {
						O_Level.fieldDim2[ix,iy] = 0;
						iy = iy + 1;
						ix = ix - 1;
						O_Level.fieldDim2[ix,iy] = tip;
						endOfMoving2 = 1;
					}
				}
			}
		}
	}
	/// <summary>
	/// A cell is free when fieldDim2 holds nothing and its fieldDim value is 1 or lies between 501
	/// and 598.
	/// </summary>
	public static bool WhatCell (int iix, int iiy){
		bool ret = false;
		int fieldCell = O_Level.fieldDim[iix,iiy];
		if (O_Level.fieldDim2[iix,iiy] == 0){
			if (fieldCell == 1){
				ret = true;
			}
			else if (fieldCell > 500 && fieldCell < 599){
				ret = true;
			}
		}
		return ret;
	}
	void FX(){
		// Advances one frame every 0.04 s, cycling cadr through 0 to 31, so the shown frame is 1
		// to 32 within the tile's block; for tip 101 (offset 32) that is frames 33 to 64.
		if (Time.time - cadrTime > 0.04f && O_Level.fieldDim3 [ix, iy] == 0) {
			cadrTime = Time.time;
			cadr += 1;
			if (cadr > 31) {
				cadr = 0;
			}		
			Utilites.SetTextureCadr(gameObject, cadr + 1 + cadrOffset, true);
		}
	}
	void MoveDown(){
		xD = -(ix - 1);
		x = Utilites.CurveValue3(x, xD, 4f);    
		visota = iy;
		yD = -(iy - 1);
		// Deeper rows ease faster: iy 8 gives speed 8, iy 2 gives 5.
		y = Utilites.CurveValue3(y, yD, visota / 2f + 4f);    
		z = goTransform.localPosition.z;
		xSin = Mathf.Cos(Time.time * xSinS + xSinFaza);
		// ySin / 50 below gives a bob of at most 0.02 units.
		ySin = Mathf.Sin(Time.time * xSinS + ySinFaza);   
		yDown = Utilites.CurveValue3(yDown, 0, 4f);    
		if (O_Level.fieldDim3 [ix, iy] == 1){
			xSin = 0;
			ySin = 0;
		}
		goTransform.localPosition = new Vector3 ((x), (y + ySin / 50) + yDown, z);
		// Counts as settled only when x and y equal their targets exactly.
		if (y == yD && x == xD && Time.time - timeCr > 0.3) {
			permitMoving = 1;
			endOfMoving = 1;
		} 
		else {
			permitMoving = 0;
			// The sound plays on the first frame after a settled tile leaves its target, which is
			// when FoundCell has just moved it.
			if (endOfMoving == 1) {
				endOfMoving = 0;
				O_Audio.SoundEndOfMoving();
				yDown = -0;
			}
		}
	}
	/// <summary>
	/// Distance is measured with Utilites.DistanceZ; once C_Effect has renamed this object to
	/// _enabledBonus, the name filter no longer matches it.
	/// </summary>
	void CheckToOther(){
		foreach(Transform child in O_Level.levelTransform){
			GameObject otherGo = child.gameObject;
			float z = Utilites.DistanceZ(gameObject, otherGo);
			if (z < 0.4f) {
				var name = otherGo.name;
				if (name == "piece" || name == "bonus" || name == "fieldPlane" || name == "ice") {
					otherGo.SendMessage ("ApplyDamage", 1001);
				}
			}
		}
	}
	void MovePetardLeft(){
		float dt = Time.deltaTime;
		AnimPetard();
		// Translate uses the object's own axes, so the 180 yaw that Start gives tip 104 reverses
		// its on-screen direction; the speed is 3 units per second.
		goTransform.Translate(petardDirection * 3f * dt, 0f, 0f);
		CheckToOther();
		float x = goTransform.localPosition.x;
		// The object is destroyed once it leaves the x range -28 to 9.
		if (x > 9 || x < -28) {
			Destroy(gameObject);
		}
	}
	void AnimPetard(){
		// Only tips 103 and 104 animate here, using the same 0.04 s, 32-frame cycle as FX.
		switch (tip) {
			case 103 :
			case 104 :
				if(Time.time - cadrTime > 0.04f){				
					cadrTime = Time.time;
					cadr += 1;
					if(cadr>31){
						cadr = 0;
					}		
					Utilites.SetTextureCadr(gameObject, cadr + 1 + cadrOffset, true);
				}
				break;
		}
	}
	void MovePetardRight(){
		float dt = Time.deltaTime;
		goTransform.Translate(3f * dt, 0f, 0f);
		AnimPetard();
		CheckToOther();
		float x = goTransform.localPosition.x;
		if (x < -28 || x > 9) {
			Destroy(gameObject);
		}
	}
	void MoveWeight(){
		float dt = Time.deltaTime;
		// C_Effect zeroes the rotation for tip 105, so it drops straight down at 3 units per
		// second until y < -14.
		goTransform.Translate(0f, -3f * dt, 0f);
		CheckToOther();
		float y = goTransform.localPosition.y;
		if (y < -14) {
			Destroy(gameObject);
		}
	}
	void MoveDaggerTrail(){
		// The scale is forced to 2.2 every frame, and the trail moves diagonally at 9 units per
		// second on each axis.
		goTransform.localScale = new Vector3 (2.2f, 2.2f, 2.2f);
		scaleD = 2.2f;
		scale = scaleD;
		float dt = Time.deltaTime;
		goTransform.Translate(9.0f * dt, -9.0f * dt, 0f);
		CheckToOther();
		float y = goTransform.localPosition.y;
		if (y < -14) {
			Destroy(gameObject);
		}
	}
	void ApplyDamage(int ntip){
		// States 81 and above ignore damage, so a bonus triggers only once; every code leads to
		// state 91.
		if (levelBehaviour < 80) {
			applyDamageNtip = ntip;
			// This timestamp pauses all bonus falling for 0.5 s.
			O_Level.bonusActivatedTime = Time.time;	
			switch (ntip) {
				case 1001 : 
					levelBehaviour = 91; 
					if (tip == 102) {
						timeCr = Time.time + 0.3f;
					}
					else {
						timeCr = Time.time;
					}
					break;
				default :
					levelBehaviour = 91; 
					timeCr = Time.time;
					break;
			} 
		} 
	}

	void C_Effect(GameObject creator){
		// The rename takes the object out of every name-based scan, so later effects do not damage
		// it again.
		gameObject.name = "_enabledBonus"; 
		gameObject.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 5);
		switch (tip) {
		case 100 :
		case 101 :   
			O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
			Create.Sparks(gameObject, 0);
			Create.FlyOb2 (gameObject, gameObject, O_M_Console.bCoin, tip);
			break;
		case 107 :   
			Effect_Lighting(gameObject, ix, iy);
			break;
		case 102 :   
			Effect_Bomb(gameObject, "Bomb");
			break;
		case 106 :   
			Effect_Rainbow(gameObject, applyDamageNtip, "Rainbow");
			break;
		case 108 :
			O_Audio.soundSource.PlayOneShot(O_Audio.bonusMana);
			Create.Sparks(gameObject, 100);
			Create.FlyOb2 (gameObject, gameObject, O_M_Console.bookOpen, tip);
			break;
		case 103 :
			O_Audio.soundSource.PlayOneShot(O_Audio.Bonus3EN);
			levelBehaviour = 81;
			// Flying types free their cell now and stay alive as projectiles in state 81 instead
			// of reaching state 100.
			O_Level.fieldDim2[ix,iy] = 0;
			Create.PetardTrail(gameObject, 1);
			break;
		case 104 :
			O_Audio.soundSource.PlayOneShot(O_Audio.Bonus3EN);
			levelBehaviour = 81;
			O_Level.fieldDim2[ix,iy] = 0;
			Create.PetardTrail(gameObject, 0);
			break;
		case 105 :
			O_Audio.soundSource.PlayOneShot(O_Audio.Bonus4EN);
			Create.Sparks(gameObject, 100);
			levelBehaviour = 81;
			O_Level.fieldDim2[ix,iy] = 0;
			goTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
			break;
		}
	}
	public static void Effect_Lighting(GameObject go, int ix, int iy){
		O_Audio.Sound_Bonus6EN();
		Create.Lighting(go, 0);
		foreach(Transform child in O_Level.levelTransform){
			GameObject otherGo = child.gameObject;
			var name = otherGo.name; 
			Vector3 pos = otherGo.transform.localPosition;
			var distX = pos.x;
			// A tile's x is -(ix - 1), so this matches the column; ix 4 selects objects at x -3,
			// and because of the absolute values also at x 3, within 0.02.
			var distXX = Mathf.Abs(Mathf.Abs(ix - 1) - Mathf.Abs(distX));
			if (distXX < 0.02f) {
				if (name == "piece" || name == "bonus" || name == "fieldPlane" || name == "ice") {
					otherGo.SendMessage ("ApplyDamage", 1001);
				}
			}
		}
	}
	public static void Effect_Bomb(GameObject activator, string which){
		float radius = 1.2f;
		// Radius is 1.2 for Bomb and 1.4 for Leaf; any other string keeps 1.2 and plays no sound.
		// Distances use world positions.
		switch (which) { 
		case "Bomb" : 
			O_Audio.Sound_Blast();
			Create.Blast (activator, 0);
			radius = 1.2f;
			break;
		case "Leaf" : 
			O_Audio.soundSource.PlayOneShot(O_Audio.sparksLeaf);
			Create.Sparks(activator, 3);
			radius = 1.4f;
			break;
		}
		foreach(Transform child in O_Level.levelTransform){
			GameObject otherGo = child.gameObject;
			var name = otherGo.name;
			var dist = Vector3.Distance (otherGo.transform.position, activator.transform.position);
			if (dist < radius) {
				if (name == "piece" || name == "bonus" || name == "fieldPlane" || name == "ice") {
					otherGo.SendMessage("ApplyDamage", 1001);
				}
			}
		}
	}
	public static void Effect_Rainbow(GameObject activator, int tip, string which){
		float radius = 1.2f;
		switch (which) {
		case "Rainbow" : 
			O_Audio.Sound_Bonus5EN();
			Create.Sparks(activator, 1);
			radius = 2.8f;
			break;
		case "Flower" : 
			O_Audio.soundSource.PlayOneShot(O_Audio.sparksFlower);
			Create.Sparks(activator, 4);
			radius = 2f;
			break;
		}
		int tippie = 1;
		// Codes 1 to 9 pick the colour; anything else, such as 1001, takes a random type, so an
		// ordinary blast gives a random colour.
		if (tip > 0 && tip < 10) {
			tippie = tip;
		}
		else {
			tippie = O_FieldPlane.SetRandomPieceTip();
		}
		foreach(Transform child in O_Level.levelTransform){
			GameObject otherGo = child.gameObject;
			var name = otherGo.name;
			if (name == "piece") {
				var dist = Vector3.Distance (otherGo.transform.position, activator.transform.position);
				if (dist < radius) {
					// Only pieces are hit, with code 2000 plus the chosen type.
					otherGo.SendMessage ("ApplyDamage", 2000 + tippie);
				}
			}
		}	
	}

	public static void Effect_Clover(GameObject activator, int ix, int iy, int tip){
		O_Audio.soundSource.PlayOneShot(O_Audio.Dev01_EN);
		O_Audio.soundSource.PlayOneShot(O_Audio.FX_PNM);
		// activator only places the sparks; the damage step does not use it.
		if (activator != null){
			Create.Sparks(activator, 5);
		}
		foreach(Transform child in O_Level.levelTransform){
			GameObject otherGo = child.gameObject;
			var name = otherGo.name;
			if (name == "piece") {
				O_Piece piece_ = otherGo.GetComponent("O_Piece") as O_Piece;
				// Code 5000 goes to every piece whose fieldDim3 cell is 0, with no distance limit.
				if (O_Level.fieldDim3[piece_.ix,piece_.iy]==0){
					otherGo.SendMessage ("ApplyDamage",  5000);
				}
			}
		} 
	}
	public static void Effect_Dagger(int ix, int iy){
		O_Audio.soundSource.PlayOneShot(O_Audio.Dev02_EN);
		Create.BonusDaggerTrail(ix, iy);
		// Device effects end by clearing the cursor device and its count and redrawing the
		// console.
		O_Gameplay.cursorMagicDeviceTip = 0;
		O_Gameplay.amountDagger = 0;
		O_M_Console.D_CursorMagicDevices();
	}
	public static void Effect_Wind(int ix, int iy){
		O_Audio.soundSource.PlayOneShot(O_Audio.wind);
		Create.BonusWind(ix, iy, "Left");
		Create.BonusWind(ix, iy, "Right");
	}
	public static void Effect_Torch(GameObject activator, int ix, int iy){
		O_Audio.soundSource.PlayOneShot(O_Audio.FX_CTLC);
		foreach(Transform child in O_Level.levelTransform){
			GameObject otherGo = child.gameObject;
			var name = otherGo.name;
			if (name == "piece") {
				var dist = Vector3.Distance (otherGo.transform.position, activator.transform.position);
				// Code 6000 goes to pieces within 1.4 units of the activator.
				if (dist < 1.4f) {
					otherGo.SendMessage ("ApplyDamage", 6000);
				}
			}
		} 
		O_Gameplay.cursorMagicDeviceTip = 0;
		O_Gameplay.amountTorch = 0;
		O_M_Console.D_CursorMagicDevices();
	}
	public static void Effect_MagicStick(int ix, int iy){
		O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_EN);
		// The type in the clicked cell; every piece with that same tip gets 1001.
		int tip = O_Level.fieldDim2[ix,iy];

		foreach(Transform child in O_Level.levelTransform){
			GameObject otherGo = child.gameObject;
			var name = otherGo.name;
			if (name == "piece") {
				O_Piece piece_ = otherGo.GetComponent("O_Piece") as O_Piece; 
				if (tip == piece_.tip) {
					otherGo.SendMessage ("ApplyDamage", 1001);
				}
			}
		}
		O_Gameplay.cursorMagicDeviceTip = 0;
		O_Gameplay.amountMagicStick = 0;
		O_M_Console.D_CursorMagicDevices();
	}

	void Start(){
		goTransform = gameObject.transform;
		go = gameObject;
		petardDirection = 1f;
		yawOffset = 0f;
		cadr = Random.Range(1, 31);
		// The switch below overrides tips 100 to 108; only 104 differs from the formula, taking 96
		// to share 103's frames, mirrored by the 180 yaw. Tip 121 keeps 672 from the formula.
		cadrOffset = (tip - 100) * 32;
		switch (tip) {
		case 100 : cadrOffset = 0;  break;
		case 101 : cadrOffset = 32; break;
		case 102 : cadrOffset = 64; break;
		case 103 : cadrOffset = 96; break;
		case 104 : cadrOffset = 96; yawOffset = 180f;  break;
		case 105 : cadrOffset = 128; break;
		case 106 : cadrOffset = 160; break;
		case 107 : cadrOffset = 192; break;
		case 108 : cadrOffset = 224; break;
		}
		switch (tip) {
			case 121 : 
				petardDirection = -1f;
				Create.WindTrail(gameObject, 10);
				break;
			case 122 : 
				Create.WindTrail(gameObject, 10);
				break;
			default:
			// Tips 121 and 122 get a wind trail instead of a still frame, and 121 also flies with
			// direction -1.
			Utilites.SetTextureCadr(gameObject, 2 + cadrOffset, true);
				break;
		}
		yD = -(iy - 1f);
		// The tile starts exactly on its cell, with no fall-in.
		y = yD;       
		xD = -(ix - 1f);
		x = xD;    
		// Starts the 0.3 s wait before permitMoving can be set.
		timeCr = Time.time; 
		xSinFaza = Random.Range(-6, 6);
		ySinFaza = Random.Range(-6, 6);
		xSinS = Random.Range(2.0f, 3.2f) * 1.6f;
		ySinS = Random.Range(3.8f, 6.2f);
		// Outside the editor scale starts at 0, so state 0 grows the tile from nothing toward 1.1.
		if (O_Gameplay.itsEditor == 1) {
			scaleD = 0.9f;
			scale = scaleD;
		}
		goTransform.localEulerAngles = new Vector3(0f, yawOffset, 0f);
	}
}

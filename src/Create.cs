/*
 * Static builders for gameplay objects: the level root, short messages, effects, trails, moving
 * bonuses, flying copies, tips and planes. Effects are copies of prefabs held by res, made through
 * C_Effect, which parents each copy and adds O_Blast; C_EffectAt then puts it at a target's world
 * position under the target's parent. Level makes the LevelHO object under /_Gameplay, publishes
 * it in O_Gameplay.level and O_Level.levelTransform, and resets the level's counters.
 */
using UnityEngine;

public class Create : MonoBehaviour {

	public static void ScreenChange(int tip = 1) {
		O_Menu.Camera2d.SendMessage("StartScreenChange", tip);
	}

	// the caller has run Delete.Level() first
	public static void Level() {
		// Copies the player's saved place into O_Gameplay first, so currentLevel names the file:
		// level 12 gives Levels/Level12.plist under StreamingAssets.
		Player.PlayerToGameplay();
		GameObject go = new GameObject("LevelHO");
		go.transform.parent = GameObject.Find("/_Gameplay").transform;
		O_LevelHO levelHO = go.AddComponent<O_LevelHO>();
		levelHO.pathToLevelFile = Application.streamingAssetsPath + "/Levels/Level" + O_Gameplay.currentLevel + ".plist";
		O_Gameplay.level = go;
		O_Level.levelTransform = go.transform;

		// endLevel must start false, or O_Gameplay.Update would finish the new level as soon as
		// menuLevel and menuLevel2 are both 100; playerScoreTemp is zeroed because that finish
		// adds it to playerScore.
		O_Gameplay.endLevel = false;
		O_Gameplay.timeFreeze = false;
		O_Gameplay.playerScoreTemp = 0;
		O_M_Console.timeLevel = 0;
		O_M_Console.timeGameplay = 0;
		O_M_Console.scaleTimeBar = 1;
		O_M_LevelResult.ZeroVariable();
		O_M_Console.D_CursorMagicDevices();
	}

	public static void ShortMessage(int tip, float a, float b, float c, float d) {
		GameObject prefab = null;
		switch (tip) {
			case 1: prefab = res.sm_ReadyGo; break;
			case 2: prefab = res.sm_ArtifactFound; break;
			case 3: prefab = res.sm_Perfect; break;
			case 4: prefab = res.sm_FlyTime; break;
			case 5: prefab = res.sm_AccuracyAmateur; break;
			case 6: prefab = res.sm_AllCoinsFound; break;
		}
		GameObject go = C_Effect(prefab, O_Gameplay.level.transform);
		go.transform.localPosition = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Tips without a case of their own, such as 2, get res.sparks.
	/// </summary>
	public static void Sparks(GameObject at, int tip) {
		GameObject prefab;
		switch (tip) {
			case 1: prefab = res.sparksRainbow; break;
			case 3: prefab = res.sparksLeaf; break;
			case 4: prefab = res.sparksFlower; break;
			case 5: prefab = res.sparksClover; break;
			case 10: prefab = res.sparks2; break;
			case 100: prefab = res.sparkle; break;
			default: prefab = res.sparks; break;
		}
		C_EffectAt(prefab, at);
	}

	public static void Blast(GameObject at, int tip) {
		C_EffectAt(res.blast, at);
	}

	public static void Lighting(GameObject at, int tip) {
		C_EffectAt(res.lighting, at);
	}

	public static void Flash(float x, float y, float scale, int tip, GameObject parent) {
		GameObject go = C_Effect(res.light1, parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(scale, scale, scale);
	}

	static GameObject C_Effect(GameObject prefab, Transform parent) {
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = parent;
		go.AddComponent<O_Blast>();
		return go;
	}

	/// <summary>
	/// The effect is a sibling of at, not its child, so destroying at leaves it in place; only the
	/// world position is taken from at.
	/// </summary>
	static void C_EffectAt(GameObject prefab, GameObject at) {
		GameObject go = C_Effect(prefab, at.transform.parent);
		go.transform.position = at.transform.position;
	}

	public static void PetardTrail(GameObject bonus, int tip) {
		C_Trail(res.petardTrail, bonus);
	}

	public static void WindTrail(GameObject bonus, int tip) {
		C_Trail(res.windTrail, bonus);
	}

	static void C_Trail(GameObject prefab, GameObject bonus) {
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = bonus.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
	}

	public static void BonusDaggerTrail(int ix, int iy) {
		C_MovingBonus(ix, iy, 150);
	}

	/// <summary>
	/// Only "Left" gives 121; any other dir, "left" or null included, gives 122.
	/// </summary>
	public static void BonusWind(int ix, int iy, string dir) {
		C_MovingBonus(ix, iy, dir == "Left" ? 121 : 122);
	}

	/// <summary>
	/// Cell (ix, iy) goes to local (-(ix-1), -(iy-1), 0): cell (1, 1) sits at the origin, cell (3,
	/// 2) at (-2, -1, 0).
	/// </summary>
	static void C_MovingBonus(int ix, int iy, int tip) {
		GameObject go = O_Level.C_FieldObject(ix, iy, 0, tip);
		go.name = "bonus";
		go.transform.parent = O_Level.levelTransform;
		go.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), 0);
		O_Bonus bonus = go.AddComponent<O_Bonus>();
		bonus.tip = tip;
		bonus.ix = ix;
		bonus.iy = iy;
		bonus.levelBehaviour = 81;
	}

	public static void FlyOb2(GameObject from, GameObject copyOf, GameObject target, int tip) {
		GameObject go = (GameObject)Instantiate(copyOf);
		go.name = "flyOb";
		// a copied bonus would go on with its own behaviour
		Component bonus = go.GetComponent("O_Bonus");
		// DestroyImmediate removes the copied O_Bonus at once, before O_FlyOb is added, instead of
		// at the end of the frame.
		if (bonus) DestroyImmediate(bonus);
		go.transform.position = from.transform.position;
		O_FlyOb fly = go.AddComponent<O_FlyOb>();
		fly.target = target;
		fly.tip = tip;
	}

	public static void FlyOb3(GameObject from, GameObject copyOf, GameObject target, int tip) {
		FlyOb2(from, copyOf, target, tip);
	}

	public class O_FlyOb : MonoBehaviour {
		public GameObject target;
		public int tip;
		Vector3 start;
		float timeCr;

		void Start() {
			start = transform.position;
			timeCr = Time.time;
		}

		void Update() {
			// t is the share of 0.6 s gone: 0.3 s after Start gives 0.5, halfway; Lerp clamps t at
			// 1, so the last frame lands on the target, whose position is read afresh each frame.
			float t = (Time.time - timeCr) / 0.6f;
			transform.position = Vector3.Lerp(start, target.transform.position, t);
			if (t >= 1) {
				Arrived();
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Tips 100 and 101 add one coin to the game and one to the level result; 1001 adds 25
		/// points (200/8) and 1002 adds 125 (1000/8); every tip plays the score sound.
		/// </summary>
		void Arrived() {
			switch (tip) {
				case 100:
				case 101:
					O_Gameplay.amountCouns++;
					O_M_LevelResult.coinsFound++;
					break;
				case 1001: O_Gameplay.playerScore += 200 / 8f; break;
				case 1002: O_Gameplay.playerScore += 1000 / 8f; break;
			}
			O_Audio.SoundFlyObjectScore();
		}
	}

	/// <summary>
	/// Does nothing while O_Menu.showTips is off.
	/// </summary>
	public static void Tips(int n) {
		if (!O_Menu.showTips) return;
		GameObject go = (GameObject)Instantiate(res.mTips);
		go.transform.parent = O_Menu.menu.transform;
		O_M_Tips tips = go.AddComponent<O_M_Tips>();
		tips.tip = n;
		tips.maxScale = 1;
		O_Menu.tipsHave = true;
	}

	public static void DisappearingBG(GameObject back, int tip) {
		Destroy(back.GetComponent("BGa"));
		O_DisappearingBG dis = back.AddComponent<O_DisappearingBG>();
		dis.tip = tip;
	}

	public static GameObject PlaneSimple() {
		GameObject go = new GameObject("plane");
		go.AddComponent<MeshRenderer>();
		go.renderer.material = new Material(Shader.Find("Transparent/Diffuse"));
		return go;
	}
}

/*
 * Static shared state for the seventh mini game, a card puzzle: per-card materials, masks, the two
 * selected cards and a count of tasks left.
 */
using UnityEngine;

public class O_MiniGame7 : MonoBehaviour {
	public class Card {
		public Material mat, mat_fixed, mat_selected;
	}

	public static bool LoadTexturesComplete, itsload;
	public static int select_counter, count_replace, amountTask;
	public static O_Card sel1_comp, sel2_comp;
	public static Material[] mat_mask = new Material[0];
	public static int[] index_mask = new int[0];
	public static Card[] cards = new Card[0];
	public static Component comp;
	public static Texture2D puzzle_texture;

	// a card locked in its place; the last one wins the level
	public static void reduce_amountTask() {
		amountTask--;
		// The level ends only when the count hits exactly zero, so amountTask must first hold the
		// number of cards.
		if (amountTask == 0) {
			O_Gameplay.endLevel = true;
		}
	}
}

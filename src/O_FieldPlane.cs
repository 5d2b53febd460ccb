/*
 * Draws a tip from the level's pieces, weighted by how many pieces carry each tip from 1 to 9.
 */
using UnityEngine;
using System.Collections.Generic;

public class O_FieldPlane : MonoBehaviour {

	public static int SetRandomPieceTip() {
		List<int> tips = new List<int>();
		foreach (Transform child in O_Level.levelTransform) {
			if (child.gameObject.name == "piece") {
				O_Piece piece = child.gameObject.GetComponent("O_Piece") as O_Piece;
				if (piece.tip >= 1 && piece.tip <= 9) tips.Add(piece.tip);
			}
		}
		// With no such piece, Range(1, 10) gives 1 to 9, because its int maximum is exclusive.
		if (tips.Count == 0) return Random.Range(1, 10);
		return tips[Random.Range(0, tips.Count)];
	}
}

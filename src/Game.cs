/*
 * Logs a level's end and, on a win, moves to the next level.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	public void Complete(bool win, int stars) {
		Debug.Log((win ? "won" : "lost") + " level " + MApplication.instance.currentLevel);
		if (win)
			MApplication.instance.currentLevel++;
	}
}

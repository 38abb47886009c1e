/*
 * The mini-games' score board: score, coins, the high score and game over.
 */
using UnityEngine;

public class CanvasInPenguins : MonoBehaviour {
	static CanvasInPenguins instance;
	public static CanvasInPenguins Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(CanvasInPenguins)) as CanvasInPenguins;
			return instance;
		}
	}

	public void SetScore(int score) { }
	public void SetCoins(int coins) { }
	public void CheckHighscore(string key) { }
	public void GameOver() { }
}

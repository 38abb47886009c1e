/*
 * The mini-games' input and score keeping.
 */
using System.Collections;
using UnityEngine;

public class ButtonsScript : MonoBehaviour {
	static ButtonsScript instance;
	public static ButtonsScript Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(ButtonsScript)) as ButtonsScript;
			return instance;
		}
	}

	public bool canPlay;
	public int playerScore;
	public GameObject mouseDownObject;

	public IEnumerator InitializeGame() { yield break; }
	public void AddScore(int amount) { }
	public void AddCoins(int amount) { }
}

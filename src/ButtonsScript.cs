/*
 * The mini-games' input and score keeping. mouseDownObject is the UI element the finger went down on;
 * it stays set until the end of the frame the finger is lifted, so a game can read it on release.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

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
	int coins;

	void Update() {
		if (Input.GetMouseButtonDown(0))
			mouseDownObject = EventSystem.current.currentSelectedGameObject;
	}

	void LateUpdate() {
		if (Input.GetMouseButtonUp(0))
			mouseDownObject = null;
	}

	public IEnumerator InitializeGame() {
		canPlay = true;
		MiniGameManager.Instance.StartMeasureTime();
		yield break;
	}

	public void AddScore(int amount) {
		playerScore += amount;
		CanvasInPenguins.Instance.SetScore(playerScore);
	}

	public void AddCoins(int amount) {
		coins += amount;
		CanvasInPenguins.Instance.SetCoins(coins);
	}
}

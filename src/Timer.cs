/*
 * A mini-game's countdown, shown on its own Text. It runs while the round is not paused and ends the
 * round when the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public static Timer instance;

	public bool gamePaused = true;
	public float seconds = 30f;

	void Awake() {
		instance = this;
	}

	void Update() {
		if (gamePaused)
			return;
		seconds -= Time.deltaTime;
		if (seconds <= 0f) {
			seconds = 0f;
			gamePaused = true;
			CanvasInPenguins.Instance.GameOver();
		}
		ShowTime();
	}

	public void AddTime(float amount) {
		seconds += amount;
		ShowTime();
	}

	void SetSeconds(float amount) {
		seconds = amount;
		ShowTime();
	}

	void ShowTime() {
		GetComponent<Text>().text = seconds.ToString("n0");
	}
}

/*
 * A mini-game's countdown.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	public static Timer instance;

	public bool gamePaused;

	void Awake() {
		instance = this;
	}

	public void AddTime(float amount) { }
}

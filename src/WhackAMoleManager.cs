/*
 * The Whack-a-mole round: points, time bonuses and pause. The moles pop up while the round runs and
 * the timer counts, and stop when either stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class WhackAMoleManager : MonoBehaviour {
	public static WhackAMoleManager whackAMoleManager;
	public static int points;

	public bool gamePaused = true;
	public int pointsForGoodMoleWhacked = 10;
	public float moleWhackedTimeAdd = 1f;
	public float timeForClockSmashed = 5f;
	public float wrongMoleWhackedDecreaseTime = 3f;

	List<MoleScript> moles = new List<MoleScript>();

	void Awake() {
		whackAMoleManager = this;
		points = 0;
		foreach (Transform hole in GameObject.Find("Moles").transform)
			moles.Add(hole.Find("Mole").GetComponent<MoleScript>());
	}

	void Start() {
		CanvasInPenguins.Instance.CheckHighscore("WhackAMole_Highscore");
	}

	void Update() {
		bool paused = Timer.instance.gamePaused || !MiniGameManager.Instance.canPlay;
		if (paused != gamePaused) {
			gamePaused = paused;
			foreach (MoleScript mole in moles) {
				if (paused)
					mole.PauseMole();
				else
					mole.UnpauseMole();
			}
		}
	}

	void StartGame() {
		Timer.instance.gamePaused = false;
		StartCoroutine(ButtonsScript.Instance.InitializeGame());
	}
}

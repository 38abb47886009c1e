/*
 * The Whack-a-mole round: points, time bonuses and pause.
 */
using UnityEngine;

public class WhackAMoleManager : MonoBehaviour {
	public static WhackAMoleManager whackAMoleManager;
	public static int points;

	public bool gamePaused;
	public int pointsForGoodMoleWhacked = 10;
	public float moleWhackedTimeAdd = 1f;
	public float timeForClockSmashed = 5f;
	public float wrongMoleWhackedDecreaseTime = 3f;

	void Awake() {
		whackAMoleManager = this;
	}
}

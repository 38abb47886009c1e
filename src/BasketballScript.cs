/*
 * Reports the ball's contacts to the BasketballGameScript on the main camera. Hoop trigger entries
 * and exits set or clear its firstTrigger and secondTrigger flags, and floor hits are counted
 * before it is asked to spawn the next ball.
 */
using UnityEngine;

public class BasketballScript : MonoBehaviour {

	private BasketballGameScript gameScript;
	private int floorBounces;
	public int ballType;

	void Start () {
		gameScript = GameObject.Find ("Main Camera").GetComponent<BasketballGameScript> ();
	}

	void OnTriggerEnter2D (Collider2D other) {
		// The top trigger only counts when the bottom one is not already set, so a ball rising up
		// through the hoop does not score.
		if (other.name == "HoopTriggerTop" && !gameScript.secondTrigger) 
			gameScript.firstTrigger = true;

		if (other.name == "HoopTriggerBottom")
			gameScript.secondTrigger = true;
		
		if (other.name == "Basketball net back")
			other.transform.parent.Find ("Basketball net front").GetComponent<Animator> ().Play ("BasketballNet");
	}

	void OnTriggerExit2D (Collider2D other) {
		if (other.name == "HoopTriggerTop")	
			gameScript.firstTrigger = false;

		if (other.name == "HoopTriggerBottom")
			gameScript.secondTrigger = false;	
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.name == "BottomWall") {
			SoundManagerMiniGames.Instance.Play_BallFallDown ();

			// The count runs 0, 1, 2, and the third floor contact respawns the ball and resets it.
			if (floorBounces < 2)
				floorBounces++;
			else {
				gameScript.GenerateBall ();
				floorBounces = 0;
			}
		} else if (other.gameObject.name == "HoopBack" || other.gameObject.name == "HoopFront") {
			SoundManagerMiniGames.Instance.Play_HitHoop ();
		} else if (other.gameObject.name == "HoopBackBoard") {
			SoundManagerMiniGames.Instance.Play_BoardHit ();
		}
	}
}

/*
 * Handles the penguin's physics contacts. Hitting a wall flips its travel direction and sprite,
 * then relaunches it at half height; touching the ground plays the idle animation. Collectables
 * add coins and are destroyed after their animation, and obstacles end the game. Game state comes
 * from the ClimbTheTowerScript on the "Main Camera" object, looked up in Start, so that object
 * must exist before the first collision.
 */
using UnityEngine;
using System.Collections;

public class ClimbTheTowerPenguinScript : MonoBehaviour {

	private ClimbTheTowerScript climbTheTowerScript;


    private void Start()
    {
		climbTheTowerScript = GameObject.Find ("Main Camera").GetComponent<ClimbTheTowerScript> ();
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.name.Contains ("BackgroundWall")) {
			
			SoundManagerMiniGames.Instance.Play_Bounce ();
			// The shared direction is negated before MovePenguin reads it, so the relaunch heads
			// back the other way, and 0.5 halves the vertical speed.
			climbTheTowerScript.penguinDirection *= -1;
			climbTheTowerScript.penguin.transform.localScale = new Vector3 (climbTheTowerScript.penguin.transform.localScale.x * (-1), climbTheTowerScript.penguin.transform.localScale.y, climbTheTowerScript.penguin.transform.localScale.z);
			climbTheTowerScript.MovePenguin (0.5f);
		}

		if (collision.gameObject.name.Contains ("BackgroundGround")) {
			climbTheTowerScript.penguin.transform.Find ("AnimatonHolder").GetComponent<Animator> ().CrossFade ("StandIdle", 0f, -1, 0f);
		}
	}


	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag.Contains ("Collectable")) {
			SoundManagerMiniGames.Instance.Play_CoinCollect ();
			StartCoroutine (CollectDiamond (collider.gameObject));
		}
		if (collider.gameObject.tag == "Obstacle") {
			ObstacleHit ();
		}

	}
		

	public IEnumerator CollectDiamond(GameObject diamondObject)
	{
		// With double coins bought, each diamond is worth 2 coins; otherwise it is worth 1.
		if (GlobalVariables.doubleCoinsBought) {
			ButtonsScript.Instance.AddCoins (2);
		} else {
			ButtonsScript.Instance.AddCoins (1);
		}

		diamondObject.transform.Find("AnimationHolder").GetComponent<Animator>().CrossFade("CollectableColected", 0f, -1, 0f);
		// Turning off the collider stops the same diamond from triggering again during the 1.5
		// second collect animation before it is destroyed.
		diamondObject.GetComponent<BoxCollider2D> ().enabled = false;
		yield return new WaitForSeconds (1.5f);
		Destroy (diamondObject);
	}


	public void ObstacleHit()
	{
		SoundManagerMiniGames.Instance.Play_ExplodeClimb ();
		climbTheTowerScript.penguin.GetComponent<Rigidbody2D> ().isKinematic = true;
		climbTheTowerScript.penguin.transform.Find ("AnimatonHolder").gameObject.SetActive (false);
		climbTheTowerScript.penguin.transform.Find ("PenguinExplodeParticle").gameObject.SetActive (true);  
		climbTheTowerScript.GameOver ();
		CanvasInPenguins.Instance.GameOver ();
	}



}

/*
 * Handles one tower box. The first collision freezes the box and shows smoke. About two frames
 * later it tells BuildTheTowerScript to check boxes, possibly create the next element, turn all
 * previous boxes into triggers, and move the camera if the box is high enough. A box leaving the
 * main camera's trigger is destroyed.
 */
using UnityEngine;
using System.Collections;

public class BuildTheTowerBoxScript : MonoBehaviour {

	private BuildTheTowerScript buildTheTowerScript;
	/// <summary>
	/// Static, so a single flag is shared by every box. Each box's Start resets it, so each new box
	/// re-arms the first-collision handling.
	/// </summary>
	public static bool collided = false;

	// Use this for initialization
	void Start () {
		buildTheTowerScript = GameObject.Find ("Main Camera").GetComponent<BuildTheTowerScript> ();
		collided = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerExit2D (Collider2D collider) {
		if (collider.gameObject.name == "Main Camera")
			DestroyBox ();
	}

	void OnCollisionEnter2D (Collision2D collision) {
		SoundManagerMiniGames.Instance.Play_BlocksHit ();

		if (!collided) {
			collided = true;
			StartCoroutine (CollideBoxes ());
		}
	}

	IEnumerator CollideBoxes () {
		this.gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
		this.transform.Find ("SmokeParticle").gameObject.SetActive (true);
		yield return new WaitForSeconds (2 * Time.deltaTime);
		buildTheTowerScript.shouldCheckBoxes = true;
		if (!buildTheTowerScript.freezeCreateElementsOnFalse)
			buildTheTowerScript.shouldCreateElements = true;

		for (int i = 0; i < buildTheTowerScript.previousBoxes.Length; i++) {
			buildTheTowerScript.previousBoxes [i].GetComponent<BoxCollider2D> ().isTrigger = true;
		}

		// The view spans camera y ± orthographicSize, so this checks whether the box is above the
		// lower quarter of the view.
		if (this.transform.position.y > Camera.main.transform.position.y - Camera.main.orthographicSize / 2)
			buildTheTowerScript.shouldMoveCamera = true;
	}

	void DestroyBox () {
		Destroy (this.gameObject);
	}
}

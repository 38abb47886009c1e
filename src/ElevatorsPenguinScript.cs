/*
 * The penguin's contacts in the Elevators game. Landing on an elevator's blockade tells the game on
 * the "Main Camera" to check where the penguin landed; a diamond it touches is collected for coins.
 */
using UnityEngine;

public class ElevatorsPenguinScript : MonoBehaviour {

	private ElevatorsGameScript elevatorsGameScript;

	private void Start()
	{
		elevatorsGameScript = GameObject.Find ("Main Camera").GetComponent<ElevatorsGameScript> ();
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.name.Contains ("Blockade")) {
			elevatorsGameScript.didHitBlockade = true;
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.name.Contains ("Diamond")) {
			SoundManagerMiniGames.Instance.Play_CoinCollect ();
			elevatorsGameScript.AddCoins (GlobalVariables.doubleCoinsBought ? 2 : 1);
			Destroy (collider.gameObject);
		}
	}
}

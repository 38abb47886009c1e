/*
 * On entering a 2D trigger, plays "Animate" on an ancestor's Animator if its controller name
 * contains "Trigger".
 */
using UnityEngine;

public class PenguinEvadeCameraScript : MonoBehaviour {
	void OnTriggerEnter2D (Collider2D collider) {
		// && binds tighter than ||, so the OnButt check applies only to Fall tags, never to Wall
		// names.
		if (collider.name.Contains ("Wall") || collider.tag.Contains ("Fall") && !collider.tag.Contains ("OnButt")) {
			if (collider.transform.parent.parent.GetComponent<Animator> () != null && collider.transform.parent.parent.GetComponent<Animator> ().runtimeAnimatorController.name.Contains ("Trigger")) {					
				collider.transform.parent.parent.GetComponent<Animator> ().Play ("Animate");
			}
		} else if (collider.tag.Contains("Obstacle")) {
			// Obstacles look only to the direct parent, not the grandparent.
			if (collider.transform.parent.GetComponent<Animator> () != null && collider.transform.parent.GetComponent<Animator> ().runtimeAnimatorController.name.Contains ("Trigger")) {					
				collider.transform.parent.GetComponent<Animator> ().Play ("Animate");
			}
		}
	}
}

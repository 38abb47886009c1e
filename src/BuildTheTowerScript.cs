/*
 * Build the tower: the boxes placed so far and what the game does next.
 */
using UnityEngine;

public class BuildTheTowerScript : MonoBehaviour {
	public GameObject[] previousBoxes;
	public bool shouldCheckBoxes;
	public bool shouldCreateElements;
	public bool freezeCreateElementsOnFalse;
	public bool shouldMoveCamera;
}

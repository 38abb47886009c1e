/*
 * Only an empty Start, so this component does nothing.
 */
using UnityEngine;

public class ShopLivingRoom : MonoBehaviour {
	private void Start () {
		
	}
}

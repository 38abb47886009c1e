/*
 * Snaps the food back to local (0, 0, 1) and reports its food and plate indices to FoodManager.
 */
using UnityEngine;

public class FoodInstance : MonoBehaviour {
	public int selectedFoodIndex;
	public int foodPlateIndex;
	
	void ReturnFoodToOriginalPos() {
		transform.localPosition = new Vector3(0, 0, 1);
		FoodManager.Instance.DetermineIndexAndTypeOfSelectedFood(transform, selectedFoodIndex, foodPlateIndex);
	}
}

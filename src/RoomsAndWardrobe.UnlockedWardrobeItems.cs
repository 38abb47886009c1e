/*
 * Shows up to three items unlocked at the current level in three level-up slots, taking from one
 * wardrobe list per call. VariablesManager.unlockedItemsSoFar is a counter shared across calls, so
 * the order in which lists are checked decides which item fills slot 1, 2 or 3. The counter is
 * never reset here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {
	[HideInInspector]
	public enum Category {
		Default, LivingRoom_Chairs, LivingRoom_Carpets, LivingRoom_WallAccessories, LivingRoom_WallPatterns,
		LivingRoom_TV, Kitchen_FoodTrays, Kitchen_Fridges, Kitchen_TableCloth, Kitchen_WallPatterns,
		Fitness_Equipment, Fitness_Weights, Fitness_WallPatterns, Bedroom_Lamps, Bedroom_Shelves,
		Bedroom_BedSheets, Bedroom_WallPatterns, Wardrobe_Head, Wardrobe_Eyes, Wardrobe_Skin,
		Wardrobe_Clothes, Parrots
	};

	/// <summary>
	/// A call fills at most one slot, because the loop breaks at the first item whose requiredLevel
	/// equals VariablesManager.level.
	/// </summary>
	private void CheckParticularWardrobeItem(List<RoomsAndWardrobeInit.WardrobeItem> list, string iconName, string category) {
		for (int i = 0; i < list.Count; i++) {
			if (VariablesManager.level == list[i].requiredLevel) {
				// A fourth or later match still raises the counter but matches no branch, so no
				// slot changes.
				VariablesManager.unlockedItemsSoFar++;

				// The counter's new value picks the slot: if two items were already shown, this
				// match makes it 3 and goes to icon3 and name3.
				if (VariablesManager.unlockedItemsSoFar == 1) {
					// The child image is turned on for owned items but never turned off here, so
					// it keeps any earlier state.
					if (list[i].purchased)
						icon1.GetChild(0).GetComponent<Image> ().enabled = true;
					// The sprite comes from the references child named iconName, so every item in
					// one list shows the same icon.
					icon1.GetComponent<Image> ().sprite = references.Find (iconName).GetComponent<Image> ().sprite;
					name1.text = list [i].name;
					// The list index and category string are kept so the chosen item can be found
					// again later.
					VariablesManager.unlockedItemID1 = i;
					VariablesManager.categoryID1 = category;
					icon1.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3f);
					icon1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50f, 50f);
				} else if (VariablesManager.unlockedItemsSoFar == 2) {
					if (list[i].purchased)
						icon2.GetChild(0).GetComponent<Image>().enabled = true;
					icon2.GetComponent<Image> ().sprite = references.Find (iconName).GetComponent<Image> ().sprite;
					name2.text = list [i].name;
					VariablesManager.unlockedItemID2 = i;
					VariablesManager.categoryID2 = category;
					icon2.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3f);
					icon2.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50f, 50f);
				} else if (VariablesManager.unlockedItemsSoFar == 3) {
					if (list[i].purchased)
						icon3.GetChild(0).GetComponent<Image>().enabled = true;
					icon3.GetComponent<Image> ().sprite = references.Find (iconName).GetComponent<Image> ().sprite;
					name3.text = list [i].name;
					VariablesManager.unlockedItemID3 = i;
					VariablesManager.categoryID3 = category;
					icon3.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3f);
					icon3.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50f, 50f);
				}

				break;
			}
		}
	}
}

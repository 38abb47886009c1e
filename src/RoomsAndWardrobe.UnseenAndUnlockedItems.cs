/*
 * Maintains the shop's new-item badges and the list of items unlocked at the current level. Each
 * SetNumberOfUnseenItems_ method walks one room's item lists and counts items that are unseen
 * (seen == 0) and already reachable (requiredLevel <= VariablesManager.level). It shows each
 * list's count on its sub-tab badge and the sum on the room's category button, and saves every
 * item's seen flag to PlayerPrefs as a '#'-joined string. CheckAndUnlockItems instead looks for
 * items whose requiredLevel equals the level exactly. Through CheckParticularRoomItem it fills up
 * to three display slots (icon1-3, name1-3), sharing the slot counter
 * VariablesManager.unlockedItemsSoFar and recording each slot's list index and category on
 * VariablesManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class RoomsAndWardrobe : MonoBehaviour {

	/// <summary>
	/// Kitchen pass over four lists (food trays, fridges, table cloths, wall patterns). Each block
	/// resets tempCount and savingString, so the blocks are independent except for the running
	/// total in count, which drives the kitchen button badge at the end.
	/// </summary>
	public void SetNumberOfUnseenItems_KI() {
		int count = 0;

		int tempCount = 0;
		// The saved string starts with a literal "1" in place of item 0's flag, and the loop only
		// appends for i > 0. Entry 0 is therefore always stored as 1, while item 0 can still add
		// to the badge count. Example: seen flags 0,1,0 at a high enough level give tempCount 2
		// and "1#1#0".
		string savingString = "1";
		for (int i = 0; i < kitchenFoodTrays.Count; i++) {
			if (kitchenFoodTrays [i].seen == 0) {
				// Both conditions must hold: an unseen item above the player's level is not
				// counted yet.
				if (kitchenFoodTrays [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			// Index 0 is already represented by the seed value, so appending starts at index 1,
			// keeping one '#'-separated entry per item.
			if (i > 0) {
				savingString += "#" + kitchenFoodTrays [i].seen.ToString ();
			}
		}
		// transform.Find resolves these paths under this object; if a path is missing Find returns
		// null and the chained GetComponent call throws NullReferenceException.
		transform.Find ("KitchenShop/NewItemsFoodTray/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		// The badge object is hidden when nothing new is reachable, so a zero count is never
		// displayed.
		if (tempCount == 0) {
			transform.Find ("KitchenShop/NewItemsFoodTray").gameObject.SetActive (false);
		} else {
			transform.Find ("KitchenShop/NewItemsFoodTray").gameObject.SetActive (true);
		}
		// Written once per list, after the loop, so the key holds the whole list's flags in list
		// order; an empty list still saves "1".
		PlayerPrefs.SetString ("KIFT_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < kitchenFridges.Count; i++) {
			if (kitchenFridges [i].seen == 0) {
				if (kitchenFridges [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + kitchenFridges [i].seen.ToString ();
			}
		}
		transform.Find ("KitchenShop/NewItemsFridge/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("KitchenShop/NewItemsFridge").gameObject.SetActive (false);
		} else {
			transform.Find ("KitchenShop/NewItemsFridge").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("KIFR_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < kitchenTableCloth.Count; i++) {
			if (kitchenTableCloth [i].seen == 0) {
				if (kitchenTableCloth [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + kitchenTableCloth [i].seen.ToString ();
			}
		}
		transform.Find ("KitchenShop/NewItemsTableCloth/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("KitchenShop/NewItemsTableCloth").gameObject.SetActive (false);
		} else {
			transform.Find ("KitchenShop/NewItemsTableCloth").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("KITC_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < kitchenWallPatterns.Count; i++) {
			if (kitchenWallPatterns [i].seen == 0) {
				if (kitchenWallPatterns [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + kitchenWallPatterns [i].seen.ToString ();
			}
		}
		transform.Find ("KitchenShop/NewItemsWall/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("KitchenShop/NewItemsWall").gameObject.SetActive (false);
		} else {
			transform.Find ("KitchenShop/NewItemsWall").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("KIWP_Seen", savingString);

		// The category button badge shows the sum of the four sub-tab counts and follows the same
		// hide-on-zero rule.
		transform.Find ("ShopCategories/AnimationHolder/ButtonKitchen/RedCircle/NewItemsText").GetComponent<Text> ().text = count.ToString ();
		if (count == 0) {
			transform.Find ("ShopCategories/AnimationHolder/ButtonKitchen/RedCircle").gameObject.SetActive (false);
		} else {
			transform.Find ("ShopCategories/AnimationHolder/ButtonKitchen/RedCircle").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Fitness version of the kitchen pass, with three lists (equipment, weights, wall patterns)
	/// feeding the fitness button badge.
	/// </summary>
	public void SetNumberOfUnseenItems_FI() {
		int count = 0;

		int tempCount = 0;
		string savingString = "1";
		for (int i = 0; i < fitnessEquipment.Count; i++) {
			if (fitnessEquipment [i].seen == 0) {
				if (fitnessEquipment [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + fitnessEquipment [i].seen.ToString ();
			}
		}
		transform.Find ("FitnessShop/NewItemsEquipment/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("FitnessShop/NewItemsEquipment").gameObject.SetActive (false);
		} else {
			transform.Find ("FitnessShop/NewItemsEquipment").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("FIEQ_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < fitnessWeights.Count; i++) {
			if (fitnessWeights [i].seen == 0) {
				if (fitnessWeights [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + fitnessWeights [i].seen.ToString ();
			}
		}
		transform.Find ("FitnessShop/NewItemsWeights/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("FitnessShop/NewItemsWeights").gameObject.SetActive (false);
		} else {
			transform.Find ("FitnessShop/NewItemsWeights").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("FIWE_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < fitnessWallPatterns.Count; i++) {
			if (fitnessWallPatterns [i].seen == 0) {
				if (fitnessWallPatterns [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + fitnessWallPatterns [i].seen.ToString ();
			}
		}
		transform.Find ("FitnessShop/NewItemsWall/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("FitnessShop/NewItemsWall").gameObject.SetActive (false);
		} else {
			transform.Find ("FitnessShop/NewItemsWall").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("FIWP_Seen", savingString);

		transform.Find ("ShopCategories/AnimationHolder/ButtonFitness/RedCircle/NewItemsText").GetComponent<Text> ().text = count.ToString ();
		if (count == 0) {
			transform.Find ("ShopCategories/AnimationHolder/ButtonFitness/RedCircle").gameObject.SetActive (false);
		} else {
			transform.Find ("ShopCategories/AnimationHolder/ButtonFitness/RedCircle").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Bedroom version with four lists (lamps, shelves, bed sheets, wall patterns) feeding the
	/// bedroom button badge.
	/// </summary>
	public void SetNumberOfUnseenItems_BE() {
		int count = 0;

		int tempCount = 0;
		string savingString = "1";
		for (int i = 0; i < bedroomLamps.Count; i++) {
			if (bedroomLamps [i].seen == 0) {
				if (bedroomLamps [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + bedroomLamps [i].seen.ToString ();
			}
		}
		transform.Find ("BedroomShop/NewItemsLamp/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("BedroomShop/NewItemsLamp").gameObject.SetActive (false);
		} else {
			transform.Find ("BedroomShop/NewItemsLamp").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("BELA_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < bedroomShelves.Count; i++) {
			if (bedroomShelves [i].seen == 0) {
				if (bedroomShelves [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + bedroomShelves [i].seen.ToString ();
			}
		}
		transform.Find ("BedroomShop/NewItemsShelf/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("BedroomShop/NewItemsShelf").gameObject.SetActive (false);
		} else {
			transform.Find ("BedroomShop/NewItemsShelf").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("BESH_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < bedroomBedSheets.Count; i++) {
			if (bedroomBedSheets [i].seen == 0) {
				if (bedroomBedSheets [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + bedroomBedSheets [i].seen.ToString ();
			}
		}
		transform.Find ("BedroomShop/NewItemsBedSheets/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("BedroomShop/NewItemsBedSheets").gameObject.SetActive (false);
		} else {
			transform.Find ("BedroomShop/NewItemsBedSheets").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("BEBS_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < bedroomWallPatterns.Count; i++) {
			if (bedroomWallPatterns [i].seen == 0) {
				if (bedroomWallPatterns [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + bedroomWallPatterns [i].seen.ToString ();
			}
		}
		transform.Find ("BedroomShop/NewItemsWall/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("BedroomShop/NewItemsWall").gameObject.SetActive (false);
		} else {
			transform.Find ("BedroomShop/NewItemsWall").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("BEWP_Seen", savingString);

		transform.Find ("ShopCategories/AnimationHolder/ButtonBedroom/RedCircle/NewItemsText").GetComponent<Text> ().text = count.ToString ();
		if (count == 0) {
			transform.Find ("ShopCategories/AnimationHolder/ButtonBedroom/RedCircle").gameObject.SetActive (false);
		} else {
			transform.Find ("ShopCategories/AnimationHolder/ButtonBedroom/RedCircle").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Wardrobe version with four lists; skin and eyes use the "1" seed, while clothes and head
	/// seed from item 0's own flag.
	/// </summary>
	public void SetNumberOfUnseenItems_WA() {
		int count = 0;

		int tempCount = 0;
		string savingString = "1";
		for (int i = 0; i < skinItems.Count; i++) {
			if (skinItems [i].seen == 0) {
				if (skinItems [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + skinItems [i].seen.ToString ();
			}
		}
		transform.Find ("WardrobeShop/NewItemsSkin/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("WardrobeShop/NewItemsSkin").gameObject.SetActive (false);
		} else {
			transform.Find ("WardrobeShop/NewItemsSkin").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("WASK_Seen", savingString);

		tempCount = 0;
		savingString = "1";
		for (int i = 0; i < eyesItems.Count; i++) {
			if (eyesItems [i].seen == 0) {
				if (eyesItems [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + eyesItems [i].seen.ToString ();
			}
		}
		transform.Find ("WardrobeShop/NewItemsEyes/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("WardrobeShop/NewItemsEyes").gameObject.SetActive (false);
		} else {
			transform.Find ("WardrobeShop/NewItemsEyes").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("WAEY_Seen", savingString);

		tempCount = 0;
		// Seeding from clothesItems[0].seen stores item 0's real flag, so flags 1,0 give "1#0".
		// This indexing throws ArgumentOutOfRangeException if the list is empty, which the
		// "1"-seeded blocks do not.
		savingString = clothesItems [0].seen.ToString ();
		for (int i = 0; i < clothesItems.Count; i++) {
			if (clothesItems [i].seen == 0) {
				if (clothesItems [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + clothesItems [i].seen.ToString ();
			}
		}
		transform.Find ("WardrobeShop/NewItemsClothes/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("WardrobeShop/NewItemsClothes").gameObject.SetActive (false);
		} else {
			transform.Find ("WardrobeShop/NewItemsClothes").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("WACL_Seen", savingString);

		tempCount = 0;
		// Same real-flag seeding as the clothes block, so headItems must hold at least one item.
		savingString = headItems [0].seen.ToString ();
		for (int i = 0; i < headItems.Count; i++) {
			if (headItems [i].seen == 0) {
				if (headItems [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + headItems [i].seen.ToString ();
			}
		}
		transform.Find ("WardrobeShop/NewItemsHead/NewItemsText").GetComponent<Text> ().text = tempCount.ToString ();
		count += tempCount;
		if (tempCount == 0) {
			transform.Find ("WardrobeShop/NewItemsHead").gameObject.SetActive (false);
		} else {
			transform.Find ("WardrobeShop/NewItemsHead").gameObject.SetActive (true);
		}
		PlayerPrefs.SetString ("WAHE_Seen", savingString);

		// The wardrobe total covers all four lists, including the two seeded from item 0.
		transform.Find ("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle/NewItemsText").GetComponent<Text> ().text = count.ToString ();
		if (count == 0) {
			transform.Find ("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle").gameObject.SetActive (false);

		} else {
			transform.Find ("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Parrots have a single list and no sub-tab badge, so only the parrot category button shows a
	/// count, and here count equals tempCount.
	/// </summary>
	public void SetNumberOfUnseenItems_PA() {
		int count = 0;

		int tempCount = 0;
		// Seeds with parrot 0's own flag, so the parrots list must not be empty.
		string savingString = parrots [0].seen.ToString ();
		for (int i = 0; i < parrots.Count; i++) {
			if (parrots [i].seen == 0) {
				if (parrots [i].requiredLevel <= VariablesManager.level) {
					tempCount += 1;
				}
			}
			if (i > 0) {
				savingString += "#" + parrots [i].seen.ToString ();
			}
		}
		count += tempCount;
		PlayerPrefs.SetString ("PARR_Seen", savingString);

		transform.Find ("ShopCategories/AnimationHolder/ButtonParrot/RedCircle/NewItemsText").GetComponent<Text> ().text = count.ToString ();
		if (count == 0) {
			transform.Find ("ShopCategories/AnimationHolder/ButtonParrot/RedCircle").gameObject.SetActive (false);
		} else {
			transform.Find ("ShopCategories/AnimationHolder/ButtonParrot/RedCircle").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Only hides tempParrotObject when one is set; it never activates anything and does nothing
	/// when the reference is null.
	/// </summary>
	public void EnableDisableAppropriateParrot() {
		if (tempParrotObject != null) {
			tempParrotObject.SetActive (false);
		}
	}

	/// <summary>
	/// Fills up to three slots with items unlocked at exactly the current level, in the fixed order
	/// of the calls below: living room, kitchen, fitness, bedroom, wardrobe, then parrots.
	/// VariablesManager.unlockedItemsSoFar is not reset here, so slot numbering continues from
	/// whatever value it holds on entry. Starting from 0, the first match goes to slot 1.
	/// </summary>
	public void CheckAndUnlockItems() {

		// Each icon's first child Image is switched off first. It is switched back on below only
		// when the item placed in that slot is purchased, so a slot not refilled in this pass
		// keeps it off.
		icon1.GetChild (0).GetComponent<Image> ().enabled = false;
		icon2.GetChild (0).GetComponent<Image> ().enabled = false;
		icon3.GetChild (0).GetComponent<Image> ().enabled = false;

		CheckParticularRoomItem (livingRoomChairs, "IconChair");
		CheckParticularRoomItem (livingRoomCarpets, "IconCarpet");
		CheckParticularRoomItem (livingRoomWallAccessories, "IconPicture");
		CheckParticularRoomItem (livingRoomTV, "IconTV");
		// The optional third argument overrides the category recorded for the slot; lists called
		// without it record each item's own category field.
		CheckParticularRoomItem (livingRoomWallPatterns, "IconWall", "LivingRoomWallPatterns");
		CheckParticularRoomItem (kitchenFoodTrays, "IconFoodTray");
		CheckParticularRoomItem (kitchenFridges, "IconFridge");
		CheckParticularRoomItem (kitchenTableCloth, "IconTableCloth", "TableCloth");
		CheckParticularRoomItem (kitchenWallPatterns, "IconWall", "KitchenWallPatterns");
		CheckParticularRoomItem (fitnessEquipment, "IconEquipment");
		CheckParticularRoomItem (fitnessWeights, "IconWeights");
		CheckParticularRoomItem (fitnessWallPatterns, "IconWall", "FitnessWallPatterns");
		CheckParticularRoomItem (bedroomLamps, "IconLamp");
		// Bedroom shelves reuse the IconPicture sprite from references, the same one the living
		// room wall accessories use.
		CheckParticularRoomItem (bedroomShelves, "IconPicture");
		CheckParticularRoomItem (bedroomBedSheets, "IconBedSheets", "BedSheets");
		CheckParticularRoomItem (bedroomWallPatterns, "IconWall", "BedroomWallPatterns");
		// Wardrobe lists go through CheckParticularWardrobeItem, always with both an icon name and
		// a category.
		CheckParticularWardrobeItem (skinItems, "IconSkin", "Skin");
		CheckParticularWardrobeItem (eyesItems, "IconEyes", "Eyes");
		CheckParticularWardrobeItem (clothesItems, "IconClothes", "Clothes");
		CheckParticularWardrobeItem (headItems, "IconHead", "Head");

		// Parrots are checked last and inline. Unlike CheckParticularRoomItem, there is no
		// comparison with the names in slots 1 and 2, so the first parrot at the current level
		// always takes the next slot number.
		for (int i = 0; i < parrots.Count; i++) {
			if (VariablesManager.level == parrots [i].requiredLevel) {
				VariablesManager.unlockedItemsSoFar += 1;
				// Values above 3 still increment the counter but fill no slot, so a fourth
				// unlocked item is counted and not shown.
				if (VariablesManager.unlockedItemsSoFar == 1) {
					if (parrots [i].purchased) {
						icon1.GetChild (0).GetComponent<Image> ().enabled = true;
					}
					icon1.GetComponent<Image> ().sprite = references.Find ("IconParrot").GetComponent<Image> ().sprite;
					name1.text = parrots [i].name;
					VariablesManager.unlockedItemID1 = i;
					// Parrot slots always get the fixed category "Parrot" alongside the parrot's
					// index in the parrots list.
					VariablesManager.categoryID1 = "Parrot";
					// Every filled slot gets the same anchored position and 50x50 size, whatever
					// the icon's sprite.
					icon1.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3);
					icon1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);
				} else if (VariablesManager.unlockedItemsSoFar == 2) {
					if (parrots [i].purchased) {
						icon2.GetChild (0).GetComponent<Image> ().enabled = true;
					}
					icon2.GetComponent<Image> ().sprite = references.Find ("IconParrot").GetComponent<Image> ().sprite;
					name2.text = parrots [i].name;
					VariablesManager.unlockedItemID2 = i;
					VariablesManager.categoryID2 = "Parrot";
					icon2.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3);
					icon2.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);
				} else if (VariablesManager.unlockedItemsSoFar == 3) {
					if (parrots [i].purchased) {
						icon3.GetChild (0).GetComponent<Image> ().enabled = true;
					}
					icon3.GetComponent<Image> ().sprite = references.Find ("IconParrot").GetComponent<Image> ().sprite;
					name3.text = parrots [i].name;
					VariablesManager.unlockedItemID3 = i;
					VariablesManager.categoryID3 = "Parrot";
					icon3.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3);
					icon3.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);
				}
				// Stops after the first parrot matching the level, so at most one parrot is added
				// per pass.
				break;
			}
		}
	}

	/// <summary>
	/// Finds the first item in list whose requiredLevel equals the current level and whose name is
	/// not already shown in slot 1 or 2, and places it in the next slot. Example: with
	/// unlockedItemsSoFar at 1 and name1 showing "Sofa", a matching item named "Sofa" is skipped
	/// and the loop moves on; the next match becomes slot 2.
	/// </summary>
	void CheckParticularRoomItem(List<RoomsAndWardrobeInit.RoomItem> list, string iconName, string category = "") {
		for (int i = 0; i < list.Count; i++) {
			if (VariablesManager.level == list [i].requiredLevel) {
				// Only slots 1 and 2 are compared. Their texts are not cleared in this method, so
				// names left from an earlier pass also cause matches to be skipped.
				if (!list [i].name.Equals (name1.text)) {
					if (!list [i].name.Equals (name2.text)) {
						VariablesManager.unlockedItemsSoFar += 1;
						// The counter value after incrementing chooses the slot; at 4 or more the
						// item is counted but not displayed, though the break below still ends the
						// search.
						if (VariablesManager.unlockedItemsSoFar == 1) {
							if (list [i].purchased) {
								icon1.GetChild (0).GetComponent<Image> ().enabled = true;
							}
							icon1.GetComponent<Image> ().sprite = references.Find (iconName).GetComponent<Image> ().sprite;
							name1.text = list [i].name;
							// unlockedItemID holds the index within this list, so it identifies
							// the item only together with the categoryID set next to it.
							VariablesManager.unlockedItemID1 = i;
							// When no category argument is passed, the item's own category is
							// recorded.
							if (category.Equals (string.Empty)) {
								VariablesManager.categoryID1 = list [i].category;
							} else {
								VariablesManager.categoryID1 = category;
							}
							icon1.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3);
							icon1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);
						} else if (VariablesManager.unlockedItemsSoFar == 2) {
							if (list [i].purchased) {
								icon2.GetChild (0).GetComponent<Image> ().enabled = true;
							}
							icon2.GetComponent<Image> ().sprite = references.Find (iconName).GetComponent<Image> ().sprite;
							name2.text = list [i].name;
							VariablesManager.unlockedItemID2 = i;
							if (category.Equals (string.Empty)) {
								VariablesManager.categoryID2 = list [i].category;
							} else {
								VariablesManager.categoryID2 = category;
							}
							icon2.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3);
							icon2.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);
						} else if (VariablesManager.unlockedItemsSoFar == 3) {
							if (list [i].purchased) {
								icon3.GetChild (0).GetComponent<Image> ().enabled = true;
							}
							icon3.GetComponent<Image> ().sprite = references.Find (iconName).GetComponent<Image> ().sprite;
							name3.text = list [i].name;
							VariablesManager.unlockedItemID3 = i;
							if (category.Equals (string.Empty)) {
								VariablesManager.categoryID3 = list [i].category;
							} else {
								VariablesManager.categoryID3 = category;
							}
							icon3.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3);
							icon3.GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);
						}
						// The break sits inside the name checks, so a skipped item with a matching
						// name does not end the search but the first accepted item does. Each call
						// therefore adds at most one item.
						break;
					}
				}
			}
		}
	}
}

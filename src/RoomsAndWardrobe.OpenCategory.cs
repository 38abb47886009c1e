/*
 * Runs the bottom panel of the room and wardrobe shops and of the parrot shop. OpenItemCategory
 * turns a category number into one of the item lists, that list's stored active index and the
 * matching shop panel. It moves that room's highlight onto the pressed button and fills the panel
 * with the current item's name and either its price or its selection state. The shared fields
 * shopItemCategory, tempIndex and activeRoomInterface link it to NextInCategory and
 * SetCategoryImageOnExit: a new category re-reads the item at the stored index, while the category
 * already open steps onward through NextInCategory(1). OpenParrotsShop does the same for parrots
 * and also shows a parrot model under parrotSlot, creating it once from its prefab and reusing it
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour
{
	/// <summary>
	/// Opens or advances one decoration category. itemType picks a switch case and is never used as
	/// an index into a list.
	/// </summary>
	public void OpenItemCategory(int itemType)
	{
		// The click plays before any other work, so it sounds even when itemType matches no case.
		SoundManager.Instance.Play_ButtonClick4();
		// These are the results for a number that matches no case: category Default, index 0, an
		// empty name, price 0 and not purchased.
		Category _category = Category.Default;
		int _tempIndex = 0;
		string _itemName = string.Empty;
		int _itemPrice = 0;
		bool _itemPurchased = false;

		// The cases differ only in category, active-index field, item list, shop panel and the
		// button the highlight moves to. Numbers 0–3 and 19 are the living room, 4–7 the kitchen,
		// 8–10 fitness, 11–14 the bedroom and 15–18 the wardrobe.
		switch (itemType) {
		case 0:
			_category = Category.LivingRoom_Chairs;
			// The list is read at the stored index with no -1 check. In this case and in every
			// case before 17, the active index must already be a valid position in its list.
			_tempIndex = activeIndex_LivingRoomChairs;
			// transform.Find looks up the panel by path under this object on every call. All
			// living room categories share this one panel.
			activeRoomInterface = transform.Find ("LivingRoomShop/BottomInterface");
			_itemName = livingRoomChairs [_tempIndex].name;
			_itemPrice = livingRoomChairs [_tempIndex].price;
			_itemPurchased = livingRoomChairs [_tempIndex].purchased;
			// Setting parent keeps the highlight's world position and scale. The next two lines
			// therefore reset its anchored position and local scale so that it sits on the new
			// button's anchor at normal size.
			selected_LivingRoom.parent = transform.Find ("LivingRoomShop/ButtonChair");
			selected_LivingRoom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			// The highlight image may be off when this point is reached, so it is switched back
			// on. The check only skips a redundant assignment.
			if (!selected_LivingRoom.GetComponent<Image> ().enabled) {
				selected_LivingRoom.GetComponent<Image> ().enabled = true;
			}
			break;
		case 1:
			_category = Category.LivingRoom_Carpets;
			_tempIndex = activeIndex_LivingRoomCarpets;
			activeRoomInterface = transform.Find ("LivingRoomShop/BottomInterface");
			_itemName = livingRoomCarpets [_tempIndex].name;
			_itemPrice = livingRoomCarpets [_tempIndex].price;
			_itemPurchased = livingRoomCarpets [_tempIndex].purchased;
			selected_LivingRoom.parent = transform.Find ("LivingRoomShop/ButtonCarpet");
			selected_LivingRoom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image> ().enabled) {
				selected_LivingRoom.GetComponent<Image> ().enabled = true;
			}
			break;
		case 2:
			_category = Category.LivingRoom_WallAccessories;
			_tempIndex = activeIndex_LivingRoomWallAccessories;
			activeRoomInterface = transform.Find ("LivingRoomShop/BottomInterface");
			_itemName = livingRoomWallAccessories [_tempIndex].name;
			_itemPrice = livingRoomWallAccessories [_tempIndex].price;
			_itemPurchased = livingRoomWallAccessories [_tempIndex].purchased;
			selected_LivingRoom.parent = transform.Find ("LivingRoomShop/ButtonPicture");
			selected_LivingRoom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image> ().enabled) {
				selected_LivingRoom.GetComponent<Image> ().enabled = true;
			}
			break;
		case 3:
			_category = Category.LivingRoom_WallPatterns;
			_tempIndex = activeIndex_LivingRoomWallPatterns;
			activeRoomInterface = transform.Find ("LivingRoomShop/BottomInterface");
			_itemName = livingRoomWallPatterns [_tempIndex].name;
			_itemPrice = livingRoomWallPatterns [_tempIndex].price;
			_itemPurchased = livingRoomWallPatterns [_tempIndex].purchased;
			selected_LivingRoom.parent = transform.Find ("LivingRoomShop/ButtonWall");
			selected_LivingRoom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image> ().enabled) {
				selected_LivingRoom.GetComponent<Image> ().enabled = true;
			}
			break;
		// Number 19 belongs to the living room even though its value is higher than all the
		// wardrobe numbers. It uses the same panel and highlight as cases 0–3.
		case 19:
			_category = Category.LivingRoom_TV;
			_tempIndex = activeIndex_LivingRoomTV;
			activeRoomInterface = transform.Find ("LivingRoomShop/BottomInterface");
			_itemName = livingRoomTV [_tempIndex].name;
			_itemPrice = livingRoomTV [_tempIndex].price;
			_itemPurchased = livingRoomTV [_tempIndex].purchased;
			selected_LivingRoom.parent = transform.Find ("LivingRoomShop/ButtonTV");
			selected_LivingRoom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image> ().enabled) {
				selected_LivingRoom.GetComponent<Image> ().enabled = true;
			}
			break;
		// Each room has its own highlight object. Picking a kitchen category moves
		// selected_Kitchen and leaves the living room highlight on the button it was last given.
		case 4:
			_category = Category.Kitchen_FoodTrays;
			_tempIndex = activeIndex_KitchenFoodTrays;
			activeRoomInterface = transform.Find ("KitchenShop/BottomInterface");
			_itemName = kitchenFoodTrays [_tempIndex].name;
			_itemPrice = kitchenFoodTrays [_tempIndex].price;
			_itemPurchased = kitchenFoodTrays [_tempIndex].purchased;
			selected_Kitchen.parent = transform.Find ("KitchenShop/ButtonPlate");
			selected_Kitchen.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image> ().enabled) {
				selected_Kitchen.GetComponent<Image> ().enabled = true;
			}
			break;
		case 5:
			_category = Category.Kitchen_Fridges;
			_tempIndex = activeIndex_KitchenFridge;
			activeRoomInterface = transform.Find ("KitchenShop/BottomInterface");
			_itemName = kitchenFridges [_tempIndex].name;
			_itemPrice = kitchenFridges [_tempIndex].price;
			_itemPurchased = kitchenFridges [_tempIndex].purchased;
			selected_Kitchen.parent = transform.Find ("KitchenShop/ButtonFridge");
			selected_Kitchen.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image> ().enabled) {
				selected_Kitchen.GetComponent<Image> ().enabled = true;
			}
			break;
		case 6:
			_category = Category.Kitchen_TableCloth;
			_tempIndex = activeIndex_KitchenTableCloth;
			activeRoomInterface = transform.Find ("KitchenShop/BottomInterface");
			_itemName = kitchenTableCloth [_tempIndex].name;
			_itemPrice = kitchenTableCloth [_tempIndex].price;
			_itemPurchased = kitchenTableCloth [_tempIndex].purchased;
			selected_Kitchen.parent = transform.Find ("KitchenShop/ButtonTableCloth");
			selected_Kitchen.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image> ().enabled) {
				selected_Kitchen.GetComponent<Image> ().enabled = true;
			}
			break;
		case 7:
			_category = Category.Kitchen_WallPatterns;
			_tempIndex = activeIndex_KitchenWallPatterns;
			activeRoomInterface = transform.Find ("KitchenShop/BottomInterface");
			_itemName = kitchenWallPatterns [_tempIndex].name;
			_itemPrice = kitchenWallPatterns [_tempIndex].price;
			_itemPurchased = kitchenWallPatterns [_tempIndex].purchased;
			selected_Kitchen.parent = transform.Find ("KitchenShop/ButtonWall");
			selected_Kitchen.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image> ().enabled) {
				selected_Kitchen.GetComponent<Image> ().enabled = true;
			}
			break;
		case 8:
			_category = Category.Fitness_Equipment;
			_tempIndex = activeIndex_FitnessEquipment;
			activeRoomInterface = transform.Find ("FitnessShop/BottomInterface");
			_itemName = fitnessEquipment [_tempIndex].name;
			_itemPrice = fitnessEquipment [_tempIndex].price;
			_itemPurchased = fitnessEquipment [_tempIndex].purchased;
			selected_Fitness.parent = transform.Find ("FitnessShop/ButtonEquipment");
			selected_Fitness.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Fitness.localScale = Vector3.one;
			if (!selected_Fitness.GetComponent<Image> ().enabled) {
				selected_Fitness.GetComponent<Image> ().enabled = true;
			}
			break;
		case 9:
			_category = Category.Fitness_Weights;
			_tempIndex = activeIndex_FitnessWeights;
			activeRoomInterface = transform.Find ("FitnessShop/BottomInterface");
			_itemName = fitnessWeights [_tempIndex].name;
			_itemPrice = fitnessWeights [_tempIndex].price;
			_itemPurchased = fitnessWeights [_tempIndex].purchased;
			selected_Fitness.parent = transform.Find ("FitnessShop/ButtonWeights");
			selected_Fitness.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Fitness.localScale = Vector3.one;
			if (!selected_Fitness.GetComponent<Image> ().enabled) {
				selected_Fitness.GetComponent<Image> ().enabled = true;
			}
			break;
		case 10:
			_category = Category.Fitness_WallPatterns;
			_tempIndex = activeIndex_FitnessWallPatterns;
			activeRoomInterface = transform.Find ("FitnessShop/BottomInterface");
			_itemName = fitnessWallPatterns [_tempIndex].name;
			_itemPrice = fitnessWallPatterns [_tempIndex].price;
			_itemPurchased = fitnessWallPatterns [_tempIndex].purchased;
			selected_Fitness.parent = transform.Find ("FitnessShop/ButtonWall");
			selected_Fitness.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Fitness.localScale = Vector3.one;
			if (!selected_Fitness.GetComponent<Image> ().enabled) {
				selected_Fitness.GetComponent<Image> ().enabled = true;
			}
			break;
		case 11:
			_category = Category.Bedroom_Lamps;
			_tempIndex = activeIndex_BedroomLamps;
			activeRoomInterface = transform.Find ("BedroomShop/BottomInterface");
			_itemName = bedroomLamps [_tempIndex].name;
			_itemPrice = bedroomLamps [_tempIndex].price;
			_itemPurchased = bedroomLamps [_tempIndex].purchased;
			selected_Bedroom.parent = transform.Find ("BedroomShop/ButtonLamp");
			selected_Bedroom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image> ().enabled) {
				selected_Bedroom.GetComponent<Image> ().enabled = true;
			}
			break;
		case 12:
			_category = Category.Bedroom_Shelves;
			_tempIndex = activeIndex_BedroomShelves;
			activeRoomInterface = transform.Find ("BedroomShop/BottomInterface");
			_itemName = bedroomShelves [_tempIndex].name;
			_itemPrice = bedroomShelves [_tempIndex].price;
			_itemPurchased = bedroomShelves [_tempIndex].purchased;
			selected_Bedroom.parent = transform.Find ("BedroomShop/ButtonShelf");
			selected_Bedroom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image> ().enabled) {
				selected_Bedroom.GetComponent<Image> ().enabled = true;
			}
			break;
		case 13:
			_category = Category.Bedroom_BedSheets;
			_tempIndex = activeIndex_BedroomBedSheets;
			activeRoomInterface = transform.Find ("BedroomShop/BottomInterface");
			_itemName = bedroomBedSheets [_tempIndex].name;
			_itemPrice = bedroomBedSheets [_tempIndex].price;
			_itemPurchased = bedroomBedSheets [_tempIndex].purchased;
			selected_Bedroom.parent = transform.Find ("BedroomShop/ButtonPillowAndSheets");
			selected_Bedroom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image> ().enabled) {
				selected_Bedroom.GetComponent<Image> ().enabled = true;
			}
			break;
		case 14:
			_category = Category.Bedroom_WallPatterns;
			_tempIndex = activeIndex_BedroomWallPatterns;
			activeRoomInterface = transform.Find ("BedroomShop/BottomInterface");
			_itemName = bedroomWallPatterns [_tempIndex].name;
			_itemPrice = bedroomWallPatterns [_tempIndex].price;
			_itemPurchased = bedroomWallPatterns [_tempIndex].purchased;
			selected_Bedroom.parent = transform.Find ("BedroomShop/ButtonWall");
			selected_Bedroom.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image> ().enabled) {
				selected_Bedroom.GetComponent<Image> ().enabled = true;
			}
			break;
		// The wardrobe cases share the WardrobeShop panel and the selected_Wardrobe highlight.
		case 15:
			_category = Category.Wardrobe_Skin;
			_tempIndex = activeIndex_WardrobeSkin;
			activeRoomInterface = transform.Find ("WardrobeShop/BottomInterface");
			_itemName = skinItems [_tempIndex].name;
			_itemPrice = skinItems [_tempIndex].price;
			_itemPurchased = skinItems [_tempIndex].purchased;
			selected_Wardrobe.parent = transform.Find ("WardrobeShop/ButtonSkin");
			selected_Wardrobe.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image> ().enabled) {
				selected_Wardrobe.GetComponent<Image> ().enabled = true;
			}
			break;
		case 16:
			_category = Category.Wardrobe_Eyes;
			_tempIndex = activeIndex_WardrobeEyes;
			activeRoomInterface = transform.Find ("WardrobeShop/BottomInterface");
			_itemName = eyesItems [_tempIndex].name;
			_itemPrice = eyesItems [_tempIndex].price;
			_itemPurchased = eyesItems [_tempIndex].purchased;
			selected_Wardrobe.parent = transform.Find ("WardrobeShop/ButtonEyes");
			selected_Wardrobe.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image> ().enabled) {
				selected_Wardrobe.GetComponent<Image> ().enabled = true;
			}
			break;
		case 17:
			_category = Category.Wardrobe_Clothes;
			_tempIndex = activeIndex_WardrobeClothes;
			activeRoomInterface = transform.Find ("WardrobeShop/BottomInterface");
			// Clothes may have no active item, stored as -1. In that case the name, price and
			// purchased flag keep their defaults, and the -1 branch below fills the panel instead.
			if (_tempIndex != -1) {
				_itemName = clothesItems [_tempIndex].name;
				_itemPrice = clothesItems [_tempIndex].price;
				_itemPurchased = clothesItems [_tempIndex].purchased;
			}
			selected_Wardrobe.parent = transform.Find ("WardrobeShop/ButtonClothes");
			selected_Wardrobe.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image> ().enabled) {
				selected_Wardrobe.GetComponent<Image> ().enabled = true;
			}
			break;
		case 18:
			_category = Category.Wardrobe_Head;
			_tempIndex = activeIndex_WardrobeHead;
			activeRoomInterface = transform.Find ("WardrobeShop/BottomInterface");
			// Head items use the same -1 guard as clothes.
			if (_tempIndex != -1) {
				_itemName = headItems [_tempIndex].name;
				_itemPrice = headItems [_tempIndex].price;
				_itemPurchased = headItems [_tempIndex].purchased;
			}
			selected_Wardrobe.parent = transform.Find ("WardrobeShop/ButtonHead");
			selected_Wardrobe.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image> ().enabled) {
				selected_Wardrobe.GetComponent<Image> ().enabled = true;
			}
			break;
		}


		// if selection changed
		if (shopItemCategory != _category) {
			// This call runs while shopItemCategory still holds the previous category. Anything it
			// reads from that field therefore describes the category being left, not the one being
			// opened.
			SetCategoryImageOnExit ();
			shopItemCategory = _category;
			// tempIndex is the shared browsing position that NextInCategory works from. It is
			// reset to the stored active item whenever the category changes. Example: if wall
			// pattern 3 is active, the panel opens on item 3, and a second press on the same
			// button steps on from there.
			tempIndex = _tempIndex;
			if (tempIndex != -1) {
				activeRoomInterface.Find ("ItemName").GetComponent<Text> ().text = _itemName;
				// An item not yet bought shows the buy button with its price, and a bought item
				// shows the selection toggle. The locked image is hidden in both cases.
				if (!_itemPurchased) {
					activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive (true);
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive (false);
					activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive (false);
					// Room item prices are ints here and become text through ToString.
					activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text> ().text = _itemPrice.ToString ();
				} else {
					// For a bought item, the buy image is swapped for the selection image and its
					// ON/OFF pair.
					activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive (false);
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive (true);
					activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive (false);
					if (_tempIndex == tempIndex) {
						activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = true;
						activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = false;
					} else {
						activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = false;
						activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = true;
					}
				}
				activeRoomInterface.gameObject.SetActive (true);
			} else {
				// With no active item (-1), NextInCategory(1) is left to choose and show an item,
				// and the panel is made visible afterwards.
				NextInCategory (1);
				activeRoomInterface.gameObject.SetActive (true);
			}
		} else {
			// A press on the category that is already open resets nothing and only steps forward
			// by one through NextInCategory(1). The highlight has already been moved by the switch
			// above.
			NextInCategory (1);
		}
	}

	/// <summary>
	/// Opens the parrot panel at the active parrot. There is no category tracking here: no
	/// repeat-press check and no SetCategoryImageOnExit call, so every call starts again from
	/// activeIndex_Parrots.
	/// </summary>
	public void OpenParrotsShop()
	{
		SoundManager.Instance.Play_ButtonClick4();
		// tempIndex is overwritten with the active parrot on every call, so any browsing position
		// left in it is discarded.
		tempIndex = activeIndex_Parrots;
		activeRoomInterface = transform.Find ("ParrotShop/BottomInterface");
		if (tempIndex != -1) {
			activeRoomInterface.Find("ItemName").GetComponent<Text> ().text = parrots [activeIndex_Parrots].name;
			if (!parrots [activeIndex_Parrots].purchased) {
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive (true);
				// The parrot panel has an in-app buy image that the room panels lack. Both
				// branches hide it, so this method never shows it.
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive (false);
				// The price goes straight into Text.text, so parrot prices are strings, unlike the
				// int prices of room items.
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text> ().text = parrots [activeIndex_Parrots].price;
			} else {
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive (true);
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive (false);
				if (activeIndex_Parrots == tempIndex) {
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = true;
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = false;
				} else {
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = false;
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = true;
				}
			}
			// The panel is shown before the model step, so the name and button appear even when
			// the model step is skipped.
			activeRoomInterface.gameObject.SetActive (true);
			// The model step runs only when tempParrotObject already refers to an object and that
			// object is inactive. With a null reference or a visible model, it is skipped.
			if (tempParrotObject != null && !tempParrotObject.activeSelf) {
				// The instantiated flag ensures each parrot gets at most one model object under
				// parrotSlot. Later calls find and reuse that object.
				if (!parrots [tempIndex].instantiated) {
					// The entry is read out, flagged and written back, so the flag lands in the
					// collection itself even when Parrot is a value type.
					RoomsAndWardrobeInit.Parrot instantiatedParrot = parrots [tempIndex];
					instantiatedParrot.instantiated = true;
					parrots [tempIndex] = instantiatedParrot;
					// tempParrotObject now refers to the new copy of the prefab. The previously
					// inactive object it pointed to stays in the scene.
					tempParrotObject = Instantiate(parrots[tempIndex].prefabObject);
					// Setting parent keeps the world pose, so the local rotation and position are
					// zeroed next to place the model exactly at the slot.
					tempParrotObject.transform.parent = parrotSlot;
					tempParrotObject.transform.localRotation = Quaternion.identity;
					tempParrotObject.transform.localPosition = Vector3.zero;
					// Naming the object after the entry's file lets the branch below find it again
					// with parrotSlot.Find. Transform.Find returns the first match, so two entries
					// with the same file would resolve to one object.
					tempParrotObject.name = parrots [tempIndex].file;
				} else {
					// The model created on an earlier call is looked up by its file name and shown
					// again instead of being instantiated a second time.
					tempParrotObject = parrotSlot.Find (parrots [tempIndex].file).gameObject;
					tempParrotObject.SetActive (true);
				}
			}
		} else {
			// With no active parrot (-1), NextInCategory_Parrots(1) is left to choose one, and the
			// panel is shown afterwards.
			NextInCategory_Parrots (1);
			activeRoomInterface.gameObject.SetActive (true);
		}
	}
}

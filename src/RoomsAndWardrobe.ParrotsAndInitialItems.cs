/*
 * Lets the player step through companion birds in the shop, and puts the saved or chosen
 * furniture, outfit, head accessory, weights and bird onto the scene objects. SetInitialItems
 * reads every activeIndex_ field and writes sprites, textures, tiling and blend-shape weights to
 * the four rooms and the pet, then builds the head, weight and bird objects.
 * NextInCategory_Parrots moves tempIndex around the parrots list, shows that bird in parrotSlot
 * and switches the buy panel between its locked, buy, in-app and selected states.
 * SetCategoryImageOnExit, called when a category closes, puts the active item back in place of
 * whatever was browsed and clears shopItemCategory. Each prefab copy is made once per entry and
 * tracked by the entry's instantiated flag, then found again by its file name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public partial class RoomsAndWardrobe : MonoBehaviour {

	/// <summary>
	/// Steps the preview forward for a positive direction and back otherwise, so zero also steps
	/// back, wrapping at both ends. With five parrots, index 4 plus one gives 5, which equals Count
	/// and wraps to 0; index 0 minus one gives -1 and wraps to 4. It marks the bird seen, shows its
	/// model and sets the buy panel, but leaves activeIndex_Parrots unchanged.
	/// </summary>
	public void NextInCategory_Parrots(int direction)
	{
		SoundManager.Instance.Play_ButtonClick4 ();
		tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;
		if(tempIndex == parrots.Count)
		{	
			tempIndex =0;
		
		}
		else if(tempIndex < 0)
		{	
			tempIndex =  parrots.Count-1;
		
		}
		// Only an unlocked bird is marked seen, so a bird above the player's level stays unseen
		// until that level is reached. The entry is read, changed and stored back so that the list
		// holds the new flag.
		if(parrots[tempIndex].seen == 0)
		{
			if(parrots[tempIndex].requiredLevel <= VariablesManager.level)
			{
				RoomsAndWardrobeInit.Parrot seenParrot = parrots[tempIndex];
				seenParrot.seen = 1;
				parrots[tempIndex] = seenParrot;
			}
		}

		// Hides the previous preview first so that only one bird is visible in the slot.
		if(tempParrotObject !=null)
		{
			tempParrotObject.SetActive(false);	
		}
		// The first visit builds the bird from its prefab and names it after file; later visits
		// find that child by the same name under parrotSlot. So instantiated may be true only
		// while such a child exists, and two birds must not share a file name.
		if(!parrots[tempIndex].instantiated)
		{
			RoomsAndWardrobeInit.Parrot instantiatedParrot = parrots[tempIndex];
			instantiatedParrot.instantiated = true;
			parrots[tempIndex] = instantiatedParrot;
			tempParrotObject = Instantiate(parrots[tempIndex].prefabObject);
			tempParrotObject.transform.parent = parrotSlot;
			// Zero local rotation and position put the model at the slot's origin, whatever
			// transform the prefab itself carries.
			tempParrotObject.transform.localRotation = Quaternion.identity;
			tempParrotObject.transform.localPosition = Vector3.zero;
			tempParrotObject.name = parrots[tempIndex].file;	
		}
		else
		{
			tempParrotObject = parrotSlot.Find(parrots[tempIndex].file).gameObject;
			tempParrotObject.SetActive(true);
		}
		activeRoomInterface.Find("ItemName").GetComponent<Text>().text = parrots[tempIndex].name;
		// The panel has three states: locked by level, buyable, or already owned.
		if(!parrots[tempIndex].purchased)
		{
			// Locked: the price and the required level go on the locked panel. For example,
			// requiredLevel 8 at player level 5 shows the locked panel with 8.
			if(parrots[tempIndex].requiredLevel > VariablesManager.level)
			{
				activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
				activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(false);
				activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive (false);
				activeRoomInterface.Find("ButtonBuy/BgImageLocked/Price").GetComponent<Text>().text = parrots[tempIndex].price;
				activeRoomInterface.Find("ButtonBuy/BgImageLocked/RequiredLevel").GetComponent<Text>().text = parrots[tempIndex].requiredLevel.ToString();
				activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(true);
			}
			else
			{
				// A price of "inapp" marks a store purchase; any other price string is shown as it
				// is on the normal buy button.
				if(parrots[tempIndex].price != "inapp")
				{
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(true);
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(false);
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text>().text = parrots[tempIndex].price;
				}else{
					
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(true);
					// Shows the store price held in GlobalVariables.priceParrot when it has been
					// set, otherwise the fixed text below.
					if(!GlobalVariables.priceParrot.Equals(string.Empty))
					{
						
						activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp/Price").GetComponent<Text>().text = GlobalVariables.priceParrot;
					}
					else
					{
						
						activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp/Price").GetComponent<Text>().text = "1.99$";
					}
				}
				
				activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive (false);
				activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
			}
		}
		else
		{
			activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
			activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(false);
			activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive (true);
			activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
			// An owned bird shows ON when it is the one in use and OFF otherwise, so the player
			// can tell which bird is selected.
			if(activeIndex_Parrots == tempIndex)
			{
				activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled = true;
				activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled = false;
			}else{
				activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled = false;
				activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled = true;
			}
		}		
		
	}

	/// <summary>
	/// Applies every saved choice to the scene in one pass. Each activeIndex_ field must be a valid
	/// index into its list; for clothes, head and parrots, -1 means none.
	/// </summary>
	void SetInitialItems()
	{
		LivingRoom.Find("Chair").GetComponent<SpriteRenderer>().sprite = livingRoomChairs[activeIndex_LivingRoomChairs].image;
		LivingRoom.Find("Carpet").GetComponent<SpriteRenderer>().sprite = livingRoomCarpets[activeIndex_LivingRoomCarpets].image;
		LivingRoom.Find("WallAccessories").GetComponent<SpriteRenderer>().sprite = livingRoomWallAccessories[activeIndex_LivingRoomWallAccessories].image;
		LivingRoom.Find("TV").GetComponent<SpriteRenderer>().sprite = livingRoomTV[activeIndex_LivingRoomTV].image;
		// The tiling comes from tileX and tileY, then the texture is set. Renderer.material gives
		// this renderer its own material instance, so other walls keep their look. The pillow and
		// the eyes use sharedMaterial instead, which changes the material for every renderer that
		// shares it.
		LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileX,livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileY);
		LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].texture;
		
		Kitchen.Find("Tray").GetComponent<SpriteRenderer>().sprite = kitchenFoodTrays[activeIndex_KitchenFoodTrays].image;
		Kitchen.Find("Fridge").GetComponent<SpriteRenderer>().sprite = kitchenFridges[activeIndex_KitchenFridge].image;
		Kitchen.Find("TableCloth/TableCloth").GetComponent<SkinnedMeshRenderer>().material.mainTexture = kitchenTableCloth[activeIndex_KitchenTableCloth].texture;
		Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileX,kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileY);
		Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = kitchenWallPatterns[activeIndex_KitchenWallPatterns].texture;
		
		Fitness.Find("Equipment").GetComponent<SpriteRenderer>().sprite = fitnessEquipment[activeIndex_FitnessEquipment].image;
		// Each equipment item carries its own local position, which is applied together with its
		// sprite.
		Fitness.Find("Equipment").localPosition = fitnessEquipment[activeIndex_FitnessEquipment].position;
		Fitness.Find("WeightsHolder/Weights").GetComponent<SpriteRenderer>().sprite = fitnessWeights[activeIndex_FitnessWeights].image;
		Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileX,fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileY);
		Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = fitnessWallPatterns[activeIndex_FitnessWallPatterns].texture;
		
		Bedroom.Find("Lamp").GetComponent<SpriteRenderer>().sprite = bedroomLamps[activeIndex_BedroomLamps].image;
		Bedroom.Find("Shelf").GetComponent<SpriteRenderer>().sprite = bedroomShelves[activeIndex_BedroomShelves].image;
		Bedroom.Find("BlanketAndPillow/Pillow").GetComponent<MeshRenderer>().sharedMaterial.mainTexture = bedroomBedSheets[activeIndex_BedroomBedSheets].texture;
		Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileX,bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileY);
		Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = bedroomWallPatterns[activeIndex_BedroomWallPatterns].texture;
			
		skin.SetTexture("_MainTex",skinItems[activeIndex_WardrobeSkin].texture);
		eyes.sharedMaterial.SetTexture("_MainTex",eyesItems[activeIndex_WardrobeEyes].texture);
		// For -1 the decal and blend shapes are left as they are here, unlike the exit path, which
		// clears them.
		if(activeIndex_WardrobeClothes != -1)
		{
			// The clothing texture goes into the skin material's _DecalTex slot, on the same
			// material as the _MainTex skin texture.
			skin.SetTexture("_DecalTex",clothesItems[activeIndex_WardrobeClothes].texture);
		
			// clothesType is searched for substrings, so one type can raise several shapes:
			// "UpperLongShoes" sets upperLong and shoes to 100 and the other three to 0. The
			// *BlendWeight fields are passed as blend-shape indices; 100 is full weight and 0 is
			// none.
			if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperShort"))
			{
				pet.SetBlendShapeWeight(upperShortBlendWeight,100f);
			}
			else{
				pet.SetBlendShapeWeight(upperShortBlendWeight,0f);
			}
			if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperLong"))
			{
				pet.SetBlendShapeWeight(upperLongBlendWeight,100f);
			}
			else{
				pet.SetBlendShapeWeight(upperLongBlendWeight,0f);
			}
			if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerShort"))
			{
				pet.SetBlendShapeWeight(lowerShortBlendWeight,100f);
			}
			else{
				pet.SetBlendShapeWeight(lowerShortBlendWeight,0f);
			}
			if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerLong"))
			{
				pet.SetBlendShapeWeight(lowerLongBlendWeight,100f);
			}
			else{
				pet.SetBlendShapeWeight(lowerLongBlendWeight,0f);
			}
			if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Shoes"))
			{
				pet.SetBlendShapeWeight(shoesBlendWeight,100f);
			}
			else{
				pet.SetBlendShapeWeight(shoesBlendWeight,0f);
			}
			// This check must stay last because it zeroes all five shapes after the checks above.
			// "UpperShortFlat" therefore ends with every shape at 0.
			if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Flat"))
			{
				pet.SetBlendShapeWeight(upperShortBlendWeight,0f);
				pet.SetBlendShapeWeight(upperLongBlendWeight,0f);
				pet.SetBlendShapeWeight(lowerShortBlendWeight,0f);
				pet.SetBlendShapeWeight(lowerLongBlendWeight,0f);
				pet.SetBlendShapeWeight(shoesBlendWeight,0f);
			}
		}
		// Clears every head item's instantiated flag, so only the active item below is marked as
		// built.
		for(int i = 0; i < headItems.Count; i++){
			RoomsAndWardrobeInit.WardrobeItem headItem = headItems[i];
			headItem.instantiated = false;
			headItems[i] = headItem;
		}
		if(activeIndex_WardrobeHead != -1){
		RoomsAndWardrobeInit.WardrobeItem activeHeadItem = headItems[activeIndex_WardrobeHead];
		activeHeadItem.instantiated = true;
		headItems[activeIndex_WardrobeHead] = activeHeadItem;
		tempHeadObject = Instantiate(headItems[activeIndex_WardrobeHead].prefabObject);
		tempHeadObject.transform.parent = head;
		tempHeadObject.transform.localRotation = Quaternion.identity;
		tempHeadObject.transform.localPosition = Vector3.zero;
		tempHeadObject.name = headItems[activeIndex_WardrobeHead].file;
		// earCovered is taken from the active head item; it keeps its old value when no head item
		// is active.
		earCovered = headItems[activeIndex_WardrobeHead].earCover;
		}

		// Index 0 keeps the existing tempWeightMesh. Any other index hides it and builds that
		// item's weightMesh under Gestures.Instance.gymWeight.
		if(activeIndex_FitnessWeights != 0){
		tempWeightMesh.SetActive(false);
		RoomsAndWardrobeInit.RoomItem activeWeight = fitnessWeights[activeIndex_FitnessWeights];
		activeWeight.instantiated = true;
		fitnessWeights[activeIndex_FitnessWeights] = activeWeight;
		tempWeightMesh = Instantiate(fitnessWeights[activeIndex_FitnessWeights].weightMesh);
		tempWeightMesh.transform.parent = Gestures.Instance.gymWeight.transform;
		tempWeightMesh.transform.localRotation = Quaternion.identity;
		tempWeightMesh.transform.localPosition = Vector3.zero;
		// Instantiate appends "(Clone)", seven characters, to the copy's name, so cutting them off
		// gives back the prefab's name.
		tempWeightMesh.name = tempWeightMesh.name.Substring(0, tempWeightMesh.name.Length - 7);
		}

		// Same reset as for head items, so only the active bird is flagged as built in parrotSlot.
		for(int i = 0; i < parrots.Count; i++){
			RoomsAndWardrobeInit.Parrot parrotItem = parrots[i];
			parrotItem.instantiated = false;
			parrots[i] = parrotItem;
		}
		if(activeIndex_Parrots != -1){
		RoomsAndWardrobeInit.Parrot activeParrotItem = parrots[activeIndex_Parrots];
		activeParrotItem.instantiated = true;
		parrots[activeIndex_Parrots] = activeParrotItem;
		tempParrotObject = Instantiate(parrots[activeIndex_Parrots].prefabObject);
		tempParrotObject.transform.parent = parrotSlot;
		tempParrotObject.transform.localRotation = Quaternion.identity;
		tempParrotObject.transform.localPosition = Vector3.zero;
		tempParrotObject.name = parrots[activeIndex_Parrots].file;
		// Unity's Destroy takes effect only at the end of the frame, so DetachChildren removes the
		// old bird from the hierarchy at once and leaves activeParrot empty before the new copy is
		// added.
		if(VariablesManager.Instance.activeParrot.transform.childCount == 1)
		{	
			Destroy(VariablesManager.Instance.activeParrot.transform.GetChild(0).gameObject);
			VariablesManager.Instance.activeParrot.transform.DetachChildren();
			
		}
		// The in-game bird is a second copy of the slot preview, placed at activeParrot's origin
		// with unit scale. Its first child must hold an Animator with a "ParrotIdleGame" state.
		// The preview is then hidden, and NextInCategory_Parrots finds it later by name.
		GameObject parrot = Instantiate(tempParrotObject);
		parrot.transform.parent = VariablesManager.Instance.activeParrot.transform;
		parrot.transform.localPosition = Vector3.zero;
		parrot.transform.localScale = Vector3.one;
		parrot.transform.GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
		tempParrotObject.SetActive(false);
		}else{
		// With no active bird, the in-game bird is hidden and its stand is moved to a fixed point.
		VariablesManager.Instance.activeParrot.SetActive(false);
		VariablesManager.Instance.parrotStand.transform.position = new Vector3(100f,100f,100f);
		}
	}

	/// <summary>
	/// Runs when the shop category named by shopItemCategory is closed. It shows the item at the
	/// active index again in place of whatever was browsed, then refreshes the unseen count for
	/// that room or for the wardrobe. Parrots and Default have no case here and only reset the
	/// category.
	/// </summary>
	public void SetCategoryImageOnExit()
	{
		switch (shopItemCategory)
		{
		case Category.LivingRoom_Chairs:
			// Each room case restores only the objects of its own category and leaves the other
			// categories' objects untouched.
			LivingRoom.Find("Chair").GetComponent<SpriteRenderer>().sprite = livingRoomChairs[activeIndex_LivingRoomChairs].image;
			SetNumberOfUnseenItems_LR();
			break;
		case Category.LivingRoom_Carpets:
			LivingRoom.Find("Carpet").GetComponent<SpriteRenderer>().sprite = livingRoomCarpets[activeIndex_LivingRoomCarpets].image;
			SetNumberOfUnseenItems_LR();
			break;
		case Category.LivingRoom_WallAccessories:
			LivingRoom.Find("WallAccessories").GetComponent<SpriteRenderer>().sprite = livingRoomWallAccessories[activeIndex_LivingRoomWallAccessories].image;
			SetNumberOfUnseenItems_LR();
			break;
		case Category.LivingRoom_TV:
			LivingRoom.Find("TV").GetComponent<SpriteRenderer>().sprite = livingRoomTV[activeIndex_LivingRoomTV].image;
			SetNumberOfUnseenItems_LR();
			break;
		case Category.LivingRoom_WallPatterns:
			LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileX,livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileY);
			LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].texture;
			SetNumberOfUnseenItems_LR();
			break;
		case Category.Kitchen_FoodTrays:
			Kitchen.Find("Tray").GetComponent<SpriteRenderer>().sprite = kitchenFoodTrays[activeIndex_KitchenFoodTrays].image;
			SetNumberOfUnseenItems_KI();
			break;
		case Category.Kitchen_Fridges:
			Kitchen.Find("Fridge").GetComponent<SpriteRenderer>().sprite = kitchenFridges[activeIndex_KitchenFridge].image;
			SetNumberOfUnseenItems_KI();
			break;
		case Category.Kitchen_TableCloth:
			Kitchen.Find("TableCloth/TableCloth").GetComponent<SkinnedMeshRenderer>().material.mainTexture = kitchenTableCloth[activeIndex_KitchenTableCloth].texture;
			SetNumberOfUnseenItems_KI();
			break;
		case Category.Kitchen_WallPatterns:
			Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileX,kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileY);
			Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = kitchenWallPatterns[activeIndex_KitchenWallPatterns].texture;
			SetNumberOfUnseenItems_KI();
			break;
		case Category.Fitness_Equipment:
			Fitness.Find("Equipment").GetComponent<SpriteRenderer>().sprite = fitnessEquipment[activeIndex_FitnessEquipment].image;
			Fitness.Find("Equipment").localPosition = fitnessEquipment[activeIndex_FitnessEquipment].position;
			SetNumberOfUnseenItems_FI();
			break;
		case Category.Fitness_Weights:
			Fitness.Find("WeightsHolder/Weights").GetComponent<SpriteRenderer>().sprite = fitnessWeights[activeIndex_FitnessWeights].image;
			SetNumberOfUnseenItems_FI();
			break;
		case Category.Fitness_WallPatterns:
			Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileX,fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileY);
			Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = fitnessWallPatterns[activeIndex_FitnessWallPatterns].texture;
			SetNumberOfUnseenItems_FI();
			break;
		case Category.Bedroom_Lamps:
			Bedroom.Find("Lamp").GetComponent<SpriteRenderer>().sprite = bedroomLamps[activeIndex_BedroomLamps].image;
			SetNumberOfUnseenItems_BE();
			break;
		case Category.Bedroom_Shelves:
			Bedroom.Find("Shelf").GetComponent<SpriteRenderer>().sprite = bedroomShelves[activeIndex_BedroomShelves].image;
			SetNumberOfUnseenItems_BE();
			break;
		case Category.Bedroom_BedSheets:
			Bedroom.Find("BlanketAndPillow/Pillow").GetComponent<MeshRenderer>().sharedMaterial.mainTexture = bedroomBedSheets[activeIndex_BedroomBedSheets].texture;
			SetNumberOfUnseenItems_BE();
			break;
		case Category.Bedroom_WallPatterns:
			Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileX,bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileY);
			Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = bedroomWallPatterns[activeIndex_BedroomWallPatterns].texture;
			SetNumberOfUnseenItems_BE();
			break;
		case Category.Wardrobe_Skin:
			skin.SetTexture("_MainTex",skinItems[activeIndex_WardrobeSkin].texture);
			SetNumberOfUnseenItems_WA();
			
			break;
		case Category.Wardrobe_Eyes:
			eyes.sharedMaterial.SetTexture("_MainTex",eyesItems[activeIndex_WardrobeEyes].texture);
			SetNumberOfUnseenItems_WA();
			break;
		case Category.Wardrobe_Clothes:
			
			// Unlike SetInitialItems, -1 here removes the decal and zeroes all five shapes, so the
			// pet goes back to wearing no clothes.
			if(activeIndex_WardrobeClothes != -1)
			{
				skin.SetTexture("_DecalTex",clothesItems[activeIndex_WardrobeClothes].texture);
				
				if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperShort"))
				{
					pet.SetBlendShapeWeight(upperShortBlendWeight,100f);
				}
				else{
					pet.SetBlendShapeWeight(upperShortBlendWeight,0f);
				}
				if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperLong"))
				{
					pet.SetBlendShapeWeight(upperLongBlendWeight,100f);
				}
				else{
					pet.SetBlendShapeWeight(upperLongBlendWeight,0f);
				}
				if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerShort"))
				{
					pet.SetBlendShapeWeight(lowerShortBlendWeight,100f);
				}
				else{
					pet.SetBlendShapeWeight(lowerShortBlendWeight,0f);
				}
				if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerLong"))
				{
					pet.SetBlendShapeWeight(lowerLongBlendWeight,100f);
				}
				else{
					pet.SetBlendShapeWeight(lowerLongBlendWeight,0f);
				}
				if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Shoes"))
				{
					pet.SetBlendShapeWeight(shoesBlendWeight,100f);
				}
				else{
					pet.SetBlendShapeWeight(shoesBlendWeight,0f);
				}
				// The Flat override again runs last, after the five single checks, as in
				// SetInitialItems.
				if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Flat"))
				{
					pet.SetBlendShapeWeight(upperShortBlendWeight,0f);
					pet.SetBlendShapeWeight(upperLongBlendWeight,0f);
					pet.SetBlendShapeWeight(lowerShortBlendWeight,0f);
					pet.SetBlendShapeWeight(lowerLongBlendWeight,0f);
					pet.SetBlendShapeWeight(shoesBlendWeight,0f);
				}
			}
			
			else{
				skin.SetTexture("_DecalTex",null);
				pet.SetBlendShapeWeight(upperShortBlendWeight,0f);
				pet.SetBlendShapeWeight(upperLongBlendWeight,0f);
				pet.SetBlendShapeWeight(lowerShortBlendWeight,0f);
				pet.SetBlendShapeWeight(lowerLongBlendWeight,0f);
				pet.SetBlendShapeWeight(shoesBlendWeight,0f);
			}
			
			SetNumberOfUnseenItems_WA();
			break;
		case Category.Wardrobe_Head:
			// Hides the browsed accessory, then shows the active one, built or found by file name
			// as the parrots are; with -1 the head stays empty.
			if(tempHeadObject !=null)
			{
				tempHeadObject.SetActive(false);	
			}
			if(activeIndex_WardrobeHead != -1)
			{
				// The object is created only the first time; later exits find the same child under
				// head and reactivate it.
				if(!headItems[activeIndex_WardrobeHead].instantiated)
				{
					RoomsAndWardrobeInit.WardrobeItem activeHeadItem = headItems[activeIndex_WardrobeHead];
					activeHeadItem.instantiated = true;
					headItems[activeIndex_WardrobeHead] = activeHeadItem;
					tempHeadObject = Instantiate(headItems[activeIndex_WardrobeHead].prefabObject);
					tempHeadObject.transform.parent = head;
					tempHeadObject.transform.localRotation = Quaternion.identity;
					tempHeadObject.transform.localPosition = Vector3.zero;
					tempHeadObject.name = headItems[activeIndex_WardrobeHead].file;	
				}
				else
				{
					tempHeadObject = head.Find(headItems[activeIndex_WardrobeHead].file).gameObject;
					tempHeadObject.SetActive(true);
				}
			}
			SetNumberOfUnseenItems_WA();
			break;
		}
		// After the reset, a second call matches no case and changes nothing in the scene.
		shopItemCategory = Category.Default;
	}
}

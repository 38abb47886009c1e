/*
 * Steps the shop preview through the item list of the chosen category and refreshes the room or
 * pet and the buy panel to match. NextInCategory moves the field tempIndex one step with
 * wrap-around. It copies the item's name, ownership, level gate and price into locals and marks
 * the item seen when the player's level allows it. It then puts the item's sprite, texture,
 * tiling, blend shapes or head prop onto the scene or pet. The closing block shows one of three
 * states on activeRoomInterface: locked by level, buyable, or owned with an on/off marker. The
 * category, tempIndex, item lists and active indices are all class fields, so tempIndex must
 * already point into the current category's list before a step.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour
{
	/// <summary>
	/// A direction above zero steps forward and any other value, zero included, steps back. This
	/// method changes only the preview and the seen flag: ownership and the per-category active
	/// indices are read here and never written, so browsing never equips or buys anything.
	/// </summary>
	public void NextInCategory(int direction)
	{
		// The click plays first, so it is heard even when shopItemCategory matches no case below.
		SoundManager.Instance.Play_ButtonClick4();
		
		// These defaults remain if no case matches. The panel then shows an empty name, and
		// because purchased is false and a requiredLevel of 0 is not above any level of zero or
		// more, it shows the buy button with price 0.
		int count = 0;
		string name = string.Empty;
		bool purchased = false;
		// activeIndex takes the index of the item in use for the category, so the closing block
		// can tell a previewed owned item from the equipped one.
		int requiredLevel = 0, price = 0, activeIndex = 0;

		// Every case has the same shape: step and wrap tempIndex, copy the item's fields into the
		// locals, mark it seen, then show it. Only the last part, which object or material
		// changes, differs between categories.
		switch (shopItemCategory)
		{
			case Category.LivingRoom_Chairs:
				count = livingRoomChairs.Count;

				// For example, with count 4, forward from 3 gives 4, which wraps to 0, and back
				// from 0 gives -1, which wraps to 3. A single step from a valid index can only
				// overshoot by one, so these two checks cover every result.
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);

				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}

				// The list must hold at least one item, because the wrapped index is used here
				// without any further check.
				name = livingRoomChairs [tempIndex].name;
				purchased = livingRoomChairs [tempIndex].purchased;
				requiredLevel = livingRoomChairs [tempIndex].requiredLevel;
				price = livingRoomChairs [tempIndex].price;
				activeIndex = activeIndex_LivingRoomChairs;
				// Only items the player's level has unlocked are marked seen. A locked item keeps
				// seen at 0 until it is previewed again at or above its requiredLevel.
				if (livingRoomChairs [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					// The element is copied out, changed and stored back. This keeps the change
					// when RoomItem is a struct, because a List indexer returns a copy and
					// assigning a field of that copy is rejected by the compiler.
					RoomsAndWardrobeInit.RoomItem dummy = livingRoomChairs[tempIndex];
					dummy.seen = 1;
					livingRoomChairs[tempIndex] = dummy;
				}

				// The sprite on LivingRoom's Chair child is swapped whether or not the item is
				// owned or unlocked, so the player sees every item in place before buying it.
				LivingRoom.Find ("Chair").GetComponent<SpriteRenderer> ().sprite = livingRoomChairs [tempIndex].image;
				break;

			// Carpets, wall accessories and TV differ from chairs only in their list, their active
			// index and the LivingRoom child whose sprite they replace.
			case Category.LivingRoom_Carpets:
				count = livingRoomCarpets.Count;

				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);

				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}

				name = livingRoomCarpets [tempIndex].name;
				purchased = livingRoomCarpets [tempIndex].purchased;
				requiredLevel = livingRoomCarpets [tempIndex].requiredLevel;
				price = livingRoomCarpets [tempIndex].price;
				activeIndex = activeIndex_LivingRoomCarpets;
				if (livingRoomCarpets [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = livingRoomCarpets[tempIndex];
					dummy.seen = 1;
					livingRoomCarpets[tempIndex] = dummy;
				}

				LivingRoom.Find ("Carpet").GetComponent<SpriteRenderer> ().sprite = livingRoomCarpets [tempIndex].image;
				break;

			case Category.LivingRoom_WallAccessories:
				count = livingRoomWallAccessories.Count;

				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);

				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}

				name = livingRoomWallAccessories [tempIndex].name;
				purchased = livingRoomWallAccessories [tempIndex].purchased;
				requiredLevel = livingRoomWallAccessories [tempIndex].requiredLevel;
				price = livingRoomWallAccessories [tempIndex].price;
				activeIndex = activeIndex_LivingRoomWallAccessories;
				if (livingRoomWallAccessories [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = livingRoomWallAccessories[tempIndex];
					dummy.seen = 1;
					livingRoomWallAccessories[tempIndex] = dummy;
				}

				LivingRoom.Find ("WallAccessories").GetComponent<SpriteRenderer> ().sprite = livingRoomWallAccessories [tempIndex].image;
				break;

			case Category.LivingRoom_TV:
				count = livingRoomTV.Count;

				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);

				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}

				name = livingRoomTV [tempIndex].name;
				purchased = livingRoomTV [tempIndex].purchased;
				requiredLevel = livingRoomTV [tempIndex].requiredLevel;
				price = livingRoomTV [tempIndex].price;
				activeIndex = activeIndex_LivingRoomTV;
				if (livingRoomTV [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = livingRoomTV[tempIndex];
					dummy.seen = 1;
					livingRoomTV[tempIndex] = dummy;
				}

				LivingRoom.Find ("TV").GetComponent<SpriteRenderer> ().sprite = livingRoomTV [tempIndex].image;
				break;

			// Wall patterns change a textured mesh instead of a sprite.
			case Category.LivingRoom_WallPatterns:
				count = livingRoomWallPatterns.Count;

				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);

				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}

				name = livingRoomWallPatterns [tempIndex].name;
				purchased = livingRoomWallPatterns [tempIndex].purchased;
				requiredLevel = livingRoomWallPatterns [tempIndex].requiredLevel;
				price = livingRoomWallPatterns [tempIndex].price;
				activeIndex = activeIndex_LivingRoomWallPatterns;
				if (livingRoomWallPatterns [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = livingRoomWallPatterns[tempIndex];
					dummy.seen = 1;
					livingRoomWallPatterns[tempIndex] = dummy;
				}

				// The tiling comes from the item's tileX and tileY, so each pattern repeats at its
				// own rate rather than keeping the previous pattern's scale. Reading
				// renderer.material gives this renderer its own material instance, so other
				// objects using the original material do not change.
				LivingRoom.Find ("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(livingRoomWallPatterns [tempIndex].tileX, livingRoomWallPatterns [tempIndex].tileY);
				LivingRoom.Find ("Wall").GetComponent<MeshRenderer>().material.mainTexture = livingRoomWallPatterns [tempIndex].texture;
				break;
			
			// The kitchen cases follow the same pattern under the Kitchen transform. Trays and
			// fridges swap sprites.
			case Category.Kitchen_FoodTrays:
				count = kitchenFoodTrays.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = kitchenFoodTrays [tempIndex].name;
				purchased = kitchenFoodTrays [tempIndex].purchased;
				requiredLevel = kitchenFoodTrays [tempIndex].requiredLevel;
				price = kitchenFoodTrays [tempIndex].price;
				activeIndex = activeIndex_KitchenFoodTrays;
				if (kitchenFoodTrays [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = kitchenFoodTrays[tempIndex];
					dummy.seen = 1;
					kitchenFoodTrays[tempIndex] = dummy;
				}
				
				Kitchen.Find ("Tray").GetComponent<SpriteRenderer> ().sprite = kitchenFoodTrays [tempIndex].image;
				break;
			
			case Category.Kitchen_Fridges:
				count = kitchenFridges.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = kitchenFridges [tempIndex].name;
				purchased = kitchenFridges [tempIndex].purchased;
				requiredLevel = kitchenFridges [tempIndex].requiredLevel;
				price = kitchenFridges [tempIndex].price;
				activeIndex = activeIndex_KitchenFridge;
				if (kitchenFridges [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = kitchenFridges[tempIndex];
					dummy.seen = 1;
					kitchenFridges[tempIndex] = dummy;
				}
				
				Kitchen.Find ("Fridge").GetComponent<SpriteRenderer> ().sprite = kitchenFridges [tempIndex].image;
				break;
			
			// The table cloth gets only a texture, with no tiling.
			case Category.Kitchen_TableCloth:
				count = kitchenTableCloth.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = kitchenTableCloth [tempIndex].name;
				purchased = kitchenTableCloth [tempIndex].purchased;
				requiredLevel = kitchenTableCloth [tempIndex].requiredLevel;
				price = kitchenTableCloth [tempIndex].price;
				activeIndex = activeIndex_KitchenTableCloth;
				if (kitchenTableCloth [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = kitchenTableCloth[tempIndex];
					dummy.seen = 1;
					kitchenTableCloth[tempIndex] = dummy;
				}
				
				// The cloth lives on a SkinnedMeshRenderer found by the nested path
				// TableCloth/TableCloth, and its own material instance gets the new texture.
				Kitchen.Find ("TableCloth/TableCloth").GetComponent<SkinnedMeshRenderer>().material.mainTexture = kitchenTableCloth [tempIndex].texture;
				break;
			
			// Kitchen walls are tiled in the same way as the living room walls.
			case Category.Kitchen_WallPatterns:
				count = kitchenWallPatterns.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = kitchenWallPatterns [tempIndex].name;
				purchased = kitchenWallPatterns [tempIndex].purchased;
				requiredLevel = kitchenWallPatterns [tempIndex].requiredLevel;
				price = kitchenWallPatterns [tempIndex].price;
				activeIndex = activeIndex_KitchenWallPatterns;
				if (kitchenWallPatterns [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = kitchenWallPatterns[tempIndex];
					dummy.seen = 1;
					kitchenWallPatterns[tempIndex] = dummy;
				}
				
				Kitchen.Find ("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(kitchenWallPatterns [tempIndex].tileX, kitchenWallPatterns [tempIndex].tileY);
				Kitchen.Find ("Wall").GetComponent<MeshRenderer>().material.mainTexture = kitchenWallPatterns [tempIndex].texture;
				break;
			
			// Fitness equipment is the only category that also moves its object.
			case Category.Fitness_Equipment:
				count = fitnessEquipment.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = fitnessEquipment [tempIndex].name;
				purchased = fitnessEquipment [tempIndex].purchased;
				requiredLevel = fitnessEquipment [tempIndex].requiredLevel;
				price = fitnessEquipment [tempIndex].price;
				activeIndex = activeIndex_FitnessEquipment;
				if (fitnessEquipment [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = fitnessEquipment[tempIndex];
					dummy.seen = 1;
					fitnessEquipment[tempIndex] = dummy;
				}
				
				Fitness.Find ("Equipment").GetComponent<SpriteRenderer>().sprite = fitnessEquipment [tempIndex].image;
				// The Equipment object is also moved to the item's own local position, so each
				// piece sits at its own spot in the Fitness room rather than where the previous
				// piece stood.
				Fitness.Find ("Equipment").localPosition = fitnessEquipment [tempIndex].position;
				SetEquipmentIndicator (1);
				break;
			
			// The weights sprite sits one level down, under WeightsHolder.
			case Category.Fitness_Weights:
				count = fitnessWeights.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = fitnessWeights [tempIndex].name;
				purchased = fitnessWeights [tempIndex].purchased;
				requiredLevel = fitnessWeights [tempIndex].requiredLevel;
				price = fitnessWeights [tempIndex].price;
				activeIndex = activeIndex_FitnessWeights;
				if (fitnessWeights [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = fitnessWeights[tempIndex];
					dummy.seen = 1;
					fitnessWeights[tempIndex] = dummy;
				}
				
				Fitness.Find ("WeightsHolder/Weights").GetComponent<SpriteRenderer>().sprite = fitnessWeights [tempIndex].image;
				break;
			
			// Fitness walls are tiled like the other walls.
			case Category.Fitness_WallPatterns:
				count = fitnessWallPatterns.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = fitnessWallPatterns [tempIndex].name;
				purchased = fitnessWallPatterns [tempIndex].purchased;
				requiredLevel = fitnessWallPatterns [tempIndex].requiredLevel;
				price = fitnessWallPatterns [tempIndex].price;
				activeIndex = activeIndex_FitnessWallPatterns;
				if (fitnessWallPatterns [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = fitnessWallPatterns[tempIndex];
					dummy.seen = 1;
					fitnessWallPatterns[tempIndex] = dummy;
				}
				
				Fitness.Find ("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(fitnessWallPatterns [tempIndex].tileX, fitnessWallPatterns [tempIndex].tileY);
				Fitness.Find ("Wall").GetComponent<MeshRenderer>().material.mainTexture = fitnessWallPatterns [tempIndex].texture;
				break;
			
			// Bedroom lamps and shelves swap sprites on children of Bedroom.
			case Category.Bedroom_Lamps:
				count = bedroomLamps.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = bedroomLamps [tempIndex].name;
				purchased = bedroomLamps [tempIndex].purchased;
				requiredLevel = bedroomLamps [tempIndex].requiredLevel;
				price = bedroomLamps [tempIndex].price;
				activeIndex = activeIndex_BedroomLamps;
				if (bedroomLamps [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = bedroomLamps[tempIndex];
					dummy.seen = 1;
					bedroomLamps[tempIndex] = dummy;
				}
				
				Bedroom.Find ("Lamp").GetComponent<SpriteRenderer> ().sprite = bedroomLamps [tempIndex].image;
				break;
			
			case Category.Bedroom_Shelves:
				count = bedroomShelves.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = bedroomShelves [tempIndex].name;
				purchased = bedroomShelves [tempIndex].purchased;
				requiredLevel = bedroomShelves [tempIndex].requiredLevel;
				price = bedroomShelves [tempIndex].price;
				activeIndex = activeIndex_BedroomShelves;
				if (bedroomShelves [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = bedroomShelves[tempIndex];
					dummy.seen = 1;
					bedroomShelves[tempIndex] = dummy;
				}
				
				Bedroom.Find ("Shelf").GetComponent<SpriteRenderer> ().sprite = bedroomShelves [tempIndex].image;
				break;
			
			// Bed sheets write to a shared material instead of a per-renderer one.
			case Category.Bedroom_BedSheets:
				count = bedroomBedSheets.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = bedroomBedSheets [tempIndex].name;
				purchased = bedroomBedSheets [tempIndex].purchased;
				requiredLevel = bedroomBedSheets [tempIndex].requiredLevel;
				price = bedroomBedSheets [tempIndex].price;
				activeIndex = activeIndex_BedroomBedSheets;
				if (bedroomBedSheets [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = bedroomBedSheets[tempIndex];
					dummy.seen = 1;
					bedroomBedSheets[tempIndex] = dummy;
				}
				
				// Writing to sharedMaterial changes the material asset itself. Every renderer that
				// uses it shows the new texture too, not only the Pillow, and the change is not
				// confined to this object.
				Bedroom.Find ("BlanketAndPillow/Pillow").GetComponent<MeshRenderer>().sharedMaterial.mainTexture = bedroomBedSheets [tempIndex].texture;
				break;
			
			// Bedroom walls are tiled like the other walls.
			case Category.Bedroom_WallPatterns:
				count = bedroomWallPatterns.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = bedroomWallPatterns [tempIndex].name;
				purchased = bedroomWallPatterns [tempIndex].purchased;
				requiredLevel = bedroomWallPatterns [tempIndex].requiredLevel;
				price = bedroomWallPatterns [tempIndex].price;
				activeIndex = activeIndex_BedroomWallPatterns;
				if (bedroomWallPatterns [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.RoomItem dummy = bedroomWallPatterns[tempIndex];
					dummy.seen = 1;
					bedroomWallPatterns[tempIndex] = dummy;
				}
				
				Bedroom.Find ("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(bedroomWallPatterns [tempIndex].tileX, bedroomWallPatterns [tempIndex].tileY);
				Bedroom.Find ("Wall").GetComponent<MeshRenderer>().material.mainTexture = bedroomWallPatterns [tempIndex].texture;
				break;
			
			// The wardrobe cases use WardrobeItem lists and change the pet instead of a room. The
			// same copy-and-store step is used when marking items seen.
			case Category.Wardrobe_Skin:
				count = skinItems.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = skinItems [tempIndex].name;
				purchased = skinItems [tempIndex].purchased;
				requiredLevel = skinItems [tempIndex].requiredLevel;
				price = skinItems [tempIndex].price;
				activeIndex = activeIndex_WardrobeSkin;
				if (skinItems [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.WardrobeItem dummy = skinItems[tempIndex];
					dummy.seen = 1;
					skinItems[tempIndex] = dummy;
				}

				// The skin item replaces the main texture of the skin material. The Dressing
				// animation then plays on the pet; the skin, clothes and head cases play it, but
				// eyes do not.
				skin.SetTexture ("_MainTex", skinItems [tempIndex].texture);

				Gestures.Instance.animator.Play("Dressing");
				break;

			// Eyes change the eyes renderer's shared material, so all users of that material show
			// the new eyes.
			case Category.Wardrobe_Eyes:
				count = eyesItems.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = eyesItems [tempIndex].name;
				purchased = eyesItems [tempIndex].purchased;
				requiredLevel = eyesItems [tempIndex].requiredLevel;
				price = eyesItems [tempIndex].price;
				activeIndex = activeIndex_WardrobeEyes;
				if (eyesItems [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.WardrobeItem dummy = eyesItems[tempIndex];
					dummy.seen = 1;
					eyesItems[tempIndex] = dummy;
				}
				
				eyes.sharedMaterial.SetTexture ("_MainTex", eyesItems [tempIndex].texture);
				break;

			// Clothes combine a decal texture with blend shapes on the pet mesh.
			case Category.Wardrobe_Clothes:
				count = clothesItems.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = clothesItems [tempIndex].name;
				purchased = clothesItems [tempIndex].purchased;
				requiredLevel = clothesItems [tempIndex].requiredLevel;
				price = clothesItems [tempIndex].price;
				activeIndex = activeIndex_WardrobeClothes;
				if (clothesItems [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.WardrobeItem dummy = clothesItems[tempIndex];
					dummy.seen = 1;
					clothesItems[tempIndex] = dummy;
				}
				
				// Clothes go into the _DecalTex slot of the same skin material, leaving the
				// _MainTex set by the skin category untouched.
				skin.SetTexture ("_DecalTex", clothesItems [tempIndex].texture);
				//Updating blendshapes
				if(clothesItems [tempIndex].clothesType.Contains("UpperShort")){
					pet.SetBlendShapeWeight(upperShortBlendWeight, 100);
				}else{
					pet.SetBlendShapeWeight(upperShortBlendWeight, 0);
				}
				if(clothesItems [tempIndex].clothesType.Contains("UpperLong")){
					pet.SetBlendShapeWeight(upperLongBlendWeight, 100);
				}else{
					pet.SetBlendShapeWeight(upperLongBlendWeight, 0);
				}
				if(clothesItems [tempIndex].clothesType.Contains("LowerShort")){
					pet.SetBlendShapeWeight(lowerShortBlendWeight, 100);
				}else{
					pet.SetBlendShapeWeight(lowerShortBlendWeight, 0);
				}
				if(clothesItems [tempIndex].clothesType.Contains("LowerLong")){
					pet.SetBlendShapeWeight(lowerLongBlendWeight, 100);
				}else{
					pet.SetBlendShapeWeight(lowerLongBlendWeight, 0);
				}
				if(clothesItems [tempIndex].clothesType.Contains("Shoes")){
					pet.SetBlendShapeWeight(shoesBlendWeight, 100);
				}else{
					pet.SetBlendShapeWeight(shoesBlendWeight, 0);
				}
				// Flat is tested last, so it overrides every keyword above. A type such as
				// "FlatUpperShort" ends with all five shapes at 0.
				if(clothesItems [tempIndex].clothesType.Contains("Flat")){
					pet.SetBlendShapeWeight(upperShortBlendWeight, 0);
					pet.SetBlendShapeWeight(upperLongBlendWeight, 0);
					pet.SetBlendShapeWeight(lowerShortBlendWeight, 0);
					pet.SetBlendShapeWeight(lowerLongBlendWeight, 0);
					pet.SetBlendShapeWeight(shoesBlendWeight, 0);
				}

				Gestures.Instance.animator.Play("Dressing");
				break;

			// Head items are real objects under the head transform, not textures.
			case Category.Wardrobe_Head:
				count = headItems.Count;
				
				tempIndex = direction > 0 ? (tempIndex + 1) : (tempIndex - 1);
				
				if (tempIndex == count)
				{
					tempIndex = 0;
				}
				else if (tempIndex < 0)
				{
					tempIndex = count - 1;
				}
				
				name = headItems [tempIndex].name;
				purchased = headItems [tempIndex].purchased;
				requiredLevel = headItems [tempIndex].requiredLevel;
				price = headItems [tempIndex].price;
				activeIndex = activeIndex_WardrobeHead;
				if (headItems [tempIndex].seen == 0 && requiredLevel <= VariablesManager.level) 
				{
					RoomsAndWardrobeInit.WardrobeItem dummy = headItems[tempIndex];
					dummy.seen = 1;
					headItems[tempIndex] = dummy;
				}
				
				// Only one head prop is visible at a time, so the one shown last is hidden before
				// the next is chosen.
				if(tempHeadObject != null){
					tempHeadObject.SetActive(false);
				}

				// Each head item is instantiated only once. Its instantiated flag is stored back
				// in the list before the object is created.
				if (headItems[tempIndex].instantiated == false) {

					RoomsAndWardrobeInit.WardrobeItem instantiatedItem = headItems[tempIndex];
					instantiatedItem.instantiated = true;
					headItems[tempIndex] = instantiatedItem;

					tempHeadObject = Instantiate(headItems [tempIndex].prefabObject);
					// Assigning parent keeps the world pose, so the local rotation and position
					// are reset next to snap the prop onto the head's origin.
					tempHeadObject.transform.parent = head;
					tempHeadObject.transform.localRotation = Quaternion.identity;
					tempHeadObject.transform.localPosition = Vector3.zero;
					// The object is named after the item's file because the reuse branch finds it
					// again by that name.
					tempHeadObject.name = headItems [tempIndex].file;
				} else {

					// Find looks among head's children by the file name given at creation. On
					// later visits the prop is reshown instead of cloned again.
					tempHeadObject = head.Find(headItems [tempIndex].file).gameObject;
					tempHeadObject.SetActive(true);
				}

				Gestures.Instance.animator.Play("Dressing");
				break;
		}

		// Everything below depends only on the locals the case filled in, so the panel logic is
		// the same for every category.
		activeRoomInterface.Find ("ItemName").GetComponent<Text>().text = name;

		// Ownership is tested before the level gate. An owned item shows the selection state even
		// if its requiredLevel is above the current level.
		if (!purchased) {
			// For example, with price 200, requiredLevel 5 and player level 3, the item is locked
			// and shows both numbers. At level 5 it shows the buy button instead, because the test
			// is strictly greater.
			if (requiredLevel > VariablesManager.level) {
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive(false);
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked/Price").GetComponent<Text>().text = price.ToString();
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked/RequiredLevel").GetComponent<Text>().text = requiredLevel.ToString();
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive(true);
			} else {
				// This is the buyable state: only the buy background is visible, carrying the
				// price.
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(true);
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive(false);
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text>().text = price.ToString();
			}
		} else{
			// This is the owned state: only the selection background is visible, and its ON or OFF
			// image is picked next.
			activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
			activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive(true);
			activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive(false);

			// ON marks the previewed item as the one in use. An owned item that is not equipped
			// shows OFF, because tempIndex differs from the category's active index.
			if(activeIndex == tempIndex){
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled = true;
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled = false;
			}else{
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled = false;
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled = true;
			}
		}
	}
}

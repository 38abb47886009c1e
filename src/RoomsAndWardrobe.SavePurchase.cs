/*
 * Records a shop purchase or selection for one category: the item at tempIndex becomes the active
 * one, and its index is written to PlayerPrefs under a key for that category. When
 * setPurchasedvalue is true, the entry is also flagged seen and purchased, and a tag is appended
 * to the purchase string of its room or of the wardrobe. Each case then saves PlayerPrefs and
 * sends a Flurry event with boughtItemForAnalytics, so tempIndex and boughtItemForAnalytics must
 * be set before the call. The weights case also swaps the gym weight mesh, reusing copies named as
 * SetInitialItems names them, and the head case refreshes earCovered.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {
	 
	/// <summary>
	/// tempIndex must be a valid index into the category's list, and a category with no case here,
	/// such as Default, does nothing. With setPurchasedvalue false, only the active index moves and
	/// is saved; the entry's flags and the purchase string stay as they were.
	/// </summary>
	void ChangePurchasedValueAndSetPlayerPrefs(Category category, bool setPurchasedvalue)
	{
		// Every case runs in the same order: flag the entry, append the tag, set and save the
		// active index, then send the event.
		switch(category)
		{
		case Category.LivingRoom_Chairs:
			if(setPurchasedvalue)
			{
				// Copy, change and write back: the new flags reach the list only through the
				// assignment two lines below.
				RoomsAndWardrobeInit.RoomItem temp=livingRoomChairs[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				livingRoomChairs[tempIndex]=temp;
				// The purchase string grows by one tag per purchase, a two-letter code plus the
				// index, so buying chair 3 turns "_CH#1" into "_CH#1_CH#3". Nothing checks for an
				// existing tag, so a repeated call with true appends the same tag again.
				PlayerPrefs.SetString("LivingRoomItems",PlayerPrefs.GetString("LivingRoomItems")+"_CH#"+tempIndex.ToString());
			}
			activeIndex_LivingRoomChairs=tempIndex;
			// The active index goes under its own key, apart from the purchase string, so a
			// selection persists even when nothing is bought.
			PlayerPrefs.SetInt("AI_LRCH",activeIndex_LivingRoomChairs);
			// Save writes PlayerPrefs to disk now instead of waiting for the application to quit.
			PlayerPrefs.Save();
			// Every room case sends the "Rooms" event with the current boughtItemForAnalytics,
			// whether or not anything was bought.
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.LivingRoom_Carpets:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=livingRoomCarpets[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				livingRoomCarpets[tempIndex]=temp;
				// Carpets add "_CA#", so the one LivingRoomItems string holds tags from five
				// categories, told apart by their codes.
				PlayerPrefs.SetString("LivingRoomItems",PlayerPrefs.GetString("LivingRoomItems")+"_CA#"+tempIndex.ToString());
			}
			activeIndex_LivingRoomCarpets=tempIndex;
			PlayerPrefs.SetInt("AI_LRCA",activeIndex_LivingRoomCarpets);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.LivingRoom_WallAccessories:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=livingRoomWallAccessories[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				livingRoomWallAccessories[tempIndex]=temp;
				PlayerPrefs.SetString("LivingRoomItems",PlayerPrefs.GetString("LivingRoomItems")+"_WA#"+tempIndex.ToString());
			}
			activeIndex_LivingRoomWallAccessories=tempIndex;
			PlayerPrefs.SetInt("AI_LRWA",activeIndex_LivingRoomWallAccessories);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.LivingRoom_TV:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=livingRoomTV[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				livingRoomTV[tempIndex]=temp;
				PlayerPrefs.SetString("LivingRoomItems",PlayerPrefs.GetString("LivingRoomItems")+"_TV#"+tempIndex.ToString());
			}
			activeIndex_LivingRoomTV=tempIndex;
			PlayerPrefs.SetInt("AI_LRTV",activeIndex_LivingRoomTV);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.LivingRoom_WallPatterns:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=livingRoomWallPatterns[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				livingRoomWallPatterns[tempIndex]=temp;
				// All four rooms use the "_WP#" tag, and their tags stay apart only because each
				// room writes to its own key, here LivingRoomItems.
				PlayerPrefs.SetString("LivingRoomItems",PlayerPrefs.GetString("LivingRoomItems")+"_WP#"+tempIndex.ToString());
			}
			activeIndex_LivingRoomWallPatterns=tempIndex;
			PlayerPrefs.SetInt("AI_LRWP",activeIndex_LivingRoomWallPatterns);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Kitchen_FoodTrays:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=kitchenFoodTrays[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				kitchenFoodTrays[tempIndex]=temp;
				PlayerPrefs.SetString("KitchenItems",PlayerPrefs.GetString("KitchenItems")+"_FT#"+tempIndex.ToString());
			}
			activeIndex_KitchenFoodTrays=tempIndex;
			PlayerPrefs.SetInt("AI_KIFT",activeIndex_KitchenFoodTrays);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Kitchen_Fridges:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=kitchenFridges[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				kitchenFridges[tempIndex]=temp;
				PlayerPrefs.SetString("KitchenItems",PlayerPrefs.GetString("KitchenItems")+"_FR#"+tempIndex.ToString());
			}
			activeIndex_KitchenFridge=tempIndex;
			PlayerPrefs.SetInt("AI_KIFR",activeIndex_KitchenFridge);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Kitchen_TableCloth:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=kitchenTableCloth[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				kitchenTableCloth[tempIndex]=temp;
				PlayerPrefs.SetString("KitchenItems",PlayerPrefs.GetString("KitchenItems")+"_TC#"+tempIndex.ToString());
			}
			activeIndex_KitchenTableCloth=tempIndex;
			PlayerPrefs.SetInt("AI_KITC",activeIndex_KitchenTableCloth);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Kitchen_WallPatterns:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=kitchenWallPatterns[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				kitchenWallPatterns[tempIndex]=temp;
				PlayerPrefs.SetString("KitchenItems",PlayerPrefs.GetString("KitchenItems")+"_WP#"+tempIndex.ToString());
			}
			activeIndex_KitchenWallPatterns=tempIndex;
			PlayerPrefs.SetInt("AI_KIWP",activeIndex_KitchenWallPatterns);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Fitness_Equipment:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=fitnessEquipment[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				fitnessEquipment[tempIndex]=temp;
				PlayerPrefs.SetString("FitnessItems",PlayerPrefs.GetString("FitnessItems")+"_EQ#"+tempIndex.ToString());
			}
			activeIndex_FitnessEquipment=tempIndex;
			PlayerPrefs.SetInt("AI_FIEQ",activeIndex_FitnessEquipment);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Fitness_Weights:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=fitnessWeights[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				fitnessWeights[tempIndex]=temp;
				PlayerPrefs.SetString("FitnessItems",PlayerPrefs.GetString("FitnessItems")+"_WE#"+tempIndex.ToString());
			}
			// The active index is set before the mesh step because the lines below read the entry
			// through activeIndex_FitnessWeights, not tempIndex.
			activeIndex_FitnessWeights=tempIndex;
			PlayerPrefs.SetInt("AI_FIWE",activeIndex_FitnessWeights);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			// A weight built earlier is found by name under gymWeight; this works because its copy
			// had "(Clone)" cut off, so its name equals weightMesh.name.
			if(fitnessWeights[activeIndex_FitnessWeights].instantiated)
			{
				// Hides the weight shown so far before the chosen one is activated, so only one
				// mesh is visible on gymWeight.
				tempWeightMesh.SetActive(false);
				tempWeightMesh=Gestures.Instance.gymWeight.transform.Find(fitnessWeights[activeIndex_FitnessWeights].weightMesh.name).gameObject;
				tempWeightMesh.SetActive(true);
			}
			else
			{
				// Index 0 is never built here; if it has no built copy, tempWeightMesh is left as
				// it is.
				if(activeIndex_FitnessWeights!=0)
				{
					tempWeightMesh.SetActive(false);
					RoomsAndWardrobeInit.RoomItem tempweight=fitnessWeights[activeIndex_FitnessWeights];
					tempweight.instantiated=true;
					fitnessWeights[activeIndex_FitnessWeights]=tempweight;
					// The entry is flagged instantiated first, so choosing the same weight later
					// takes the find branch and builds no second copy.
					tempWeightMesh=Instantiate(fitnessWeights[activeIndex_FitnessWeights].weightMesh);
					tempWeightMesh.transform.parent=Gestures.Instance.gymWeight.transform;
					tempWeightMesh.transform.localRotation=Quaternion.identity;
					tempWeightMesh.transform.localPosition=Vector3.zero;
					// Removing the seven characters of "(Clone)" gives the name that the find
					// branch above looks up.
					tempWeightMesh.name=tempWeightMesh.name.Substring(0,tempWeightMesh.name.Length-7);
				}
			}
			break;
		case Category.Fitness_WallPatterns:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=fitnessWallPatterns[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				fitnessWallPatterns[tempIndex]=temp;
				PlayerPrefs.SetString("FitnessItems",PlayerPrefs.GetString("FitnessItems")+"_WP#"+tempIndex.ToString());
			}
			activeIndex_FitnessWallPatterns=tempIndex;
			PlayerPrefs.SetInt("AI_FIWP",activeIndex_FitnessWallPatterns);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Bedroom_Lamps:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=bedroomLamps[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				bedroomLamps[tempIndex]=temp;
				PlayerPrefs.SetString("BedroomItems",PlayerPrefs.GetString("BedroomItems")+"_LA#"+tempIndex.ToString());
			}
			activeIndex_BedroomLamps=tempIndex;
			PlayerPrefs.SetInt("AI_BELA",activeIndex_BedroomLamps);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Bedroom_Shelves:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=bedroomShelves[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				bedroomShelves[tempIndex]=temp;
				PlayerPrefs.SetString("BedroomItems",PlayerPrefs.GetString("BedroomItems")+"_SH#"+tempIndex.ToString());
			}
			activeIndex_BedroomShelves=tempIndex;
			PlayerPrefs.SetInt("AI_BESH",activeIndex_BedroomShelves);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Bedroom_BedSheets:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=bedroomBedSheets[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				bedroomBedSheets[tempIndex]=temp;
				PlayerPrefs.SetString("BedroomItems",PlayerPrefs.GetString("BedroomItems")+"_BS#"+tempIndex.ToString());
			}
			activeIndex_BedroomBedSheets=tempIndex;
			PlayerPrefs.SetInt("AI_BEBS",activeIndex_BedroomBedSheets);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Bedroom_WallPatterns:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.RoomItem temp=bedroomWallPatterns[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				bedroomWallPatterns[tempIndex]=temp;
				PlayerPrefs.SetString("BedroomItems",PlayerPrefs.GetString("BedroomItems")+"_WP#"+tempIndex.ToString());
			}
			activeIndex_BedroomWallPatterns=tempIndex;
			PlayerPrefs.SetInt("AI_BEWP",activeIndex_BedroomWallPatterns);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Rooms",	boughtItemForAnalytics);
			break;
		case Category.Wardrobe_Skin:
			if(setPurchasedvalue)
			{
				// Wardrobe cases use the WardrobeItem entry type and the "Wardrobe" event name,
				// but follow the same steps as the rooms.
				RoomsAndWardrobeInit.WardrobeItem temp=skinItems[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				skinItems[tempIndex]=temp;
				PlayerPrefs.SetString("WardrobeItems",PlayerPrefs.GetString("WardrobeItems")+"_SK#"+tempIndex.ToString());
			}
			activeIndex_WardrobeSkin=tempIndex;
			PlayerPrefs.SetInt("AI_WASK",activeIndex_WardrobeSkin);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Wardrobe",	boughtItemForAnalytics);
			break;
		case Category.Wardrobe_Eyes:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.WardrobeItem temp=eyesItems[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				eyesItems[tempIndex]=temp;
				PlayerPrefs.SetString("WardrobeItems",PlayerPrefs.GetString("WardrobeItems")+"_EY#"+tempIndex.ToString());
			}
			activeIndex_WardrobeEyes=tempIndex;
			PlayerPrefs.SetInt("AI_WAEY",activeIndex_WardrobeEyes);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Wardrobe",	boughtItemForAnalytics);
			break;
		case Category.Wardrobe_Clothes:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.WardrobeItem temp=clothesItems[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				clothesItems[tempIndex]=temp;
				PlayerPrefs.SetString("WardrobeItems",PlayerPrefs.GetString("WardrobeItems")+"_CL#"+tempIndex.ToString());
			}
			activeIndex_WardrobeClothes=tempIndex;
			PlayerPrefs.SetInt("AI_WACL",activeIndex_WardrobeClothes);
			// Here the event is sent before Save, the opposite order to the other cases; both
			// steps still run on every call.
			GlobalVariables.FlurryEvent("Buy Items Events","Wardrobe",	boughtItemForAnalytics);
			PlayerPrefs.Save();
			break;
		case Category.Wardrobe_Head:
			if(setPurchasedvalue)
			{
				RoomsAndWardrobeInit.WardrobeItem temp=headItems[tempIndex];
				temp.seen=1;
				temp.purchased=true;
				headItems[tempIndex]=temp;
				PlayerPrefs.SetString("WardrobeItems",PlayerPrefs.GetString("WardrobeItems")+"_HE#"+tempIndex.ToString());
			}
			// Unlike SetCategoryImageOnExit, this case builds and shows no head object; only the
			// index and earCovered change.
			activeIndex_WardrobeHead=tempIndex;
			// earCovered is read through the newly set index, so tempIndex must be a valid head
			// index here and not -1.
			earCovered=headItems[activeIndex_WardrobeHead].earCover;
			PlayerPrefs.SetInt("AI_WAHE",activeIndex_WardrobeHead);
			PlayerPrefs.Save();
			GlobalVariables.FlurryEvent("Buy Items Events","Wardrobe",	boughtItemForAnalytics);
			break;
			

		}
		
	}
	
}

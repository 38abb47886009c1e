/*
 * Rebuilds which room, wardrobe and parrot items are owned, selected and seen, using PlayerPrefs
 * strings and ints, and writes first-run defaults when a key is absent. CheckForBoughtItems
 * handles the categories in a fixed order: the purchase string for each room, then the wardrobe,
 * then the parrots, then the selected-index ints, then the seen lists for each category, and
 * finally PlayerPrefs.Save. To change an item it copies the list element out, sets one field and
 * stores it back at the same position. Every saved number is a list position, so the public lists
 * must already be filled, in the order the saved indexes refer to, before the method runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the item lists for each room, the wardrobe and the parrots, plus the selected index of
/// each category. Saved numbers are positions in these lists, so reordering a list changes which
/// saved item each number means.
/// </summary>
public partial class RoomsAndWardrobe : MonoBehaviour {

	// ALL THE ACTIVE INDEXES
	int activeIndex_LivingRoomChairs		= 0;
	/// <summary>
	/// Each room, skin and eyes index starts at 0, the first item of its list; clothes, head and
	/// parrots start at -1, none. An index keeps that value when its AI_ key is missing.
	/// </summary>
	int activeIndex_LivingRoomCarpets		= 0;
	int activeIndex_LivingRoomWallAccessories	= 0;
	int activeIndex_LivingRoomWallPatterns		= 0;
	int activeIndex_LivingRoomTV			= 0;

	int activeIndex_KitchenFoodTrays		= 0;
	int activeIndex_KitchenFridge			= 0;
	int activeIndex_KitchenTableCloth		= 0;
	int activeIndex_KitchenWallPatterns		= 0;

	int activeIndex_FitnessEquipment		= 0;
	int activeIndex_FitnessWeights			= 0;
	int activeIndex_FitnessWallPatterns		= 0;

	int activeIndex_BedroomLamps			= 0;
	int activeIndex_BedroomShelves			= 0;
	int activeIndex_BedroomBedSheets		= 0;
	int activeIndex_BedroomWallPatterns		= 0;

	int activeIndex_WardrobeEyes			= 0;
	int activeIndex_WardrobeSkin			= 0;


	/// <summary>
	/// These lists are filled outside this method, and their purchased and seen fields are
	/// overwritten here by position. The default branches need index 0 in every room list and
	/// indexes 0 to 3 in each wall-pattern list.
	/// </summary>
	public List<RoomsAndWardrobeInit.RoomItem>      livingRoomChairs;
	public List<RoomsAndWardrobeInit.RoomItem>      livingRoomCarpets;
	public List<RoomsAndWardrobeInit.RoomItem>      livingRoomWallAccessories;
	public List<RoomsAndWardrobeInit.RoomItem>      livingRoomTV;
	public List<RoomsAndWardrobeInit.RoomItem>      livingRoomWallPatterns;
	
	public List<RoomsAndWardrobeInit.RoomItem>      kitchenFoodTrays;
	public List<RoomsAndWardrobeInit.RoomItem>      kitchenFridges;
	public List<RoomsAndWardrobeInit.RoomItem>      kitchenTableCloth;
	public List<RoomsAndWardrobeInit.RoomItem>      kitchenWallPatterns;
	
	public List<RoomsAndWardrobeInit.RoomItem>      fitnessEquipment;
	public List<RoomsAndWardrobeInit.RoomItem>      fitnessWeights;
	public List<RoomsAndWardrobeInit.RoomItem>      fitnessWallPatterns;
	
	public List<RoomsAndWardrobeInit.RoomItem>      bedroomLamps;
	public List<RoomsAndWardrobeInit.RoomItem>      bedroomShelves;
	public List<RoomsAndWardrobeInit.RoomItem>      bedroomBedSheets;
	public List<RoomsAndWardrobeInit.RoomItem>      bedroomWallPatterns;
	
	/// <summary>
	/// Of the wardrobe lists, only skin and eyes get a starter item and a default seen entry. Head
	/// and clothes can therefore begin with nothing owned.
	/// </summary>
	public List<RoomsAndWardrobeInit.WardrobeItem>  headItems;
	public List<RoomsAndWardrobeInit.WardrobeItem>  eyesItems;
	public List<RoomsAndWardrobeInit.WardrobeItem>  skinItems;
	public List<RoomsAndWardrobeInit.WardrobeItem>  clothesItems;
	
	/// <summary>
	/// Parrots are saved as bare indexes joined by '#', unlike the coded '_'-separated tokens used
	/// by the rooms and the wardrobe.
	/// </summary>
	public List<RoomsAndWardrobeInit.Parrot>        parrots;


	int activeIndex_WardrobeHead    = -1;
	int activeIndex_WardrobeClothes = -1;
	int activeIndex_Parrots		= -1;
	


	/// <summary>
	/// Must run after the lists are populated and before anything reads purchased, seen or the
	/// selected indexes. Each block stands alone: a present key is parsed and an absent key gets
	/// defaults. A token whose tail is not a number makes int.Parse throw, and an index past a
	/// list's end makes the indexer throw. Either one stops the method before PlayerPrefs.Save.
	/// </summary>
	private void CheckForBoughtItems () {
		
		// Scratch copies shared by every block. An element is read into one of them, changed, and
		// assigned back to the same position. If the item type is a struct, that write-back is
		// what stores the change, because a List indexer returns a copy of a value-type element.
		RoomsAndWardrobeInit.RoomItem     roomItem;
		RoomsAndWardrobeInit.WardrobeItem wardrobeItem;
		RoomsAndWardrobeInit.Parrot       parrot;
		
		// Living Room Items
		if (PlayerPrefs.HasKey ("LivingRoomItems")) {
			
			// The saved string holds '_'-separated tokens, each a two-letter code, one separator
			// character and an index, in the same form as the default string written below.
			string[] itemsSplit = PlayerPrefs.GetString ("LivingRoomItems").Split ('_');
			
			int itemCode 	= 0;
			
			for (int i = 0; i < itemsSplit.Length; i++) {
				// Contains finds the code anywhere in the token, and the else-if order picks the
				// first match. Substring(3) drops the code and separator, so "WP#12" gives 12. A
				// token matching no code is skipped, and an empty saved string splits into one
				// empty token that matches nothing.
				if(itemsSplit[i].Contains("CH")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = livingRoomChairs[itemCode];
				 	roomItem.purchased		= true;
					livingRoomChairs[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("CA")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = livingRoomCarpets[itemCode];
				 	roomItem.purchased		= true;
					livingRoomCarpets[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("WA")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = livingRoomWallAccessories[itemCode];
				 	roomItem.purchased		= true;
					livingRoomWallAccessories[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("WP")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = livingRoomWallPatterns[itemCode];
				 	roomItem.purchased		= true;
					livingRoomWallPatterns[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("TV")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = livingRoomTV[itemCode];
				 	roomItem.purchased		= true;
					livingRoomTV[itemCode] = roomItem;
				}
			}
		}
		else {
			// Defaults here
			roomItem = livingRoomChairs[0];
			// First run: grants item 0 of each living-room list plus wall patterns 0 to 3. It then
			// saves the same set in token form, so later loads take the parse branch.
			roomItem.purchased 				= true;
			livingRoomChairs[0] = roomItem;
			roomItem = livingRoomCarpets[0];
			roomItem.purchased 				= true;
			livingRoomCarpets[0] = roomItem;
			roomItem = livingRoomWallAccessories[0];
			roomItem.purchased 				= true;
			livingRoomWallAccessories[0] = roomItem;
			roomItem = livingRoomWallPatterns[0];
			roomItem.purchased 				= true;
			livingRoomWallPatterns[0] = roomItem;
			roomItem = livingRoomWallPatterns[1];
			roomItem.purchased 				= true;
			livingRoomWallPatterns[1] = roomItem;
			roomItem = livingRoomWallPatterns[2];
			roomItem.purchased 				= true;
			livingRoomWallPatterns[2] = roomItem;
			roomItem = livingRoomWallPatterns[3];
			roomItem.purchased 				= true;
			livingRoomWallPatterns[3] = roomItem;
			roomItem = livingRoomTV[0];
			roomItem.purchased				= true;
			livingRoomTV[0] = roomItem;
			// This string must name exactly the items granted above. Once it is written the
			// defaults never run again, so a starter item left out of it would be unowned on every
			// later load.
			PlayerPrefs.SetString ("LivingRoomItems", "CH#0_CA#0_WA#0_WP#0_WP#1_WP#2_WP#3_TV#0");
		}
		
		
		// Kitchen Items
		if (PlayerPrefs.HasKey ("KitchenItems")) {
			
			// Same token format as the living room; only the codes and the target lists differ.
			string[] itemsSplit = PlayerPrefs.GetString ("KitchenItems").Split ('_');
			int itemCode 	= 0;
			
			for (int i = 0; i < itemsSplit.Length; i++) {
				if(itemsSplit[i].Contains("FT")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = kitchenFoodTrays[itemCode];
				 	roomItem.purchased				= true;
					kitchenFoodTrays[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("FR")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = kitchenFridges[itemCode];
				 	roomItem.purchased					= true;
					kitchenFridges[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("TC")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = kitchenTableCloth[itemCode];
				 	roomItem.purchased				= true;
					kitchenTableCloth[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("WP")) {
					// "WP" appears in every room, but each room reads its own key, so here the
					// code always reaches the kitchen's wall-pattern list.
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = kitchenWallPatterns[itemCode];
				 	roomItem.purchased				= true;
					kitchenWallPatterns[itemCode] = roomItem;
				}
			}
		}
		else {
			// Defaults here
			roomItem = kitchenFoodTrays[0];
			// Kitchen starter set: item 0 of the trays, fridges and table cloths, plus wall
			// patterns 0 to 3, matching the string saved below.
			roomItem.purchased 					= true;
			kitchenFoodTrays[0] = roomItem;
			roomItem = kitchenFridges[0];
			roomItem.purchased 					= true;
			kitchenFridges[0] = roomItem;
			roomItem = kitchenTableCloth[0];
			roomItem.purchased 					= true;
			kitchenTableCloth[0] = roomItem;
			roomItem = kitchenWallPatterns[0];
			roomItem.purchased 				= true;
			kitchenWallPatterns[0] = roomItem;
			roomItem = kitchenWallPatterns[1];
			roomItem.purchased 				= true;
			kitchenWallPatterns[1] = roomItem;
			roomItem = kitchenWallPatterns[2];
			roomItem.purchased 				= true;
			kitchenWallPatterns[2] = roomItem;
			roomItem = kitchenWallPatterns[3];
			roomItem.purchased 				= true;
			kitchenWallPatterns[3] = roomItem;
			PlayerPrefs.SetString ("KitchenItems", "FT#0_FR#0_TC#0_WP#0_WP#1_WP#2_WP#3");
		}
		 
		
		// Fitness Items
		if (PlayerPrefs.HasKey ("FitnessItems")) {
			
			string[] itemsSplit = PlayerPrefs.GetString ("FitnessItems").Split ('_');
			
			int itemCode 	= 0;
			
			for (int i = 0; i < itemsSplit.Length; i++) {
				// Fitness has only three codes, so a token carrying any other code, including one
				// from another room, is ignored.
				if(itemsSplit[i].Contains("EQ")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = fitnessEquipment[itemCode];
				 	roomItem.purchased				= true;
					fitnessEquipment[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("WE")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = fitnessWeights[itemCode];
				 	roomItem.purchased					= true;
					fitnessWeights[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("WP")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = fitnessWallPatterns[itemCode];
				 	roomItem.purchased				= true;
					fitnessWallPatterns[itemCode] = roomItem;
				}
			}
		}
		else {
			// Defaults here
			roomItem = fitnessEquipment[0];
			// Starter set matches the saved string below: EQ#0, WE#0 and WP#0 to WP#3.
			roomItem.purchased 					= true;
			fitnessEquipment[0] = roomItem;
			roomItem = fitnessWeights[0];
			roomItem.purchased 					= true;
			fitnessWeights[0] = roomItem;
			roomItem = fitnessWallPatterns[0];
			roomItem.purchased 				= true;
			fitnessWallPatterns[0] = roomItem;
			roomItem = fitnessWallPatterns[1];
			roomItem.purchased 				= true;
			fitnessWallPatterns[1] = roomItem;
			roomItem = fitnessWallPatterns[2];
			roomItem.purchased 				= true;
			fitnessWallPatterns[2] = roomItem;
			roomItem = fitnessWallPatterns[3];
			roomItem.purchased 				= true;
			fitnessWallPatterns[3] = roomItem;
			PlayerPrefs.SetString ("FitnessItems", "EQ#0_WE#0_WP#0_WP#1_WP#2_WP#3");
		}
		 
		// Bedroom Items
		if (PlayerPrefs.HasKey ("BedroomItems")) {
			
			// Bedroom tokens are checked in the order LA, SH, BS, WP, and each is handled by the
			// first code it contains.
			string[] itemsSplit = PlayerPrefs.GetString ("BedroomItems").Split ('_');
			
			int itemCode 	= 0;
			
			for (int i = 0; i < itemsSplit.Length; i++) {
				if(itemsSplit[i].Contains("LA")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = bedroomLamps[itemCode];
				 	roomItem.purchased				= true;
					bedroomLamps[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("SH")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = bedroomShelves[itemCode];
				 	roomItem.purchased					= true;
					bedroomShelves[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("BS")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = bedroomBedSheets[itemCode];
				 	roomItem.purchased				= true;
					bedroomBedSheets[itemCode] = roomItem;
				}
				else if(itemsSplit[i].Contains("WP")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					roomItem = bedroomWallPatterns[itemCode];
				 	roomItem.purchased				= true;
					bedroomWallPatterns[itemCode] = roomItem;
				}
			}
		}
		else {
			// Defaults here
			roomItem = bedroomLamps[0];
			// Bedroom starter set: item 0 of lamps, shelves and bed sheets, plus wall patterns 0
			// to 3.
			roomItem.purchased 					= true;
			bedroomLamps[0] = roomItem;
			roomItem = bedroomShelves[0];
			roomItem.purchased 				= true;
			bedroomShelves[0] = roomItem;
			roomItem = bedroomBedSheets[0];
			roomItem.purchased 				= true;
			bedroomBedSheets[0] = roomItem;
			roomItem = bedroomWallPatterns[0];
			roomItem.purchased 			= true;
			bedroomWallPatterns[0] = roomItem;
			roomItem = bedroomWallPatterns[1];
			roomItem.purchased 			= true;
			bedroomWallPatterns[1] = roomItem;
			roomItem = bedroomWallPatterns[2];
			roomItem.purchased 			= true;
			bedroomWallPatterns[2] = roomItem;
			roomItem = bedroomWallPatterns[3];
			roomItem.purchased 			= true;
			bedroomWallPatterns[3] = roomItem;
			PlayerPrefs.SetString ("BedroomItems", "LA#0_SH#0_BS#0_WP#0_WP#1_WP#2_WP#3");
		}
		
		// Wardrobe Items
		if (PlayerPrefs.HasKey ("WardrobeItems")) {
			
			// Wardrobe tokens map SK to skinItems, CL to clothesItems, HE to headItems and EY to
			// eyesItems, and are parsed the same way as the room tokens.
			string[] itemsSplit = PlayerPrefs.GetString ("WardrobeItems").Split ('_');
			
			int itemCode 	= 0;
			
			for (int i = 0; i < itemsSplit.Length; i++) {
				if (itemsSplit[i].Contains("SK")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					wardrobeItem = skinItems[itemCode];
					wardrobeItem.purchased		= true;
					skinItems[itemCode] = wardrobeItem;
				}
				else if(itemsSplit[i].Contains("CL")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					wardrobeItem = clothesItems[itemCode];
					wardrobeItem.purchased    = true;
					clothesItems[itemCode] = wardrobeItem;
				}
				else if(itemsSplit[i].Contains("HE")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					wardrobeItem = headItems[itemCode];
					wardrobeItem.purchased       = true;
					headItems[itemCode] = wardrobeItem;
				}
				else if(itemsSplit[i].Contains("EY")) {
					itemCode 	= int.Parse(itemsSplit[i].Substring(3));
					wardrobeItem = eyesItems[itemCode];
					wardrobeItem.purchased       = true;
					eyesItems[itemCode] = wardrobeItem;
				}
			}
		}
		else {
			// Defaults here
			wardrobeItem = skinItems[0];
			// Only skin 0 and eyes 0 are granted on first run, so the default string names only
			// those two.
			wardrobeItem.purchased          = true;
			skinItems[0] = wardrobeItem;
			wardrobeItem = eyesItems[0];
			wardrobeItem.purchased          = true;
			eyesItems[0] = wardrobeItem;
			PlayerPrefs.SetString ("WardrobeItems", "SK#0_EY#0");
		}
		   
		// Parrots
		if (PlayerPrefs.HasKey ("Parrots")) {
			
			// The parrot string is bare indexes joined by '#'. For example, "2#5" marks parrots 2
			// and 5. There is no code prefix, so each whole token is parsed.
			string[] itemsSplit = PlayerPrefs.GetString ("Parrots").Split ('#');
			
			int itemCode 	= 0;

			// An empty saved value would split into one empty token, and int.Parse would throw on
			// it. The loop therefore runs only for a non-empty value, and an empty value leaves
			// every parrot unpurchased.
			if (!PlayerPrefs.GetString ("Parrots").Equals(string.Empty)) {
				for (int i = 0; i < itemsSplit.Length; i++) {
					itemCode 	= int.Parse(itemsSplit[i]);
					parrot = parrots[itemCode];
					parrot.purchased       = true;
					parrots[itemCode] = parrot;
				}
			}
		}
		else {
			// With no saved key, the global flag grants the parrot whose price equals "inapp".
			// Without the flag or a match the key stays absent, so this check repeats on the next
			// load.
			if (GlobalVariables.parrotBought) {
				int index = -1; bool foundInAppIndex = false;
				// The loop has no break, so if several parrots match, the index of the last one is
				// kept.
				for (int i = 0; i < parrots.Count; i++) {
					if (parrots[i].price.Equals("inapp")) {
						foundInAppIndex = true;
						index = i;
					}
				}
				if (foundInAppIndex) {
					RoomsAndWardrobeInit.Parrot _parrot = parrots[index];
					_parrot.purchased = true;
					parrots[index] = _parrot;
					// Saving the single index writes a one-token string in the same form the
					// branch above parses.
					PlayerPrefs.SetString ("Parrots", index.ToString());
				}
			}
		}
		
		// Active Indexes
		if (PlayerPrefs.HasKey ("AI_LRCH"))	activeIndex_LivingRoomChairs				= PlayerPrefs.GetInt ("AI_LRCH");

		// Each AI_ key holds one selected index as an int. A missing key leaves the field as it starts. A
		// present value is taken as stored, with no comparison to the list's length or purchased
		// state.
		if (PlayerPrefs.HasKey ("AI_LRCA"))	activeIndex_LivingRoomCarpets				= PlayerPrefs.GetInt ("AI_LRCA");

		if (PlayerPrefs.HasKey ("AI_LRWA"))	activeIndex_LivingRoomWallAccessories		= PlayerPrefs.GetInt ("AI_LRWA");

		if (PlayerPrefs.HasKey ("AI_LRWP"))	activeIndex_LivingRoomWallPatterns			= PlayerPrefs.GetInt ("AI_LRWP");

		if (PlayerPrefs.HasKey ("AI_LRTV"))	activeIndex_LivingRoomTV					= PlayerPrefs.GetInt ("AI_LRTV");



		if (PlayerPrefs.HasKey ("AI_KIFT"))	activeIndex_KitchenFoodTrays				= PlayerPrefs.GetInt ("AI_KIFT");

		if (PlayerPrefs.HasKey ("AI_KIFR"))	activeIndex_KitchenFridge					= PlayerPrefs.GetInt ("AI_KIFR");

		if (PlayerPrefs.HasKey ("AI_KITC"))	activeIndex_KitchenTableCloth				= PlayerPrefs.GetInt ("AI_KITC");

		if (PlayerPrefs.HasKey ("AI_KIWP"))	activeIndex_KitchenWallPatterns				= PlayerPrefs.GetInt ("AI_KIWP");



		if (PlayerPrefs.HasKey ("AI_FIEQ"))	activeIndex_FitnessEquipment				= PlayerPrefs.GetInt ("AI_FIEQ");

		if (PlayerPrefs.HasKey ("AI_FIWE"))	activeIndex_FitnessWeights					= PlayerPrefs.GetInt ("AI_FIWE");

		if (PlayerPrefs.HasKey ("AI_FIWP"))	activeIndex_FitnessWallPatterns				= PlayerPrefs.GetInt ("AI_FIWP");



		if (PlayerPrefs.HasKey ("AI_BELA"))	activeIndex_BedroomLamps			        = PlayerPrefs.GetInt ("AI_BELA");

		if (PlayerPrefs.HasKey ("AI_BESH"))	activeIndex_BedroomShelves			        = PlayerPrefs.GetInt ("AI_BESH");

		if (PlayerPrefs.HasKey ("AI_BEBS"))	activeIndex_BedroomBedSheets			    = PlayerPrefs.GetInt ("AI_BEBS");

		if (PlayerPrefs.HasKey ("AI_BEWP"))	activeIndex_BedroomWallPatterns				= PlayerPrefs.GetInt ("AI_BEWP");


		// Wardrobe and parrot selections are read the same way, each from its own AI_ key.
		if (PlayerPrefs.HasKey ("AI_WASK"))	activeIndex_WardrobeSkin					= PlayerPrefs.GetInt ("AI_WASK");

		if (PlayerPrefs.HasKey ("AI_WACL"))	activeIndex_WardrobeClothes					= PlayerPrefs.GetInt ("AI_WACL");

		if (PlayerPrefs.HasKey ("AI_WAHE"))	activeIndex_WardrobeHead					= PlayerPrefs.GetInt ("AI_WAHE");

		if (PlayerPrefs.HasKey ("AI_WAEY"))	activeIndex_WardrobeEyes					= PlayerPrefs.GetInt ("AI_WAEY");
		
		if (PlayerPrefs.HasKey ("AI_PARR"))	activeIndex_Parrots					= PlayerPrefs.GetInt ("AI_PARR");

		
		// Seen Status
		if (PlayerPrefs.HasKey ("LRCH_Seen")) {
			
			// Seen values are saved as '#'-joined ints, one per list position. The loop runs over
			// the list, not the string. With "1#0#1" and five chairs, items 0 to 2 get 1, 0 and 1,
			// items 3 and 4 keep their current seen value, and numbers past the list's end are
			// ignored.
			string[] indexSplit = PlayerPrefs.GetString ("LRCH_Seen").Split ('#');
			
			for (int i = 0; i < livingRoomChairs.Count; i++) {
				roomItem = livingRoomChairs[i];
				// A saved value of "" splits into one empty entry, and int.Parse throws on it for
				// the first item.
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				livingRoomChairs[i] 					= roomItem;
			}
		}
		else {
			// With no saved seen list, only item 0 is marked seen, with 1. Every other item keeps
			// the seen value it already had.
			roomItem = livingRoomChairs[0];
			roomItem.seen 					= 1;
			livingRoomChairs[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("LRCA_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("LRCA_Seen").Split ('#');
			
			for (int i = 0; i < livingRoomCarpets.Count; i++) {
				roomItem = livingRoomCarpets[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				livingRoomCarpets[i] 					= roomItem;
			}
		}
		else {
			roomItem = livingRoomCarpets[0];
			roomItem.seen 					= 1;
			livingRoomCarpets[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("LRWA_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("LRWA_Seen").Split ('#');
			
			for (int i = 0; i < livingRoomWallAccessories.Count; i++) {
				roomItem = livingRoomWallAccessories[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				livingRoomWallAccessories[i]				= roomItem;
			}
		}
		else {
			roomItem = livingRoomWallAccessories[0];
			roomItem.seen 					= 1;
			livingRoomWallAccessories[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("LRWP_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("LRWP_Seen").Split ('#');
			
			for (int i = 0; i < livingRoomWallPatterns.Count; i++) {
				roomItem = livingRoomWallPatterns[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				livingRoomWallPatterns[i]				= roomItem;
			}
		}
		else {
			roomItem = livingRoomWallPatterns[0];
			roomItem.seen 					= 1;
			livingRoomWallPatterns[0] = roomItem;
		}
		// Seen Status
		if (PlayerPrefs.HasKey ("LRTV_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("LRTV_Seen").Split ('#');
			
			for (int i = 0; i < livingRoomTV.Count; i++) {
				roomItem = livingRoomTV[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				livingRoomTV[i] 						= roomItem;
			}
		}
		else {
			roomItem = livingRoomTV[0];
			roomItem.seen 						= 1;
			livingRoomTV[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("KIFT_Seen")) {
			
			// Kitchen seen lists follow the same rules: positions past the saved string keep their
			// value, and without a key only item 0 becomes 1.
			string[] indexSplit = PlayerPrefs.GetString ("KIFT_Seen").Split ('#');
			
			for (int i = 0; i < kitchenFoodTrays.Count; i++) {
				roomItem = kitchenFoodTrays[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				kitchenFoodTrays[i] 					= roomItem;
			}
		}
		else {
			roomItem = kitchenFoodTrays[0];
			roomItem.seen 					= 1;
			kitchenFoodTrays[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("KIFR_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("KIFR_Seen").Split ('#');
			
			for (int i = 0; i < kitchenFridges.Count; i++) {
				roomItem = kitchenFridges[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				kitchenFridges[i] 						= roomItem;
			}
		}
		else {
			roomItem = kitchenFridges[0];
			roomItem.seen 						= 1;
			kitchenFridges[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("KITC_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("KITC_Seen").Split ('#');
			
			for (int i = 0; i < kitchenTableCloth.Count; i++) {
				roomItem = kitchenTableCloth[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				kitchenTableCloth[i] 					= roomItem;
			}
		}
		else {
			roomItem = kitchenTableCloth[0];
			roomItem.seen 					= 1;
			kitchenTableCloth[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("KIWP_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("KIWP_Seen").Split ('#');
			
			for (int i = 0; i < kitchenWallPatterns.Count; i++) {
				roomItem = kitchenWallPatterns[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				kitchenWallPatterns[i] 				= roomItem;
			}
		}
		else {
			roomItem = kitchenWallPatterns[0];
			roomItem.seen 				= 1;
			kitchenWallPatterns[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("FIEQ_Seen")) {
			
			// Fitness seen lists are restored with the same position-by-position rule.
			string[] indexSplit = PlayerPrefs.GetString ("FIEQ_Seen").Split ('#');
			
			for (int i = 0; i < fitnessEquipment.Count; i++) {
				roomItem = fitnessEquipment[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				fitnessEquipment[i] 					= roomItem;
			}
		}
		else {
			roomItem = fitnessEquipment[0];
			roomItem.seen 					= 1;
			fitnessEquipment[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("FIWE_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("FIWE_Seen").Split ('#');
			
			for (int i = 0; i < fitnessWeights.Count; i++) {
				roomItem = fitnessWeights[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				fitnessWeights[i] 						= roomItem;
			}
		}
		else {
			roomItem = fitnessWeights[0];
			roomItem.seen 						= 1;
			fitnessWeights[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("FIWP_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("FIWP_Seen").Split ('#');
			
			for (int i = 0; i < fitnessWallPatterns.Count; i++) {
				roomItem = fitnessWallPatterns[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				fitnessWallPatterns[i] 				= roomItem;
			}
		}
		else {
			roomItem = fitnessWallPatterns[0];
			roomItem.seen 				= 1;
			fitnessWallPatterns[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("BELA_Seen")) {
			
			// Bedroom seen lists are restored the same way, each from its own _Seen key.
			string[] indexSplit = PlayerPrefs.GetString ("BELA_Seen").Split ('#');
			
			for (int i = 0; i < bedroomLamps.Count; i++) {
				roomItem = bedroomLamps[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				bedroomLamps[i] 					= roomItem;
			}
		}
		else {
			roomItem = bedroomLamps[0];
			roomItem.seen 					= 1;
			bedroomLamps[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("BESH_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("BESH_Seen").Split ('#');
			
			for (int i = 0; i < bedroomShelves.Count; i++) {
				roomItem = bedroomShelves[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				bedroomShelves[i] 					= roomItem;
			}
		}
		else {
			roomItem = bedroomShelves[0];
			roomItem.seen 					= 1;
			bedroomShelves[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("BEBS_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("BEBS_Seen").Split ('#');
			
			for (int i = 0; i < bedroomBedSheets.Count; i++) {
				roomItem = bedroomBedSheets[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				bedroomBedSheets[i] 				= roomItem;
			}
		}
		else {
			roomItem = bedroomBedSheets[0];
			roomItem.seen 				= 1;
			bedroomBedSheets[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("BEWP_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("BEWP_Seen").Split ('#');
			
			for (int i = 0; i < bedroomWallPatterns.Count; i++) {
				roomItem = bedroomWallPatterns[i];
				if (i < indexSplit.Length) roomItem.seen = int.Parse(indexSplit[i]);
				bedroomWallPatterns[i] 			= roomItem;
			}
		}
		else {
			roomItem = bedroomWallPatterns[0];
			roomItem.seen 			= 1;
			bedroomWallPatterns[0] = roomItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("WASK_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("WASK_Seen").Split ('#');
			
			// Skin and eyes use the same seen format and, like the rooms, mark item 0 as seen when
			// no key exists.
			for (int i = 0; i < skinItems.Count; i++) {
				wardrobeItem = skinItems[i];
				if (i < indexSplit.Length) wardrobeItem.seen = int.Parse(indexSplit[i]);
				skinItems[i]               = wardrobeItem;
			}
		}
		else {
			wardrobeItem = skinItems[0];
			wardrobeItem.seen               = 1;
			skinItems[0] = wardrobeItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("WAEY_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("WAEY_Seen").Split ('#');
			
			for (int i = 0; i < eyesItems.Count; i++) {
				wardrobeItem = eyesItems[i];
				if (i < indexSplit.Length) wardrobeItem.seen = int.Parse(indexSplit[i]);
				
				eyesItems[i]               = wardrobeItem;
			}
		}
		else {
			wardrobeItem = eyesItems[0];
			wardrobeItem.seen               = 1;
			eyesItems[0] = wardrobeItem;
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("WACL_Seen")) {
			
			// Clothes and head have no default branch. Without a saved list, every clothes and
			// head item keeps the seen value it starts with.
			string[] indexSplit = PlayerPrefs.GetString ("WACL_Seen").Split ('#');
			
			for (int i = 0; i < clothesItems.Count; i++) {
				wardrobeItem = clothesItems[i];
				if (i < indexSplit.Length) wardrobeItem.seen = int.Parse(indexSplit[i]);
				
				clothesItems[i]            = wardrobeItem;
			}
		}
		else {
			// No Need
		}
		
		// Seen Status
		if (PlayerPrefs.HasKey ("WAHE_Seen")) {
			
			string[] indexSplit = PlayerPrefs.GetString ("WAHE_Seen").Split ('#');
			
			for (int i = 0; i < headItems.Count; i++) {
				wardrobeItem = headItems[i];
				if (i < indexSplit.Length) wardrobeItem.seen = int.Parse(indexSplit[i]);
				
				headItems[i]               = wardrobeItem;
			}
		}
		else {
			// No Need
		}
		
		// Parrot Seen Status
		if (PlayerPrefs.HasKey ("PARR_Seen")) {
			
			// Parrots also have no default, so without PARR_Seen their seen values stay unchanged.
			string[] indexSplit = PlayerPrefs.GetString ("PARR_Seen").Split ('#');
			
			for (int i = 0; i < parrots.Count; i++) {
				parrot = parrots[i];
				if (i < indexSplit.Length) parrot.seen = int.Parse(indexSplit[i]);
				
				parrots[i]               = parrot;
			}
		}
		
		
		// Flushes the default purchase strings and the parrot index written above. The seen lists
		// and selected indexes are only read in this method, never written.
		PlayerPrefs.Save ();
	}
}

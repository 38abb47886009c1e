/*
 * Runs the shop's buy and select button for room items, wardrobe items and parrots, and keeps the
 * living room's new-item badges. The item on show is at tempIndex in the list for
 * shopItemCategory, and the equipped one is at the matching activeIndex field. An unbought item
 * above the player's level first opens the locked-item popup and sets buyingLockedItem, so that a
 * second press buys it for its price plus VariablesManager.additionalFeeForLockedItem. Coin buys
 * take the money and add experience. A parrot priced "inapp" goes to the store, and
 * InappParrotBought completes it. Choices are saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {
          
    /// <summary>
    /// Handles the shown item of the current category in one of three ways: it buys an unbought
    /// item, equips an owned item that is not active, or takes off the active item when that item
    /// is clothes or head wear. The switch only gathers the values that the shared code below
    /// needs.
    /// </summary>
    public void BuyCategoryItem()
    {
        int indexForCategory=0;
        int requiredLevelForCategory=0;
        int priceForCategory=0;
        bool purchasedValueForCategory=false;
        // indexForCategory is the equipped index. The level, price and purchased flag come from
        // the shown item at tempIndex. Comparing the two indexes later tells a switch apart from a
        // take-off. Each case also stores the category's analytics name in boughtItemForAnalytics.
        switch(shopItemCategory)
        {
            case RoomsAndWardrobe.Category.LivingRoom_Chairs:
                indexForCategory=activeIndex_LivingRoomChairs;
                requiredLevelForCategory=livingRoomChairs[tempIndex].requiredLevel;
                priceForCategory=livingRoomChairs[tempIndex].price;
                purchasedValueForCategory=livingRoomChairs[tempIndex].purchased;
                boughtItemForAnalytics="LivingRoom_Chairs";
            break;
            case RoomsAndWardrobe.Category.LivingRoom_Carpets:
                indexForCategory=activeIndex_LivingRoomCarpets;
                requiredLevelForCategory=livingRoomCarpets[tempIndex].requiredLevel;
                priceForCategory=livingRoomCarpets[tempIndex].price;
                purchasedValueForCategory=livingRoomCarpets[tempIndex].purchased;
                boughtItemForAnalytics="LivingRoom_Carpets";
            break;
            case RoomsAndWardrobe.Category.LivingRoom_WallAccessories:
                indexForCategory=activeIndex_LivingRoomWallAccessories;
                requiredLevelForCategory=livingRoomWallAccessories[tempIndex].requiredLevel;
                priceForCategory=livingRoomWallAccessories[tempIndex].price;
                purchasedValueForCategory=livingRoomWallAccessories[tempIndex].purchased;
                boughtItemForAnalytics="LivingRoom_WallAccessories";
            break;
            case RoomsAndWardrobe.Category.LivingRoom_TV:
                indexForCategory=activeIndex_LivingRoomTV;
                requiredLevelForCategory=livingRoomTV[tempIndex].requiredLevel;
                priceForCategory=livingRoomTV[tempIndex].price;
                purchasedValueForCategory=livingRoomTV[tempIndex].purchased;
                boughtItemForAnalytics="LivingRoom_TV";
                break;
            case RoomsAndWardrobe.Category.LivingRoom_WallPatterns:
                indexForCategory=activeIndex_LivingRoomWallPatterns;
                requiredLevelForCategory=livingRoomWallPatterns[tempIndex].requiredLevel;
                priceForCategory=livingRoomWallPatterns[tempIndex].price;
                purchasedValueForCategory=livingRoomWallPatterns[tempIndex].purchased;
                 boughtItemForAnalytics="LivingRoom_WallPatterns";
            break;
            case RoomsAndWardrobe.Category.Kitchen_FoodTrays:
                indexForCategory=activeIndex_KitchenFoodTrays;
                requiredLevelForCategory=kitchenFoodTrays[tempIndex].requiredLevel;
                priceForCategory=kitchenFoodTrays[tempIndex].price;
                purchasedValueForCategory=kitchenFoodTrays[tempIndex].purchased;
                boughtItemForAnalytics="Kitchen_FoodTrays";
            break;
            case RoomsAndWardrobe.Category.Kitchen_Fridges:
                indexForCategory=activeIndex_KitchenFridge;
                requiredLevelForCategory=kitchenFridges[tempIndex].requiredLevel;
                priceForCategory=kitchenFridges[tempIndex].price;
                purchasedValueForCategory=kitchenFridges[tempIndex].purchased;
                boughtItemForAnalytics="Kitchen_Fridges";
            break;
            case RoomsAndWardrobe.Category.Kitchen_TableCloth:
                indexForCategory=activeIndex_KitchenTableCloth;
                requiredLevelForCategory=kitchenTableCloth[tempIndex].requiredLevel;
                priceForCategory=kitchenTableCloth[tempIndex].price;
                purchasedValueForCategory=kitchenTableCloth[tempIndex].purchased;
                boughtItemForAnalytics="Kitchen_TableCloth";
            break;
            case RoomsAndWardrobe.Category.Kitchen_WallPatterns:
                indexForCategory=activeIndex_KitchenWallPatterns;
                requiredLevelForCategory=kitchenWallPatterns[tempIndex].requiredLevel;
                priceForCategory=kitchenWallPatterns[tempIndex].price;
                purchasedValueForCategory=kitchenWallPatterns[tempIndex].purchased;
                 boughtItemForAnalytics="Kitchen_WallPatterns";
            break;
            case RoomsAndWardrobe.Category.Fitness_Equipment:
                indexForCategory=activeIndex_FitnessEquipment;
                requiredLevelForCategory=fitnessEquipment[tempIndex].requiredLevel;
                priceForCategory=fitnessEquipment[tempIndex].price;
                purchasedValueForCategory=fitnessEquipment[tempIndex].purchased;
                boughtItemForAnalytics="Fitness_Equipment";
            break;
            case RoomsAndWardrobe.Category.Fitness_Weights:
                indexForCategory=activeIndex_FitnessWeights;
                requiredLevelForCategory=fitnessWeights[tempIndex].requiredLevel;
                priceForCategory=fitnessWeights[tempIndex].price;
                purchasedValueForCategory=fitnessWeights[tempIndex].purchased;
                boughtItemForAnalytics="Fitness_Weights";
            break;
            case RoomsAndWardrobe.Category.Fitness_WallPatterns:
                indexForCategory=activeIndex_FitnessWallPatterns;
                requiredLevelForCategory=fitnessWallPatterns[tempIndex].requiredLevel;
                priceForCategory=fitnessWallPatterns[tempIndex].price;
                purchasedValueForCategory=fitnessWallPatterns[tempIndex].purchased;
                boughtItemForAnalytics="Fitness_WallPatterns";
            break;
            case RoomsAndWardrobe.Category.Bedroom_Lamps:
                indexForCategory=activeIndex_BedroomLamps;
                requiredLevelForCategory=bedroomLamps[tempIndex].requiredLevel;
                priceForCategory=bedroomLamps[tempIndex].price;
                purchasedValueForCategory=bedroomLamps[tempIndex].purchased;
                boughtItemForAnalytics="Bedroom_Lamps";
            break;
            case RoomsAndWardrobe.Category.Bedroom_Shelves:
                indexForCategory=activeIndex_BedroomShelves;
                requiredLevelForCategory=bedroomShelves[tempIndex].requiredLevel;
                priceForCategory=bedroomShelves[tempIndex].price;
                purchasedValueForCategory=bedroomShelves[tempIndex].purchased;
                boughtItemForAnalytics="Bedroom_WallAccessories";
            break;
            case RoomsAndWardrobe.Category.Bedroom_BedSheets:
                indexForCategory=activeIndex_BedroomBedSheets;
                requiredLevelForCategory=bedroomBedSheets[tempIndex].requiredLevel;
                priceForCategory=bedroomBedSheets[tempIndex].price;
                purchasedValueForCategory=bedroomBedSheets[tempIndex].purchased;
                boughtItemForAnalytics="Bedroom_BedSheets";
            break;
            case RoomsAndWardrobe.Category.Bedroom_WallPatterns:
                indexForCategory=activeIndex_BedroomWallPatterns;
                requiredLevelForCategory=bedroomWallPatterns[tempIndex].requiredLevel;
                priceForCategory=bedroomWallPatterns[tempIndex].price;
                purchasedValueForCategory=bedroomWallPatterns[tempIndex].purchased;
                 boughtItemForAnalytics="Bedroom_WallPatterns";
            break;
            case RoomsAndWardrobe.Category.Wardrobe_Skin:
                indexForCategory=activeIndex_WardrobeSkin;
                requiredLevelForCategory=skinItems[tempIndex].requiredLevel;
                priceForCategory=skinItems[tempIndex].price;
                purchasedValueForCategory=skinItems[tempIndex].purchased;
                 boughtItemForAnalytics="Skin";
            break;
            case RoomsAndWardrobe.Category.Wardrobe_Eyes:
                indexForCategory=activeIndex_WardrobeEyes;
                requiredLevelForCategory=eyesItems[tempIndex].requiredLevel;
                priceForCategory=eyesItems[tempIndex].price;
                purchasedValueForCategory=eyesItems[tempIndex].purchased;
                 boughtItemForAnalytics="Eyes";
            break;
            case RoomsAndWardrobe.Category.Wardrobe_Clothes:
                indexForCategory=activeIndex_WardrobeClothes;
                requiredLevelForCategory=clothesItems[tempIndex].requiredLevel;
                priceForCategory=clothesItems[tempIndex].price;
                purchasedValueForCategory=clothesItems[tempIndex].purchased;
                 boughtItemForAnalytics="Clothes";
            break;
            case RoomsAndWardrobe.Category.Wardrobe_Head:
                indexForCategory=activeIndex_WardrobeHead;
                requiredLevelForCategory=headItems[tempIndex].requiredLevel;
                priceForCategory=headItems[tempIndex].price;
                purchasedValueForCategory=headItems[tempIndex].purchased;
                 boughtItemForAnalytics="Head";
            break;
        }
        //NOT BOUGHT
        if(!purchasedValueForCategory)
        {
            //CHECK THE AVAILABILITY OF THE ITEM BASED ON THE PLAYER'S LEVEL
            //NOT AVAILABLE
		    if(requiredLevelForCategory>VariablesManager.level && !buyingLockedItem)
            {
                // Reached only for an item above the player's level while no locked popup is
                // pending. The back button's target is kept in previousLocationForEscapeButton and
                // then moved to the popup. Setting buyingLockedItem below makes a second call skip
                // this branch and go to payment instead of reopening the popup.
                VariablesManager.Instance.previousLocationForEscapeButton=VariablesManager.Instance.currentLocationForEscapeButton;
                VariablesManager.Instance.currentLocationForEscapeButton=VariablesManager.location.LockedItemPopup;
                
                //SET THE TEXTS
                activeRoomInterface.Find("BuyLockedItemPopup/AnimationHolder/Body/ContentHolder/TextBG/Level").GetComponent<Text>().text=requiredLevelForCategory.ToString();
                // The popup shows the price with the fee included, worked out the same way as
                // tempPrice below: an item costing 200 with a fee of 50 shows 250.
                activeRoomInterface.Find("BuyLockedItemPopup/AnimationHolder/Body/ButtonsHolder/ButtonBuy/Price").GetComponent<Text>().text=(priceForCategory+VariablesManager.additionalFeeForLockedItem).ToString();
                
                //SET THE POPUP OBJECT ON
                activeRoomInterface.Find("BuyLockedItemPopup").gameObject.SetActive(true);
                //THEN LET USER TO CONFIRM (USING THE PREVIOUS CODE)
                buyingLockedItem=true;
                
            }
            //AVAILABLE
            else
            {
                // The fee is added only while buyingLockedItem is set, so an item reached through
                // the popup costs more than one the player's level unlocks. Example: price 200 and
                // fee 50 give 250 with the flag set and 200 with it clear.
                int tempPrice=buyingLockedItem?priceForCategory+VariablesManager.additionalFeeForLockedItem:priceForCategory;
                //CHECK THE AVAILABILITY OF THE ITEM BASED ON THE PLAYER'S COINS
                //ENOUGH MONEY
                if(VariablesManager.money>=tempPrice)
                {
                    // The button changes from its buy look to its selection look, and the locked
                    // image is hidden because the item is now owned.
                    activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
                    activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(true);
                    activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
                    // Called with true on a new purchase. The already-bought branch below calls it
                    // with false when the player only switches to an item.
                    ChangePurchasedValueAndSetPlayerPrefs(shopItemCategory, true);
                    //SELECTION
                    activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=false;
                    activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=true;
                    //SET POPUP OBJECT OFF
                    if(buyingLockedItem)
                    {
                        // CloseLockedItemPopup clears buyingLockedItem, so the next item starts
                        // again with the level check instead of paying the fee.
                        CloseLockedItemPopup();
                    }
                    //UPDATE WALLET
                    VariablesManager.Instance.UpdateMoney(-tempPrice);
                    
                    //UPDATE EXP
                    int priceMultiplier=20;
                    // The experience multiplier rises by 10 for each band of 10 levels: levels up
                    // to 10 give 20, levels 11 to 20 give 30, and so on up to 80 for levels 61 to
                    // 70. Every level above 70 gives 90.
                    if(VariablesManager.level<=10)
                    {
                        priceMultiplier=20;
                    }
                    else
                        if(VariablesManager.level<=20)
                    {
                        priceMultiplier=30;
                    }
                    else
                        if(VariablesManager.level<=30)
                    {
                        priceMultiplier=40;
                    }
                    else
                        if(VariablesManager.level<=40)
                    {
                        priceMultiplier=50;
                    }
                    else
                        if(VariablesManager.level<=50)
                    {
                        priceMultiplier=60;
                    }
                    else
                        if(VariablesManager.level<=60)
                    {
                        priceMultiplier=70;
                    }
                    else
                        if(VariablesManager.level<=70)
                    {
                        priceMultiplier=80;
                    }
                    else
                    {
                        priceMultiplier=90;
                    }                    
                    // Experience is the level times the multiplier, plus a tenth of the item's
                    // base price cut down to a whole number. The locked-item fee adds nothing.
                    // Example: level 15 and price 255 give 15*30 + (int)25.5 = 450 + 25 = 475.
                    int gainExp=VariablesManager.level*priceMultiplier+(int)(0.1f*priceForCategory);
                    VariablesManager.Instance.UpdateExp(gainExp);
                    
                    SoundManager.Instance.Play_DrinkPotion();
                    //PLAY STANDING ANIMATION
			        Gestures.Instance.animator.Play("Dressing");
                }
                //NOT ENOUGH MONEY
                else
                {
                    // Too few coins opens the Get Coins screen and nothing is bought.
                    // buyingLockedItem keeps its value, so a locked item still carries the fee on
                    // the next try.
                    VariablesManager.Instance.OpenGetCoins();
                }
            }
        }
        //BOUGHT
        else
        {
            //ANOTHER INDEX
            if(indexForCategory != tempIndex)
            {
                // An owned item that is not equipped becomes the equipped one.
                // ChangePurchasedValueAndSetPlayerPrefs is called with false because nothing is
                // bought here.
                SoundManager.Instance.Play_SwitchOnOff();
                ChangePurchasedValueAndSetPlayerPrefs(shopItemCategory,false);
                //SELECTION
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=false;
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=true;
                if(shopItemCategory==RoomsAndWardrobe.Category.Wardrobe_Clothes)
                {   
                    // The decal is read through activeIndex_WardrobeClothes, not tempIndex, so it
                    // shows whichever index is active once the call above has run.
                    skin.SetTexture("_DecalTex",clothesItems[activeIndex_WardrobeClothes].texture);
                    // Each of the five blend shapes is set to 100 when clothesType contains its
                    // word and to 0 otherwise, which also clears shapes left by the previous
                    // outfit. Example: "UpperShortLowerLong" sets upper short and lower long to
                    // 100 and the other three to 0.
                    if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperShort"))
                    {
                        pet.SetBlendShapeWeight(upperShortBlendWeight,100.0f);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(upperShortBlendWeight,0.0f);
                    }
                    if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperLong"))
                    {
                        pet.SetBlendShapeWeight(upperLongBlendWeight,100.0f);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(upperLongBlendWeight,0.0f);
                    }
                    if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerShort"))
                    {
                        pet.SetBlendShapeWeight(lowerShortBlendWeight,100.0f);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(lowerShortBlendWeight,0.0f);
                    }
                    if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerLong"))
                    {
                        pet.SetBlendShapeWeight(lowerLongBlendWeight,100.0f);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(lowerLongBlendWeight,0.0f);
                    }
                    if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Shoes"))
                    {
                        pet.SetBlendShapeWeight(shoesBlendWeight,100.0f);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(shoesBlendWeight,0.0f);
                    }
                    // The Flat check comes last, so it overrides the checks above and sets all
                    // five shapes to 0 whatever other words clothesType holds.
                    if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Flat"))
                    {
                        pet.SetBlendShapeWeight(upperShortBlendWeight,0.0f);
                        pet.SetBlendShapeWeight(upperLongBlendWeight,0.0f);
                        pet.SetBlendShapeWeight(lowerShortBlendWeight,0.0f);
                        pet.SetBlendShapeWeight(lowerLongBlendWeight,0.0f);
                        pet.SetBlendShapeWeight(shoesBlendWeight,0.0f);
                    }
                }
                else
                    if(shopItemCategory==RoomsAndWardrobe.Category.Wardrobe_Head)
                {
                    // The head object is shown again in case a take-off hid it, and earCovered
                    // takes the new item's earCover value.
                    tempHeadObject.SetActive(true);
                    earCovered=headItems[activeIndex_WardrobeHead].earCover;
                }
            }
            //SAME INDEX
            else
            {
                //ONLY FOR WARDROBE CLOTHES AND WARDROBE HEAD. FOR THE OTHER CATEGORIES DO NOTHING
                if(shopItemCategory==RoomsAndWardrobe.Category.Wardrobe_Clothes)
                {
                    // Pressing the equipped clothes takes them off. The decal texture is removed,
                    // all five shapes go to 0, and -1, meaning nothing is worn, is saved under
                    // AI_WACL.
                    SoundManager.Instance.Play_SwitchOnOff();
                    skin.SetTexture("_DecalTex",null);
                    pet.SetBlendShapeWeight(upperShortBlendWeight,0.0f);
                    pet.SetBlendShapeWeight(upperLongBlendWeight,0.0f);
                    pet.SetBlendShapeWeight(lowerShortBlendWeight,0.0f);
                    pet.SetBlendShapeWeight(lowerLongBlendWeight,0.0f);
                    pet.SetBlendShapeWeight(shoesBlendWeight,0.0f);
                    activeIndex_WardrobeClothes=-1;
                    activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=true;
                    activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=false;
                    PlayerPrefs.SetInt("AI_WACL",activeIndex_WardrobeClothes);
                    PlayerPrefs.Save();
                }
                else
                if(shopItemCategory==RoomsAndWardrobe.Category.Wardrobe_Head)
                {
                    // The same take-off for head items: the head object is hidden, the ears count
                    // as uncovered, and -1 is saved under AI_WAHE.
                    SoundManager.Instance.Play_SwitchOnOff();
                    tempHeadObject.SetActive(false);
                    activeIndex_WardrobeHead=-1;
                    earCovered=false;
                    activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=true;
                    activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=false;
                    PlayerPrefs.SetInt("AI_WAHE",activeIndex_WardrobeHead);
                    PlayerPrefs.Save();
                }
            }
        }
    }
    
    /// <summary>
    /// The parrot version of BuyCategoryItem. A parrot's price is a string. A number is parsed with
    /// int.Parse, while the text "inapp" sends the purchase to the app store instead of taking
    /// coins. Equipping and taking off work like they do for clothes and head items.
    /// </summary>
    public void BuyParrot()
    {
        //NOT BOUGHT
        if(!parrots[tempIndex].purchased)
        {
            //CHECK THE AVAILABILITY OF THE ITEM BASED ON THE PLAYER'S LEVEL
            //NOT AVAILABLE
		    if(parrots[tempIndex].requiredLevel>VariablesManager.level && !buyingLockedItem)
            {
                // The same locked-item popup as in BuyCategoryItem, filled from the parrot's
                // required level and parsed price.
                VariablesManager.Instance.previousLocationForEscapeButton=VariablesManager.Instance.currentLocationForEscapeButton;
                VariablesManager.Instance.currentLocationForEscapeButton=VariablesManager.location.LockedItemPopup;
                
                //SET THE TEXTS
                activeRoomInterface.Find("BuyLockedItemPopup/AnimationHolder/Body/ContentHolder/TextBG/Level").GetComponent<Text>().text=parrots[tempIndex].requiredLevel.ToString();
                activeRoomInterface.Find("BuyLockedItemPopup/AnimationHolder/Body/ButtonsHolder/ButtonBuy/Price").GetComponent<Text>().text=(int.Parse(parrots[tempIndex].price)+VariablesManager.additionalFeeForLockedItem).ToString();
                
                //SET THE POPUP OBJECT ON
                activeRoomInterface.Find("BuyLockedItemPopup").gameObject.SetActive(true);
                //THEN LET USER TO CONFIRM (USING THE PREVIOUS CODE)
                buyingLockedItem=true;
            }
            //AVAILABLE
            else
            {
                //THE PARROT CAN BE BOUGHT WITH COINS
                if(!parrots[tempIndex].price.Equals("inapp"))
                {
                    //CHECK THE AVAILABILITY OF THE ITEM BASED ON THE PLAYER'S COINS
                    int tempPrice=buyingLockedItem?int.Parse(parrots[tempIndex].price)+VariablesManager.additionalFeeForLockedItem:int.Parse(parrots[tempIndex].price);
                    //ENOUGH MONEY
                    if(VariablesManager.money>=tempPrice)
                    {
                        // Parrots also have an in-app buy image, which is hidden here along with
                        // the normal buy image.
                        activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
                        activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(false);
                        activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(true);
                        activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
                        // ActuallyBuyParrot(true) marks the parrot bought, saves it and spawns it
                        // before the coins are taken below.
                        ActuallyBuyParrot(true);
                        //SELECTION
                        activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=false;
                        activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=true;
                        //SET POPUP OBJECT OFF
                        if(buyingLockedItem)
                        {
                            CloseLockedItemPopup();
                        }
                        //UPDATE WALLET
                        VariablesManager.Instance.UpdateMoney(-tempPrice);
                        
                        //UPDATE EXP
                        int priceMultiplier=20;
                        if(VariablesManager.level<=10)
                        {
                            priceMultiplier=20;
                        }
                        else
                            if(VariablesManager.level<=20)
                        {
                            priceMultiplier=30;
                        }
                        else
                            if(VariablesManager.level<=30)
                        {
                            priceMultiplier=40;
                        }
                        else
                            if(VariablesManager.level<=40)
                        {
                            priceMultiplier=50;
                        }
                        else
                            if(VariablesManager.level<=50)
                        {
                            priceMultiplier=60;
                        }
                        else
                            if(VariablesManager.level<=60)
                        {
                            priceMultiplier=70;
                        }
                        else
                            if(VariablesManager.level<=70)
                        {
                            priceMultiplier=80;
                        }
                        else
                        {
                            priceMultiplier=90;
                        }                    
                        // The same experience formula as in BuyCategoryItem, using the parsed base
                        // price without the locked-item fee. Example: level 5 and price 120 give
                        // 5*20 + 12 = 112.
                        int gainExp=VariablesManager.level*priceMultiplier+(int)(0.1f*int.Parse(parrots[tempIndex].price));
                        VariablesManager.Instance.UpdateExp(gainExp);
                        
                        SoundManager.Instance.Play_DrinkPotion();
                        // In this branch the analytics event with the parrot's name is sent once
                        // the coin buy has gone through.
                        GlobalVariables.FlurryEvent("Buy Items Events","Parrots",parrots[tempIndex].name);
                    }
                    //NOT ENOUGH MONEY
                    else
                    {
                        VariablesManager.Instance.OpenGetCoins();
                    }
                }
                //THE PARROT CAN BE BOUGHT ONLY WITH INNAP
                else
                {
                    // Nothing is charged or marked bought here: the store is asked for the
                    // product, and InappParrotBought finishes the purchase. Both analytics events
                    // are sent when the request is made.
                    ZenvirixAndroidInApps.Instance.BuyInApp("colorful_parrot");
                    GlobalVariables.FlurryEvent("Inapp Events","Inapp bought","colorful_parrot");
                    GlobalVariables.FlurryEvent("Buy Items Events","Parrots",parrots[tempIndex].name);
                }
            }
        }
        //BOUGHT
        else
        {
            //ANOTHER INDEX
            if(activeIndex_Parrots!=tempIndex)
            {
                // Switching to another owned parrot respawns it with ActuallyBuyParrot(false),
                // which changes the active index but not the bought list. parrotON is set after
                // that call because the call clears it.
                ActuallyBuyParrot(false);
                //SELECTION
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=false;
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=true;
                SoundManager.Instance.Play_SwitchOnOff();
                parrotON=true;
            }
            //SAME INDEX
            else
            {
                // Pressing the active parrot hides the parrot holder, clears parrotON and saves -1
                // under AI_PARR, meaning no parrot is shown.
                SoundManager.Instance.Play_SwitchOnOff();
                VariablesManager.Instance.activeParrot.SetActive(false);
                parrotON=false;
                activeIndex_Parrots=-1;
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=true;
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=false;
                PlayerPrefs.SetInt("AI_PARR",activeIndex_Parrots);
                PlayerPrefs.Save();
            }
        }
    }   
    
    //PURCHASE THE ITEM BEFORE CALLING THIS
    public void ActuallyBuyParrot(bool setPurchasedValue)
    {
        // With setPurchasedValue true, the shown parrot is marked seen and bought, the changed
        // copy is stored back into parrots, and its index is added to the "Parrots" key. In both
        // cases the parrot becomes the active one and a new model is spawned.
        if(setPurchasedValue)
        {
            RoomsAndWardrobeInit.Parrot tempRoomItem=parrots[tempIndex];
            tempRoomItem.seen=1;
            tempRoomItem.purchased=true;
            parrots[tempIndex]=tempRoomItem;
            if(PlayerPrefs.HasKey("Parrots"))
            {
                // The "Parrots" key lists bought indices joined by "#". Example: buying index 2
                // with no key present writes "2", and buying index 5 afterwards makes it "2#5".
                // The index is appended without checking whether it is already listed.
                PlayerPrefs.SetString("Parrots",PlayerPrefs.GetString("Parrots")+"#"+tempIndex);
            }
            else
            {
                PlayerPrefs.SetString("Parrots",""+tempIndex);
            }
            // Records on VariablesManager that the player owns a parrot. The check only avoids
            // writing a value that is already set.
            if(!VariablesManager.Instance.atLeastOneParrotBought)
            {
                VariablesManager.Instance.atLeastOneParrotBought=true;
            }
        }
        
        // The active index is saved under AI_PARR on both a purchase and a switch.
        // PlayerPrefs.Save here also writes out the "Parrots" key set above.
        activeIndex_Parrots=tempIndex;
        PlayerPrefs.SetInt("AI_PARR",activeIndex_Parrots);
        PlayerPrefs.Save();
        
        // The holder is shown again in case a take-off in BuyParrot hid it.
        if(!VariablesManager.Instance.activeParrot.activeSelf)
        {
            VariablesManager.Instance.activeParrot.SetActive(true);
        }
        // If the holder already has its one model, that model is destroyed and detached. Destroy
        // takes effect at the end of the frame, so DetachChildren is what removes the model from
        // the hierarchy now and leaves the new model as the only child. With no child, as for the
        // first parrot, nothing is removed.
        if(VariablesManager.Instance.activeParrot.transform.childCount==1)
        {
            Destroy(VariablesManager.Instance.activeParrot.transform.GetChild(0).gameObject);
            VariablesManager.Instance.activeParrot.transform.DetachChildren();
        }
        GameObject tempGo;
        // A new copy of tempParrotObject is placed under the holder at its origin with unit scale.
        // Setting the parent keeps the world position, which is why the local values are set
        // afterwards. The copy's first child must carry the Animator that plays ParrotIdleGame.
        tempGo=Instantiate (tempParrotObject) as GameObject;	
        tempGo.transform.parent=VariablesManager.Instance.activeParrot.transform;
        tempGo.transform.localPosition=Vector3.zero;
        tempGo.transform.localScale=Vector3.one;
        tempGo.transform.GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");

        // parrotON is cleared at the end, and BuyParrot's switch branch sets it back to true after
        // this returns.
        parrotON=false;
    }
    
    //PURCHASE WAS SUCCESSFULL THEN CALL THIS
    public void InappParrotBought ()
    {
        // Completes a store purchase of the shown parrot with the same button and spawn steps as a
        // coin buy, but takes no coins and gives no experience. It reads parrots[tempIndex], so
        // tempIndex must still point at the parrot that was requested.
        activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
        activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(false);
        activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(true);
        activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
        ActuallyBuyParrot(true);
        //SELECTION
        activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled=false;
        activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled=true;
        parrotON=false;
        //SET POPUP OBJECT OFF
        if(buyingLockedItem)
        {
            // If the purchase came through the locked popup, the popup closes and buyingLockedItem
            // is cleared.
            CloseLockedItemPopup();
        }
        SoundManager.Instance.Play_DrinkPotion();
        GlobalVariables.FlurryEvent("Buy Items Events","Parrots",parrots[tempIndex].name);
    }
    
    /// <summary>
    /// Disables the button when the shown parrot is owned. This method never sets interactable back
    /// to true.
    /// </summary>
    public void DisableButtonIfBought(Button btn)
    {
        if(parrots[tempIndex].purchased)
        {
            btn.interactable=false;
        }
    }
    
    /// <summary>
    /// Clears buyingLockedItem and starts the popup's leaving animation. The popup stays active
    /// until TurnOffLockedItemPopup hides it.
    /// </summary>
    public void CloseLockedItemPopup()
    {
        buyingLockedItem=false;
        activeRoomInterface.Find("BuyLockedItemPopup").GetComponent<Animator>().Play("PopupDeparting");
    }

    public void TurnOffLockedItemPopup()
    {
        activeRoomInterface.Find("BuyLockedItemPopup").gameObject.SetActive(false);
    }
    
    /// <summary>
    /// A switcher of 0 picks the equipped equipment index, and any other value picks the shown one
    /// at tempIndex. Equipment with position.y below 0 shows the bottom indicator, otherwise the
    /// top one. Example: y = -0.5 shows EquipmentBottom, and y = 0 shows EquipmentTop.
    /// </summary>
    public void SetEquipmentIndicator(int switcher)
    {
        if(switcher==0)
        {
            switcher=activeIndex_FitnessEquipment;
        }
        else
        {
            switcher=tempIndex;
        }
        if(fitnessEquipment[switcher].position.y<0.0f)
        {
            transform.Find("FitnessShop/Indicators/EquipmentBottom").gameObject.SetActive(true);
            transform.Find("FitnessShop/Indicators/EquipmentTop").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("FitnessShop/Indicators/EquipmentBottom").gameObject.SetActive(false);
            transform.Find("FitnessShop/Indicators/EquipmentTop").gameObject.SetActive(true);
        }

        SoundManager.Instance.Play_ButtonClick4();
    }
    
    /// <summary>
    /// For each of the five living room lists, counts the unseen items (seen 0) that the player's
    /// level already allows. It shows that count on the list's badge, hides the badge when the
    /// count is 0, and saves the items' seen values as a "#"-joined string. The five counts add up
    /// to the Living Room button's badge. The values go to PlayerPrefs without a Save call.
    /// </summary>
    public void SetNumberOfUnseenItems_LR()
    {
        int tempTotal=0;
        int unseen=0;
        // The string starts with "1", and the loop adds values only from index 1 onward, so item
        // 0's own seen value is not written. Example: seen values 0, 1, 0 give "1#1#0".
        string seenString="1";
        for(int i=0;i<livingRoomChairs.Count;i++)
        {
            if(livingRoomChairs[i].seen==0)
            {
                // Items above the player's level are left out of the count even when unseen, but
                // their seen values still go into the string.
                if(livingRoomChairs[i].requiredLevel<=VariablesManager.level)
                {
                    unseen++;
                }
            }
            if(i>0)
            {
                seenString+="#"+livingRoomChairs[i].seen;
            }
        }
        transform.Find("LivingRoomShop/NewItemsChair/NewItemsText").GetComponent<Text>().text=unseen.ToString();
        tempTotal+=unseen;
        if(unseen==0)
        {
            transform.Find("LivingRoomShop/NewItemsChair").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("LivingRoomShop/NewItemsChair").gameObject.SetActive(true);
        }
        PlayerPrefs.SetString("LRCH_Seen",seenString);
        unseen=0;
        seenString="1";
        // The same count, badge and save for carpets, under LRCA_Seen.
        for(int i=0;i<livingRoomCarpets.Count;i++)
        {
            if(livingRoomCarpets[i].seen==0)
            {
                if(livingRoomCarpets[i].requiredLevel<=VariablesManager.level)
                {
                    unseen++;
                }
            }
            if(i>0)
            {
                seenString+="#"+livingRoomCarpets[i].seen;
            }
        }
        transform.Find("LivingRoomShop/NewItemsCarpet/NewItemsText").GetComponent<Text>().text=unseen.ToString();
        tempTotal+=unseen;
        if(unseen==0)
        {
            transform.Find("LivingRoomShop/NewItemsCarpet").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("LivingRoomShop/NewItemsCarpet").gameObject.SetActive(true);
        }
        PlayerPrefs.SetString("LRCA_Seen",seenString);
        unseen=0;
        seenString="1";
        // The same for wall accessories, whose badge is NewItemsPicture, under LRWA_Seen.
        for(int i=0;i<livingRoomWallAccessories.Count;i++)
        {
            if(livingRoomWallAccessories[i].seen==0)
            {
                if(livingRoomWallAccessories[i].requiredLevel<=VariablesManager.level)
                {
                    unseen++;
                }
            }
            if(i>0)
            {
                seenString+="#"+livingRoomWallAccessories[i].seen;
            }
        }
        transform.Find("LivingRoomShop/NewItemsPicture/NewItemsText").GetComponent<Text>().text=unseen.ToString();
        tempTotal+=unseen;
        if(unseen==0)
        {
            transform.Find("LivingRoomShop/NewItemsPicture").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("LivingRoomShop/NewItemsPicture").gameObject.SetActive(true);
        }
        PlayerPrefs.SetString("LRWA_Seen",seenString);
        unseen=0;
        seenString="1";
        // The same for wall patterns, whose badge is NewItemsWall, under LRWP_Seen.
        for(int i=0;i<livingRoomWallPatterns.Count;i++)
        {
            if(livingRoomWallPatterns[i].seen==0)
            {
                if(livingRoomWallPatterns[i].requiredLevel<=VariablesManager.level)
                {
                    unseen++;
                }
            }
            if(i>0)
            {
                seenString+="#"+livingRoomWallPatterns[i].seen;
            }
        }
        transform.Find("LivingRoomShop/NewItemsWall/NewItemsText").GetComponent<Text>().text=unseen.ToString();
        tempTotal+=unseen;
        if(unseen==0)
        {
            transform.Find("LivingRoomShop/NewItemsWall").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("LivingRoomShop/NewItemsWall").gameObject.SetActive(true);
        }
        PlayerPrefs.SetString("LRWP_Seen",seenString);
        unseen=0;
        seenString="1";
        // The same for TVs, under LRTV_Seen. This is the last list added to tempTotal.
        for(int i=0;i<livingRoomTV.Count;i++)
        {
            if(livingRoomTV[i].seen==0)
            {
                if(livingRoomTV[i].requiredLevel<=VariablesManager.level)
                {
                    unseen++;
                }
            }
            if(i>0)
            {
                seenString+="#"+livingRoomTV[i].seen;
            }
        }
        transform.Find("LivingRoomShop/NewItemsTV/NewItemsText").GetComponent<Text>().text=unseen.ToString();
        tempTotal+=unseen;
        if(unseen==0)
        {
            transform.Find("LivingRoomShop/NewItemsTV").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("LivingRoomShop/NewItemsTV").gameObject.SetActive(true);
        }
        PlayerPrefs.SetString("LRTV_Seen",seenString);
        // The category button shows the sum of the five counts. Example: 2 unseen chairs, 1
        // picture and 3 TVs show 6 on the red circle, while the carpet and wall badges are hidden.
        transform.Find("ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText").GetComponent<Text>().text=tempTotal.ToString();
        if(tempTotal==0)
        {
            transform.Find("ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle").gameObject.SetActive(true);
        }
    }
}

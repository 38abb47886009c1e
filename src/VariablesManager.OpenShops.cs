/*
 * Moves the player between rooms and shop screens by toggling interface objects, repositioning the
 * camera, pet and parrot, and switching the native ads shown. lastActiveRoomID records the current
 * room (1 living room, 2 kitchen, 3 fitness, 4 bedroom, 0 none); the room shops set it to 0, and
 * DetermineCameraPositionAfterShop uses whatever value remains to re-enter a room. Each shop
 * opener stores currentLocationForEscapeButton, clears shopCategoryButtonClicked, cancels the
 * shop-categories native ad and points moneyText at the coin label of the screen it opens.
 * Sleeping-pet ads follow lightON and GlobalVariables.petIsSleeping, and every ad call here is
 * skipped unless nativeAdsAllowed is set and removeAdsBought is not.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour {

    /// <summary>
    /// Switches to the bedroom unless it is already the active room; before the tutorial is
    /// finished it hands over to OpenBedroomTutorial instead. The light state decides between an
    /// awake pet with gestures and a sleeping pet with snoring, a dark overlay and the sleeping-pet
    /// native ad.
    /// </summary>
    public void EnterBedroom() {
        if(lastActiveRoomID != 4){
            if(tutorialFinished >= 1) {
                // Cleanup depends on the room being left: the kitchen (2) or no room (0) hides the
                // food arrows, fitness (3) with the light on runs CheckThreadmillAndWeightStatus,
                // and the living room (1) hides SpecificBtnsBg.
                if(lastActiveRoomID == 2 || lastActiveRoomID == 0){
                    FoodManager.Instance.arrowLeft.SetActive(false);
                    FoodManager.Instance.arrowRight.SetActive(false);
                } 
                else if(lastActiveRoomID == 3 || lastActiveRoomID == 0){
                    if(lightON == 1){
                        CheckThreadmillAndWeightStatus();
                    }
                }
                else if(lastActiveRoomID == 1){
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
                }
                // Checked again so the panel ends hidden whichever room was left.
                if(transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf){
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
                }

				// An open message cloud is reset to its default animation on entry.
				if(messageShown){
					pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
				}

                // Light on: the pet restarts Idle from normalized time 0, gestures return and any
                // sleeping-pet ad is cancelled and hidden.
                if(lightON == 1){
					Gestures.Instance.animator.Play("Idle", 0, 0);
                    Gestures.Instance.gesturesEnabled = true;

                    GlobalVariables.petIsSleeping = false;
	                
					if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
						transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
						transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
					}
                }
                else {
	                // The pet is switched back on first, since the shop screens leave it inactive.
	                if(!pet.gameObject.activeSelf){
		                pet.gameObject.SetActive(true);
	                }
	                
					Gestures.Instance.animator.Play("Sleeping");
					SoundManager.Instance.Play_PetSnoring();

                    GlobalVariables.petIsSleeping = true;

	                if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
						transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
						transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
	                }
                    
                    // The light button shows its off image and the camera's Dark child renders, so
                    // the room looks dark while the light is off.
                    transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = false;
	                transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = true;
	                Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = true;

					// ParrotSleepingOnStart is called by name 0.025 s later, after the camera and
					// pet have been moved below.
					Invoke("ParrotSleepingOnStart", .025f);
                }

                Camera.main.transform.position = cameraPositionBedroom;
                pet.localScale = Vector3.one;
                pet.position = petPositionBedroom;

                // Passes 4, the same ID this method stores in lastActiveRoomID.
                StartCoroutine(GetNeckPosWithDelay(4));

                transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(true);
                
                // The potion button appears only when sleepiness is 99 or less; at 100 only the
                // light toggle is shown, with the Small background.
                if(sleepiness <= 99){

					Transform drinkPotionButton = transform.Find("Interface/Button4-2_DrinkPotion");
                    
                    // With potions in stock their count is shown, otherwise the price; for example
                    // 0 potions hides the count and shows priceOfEnergyPotion.
                    if(FoodManager.Instance.numberOfEnergyPotions > 0){
						drinkPotionButton.Find("QuantityBg").gameObject.SetActive(true);
						drinkPotionButton.Find("QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
                        drinkPotionButton.Find("PriceBg").gameObject.SetActive(false);
                    }
                    else {
						drinkPotionButton.Find("QuantityBg").gameObject.SetActive(false);
						drinkPotionButton.Find("PriceBg/PriceText").GetComponent<Text>().text = FoodManager.Instance.priceOfEnergyPotion.ToString();
						drinkPotionButton.Find("PriceBg").gameObject.SetActive(true);
                    }
					drinkPotionButton.gameObject.SetActive(true);
					transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Expand");
                }
                else { //Show only "Light on/off" button
					transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Small");
				}

                // Stored only after all the checks above that read the previous room.
                lastActiveRoomID = 4;

				selector.anchoredPosition = new Vector2(306, -571);

				if(atLeastOneParrotBought){
					activeParrot.transform.position = parrotPositionBedroom;
                }
            }
            else {
                OpenBedroomTutorial();
            }
        }
    }

    /// <summary>
    /// Toggles the shop-categories panel on shopCategoryButtonClicked: one call opens it and blocks
    /// gestures, the next closes it and restores gestures, ads and the escape location.
    /// </summary>
    public void OpenShopCategories() {
        if (!shopCategoryButtonClicked) {
			currentLocationForEscapeButton = location.ShopCategories;

			Gestures.Instance.gesturesEnabled = false;
            
            // Unseen-item counts for all six categories are refreshed before the panel becomes
            // visible.
            RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_LR();
            RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_KI();
            RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_FI();
            RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_BE();
            RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
            RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_PA();
            
            shopCategoryButtonClicked = true;
            transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(true);
			transform.Find("ButtonExitShop").gameObject.SetActive(true);

            // GestureBlocker under the camera stays on while the panel is open; every method in
            // this file that hides the panel turns it off again.
            transformCamera.Find("GestureBlocker").gameObject.SetActive(true);

            SoundManager.Instance.Play_ButtonClick4();

	        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
                //If the sleeping pet is banner visible, the banner should be closed before adding the new banner.
                if(transform.Find("SleepingPetNativeAds").gameObject.activeSelf){
                    transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
		            transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
	            }
	            transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
            }
        }     
        else {
            // Gestures come back only with the light on, so a sleeping pet stays without gestures.
            if(lightON == 1){
                Gestures.Instance.gesturesEnabled = true;
            }

			shopCategoryButtonClicked = false;

	        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
				transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
	            //If the pet is sleeping, display banner for "Exit Shop categories" state.
		        if(GlobalVariables.petIsSleeping){
					transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
					transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
		        }
	        }

	        transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
			transform.Find("ButtonExitShop").gameObject.SetActive(false);
            
            transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

            // Default marks that no screen is open for escape handling.
            currentLocationForEscapeButton = location.Default;

            SoundManager.Instance.Play_ButtonClick4();
        }
    }

    //Show banner after closing Shop room for specific items (Living room, Kitchen or Bedroom).
    private void ToggleSleepingPetNativeAd(bool status){
        // true shows and loads the sleeping-pet ad only when the pet is asleep; false cancels and
        // hides it only when it is currently shown, so a second false call finds it hidden and
        // does nothing.
        if(status){
	        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && GlobalVariables.petIsSleeping) {
				transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
				transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
            }    
        }
        else {
	        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && transform.Find("SleepingPetNativeAds").gameObject.activeSelf){
				transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
				transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
            }      
        } 
    }

    /// <summary>
    /// Re-enters the room stored in lastActiveRoomID. The ID is set to 0 first because EnterBedroom
    /// returns at once when lastActiveRoomID already equals 4, and the reset keeps that check from
    /// skipping re-entry. With 0, as after the room shops, no room is entered.
    /// </summary>
    public void DetermineCameraPositionAfterShop() {
        switch(lastActiveRoomID){
        case 1:
            lastActiveRoomID = 0;
            EnterLivingRoom();
            break;
        case 2:
            lastActiveRoomID = 0;
            EnterKitchen();
            break;
        case 3:
            lastActiveRoomID = 0;
            EnterFitness();
            break;
        case 4:
            lastActiveRoomID = 0;
            EnterBedroom();
            break;
        }
        
        // moneyText is pointed back at the main ButtonShop label and refreshed, since the shop
        // screens repoint it to their own coin labels.
        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
	    moneyText.text = money.ToString();

        if(!pet.gameObject.activeSelf){
            pet.gameObject.SetActive(true);
        }

        // Gestures are re-enabled here whatever the light state.
        Gestures.Instance.gesturesEnabled = true;
    }   

    /// <summary>
    /// Opens the food categories straight from the shop panel: hides the panel and its ad, loads
    /// the food shop ad, sets FoodManager.Instance.ShopLocation to 1, moves the camera to the
    /// neutral position and hides the pet.
    /// </summary>
    public void OpenFoodShop() {
		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();

		currentLocationForEscapeButton = location.FoodCategories;

		transform.Find("FoodShop/AnimationHolder").gameObject.SetActive(true);
		FoodManager.Instance.RepositionCoinsAndExitBecauseOfGrowFood(true);
		transform.Find("FoodShop/AnimationHolder/AllCategories").GetComponent<Animator>().Play("InstantAppear");

		// Cleared so the next press of the shop button opens the categories panel again instead of
		// closing it.
		shopCategoryButtonClicked = false;
        
		if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
			transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
			transform.Find("FoodShop/AnimationHolder/AllCategories/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
        }

		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
        
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

		FoodManager.Instance.ShopLocation = 1;

		transformCamera.position = cameraNeutralPosition;

		moneyText = transform.Find("FoodShop/AnimationHolder/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

		SoundManager.Instance.Play_ButtonClick4();

		// The message cloud is shrunk to 0.001 scale rather than deactivated; each shop opener
		// repeats this shrink.
		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);
		pet.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same preparation as OpenFoodShop, but goes straight to the make-your-own-food screen through
    /// FoodManager.Instance and leaves the shop-categories panel untouched.
    /// </summary>
    public void OpenMakeYourOwnFoodInstant() {
		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();

		currentLocationForEscapeButton = location.MakeYourOwnFood;

		moneyText = transform.Find("FoodShop/AnimationHolder/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

		transformCamera.position = cameraNeutralPosition;

        FoodManager.Instance.OpenMakeYourOwnFoodInstant();

        Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);

        // Invoke with 0 delay leaves TurnOffPet to Unity's Invoke scheduling instead of hiding the
        // pet inside this call, as OpenFoodShop does.
        Invoke("TurnOffPet", 0f);

		// DefaultBanner.previousIndex is set to 3 here, 0 in OpenGrowFoodInstant and 1 in
		// OpenWardrobe.
		DefaultBanner.previousIndex = 3;
    }

    public void OpenGrowFoodInstant() {
		//The room can be entered only if Grow food cooldown is reached.
		if (FoodManager.Instance.cooldownForGrowFoodInstant == 0){
			// With a non-zero cooldown the call does nothing at all: no location change, camera
			// move or pet change.
			parrotNoSounds = true;

			CheckThreadmillAndWeightStatus();

			currentLocationForEscapeButton = location.GrowFood;

			moneyText = transform.Find("FoodShop/AnimationHolder/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
			moneyText.text = money.ToString();

			transformCamera.position = cameraNeutralPosition;

            FoodManager.Instance.OpenGrowFoodInstant();

            Gestures.Instance.ReturnFoodInstant();

			pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);

	        Invoke("TurnOffPet", 0f);

			DefaultBanner.previousIndex = 0;
		}
    }
    
    /// <summary>
    /// Invoke target of the two instant food openers, found by name.
    /// </summary>
    private void TurnOffPet() {
		pet.gameObject.SetActive(false);
    }

    /// <summary>
    /// Room shop openers share one sequence: light on, parrot sounds off, threadmill check,
    /// location stored, doNotEnterTheRoom set, categories panel and its ad closed, main interface
    /// hidden, shop shown, pet hidden, camera moved to the room, kitchen plates disabled when
    /// coming from room 2, lastActiveRoomID cleared and moneyText repointed.
    /// </summary>
    public void OpenLivingRoomShop() {
		CheckAndTurnOnLight();

		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();

		currentLocationForEscapeButton = location.LivingRoomShop;

        doNotEnterTheRoom = true;

		// The console is hidden only while this shop is open; CloseLivingRoomShop reactivates it.
		livingRoom.Find("Console").gameObject.SetActive(false);

		shopCategoryButtonClicked = false;
	    if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought){
		    transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
	    }

		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);

		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		transform.Find("LivingRoomShop").gameObject.SetActive(true);

        Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);
		pet.gameObject.SetActive(false);

        transformCamera.position = cameraPositionLivingRoom;

        // Plates are disabled only when the kitchen is being left, so this check must come before
        // lastActiveRoomID is reset.
        if(lastActiveRoomID == 2) {
            FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
        }

        // With 0 stored, DetermineCameraPositionAfterShop re-enters no room, and EnterBedroom's
        // same-room check cannot skip a later entry.
        lastActiveRoomID = 0;

		moneyText = transform.Find("LivingRoomShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

        if(atLeastOneParrotBought){
	        // The parrot and its stand are parked at (100, 100, 100) while this shop is open; the
	        // kitchen and bedroom shops move only the parrot.
	        parrotStand.transform.position = activeParrot.transform.position = new Vector3(100f, 100f, 100f);
        }

		// The treasure holder is hidden if shown; CloseLivingRoomShop does not reactivate it.
		if(livingRoom.Find("WatchVideoTreasureHolder").gameObject.activeSelf){
			livingRoom.Find("WatchVideoTreasureHolder").gameObject.SetActive(false);
		}

		SoundManager.Instance.Play_ButtonClick4();
    }

    /// <summary>
    /// Unlike the other room shops, disables the plates whatever room was active, and also hides
    /// the buy-food icon, mixer and plant pot.
    /// </summary>
    public void OpenKitchenShop() {
		CheckAndTurnOnLight();

		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();
		
		currentLocationForEscapeButton = location.KitchenShop;

        doNotEnterTheRoom = true;

		if(kitchen.Find("BuyFoodIcon").gameObject.activeSelf){
			kitchen.Find("BuyFoodIcon").gameObject.SetActive(false);
		}

		kitchen.Find("Mixer").gameObject.SetActive(false);
		kitchen.Find("PlantPot").gameObject.SetActive(false);

		shopCategoryButtonClicked = false;
	    if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought){
			transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
	    }

		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);

		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		transform.Find("KitchenShop").gameObject.SetActive(true);

        FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();

        Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);
		pet.gameObject.SetActive(false);

        transformCamera.position = cameraPositionKitchen;

        lastActiveRoomID = 0;

		moneyText = transform.Find("KitchenShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

        if(atLeastOneParrotBought){
            activeParrot.transform.position = new Vector3(100f, 100f, 100f);
        }

        SoundManager.Instance.Play_ButtonClick4();
    }

    public void OpenFitnessShop() {
		CheckAndTurnOnLight();

		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();

		currentLocationForEscapeButton = location.FitnessShop;

        doNotEnterTheRoom = true;

		shopCategoryButtonClicked = false;
	    if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought){
		    transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
	    }

		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);

		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		// SetEquipmentIndicator(0) runs before the fitness shop is shown.
		RoomsAndWardrobe.Instance.SetEquipmentIndicator(0);

		transform.Find("FitnessShop").gameObject.SetActive(true);

        Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);
		pet.gameObject.SetActive(false);

        transformCamera.position = cameraPositionFitness;

        if(lastActiveRoomID == 2) {
            FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
        }

        lastActiveRoomID = 0;

		moneyText = transform.Find("FitnessShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

        if(atLeastOneParrotBought){
	        parrotStand.transform.position = activeParrot.transform.position = new Vector3(100f, 100f, 100f);
        }

	    // The weight icon's animation and sparkle are stopped and the threadmill plays
	    // ThreadmillNoEffects while the fitness shop is open.
	    Gestures.Instance.gymWeightIcon.GetComponent<Animator>().enabled = false;
	    Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(false);
	    Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().Play("ThreadmillNoEffects");

		SoundManager.Instance.Play_ButtonClick4();
    }

    public void OpenBedroomShop() {
		CheckAndTurnOnLight();

		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();

		currentLocationForEscapeButton = location.BedroomShop;

        doNotEnterTheRoom = true;

		shopCategoryButtonClicked = false;
	    if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought){
		    transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
	    }

		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);

		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		transform.Find("BedroomShop").gameObject.SetActive(true);

        Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);
		pet.gameObject.SetActive(false);

        // Camera takes the bedroom position; because lastActiveRoomID becomes 0, a later
        // EnterBedroom is not stopped by its same-room check.
        transformCamera.position = cameraPositionBedroom;

        if(lastActiveRoomID == 2) {
            FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
        }

        lastActiveRoomID = 0;

		moneyText = transform.Find("BedroomShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

        if(atLeastOneParrotBought){
            activeParrot.transform.position = new Vector3(100f, 100f, 100f);
        }
        
        SoundManager.Instance.Play_ButtonClick4();
    }

    /// <summary>
    /// Unlike the room shops, keeps the pet visible at petPositionWardrobe in the IdleShop
    /// animation and leaves lastActiveRoomID unchanged, so DetermineCameraPositionAfterShop can
    /// re-enter the previous room afterwards.
    /// </summary>
    public void OpenWardrobe() {
		CheckAndTurnOnLight();

        // Also set by OpenParrotShop.
        wardrobeEntered = true;

		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();

		currentLocationForEscapeButton = location.Wardrobe;

		Gestures.Instance.animator.Play("IdleShop");

		shopCategoryButtonClicked = false;

	    if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought){
		    transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
	    }

		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);

		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		transform.Find("WardrobeShop").gameObject.SetActive(true);

        Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(.001f, .001f, 1f);

        transformCamera.position = cameraPositionWardrobe;

		pet.position = petPositionWardrobe;
	    
        if(lastActiveRoomID == 2) {
            FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
        }

		moneyText = transform.Find("WardrobeShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
        
        SoundManager.Instance.Play_ButtonClick4();

	    // The pet is activated after camera and position are set; GetNeckPosWithDelay then gets 5,
	    // as the bedroom passes 4 and the living room 1.
	    if(!pet.gameObject.activeSelf){
		    pet.gameObject.SetActive(true);
	    }
        
		StartCoroutine(GetNeckPosWithDelay(5));

		DefaultBanner.previousIndex = 1;
		if(messageShown){
			pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
		}
    }

    /// <summary>
    /// Like the wardrobe, leaves lastActiveRoomID unchanged, but hides the pet and clears
    /// parrotSoundInGame instead of setting parrotNoSounds;
    /// RoomsAndWardrobe.Instance.OpenParrotsShop runs after the coin label is set.
    /// </summary>
    public void OpenParrotShop() {
		parrotSoundInGame = false;

		CheckAndTurnOnLight();

        wardrobeEntered = true;

		CheckThreadmillAndWeightStatus();

		currentLocationForEscapeButton = location.ParrotsShop;

		shopCategoryButtonClicked = false;

	    if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought){
		    transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
	    }

		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);

		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		transform.Find("ParrotShop").gameObject.SetActive(true);

        Gestures.Instance.ReturnFoodInstant();

        transformCamera.position = cameraPositionParrot;

		if(lastActiveRoomID == 2) {
            FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
        }

		moneyText = transform.Find("ParrotShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

        RoomsAndWardrobe.Instance.OpenParrotsShop();
        
        SoundManager.Instance.Play_ButtonClick4();
        
		if(pet.gameObject.activeSelf){
			pet.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// Reverses OpenLivingRoomShop: restores sounds, room entry, console, main interface and pet,
    /// enters the living room, re-enables plates and refreshes the interface buttons.
    /// </summary>
    public void CloseLivingRoomShop() {
		parrotNoSounds = false;

        doNotEnterTheRoom = false;

        if(!livingRoom.Find("Console").gameObject.activeSelf){
	        livingRoom.Find("Console").gameObject.SetActive(true);
	    }

		RoomsAndWardrobe.Instance.SetCategoryImageOnExit();
		RoomsAndWardrobe.Instance.selected_LivingRoom.GetComponent<Image>().enabled = false;

        transform.Find("Interface").gameObject.SetActive(true);
        transform.Find("ButtonShop").gameObject.SetActive(true);

		transform.Find("LivingRoomShop").gameObject.SetActive(false);

		// BottomInterface is switched off after its parent, so it stays inactive the next time the
		// shop is shown unless something turns it on.
		transform.Find("LivingRoomShop/BottomInterface").gameObject.SetActive(false);

		pet.gameObject.SetActive(true);

		// EnterLivingRoom runs with lastActiveRoomID still 0 from opening the shop.
		EnterLivingRoom();

        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
		moneyText.text = money.ToString();

        SoundManager.Instance.Play_ButtonClick4();

        // Plates are re-enabled here whether or not opening the shop disabled them.
        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();

        CheckInterfaceButtonsStatus();

		currentLocationForEscapeButton = location.Default;
	    // A time reward in status 1 has its idle animation replayed once Interface, its parent, is
	    // active again.
	    if(GlobalVariables.timeRewardStatus == 1){
		    transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
	    }
    }
}

/*
 * Closes each room shop, the parrot shop and the mini-game room, starts mini-games, switches the
 * light, spends energy potions and raises the pet's meters. Every shop closer follows one path:
 * clear the shop flags, hide the shop and its highlight, show the main interface and the pet
 * again, re-enter a room, refresh the coin text and reset the escape-button location. OpenMiniGame
 * stores the chosen scene name, which LoadMiniGame and DrinkEnergyPotionForMiniGame later use.
 * Meters rise in coroutines by one point per step, each point adding 0.01 to the meter's fill
 * image. The Fill and StopFill pairs swap the rising and falling coroutines by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using AdsProvider;


public partial class VariablesManager : MonoBehaviour {

    // CLOSING Kitchen shop
    public void CloseKitchenShop()
    {
        // Each closer clears parrotNoSounds and doNotEnterTheRoom in the same way before it
        // re-enters a room.
        parrotNoSounds = false;

        doNotEnterTheRoom = false;

        // Only the Mixer's state is tested. If the Mixer is hidden, both it and PlantPot are shown
        // again, so the code expects the two to be hidden together.
        if (!kitchen.Find("Mixer").gameObject.activeSelf)
        {
            kitchen.Find("Mixer").gameObject.SetActive(true);
            kitchen.Find("PlantPot").gameObject.SetActive(true);
        }

        // The shop's category image is reset and its selection highlight hidden before the shop
        // panel itself is deactivated.
        RoomsAndWardrobe.Instance.SetCategoryImageOnExit();
        RoomsAndWardrobe.Instance.selected_Kitchen.GetComponent<Image>().enabled = false;

        gameObject.transform.Find("Interface").gameObject.SetActive(true);
        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("KitchenShop").gameObject.SetActive(false);

        // Transform.Find also finds inactive children, so BottomInterface is still reached after
        // its parent KitchenShop was deactivated just above. Hiding it here means it starts hidden
        // when the shop is shown again.
        transform.Find("KitchenShop/BottomInterface").gameObject.SetActive(false);

        // The pet is reactivated before EnterKitchen runs, so that method sees it active.
        pet.gameObject.SetActive(true);

        EnterKitchen();

        // moneyText is looked up again and rewritten, so the coin total reflects anything spent in
        // the shop.
        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
        moneyText.text = money.ToString();

        SoundManager.Instance.Play_ButtonClick4();

        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();

        CheckInterfaceButtonsStatus();

        // The escape button goes back to its default handling once the shop has closed.
        currentLocationForEscapeButton = location.Default;

        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }

    // CLOSING Fitness shop
    public void CloseFitnessShop()
    {
        parrotNoSounds = false;

        doNotEnterTheRoom = false;

        RoomsAndWardrobe.Instance.SetCategoryImageOnExit();
        RoomsAndWardrobe.Instance.selected_Fitness.GetComponent<Image>().enabled = false;

        gameObject.transform.Find("Interface").gameObject.SetActive(true);
        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("FitnessShop").gameObject.SetActive(false);

        transform.Find("FitnessShop/BottomInterface").gameObject.SetActive(false);

        pet.gameObject.SetActive(true);

        // Like the kitchen and bedroom closers, this one returns to its own room and ignores
        // lastActiveRoomID.
        EnterFitness();

        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
        moneyText.text = money.ToString();
        // The gym weight icon's animator and sparkle are switched back on, and the treadmill is
        // set to idle. The treadmill is reached two parents above the icon, so moving the icon in
        // the hierarchy breaks this lookup.
        Gestures.Instance.gymWeightIcon.GetComponent<Animator>().enabled = true;
        Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(true);
        Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().Play("ThreadmillIdle");

        SoundManager.Instance.Play_ButtonClick4();

        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();

        CheckInterfaceButtonsStatus();

        currentLocationForEscapeButton = location.Default;

        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }

    // CLOSING Bedroom shop
    public void CloseBedroomShop()
    {
        parrotNoSounds = false;

        doNotEnterTheRoom = false;

        RoomsAndWardrobe.Instance.SetCategoryImageOnExit();
        RoomsAndWardrobe.Instance.selected_Bedroom.GetComponent<Image>().enabled = false;

        gameObject.transform.Find("Interface").gameObject.SetActive(true);
        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("BedroomShop").gameObject.SetActive(false);

        transform.Find("BedroomShop/BottomInterface").gameObject.SetActive(false);

        pet.gameObject.SetActive(true);

        // Returns to the bedroom, the room this shop belongs to.
        EnterBedroom();

        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
        moneyText.text = money.ToString();

        SoundManager.Instance.Play_ButtonClick4();

        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();

        CheckInterfaceButtonsStatus();

        currentLocationForEscapeButton = location.Default;

        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }


    // CLOSING Wardrobe shop
    public void CloseWardrobeShop()
    {
        wardrobeEntered = false; //needed for gestures, when click on dog in this room and decline find map, would proceed with click and dog would start exploring the ship

        parrotNoSounds = false;

        doNotEnterTheRoom = false;

        // The pet is put back into its Idle state before a room is re-entered.
        Gestures.Instance.animator.Play("Idle");

        RoomsAndWardrobe.Instance.SetCategoryImageOnExit();
        RoomsAndWardrobe.Instance.selected_Wardrobe.GetComponent<Image>().enabled = false;

        gameObject.transform.Find("Interface").gameObject.SetActive(true);
        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("WardrobeShop").gameObject.SetActive(false);

        transform.Find("WardrobeShop/BottomInterface").gameObject.SetActive(false);

        // lastActiveRoomID picks the room to return to: 1 living room, 2 kitchen, 3 fitness, 4
        // bedroom. It is reset to 0 first, and 0 or any other value re-enters no room.
        switch (lastActiveRoomID)
        {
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
            default:
                break;
        }

        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
        moneyText.text = money.ToString();

        SoundManager.Instance.Play_ButtonClick4();

        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();

        CheckInterfaceButtonsStatus();

        currentLocationForEscapeButton = location.Default;

        // Of all the closers, only this one resets DefaultBanner.previousIndex, to -1.
        DefaultBanner.previousIndex = -1;

        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }

    // CLOSING parrot shop
    public void CloseParrotShop()
    {
        parrotSoundInGame = true;// resume manager of sounds

		// Unlike the room shops, the parrot shop sets parrotSoundInGame instead of clearing
		// parrotNoSounds, and it shows the pet only if the pet is hidden.
		if (!pet.gameObject.activeSelf)
		{
			pet.gameObject.SetActive(true);
		}

        doNotEnterTheRoom = false;

        wardrobeEntered = false;

        // The parrots' unseen count is recomputed and the chosen parrot shown before the interface
        // returns. The same lastActiveRoomID switch as in the wardrobe closer follows.
        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_PA();
        RoomsAndWardrobe.Instance.EnableDisableAppropriateParrot();

        gameObject.transform.Find("Interface").gameObject.SetActive(true);
        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("ParrotShop").gameObject.SetActive(false);

        switch (lastActiveRoomID)
        {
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
            default:
                break;
        }

        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
        moneyText.text = money.ToString();

        SoundManager.Instance.Play_ButtonClick4();

        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();

        CheckInterfaceButtonsStatus();

        currentLocationForEscapeButton = location.Default;

        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }

    // OPENING game room
    public void ShowMiniGamesRoom()
    {
        parrotNoSounds = true;
        currentLocationForEscapeButton = location.GameRoom;

        //don't let music and sfx play until we get out of shops
        SoundManager.forceTurnOff = true;

        // SoundManager.forceTurnOff is read only on its pet-sound path, so button clicks such as
        // the one below still play.
        gameObject.transform.Find("GameRoom").gameObject.SetActive(true);
        SoundManager.Instance.Play_ButtonClick4();
    }

    // CLOSING game room
    public void CloseMiniGamesRoom()
    {
        // All three flags are reset, so the next OpenMiniGame call checks sleepiness again instead
        // of starting at once.
        parrotNoSounds = false;
        SoundManager.forceTurnOff = false;

        enteredMiniGame = false;

        gameObject.transform.Find("GameRoom").gameObject.SetActive(false);
        SoundManager.Instance.Play_ButtonClick4();

        // If the room was opened from the coins screen, closing it returns to that screen instead
        // of the default view.
        if (currentLocationForEscapeButton == location.GameRoomFromGetCoins)
        {
            transform.Find("GetCoins").gameObject.SetActive(true);
            currentLocationForEscapeButton = location.GetCoins;
        }
        else
        { 
            currentLocationForEscapeButton = location.Default;
        }
    }

    //MINIGAMES

    public void OpenMiniGame(int index)
    {
        // The analytics name is cleared first. Indexes 0 to 9 each set a scene name, an analytics
        // name and a music choice of 1 or 2, and any other index sets none of these.
        miniGameNameForAnalytics = string.Empty;

        switch(index)
        {
            case 0:
                openMiniGameName = "MemoryGame";
                miniGameNameForAnalytics = "Memory Game";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;
            case 1:
                openMiniGameName = "JumpThePenguinGameScreen";
                miniGameNameForAnalytics = "Jumping Dog";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;
            case 2:
                openMiniGameName = "FruitGameScene";
                miniGameNameForAnalytics = "Fruit Game";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;
            case 3:
                openMiniGameName = "OwlGameScene";
                miniGameNameForAnalytics = "Dog and Spikes";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;
            case 4:
                openMiniGameName = "PlanetHopGameScene";
                miniGameNameForAnalytics = "Planet Hop";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;
            case 5:
                openMiniGameName = "BasketballGameScene";
                miniGameNameForAnalytics = "Basketball Shoot";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;
            case 6:
                openMiniGameName = "StickHero";
                miniGameNameForAnalytics = "Cross the Bridge";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;
            case 7:
                openMiniGameName = "FeedTheAnimal";
                miniGameNameForAnalytics = "Feed the Dog";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;
            case 8:
                openMiniGameName = "WhackAMole";
                miniGameNameForAnalytics = "Tap the Doggy";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;
            case 9:
                openMiniGameName = "AnimalEvade";
                miniGameNameForAnalytics = "Dog Evade";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;
        }

        // The game starts when sleepiness has reached limitForSleepiness, or when a mini-game was
        // already entered since the room last closed. For example, with a limit of 30, sleepiness
        // 25 shows the energy popup and 30 starts the game.
        if ((sleepiness >= limitForSleepiness)||(enteredMiniGame))
        {
            miniGameHasPlayed = true;
        
            // Everything is saved and the start time stored before LoadMiniGame replaces this
            // scene after its two-second wait.
            SaveAllParameters();

            PlayerPrefs.SetString("LastDateMiniGame", DateTime.Now.ToString());
            PlayerPrefs.Save();

            StartCoroutine(LoadMiniGame(openMiniGameName));
        }

        else
        {
            // The popup's drink button shows the stock count when potions are owned and the coin
            // price otherwise, with only one of the two badges active.
            Transform drinkPotionButton = transform.Find("GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion");

            if (FoodManager.Instance.numberOfEnergyPotions > 0)
            {
                drinkPotionButton.Find("QuantityBg").gameObject.SetActive(true);

                drinkPotionButton.Find("QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
                drinkPotionButton.Find("PriceBg").gameObject.SetActive(false);
            }
            else
            {
                drinkPotionButton.Find("QuantityBg").gameObject.SetActive(false);

                drinkPotionButton.Find("PriceBg/PriceText").GetComponent<Text>().text = FoodManager.Instance.priceOfEnergyPotion.ToString();
                drinkPotionButton.Find("PriceBg").gameObject.SetActive(true);
            }

            SoundManager.Instance.Play_PopupOpen();
            transform.Find("GameRoom/InsufficientEnergy").gameObject.SetActive(true);
            currentLocationForEscapeButton = location.InsufficientEnergyPopup;
        } 
    } 

    /// <summary>
    /// Sends two analytics events, marks the mini-game as entered, and shows the loading animation.
    /// It then waits two seconds of scaled time and loads the scene by name with
    /// Application.LoadLevel.
    /// </summary>
    private IEnumerator LoadMiniGame(string openMiniGameName)
    {
        GlobalVariables.FlurryEvent("Happiness Events", "Happiness", "Mini Game");
        GlobalVariables.FlurryEvent("Mini Games Events", "Mini Game", miniGameNameForAnalytics);
        enteredMiniGame = true;

        transform.Find("GameLoadingHolder").gameObject.SetActive(true);
        transform.Find("GameLoadingHolder/AnimationHolder").GetComponent<Animator>().Play("LoadingGameplayArriving");

        SoundManager.Instance.Play_DrinkPotion();

        yield return new WaitForSeconds(2.0f);

        Application.LoadLevel(openMiniGameName);
    }

    /// <summary>
    /// Only plays the popup's leaving animation. The popup is not deactivated here, and the escape
    /// location is not reset.
    /// </summary>
    public void CloseNoEnergyPopup()
    {
        SoundManager.Instance.Play_ButtonClick4();
        transform.Find("GameRoom/InsufficientEnergy").GetComponent<Animator>().Play("PopupDeparting");
    }

    /// <summary>
    /// lightON 1 means on. A call with 1 turns the light off and puts the pet to sleep; any other
    /// value turns the light on and wakes the pet.
    /// </summary>
    public void RegulateLight ()
    {
        SoundManager.Instance.Play_SwitchOnOff();

        if (lightON == 1)
        {
            Gestures.Instance.gesturesEnabled = false;
            lightON = 0;
            GlobalVariables.petIsSleeping = true;

            // When the lights go off, trigger a load of a native ad
            if (tutorialFinished >= 1 && GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
            {
                transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
                transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
            }

            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = false;
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = true;
            // Darkness comes from a renderer under the main camera, switched on and off rather
            // than from any change to the lights.
            Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = true;

            // After the tutorial, sleepiness fills only while no InsomniaActive key is saved.
            // During the tutorial, a separate coroutine fills it and a tutorial step is logged.
            if (tutorialFinished >= 1)
            {
                if (!PlayerPrefs.HasKey("InsomniaActive"))
                {
                    FillSleepiness();
                }
            }
            else
            {
                StartCoroutine(IncreaseSleepinessFullTutorial());
                GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "6 - Light turned off, waiting to fill sleepiness");
            }

            Gestures.Instance.animator.CrossFade("GoToSleep", 0.01f, 0);
            if (activeParrot.activeSelf)
            {
                // The parrot's animator sits at the first child of its first child, and the sleep
                // arrival clip is restarted from time 0 on layer 0.
                activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotSleepArrival", 0, 0);
            }
        }

        else
        {
            lightON = 1;
            GlobalVariables.petIsSleeping = false;

            // When lights comes back on, cancel loading of an ad
            if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
            {
                // Loading is cancelled under the same ad conditions as when it started, except
                // that the tutorial is not checked.
                transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
                transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
            }
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
            Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;

            if (tutorialFinished >= 1)
            {
                // Gestures come back here only after the tutorial. StopFillSleepiness also starts
                // the falling sleepiness coroutine, and during the tutorial
                // WakeUpAndShowFitnessButton runs instead.
                Gestures.Instance.gesturesEnabled = true;

                if (!PlayerPrefs.HasKey("InsomniaActive"))
                {
                    StopFillSleepiness();
                }
            }
            else
            {
                StartCoroutine(WakeUpAndShowFitnessButton());

                GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "8 - light turned on, waking up");
            }

            // Both tutorial paths hide the sleep particles, stop the snoring and play the waking
            // sound. That sound stays silent while SoundManager.forceTurnOff is set.
            sleepParticle.SetActive(false);

            Gestures.Instance.animator.Play("WakingUp");

            SoundManager.Instance.Stop_PetSnoring();
            SoundManager.Instance.Play_PetWakingUp();

            if (activeParrot.activeSelf)
            {
                activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotWakingUp");
            }
        }
    }

    /// <summary>
    /// Pays with a potion from stock first, then with coins, and opens the coins screen when
    /// neither is possible. For example, with no potions, 50 coins and a price of 40, the coin
    /// branch runs and UpdateMoney is given -40. Both paying branches grant 100 experience.
    /// </summary>
    public void DrinkEnergyPotion()
    {
        if (FoodManager.Instance.numberOfEnergyPotions > 0)
        {
            // The stock is lowered here and SpendOneDrinkPotion is called next. The button text
            // shows the count after the decrement.
            FoodManager.Instance.numberOfEnergyPotions--;
            FoodManager.Instance.SpendOneDrinkPotion();
            transform.Find("Interface/Button4-2_DrinkPotion/QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
            StartCoroutine(IncreaseSleepinessFull());
            transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false); //show white shrinking circle and hide button
            transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Shrink");

            UpdateExp(100);

            SoundManager.Instance.Play_DrinkPotion();
        }
        else if (money >= FoodManager.Instance.priceOfEnergyPotion)
        {
            // The coin branch leaves the quantity text unchanged, since the stock does not change.
            StartCoroutine(IncreaseSleepinessFull());
            transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);
            UpdateMoney(-FoodManager.Instance.priceOfEnergyPotion);
            transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Shrink");
            UpdateExp(100);
            SoundManager.Instance.Play_DrinkPotion();
        }
        else
        {
            OpenGetCoins();
        }
    }

    /// <summary>
    /// Pays in the same order as DrinkEnergyPotion but grants no experience. After paying, it
    /// closes the popup and starts the scene chosen by the last OpenMiniGame call, so that call
    /// must have run first.
    /// </summary>
    public void DrinkEnergyPotionForMiniGame()
    {
        if (FoodManager.Instance.numberOfEnergyPotions > 0)
        {
            FoodManager.Instance.numberOfEnergyPotions--;
            FoodManager.Instance.SpendOneDrinkPotion();
            transform.Find("GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion/QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
            StartCoroutine(IncreaseSleepinessFull());
            FoodManager.Instance.FillArrayBoughtFood(); //added because, when feeding, game doesn't know which dish it belongs, if one wants to eat same food twice, he cannot
            CloseNoEnergyPopup();

            miniGameHasPlayed = true;

            SaveAllParameters();

            PlayerPrefs.SetString("LastDateMiniGame", DateTime.Now.ToString());
            PlayerPrefs.Save();

            StartCoroutine(LoadMiniGame(openMiniGameName));
        }
        else if (money >= FoodManager.Instance.priceOfEnergyPotion)
        {
            StartCoroutine(IncreaseSleepinessFull());
            UpdateMoney(-FoodManager.Instance.priceOfEnergyPotion);
            CloseNoEnergyPopup();

            miniGameHasPlayed = true;

            SaveAllParameters();

            PlayerPrefs.SetString("LastDateMiniGame", DateTime.Now.ToString());
            PlayerPrefs.Save();

            StartCoroutine(LoadMiniGame(openMiniGameName));
        }
        else
        {
            OpenGetCoins();
        }
    }

    public void DrinkEnergyPotionFromFoodTray()
    {
		// Each food-tray potion grants its experience at once and then starts filling: 100 for
		// energy or satiety, 300 for insomnia, and 500 for the potion that fills all four meters.
		UpdateExp (100);
        StartCoroutine(IncreaseSleepinessFull());

        SoundManager.Instance.Play_DrinkPotion();
    }

    public void DrinkSatietyPotionFromFoodTray()
    {
		UpdateExp (100);
        StartCoroutine(IncreaseSatietyFull());

        SoundManager.Instance.Play_DrinkPotion();
    }

    public void DrinkInsomniaPotionFromFoodTray()
    {
		UpdateExp (300);
        StartCoroutine(IncreaseInsomniaFull());
        SoundManager.Instance.Play_DrinkPotion();
    }

    public void DrinkMaxPotionFromFoodTray()
    {
		UpdateExp (500);
        StartCoroutine(IncreaseHappinessFull());
        StartCoroutine(IncreaseHungerFull());
        StartCoroutine(IncreaseFitnessFull());
        StartCoroutine(IncreaseSleepinessFull());
        SoundManager.Instance.Play_DrinkPotion();
    }


    /// <summary>
    /// These pairs start and stop coroutines by name, because Unity can stop a coroutine by name
    /// only if it was started by name. The drop flag is set before the start, since
    /// IncreaseHappiness loops only while the flag is true.
    /// </summary>
    public void FillHappiness()
    {
        StopCoroutine("DecreaseHappiness");
        stopHappinessDrop = true;
        StartCoroutine("IncreaseHappiness");
    }

    public void StopFillHappiness()
    {
        // Clearing the flag first also ends a running IncreaseHappinessInMiniGame at its next loop
        // check, which StopCoroutine with this name does not reach.
        stopHappinessDrop = false;
        StopCoroutine("IncreaseHappiness");
        StartCoroutine("DecreaseHappiness");
    }

    public void FillFitness()
    {
        StopCoroutine("DecreaseFitness");
        stopFitnessDrop = true;
        StartCoroutine("IncreaseFitness");
    }

    public void StopFillFitness()
    {
        stopFitnessDrop = false;
        StopCoroutine("IncreaseFitness");
        StartCoroutine("DecreaseFitness");
    }

    public void FillSleepiness()
    {
        StopCoroutine("DecreaseSleepiness");
        stopSleepinessDrop = true;
        StartCoroutine("IncreaseSleepiness");
    }

    public void StopFillSleepiness()
    {
        stopSleepinessDrop = false;
        StopCoroutine("IncreaseSleepiness");
        StartCoroutine("DecreaseSleepiness");
    }

    /// <summary>
    /// Each pass waits happinessFillRate seconds, then adds one point, 0.01 of fill and 1
    /// experience, so going from 40 to 100 takes 60 passes. The overlay test runs before the wait,
    /// on the value before that pass adds its point.
    /// </summary>
    private IEnumerator IncreaseHappiness()
    {
        while ((stopHappinessDrop == true) && (happiness < 100))
        {
            // Once happiness has reached its limit, the red overlay animates to white and the Sad
            // flag is cleared. The color test keeps the animation from replaying on every pass
            // after the overlay turns white.
            if ((happiness >= limitForHappiness) && (fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white))
            {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");

                if (Gestures.Instance.animator.GetBool("Sad") == true)
                {
                    Gestures.Instance.animator.SetBool("Sad", false);
                }
            }

			yield return new WaitForSeconds(happinessFillRate);
            fillHappiness.fillAmount = fillHappiness.fillAmount + 0.01f;
            happiness++;

			UpdateExp (1);

            percentHappiness.text = (happiness.ToString()) + "%";
        }
    }

    /// <summary>
    /// Works like IncreaseHappiness but is paced by happinessFillRateInMiniGame and grants no
    /// experience.
    /// </summary>
    private IEnumerator IncreaseHappinessInMiniGame()
    {
        while ((stopHappinessDrop == true) && (happiness < 100))
        {
            if ((happiness >= limitForHappiness) && (fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white))
            {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");

                if (Gestures.Instance.animator.GetBool("Sad") == true)
                {
                    Gestures.Instance.animator.SetBool("Sad", false);
                }
            }

			yield return new WaitForSeconds(happinessFillRateInMiniGame);
            fillHappiness.fillAmount = fillHappiness.fillAmount + 0.01f;
            happiness++;

            percentHappiness.text = (happiness.ToString()) + "%";
        }
    }

    /// <summary>
    /// The same pattern for hunger, paced by hungerFillRate, with no experience and no Sad flag.
    /// </summary>
    private IEnumerator IncreaseHunger()
    {
        while ((stopHungerDrop == true) && (hunger < 100))
        {
            if ((hunger >= limitForHunger) && (fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white))
            {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

			yield return new WaitForSeconds(hungerFillRate);
            fillHunger.fillAmount = fillHunger.fillAmount + 0.01f;
            hunger++;

            percentHunger.text = (hunger.ToString()) + "%";
        }
    }

    /// <summary>
    /// Eating adds a fixed amount by food type (1: 10, 2: 20, 3: 40, 4: 25, 5: 45, 6: 90) and
    /// grants three times that type's price as experience. Any other type adds nothing but still
    /// pauses and restarts DecreaseHunger.
    /// </summary>
    public IEnumerator IncreaseHungerWithFoodType(int type)
    {
        // A full meter ends the coroutine at once, grants no experience and leaves DecreaseHunger
        // running.
        if ((hunger >= 100))
        {
            Debug.Log("ANIMACIJA KAD NECE JEDE VISE");
            yield return null;
        }

        else
        {
            StopCoroutine("DecreaseHunger");
            stopHungerDrop = true;

            int amount = 0;

            switch(type)
            {
                case 1:
                    amount = 10;
				UpdateExp(FoodManager.Instance.priceType1 * 3);
                    break;
                case 2:
                    amount = 20;
				UpdateExp(FoodManager.Instance.priceType2 * 3);
                    break;
                case 3:
                    amount = 40;
				UpdateExp(FoodManager.Instance.priceType3 * 3);
                    break;
                case 4:
                    amount = 25;
				UpdateExp(FoodManager.Instance.priceType1_specials * 3);
                    break;
                case 5:
                    amount = 45;
				UpdateExp(FoodManager.Instance.priceType2_specials * 3);
                    break;
                case 6:
                    amount = 90;
				UpdateExp(FoodManager.Instance.priceType3_specials * 3);
                    break;
            }

            // hunger takes its new value at once, capped at 100, while tempHunger moves the bar up
            // from the old value. Yielding Time.deltaTime, like any plain value, waits one frame,
            // so for example hunger 85 with type 3 becomes 100, not 125, and the bar rises over 15
            // frames.
            int tempHunger = hunger;
            hunger = hunger + amount;

            if (hunger > 100)
            {
                hunger = 100;
            }

            while (tempHunger < hunger)
            {
                if ((tempHunger >= limitForHunger) && (fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white))
                {
                    fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
                }

                tempHunger++;
                // The fill is set from tempHunger rather than added to, so it lands exactly at
                // 0.01 per point.
                fillHunger.fillAmount = 0.01f * tempHunger;
                percentHunger.text = (tempHunger.ToString()) + "%";
                yield return Time.deltaTime;
            }

            if (hunger > 100)
            {
                hunger = 100;
                percentHunger.text = "100%";
                fillHunger.fillAmount = 1.0f;
            }

            // DecreaseHunger is restarted by name, so a later StopCoroutine("DecreaseHunger") can
            // stop it again.
            stopHungerDrop = false;
            StartCoroutine("DecreaseHunger");
        }
    }

    private IEnumerator IncreaseFitness()
    {
        // The counter starts at 0 on each run. It reaches 20 at the start of the 21st pass, which
        // starts DecreaseHungerAffectedByFitness(6) unless satietyActive is set, and then fires
        // again on the 41st pass, the 61st, and so on.
        int fitnessSinceHungerDrop = 0;

        while ((stopFitnessDrop == true) && (fitness < 100))
        {

            if (fitnessSinceHungerDrop >= 20)
            {
                fitnessSinceHungerDrop = 0;

                if (satietyActive == false)
                {
                    StartCoroutine(DecreaseHungerAffectedByFitness(6));
                }
            }
            fitnessSinceHungerDrop++;

            if ((fitness >= limitForFitness) && (fillFitness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white))
            {
                fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

			yield return new WaitForSeconds(fitnessFillRate);
            fillFitness.fillAmount = fillFitness.fillAmount + 0.01f;
            fitness++;
            percentFitness.text = (fitness.ToString()) + "%";
			UpdateExp (1);
        }

        // Reaching 100 also sends the pet back to the default gym position. Leaving the loop below
        // 100 because the flag was cleared does not.
        if (fitness >= 100)
        {
            fitness = 100;
            percentFitness.text = "100%";
            fillFitness.fillAmount = 1.0f;
            Gestures.Instance.DefaultGymPosition();
        }

    }

    /// <summary>
    /// Paced by sleepinessFillRate, with 1 experience per point. FillSleepiness starts this
    /// coroutine, including when the light is switched off.
    /// </summary>
    private IEnumerator IncreaseSleepiness()
    {
        while ((stopSleepinessDrop == true) && (sleepiness < 100))
        {
            if ((sleepiness >= limitForSleepiness) && (fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white))
            {
                fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

			yield return new WaitForSeconds(sleepinessFillRate);
            fillSleepiness.fillAmount = fillSleepiness.fillAmount + 0.01f;
            sleepiness++;
			UpdateExp (1);
            percentSleepiness.text = (sleepiness.ToString()) + "%";
        }

        if (sleepiness > 100)
        {
            sleepiness = 100;
            percentSleepiness.text = "100%";
            fillSleepiness.fillAmount = 1.0f;
        }
    }

}

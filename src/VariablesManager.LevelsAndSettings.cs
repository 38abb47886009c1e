/*
 * Switches the view between the normal rooms and the recording room, animates experience gain and
 * level-ups, and runs the level-up, settings and gesture-tutorial popups. Opening the recording
 * room hides the stat buttons and shop and moves the camera and pet to preset positions. It leaves
 * lastActiveRoomID alone so that closing can re-enter the same room. Experience is added to
 * currentExp at once, and a coroutine then fills the bar over frames, calling UnlockItems at each
 * threshold it crosses; UnlockItems pays coins and shows the level-up popup. The popup's item
 * buttons lead to OpenUnlockedItem, which closes any open shop and opens the one holding that
 * item. These methods share currentLocationForEscapeButton, the camera's GestureBlocker and the
 * native ad holders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour
{
    /// <summary>
    /// Acts as a toggle: if the room is already open, this call closes it instead. On opening it
    /// sets parrotNoSounds and wardrobeEntered to true, and CloseRecordingRoom sets both back to
    /// false.
    /// </summary>
    public void OpenRecordingRoom()//settings flags true
    {
        if (!recordingRoomOpened)
        {
            CheckAndTurnOnLight();

            parrotNoSounds = true;

            wardrobeEntered = true;

            CheckThreadmillAndWeightStatus();

            // With gestures off, the pet is forced into the "IdleRecording" state.
            // CloseRecordingRoom puts it back into "Idle".
            Gestures.Instance.gesturesEnabled = false;
            Gestures.Instance.animator.Play("IdleRecording");

            recordingRoomOpened = true;

            transform.Find("RecordingRoom").gameObject.SetActive(true);

            // The camera and pet are moved to fixed recording-room positions. Their previous
            // positions are not stored; closing restores the view through the matching Enter
            // method.
            transformCamera.position = cameraPositionRecordingRoom;
            pet.position = petPositionRecordingRoom;

            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
            transform.Find("ButtonShop").gameObject.SetActive(false);
            transform.Find("Interface/Button1_Happiness").gameObject.SetActive(false);
            transform.Find("Interface/Button2_Hunger").gameObject.SetActive(false);
            transform.Find("Interface/Button3_Fitness").gameObject.SetActive(false);
            transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(false);
            transform.Find("Interface/Selector").gameObject.SetActive(false);

            // lastActiveRoomID is only read here, never changed. Room 2 hides the food arrows.
            // Room 4 hides the light and potion buttons and, when native ads apply, stops and
            // hides the sleeping-pet ad. CloseRecordingRoom reads the same ID to decide which room
            // to return to.
            if (lastActiveRoomID == 2)
            {
                FoodManager.Instance.arrowLeft.SetActive(false);
                FoodManager.Instance.arrowRight.SetActive(false);
            }
            else if (lastActiveRoomID == 4)
            {
                transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
                transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

                if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                {
                    //Native Ads part:
                    if (transform.Find("SleepingPetNativeAds").gameObject.activeSelf)
                    {
                        transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
                        transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                    }
                }
            }

            // The button icon is copied from a reference Image kept under RecordingRoom, so the
            // open and close icons live in the scene rather than in fields.
            btn_RecRoom.sprite = transform.Find("RecordingRoom/ButtonReferences/CloseRecRoom").GetComponent<Image>().sprite;

            SoundManager.Instance.Play_ButtonClick4();
            // Back navigation uses this location to know that the recording room is the current
            // screen.
            currentLocationForEscapeButton = location.RecordingRoom;

            // If a message cloud is showing above the pet, its animation is reset to the default
            // state.
            if (messageShown)
            {
                pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
            }

            // Set to 2 while the recording room is open and reset to -1 by CloseRecordingRoom.
            DefaultBanner.previousIndex = 2;

            // Calls checkPermissionAndRun on the current Android activity through Unity's JNI
            // wrappers. The using blocks release both Java references. Any exception, for example
            // when not running on Android, is caught and only logged, so the room still opens.
            try
            {
                using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("checkPermissionAndRun");
                    }
                }
            }
            catch
            {
                Debug.Log("Error Contacting Android - RequestPermission! ");
            }
        }
        else
            CloseRecordingRoom();
    }

    /// <summary>
    /// Reverses OpenRecordingRoom: it restores the flags, the "Idle" animation, the shop and stat
    /// buttons and the open-room icon, then re-enters the room that was active before.
    /// </summary>
    public void CloseRecordingRoom()
    {
        parrotNoSounds = false;
        wardrobeEntered = false;

        // This sets the Gestures component's enabled property. OpenRecordingRoom cleared a
        // different member, gesturesEnabled.
        Gestures.Instance.enabled = true;
        recordingRoomOpened = false;

        transform.Find("RecordingRoom").gameObject.SetActive(false);

        Gestures.Instance.animator.Play("Idle");

        SoundManager.Instance.Play_ButtonClick4();

        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("Interface/Button1_Happiness").gameObject.SetActive(true);
        transform.Find("Interface/Button2_Hunger").gameObject.SetActive(true);
        transform.Find("Interface/Button3_Fitness").gameObject.SetActive(true);
        transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(true);
        transform.Find("Interface/Selector").gameObject.SetActive(true);

        // Each case sets lastActiveRoomID to 0 and then calls that room's Enter method. Any value
        // outside 1–4, such as 0, matches no case, and no room is re-entered.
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
        }

        btn_RecRoom.sprite = transform.Find("RecordingRoom/ButtonReferences/OpenRecRoom").GetComponent<Image>().sprite;

        // The stat buttons were just reactivated, so their red overlays are applied again from the
        // current stat values.
        CheckInterfaceButtonsStatus();

        DefaultBanner.previousIndex = -1;
    }
    /// <summary>
    /// For each stat below its limit, plays the solid-red overlay animation. Stats at or above
    /// their limit are left as they are; nothing is cleared here.
    /// </summary>
    void CheckInterfaceButtonsStatus()
    {
        if (happiness < limitForHappiness)
        {
            fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        if (hunger < limitForHunger)
        {
            fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        if (fitness < limitForFitness)
        {
            fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        if (sleepiness < limitForSleepiness)
        {
            fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
    }

    /// <summary>
    /// Returns at once. The bar animation, level-ups and saving all happen later, inside the
    /// coroutine.
    /// </summary>
    public void UpdateExp(int amount)
    {
        StartCoroutine(IncreaseExp(amount));
    }
    IEnumerator IncreaseExp(int amount)
    {
        // The value before the gain is kept as the bar's starting point, while the real total is
        // updated at once.
        float tempCurrentExp = currentExp;
        currentExp += amount;

        //Check iN CASE pet is promoted multiple levels at once
        int NoOfLevels = 0;
        // A dry run on copies counts how many levels the gain crosses. Each new level L raises the
        // threshold by L*50. Example: level 1, exp 80, threshold 100, gain 150 gives exp 230. The
        // loop gives level 2, exp 130 and threshold 200, so it counts 1 level.
        int tempExpNeeded = expNeeded;
        int tempLevel = level;
        int tempCurrentExpPoints = currentExp;
        while (tempCurrentExpPoints >= tempExpNeeded)
        {
            tempLevel++;
            tempCurrentExpPoints -= tempExpNeeded;
            tempExpNeeded += tempLevel * 50;
            NoOfLevels++;
        }
        // Waits one frame before animating.
        yield return null;

        // No level crossed: the bar rises by one full bar per second (expNeeded * deltaTime each
        // frame). It then snaps to the exact ratio, because the last step overshoots.
        if (NoOfLevels == 0)
        {
            while (tempCurrentExp <= currentExp)
            {
                expFill.fillAmount = tempCurrentExp / expNeeded;
                tempCurrentExp += expNeeded * Time.deltaTime;

                yield return null;
            }

            expText.text = level.ToString();
            // The cast keeps int/int from truncating to 0 for any partial bar.
            expFill.fillAmount = (float)currentExp / expNeeded;

            //Save in PlayerPrefs normaly
            string levelParameters = level + "_" + currentExp + "_" + expNeeded;
            PlayerPrefs.SetString("AllForLevel", levelParameters);

            PlayerPrefs.Save();
        }
        else
        {
            // The outer loop runs once per counted level. The inner loop keeps crossing thresholds
            // for as long as exp remains, so a later outer pass may find tempCurrentExp already at
            // currentExp and only set the final fill.
            while (NoOfLevels > 0)
            {
                while (tempCurrentExp < currentExp)
                {
                    expFill.fillAmount = tempCurrentExp / expNeeded;
                    tempCurrentExp += expNeeded * Time.deltaTime;

                    // Crossing a threshold empties the bar, raises the level, carries the
                    // remainder, raises the threshold and saves. In the example, exp 130 carries
                    // over with threshold 200, and the bar then fills to 130/200 = 0.65.
                    if (tempCurrentExp >= expNeeded)
                    {
                        expFill.fillAmount = 0f;
                        tempCurrentExp = 0f;
                        level++;
                        currentExp -= expNeeded;

                        expNeeded += level * 50;
                        expText.text = level.ToString();

                        // Runs once per level gained, after level has been incremented, so the
                        // reward and popup use the new level.
                        UnlockItems();

                        //Save in PlayerPrefs normaly
                        string levelParameters = level + "_" + currentExp + "_" + expNeeded;
                        PlayerPrefs.SetString("AllForLevel", levelParameters);

                        PlayerPrefs.Save();
                    }

                    yield return null;
                }
                NoOfLevels--;
                expFill.fillAmount = (float)currentExp / expNeeded;
            }
        }
    }

    /// <summary>
    /// Prepares and shows the level-up popup: coins, level number, unlocked-item slots, sound,
    /// escape location and the popup's native ad.
    /// </summary>
    void UnlockItems()
    {
        Gestures.Instance.ReturnFoodInstant();

        // Reward grows with level, for example 50 + 4*5 = 70 coins at level 4.
        int moneyCount = 50 + level * 5;
        UpdateMoney(moneyCount); //set money (also includes refreshing money on screen)

        Transform newLevelHolder = transform.Find("NewLevelHolder");
        newLevelHolder.Find("AnimationHolder/LevelNumber/LevelText").GetComponent<Text>().text = level.ToString();
        newLevelHolder.Find("AnimationHolder/CoinsHolder/CoinsText").GetComponent<Text>().text = "+" + moneyCount.ToString();

        // unlockedItemsSoFar is read after these two calls and cleared at the end of this method,
        // so each popup counts only its own level's items.
        RoomsAndWardrobe.Instance.CheckAndUnlockItems(); //also includes RED indicator after unlock
        FoodManager.Instance.CheckAndUnlockItems();//also includes RED indicator after unlock

        // Zero items shows NoItems. One item hides slots 2 and 3, two items show slot 2 only, and
        // three or more show slots 2 and 3. Slot 1 is never toggled here.
        if (unlockedItemsSoFar > 0)
        {
            newLevelHolder.Find("AnimationHolder/NoItems").gameObject.SetActive(false);
            newLevelHolder.Find("AnimationHolder/Items").gameObject.SetActive(true);

            if (unlockedItemsSoFar < 2)
            {
                newLevelHolder.Find("AnimationHolder/Items/Item2").gameObject.SetActive(false);
                newLevelHolder.Find("AnimationHolder/Items/Item3").gameObject.SetActive(false);
            }
            else if (unlockedItemsSoFar < 3)
            {
                newLevelHolder.Find("AnimationHolder/Items/Item2").gameObject.SetActive(true);
                newLevelHolder.Find("AnimationHolder/Items/Item3").gameObject.SetActive(false);
            }
            else if (unlockedItemsSoFar > 2)
            {
                newLevelHolder.Find("AnimationHolder/Items/Item2").gameObject.SetActive(true);
                newLevelHolder.Find("AnimationHolder/Items/Item3").gameObject.SetActive(true);
            }
        }
        else
        {
            newLevelHolder.Find("AnimationHolder/Items").gameObject.SetActive(false);
            newLevelHolder.Find("AnimationHolder/NoItems").gameObject.SetActive(true);
        }

        // GestureBlocker stays active until CloseNewLevelPopup or OpenUnlockedItemWithDelay turns
        // it off.
        newLevelHolder.gameObject.SetActive(true);
        newLevelHolder.GetComponent<Animator>().Play("PopupLevelUpArrival");
        transformCamera.Find("GestureBlocker").gameObject.SetActive(true);

        unlockedItemsSoFar = 0;

        //Play level up sound
        SoundManager.Instance.Play_LevelUp();

        // The screen behind the popup is remembered so back navigation can return to it.
        previousLocationForEscapeButton = currentLocationForEscapeButton;
        currentLocationForEscapeButton = location.LevelUpPopup;

        // The sleeping-pet ad is stopped and hidden before the popup's own ad loads, so only one
        // of these two holders is loading at a time.
        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
        {
            //Native Ads part:
            if (transform.Find("SleepingPetNativeAds").gameObject.activeSelf)
            {
                transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
                transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
            }

            transform.Find("NewLevelHolder/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
        }

        // Reports the new level as a string under "LevelUp Events".
        GlobalVariables.FlurryEvent("LevelUp Events", "Level", level.ToString());
    }
    /// <summary>
    /// Closes the popup with its departing animation. When native ads apply, it cancels the popup
    /// ad and restores the sleeping-pet ad only if the pet sleeps and no unlocked item was opened.
    /// </summary>
    public void CloseNewLevelPopup()
    {
        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
        {
            transform.Find("NewLevelHolder/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();

            Debug.Log("PET IZ SLEEPING: " + GlobalVariables.petIsSleeping + ", room ID: " + lastActiveRoomID);
            if (GlobalVariables.petIsSleeping && !unlockedItemOpened)
            {
                transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
                transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
            }

            // The flag set by OpenUnlockedItem suppresses the sleeping-pet ad for a single close
            // and is cleared here.
            if (unlockedItemOpened == true)
            {
                unlockedItemOpened = false;
            }
        }

        transform.Find("NewLevelHolder").GetComponent<Animator>().Play("PopupLevelUpDeparting");
        SoundManager.Instance.Play_ButtonClick4();
        transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

        // Only on reaching level 2: sets treasureRewardCheck to 1 and queries video reward
        // availability with the argument 5.
        if (level == 2)
        {
            treasureRewardCheck = 1;
            ZenvirixCMS.Instance.IsVideoRewardAvailable(5);
        }
    }
    /// <summary>
    /// button must be 1, 2 or 3 to pick one of the three stored items. The flag is set at once,
    /// before the delayed coroutine runs.
    /// </summary>
    public void OpenUnlockedItem(int button)
    {
        unlockedItemOpened = true;
        StartCoroutine(OpenUnlockedItemWithDelay(button));
    }
    IEnumerator OpenUnlockedItemWithDelay(int button)
    {
        // Waits 0.25 seconds before switching screens.
        yield return new WaitForSeconds(0.25f);

        //avoid merging wardrobe shop and jewells
        if (transform.Find("GameRoom").gameObject.activeSelf)
        {
            CloseMiniGamesRoom();
        }

        int selectedID = 0;
        string selectedCategory = string.Empty;

        // Any other button value leaves the category empty. That matches no case below, so the
        // method only refreshes counters and closes the popup.
        if (button == 1)
        {
            selectedID = unlockedItemID1;
            selectedCategory = categoryID1;
        }
        else if (button == 2)
        {
            selectedID = unlockedItemID2;
            selectedCategory = categoryID2;
        }
        else if (button == 3)
        {
            selectedID = unlockedItemID3;
            selectedCategory = categoryID3;
        }

        //close rooms if open :)
        if (transform.Find("LivingRoomShop").gameObject.activeSelf)
        {
            CloseLivingRoomShop();
        }
        else if (transform.Find("KitchenShop").gameObject.activeSelf)
        {
            CloseKitchenShop();
        }
        else if (transform.Find("FitnessShop").gameObject.activeSelf)
        {
            CloseFitnessShop();
        }
        else if (transform.Find("BedroomShop").gameObject.activeSelf)
        {
            CloseBedroomShop();
        }
        else if (transform.Find("WardrobeShop").gameObject.activeSelf)
        {
            CloseWardrobeShop();
        }
        else if (transform.Find("ParrotShop").gameObject.activeSelf)
        {
            CloseParrotShop();
        }            

        //Open shop and present item
        switch(selectedCategory)
        {
            case "Chairs":
                OpenLivingRoomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(0);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Carpets":
                OpenLivingRoomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(1);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "WallAccessories":
                OpenLivingRoomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(2);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "LivingRoomWallPatterns":
                OpenLivingRoomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(3);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "TV":
                OpenLivingRoomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(19);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "FoodTray":
                OpenKitchenShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(4);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Fridge":
                OpenKitchenShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(5);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "TableCloth":
                OpenKitchenShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(6);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "KitchenWallPatterns":
                OpenKitchenShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(7);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Equipment":
                OpenFitnessShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(8);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Weights":
                OpenFitnessShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(9);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "FitnessWallPatterns":
                OpenFitnessShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(10);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Lamps":
                OpenBedroomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(11);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Shelves":
                OpenBedroomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(12);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "BedSheets":
                OpenBedroomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(13);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "BedroomWallPatterns":
                OpenBedroomShop();
                RoomsAndWardrobe.Instance.OpenItemCategory(14);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Skin":
                Gestures.Instance.gesturesEnabled = false;
                OpenWardrobe();
                RoomsAndWardrobe.Instance.OpenItemCategory(15);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Eyes":
                Gestures.Instance.gesturesEnabled = false;
                OpenWardrobe();
                RoomsAndWardrobe.Instance.OpenItemCategory(16);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Clothes":
                Gestures.Instance.gesturesEnabled = false;
                OpenWardrobe();
                RoomsAndWardrobe.Instance.OpenItemCategory(17);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Head":
                Gestures.Instance.gesturesEnabled = false;
                OpenWardrobe();
                RoomsAndWardrobe.Instance.OpenItemCategory(18);
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory(1);
                break;
            case "Parrot":
                OpenParrotShop();
                RoomsAndWardrobe.Instance.OpenParrotsShop();
                RoomsAndWardrobe.Instance.tempIndex = selectedID - 1;
                RoomsAndWardrobe.Instance.NextInCategory_Parrots(1);
                break;
            case "Fast Food":
                OpenFoodShop();
                FoodManager.Instance.OpenFastFood();
                break;
            case "Bagels":
                OpenFoodShop();
                FoodManager.Instance.OpenBagels();
                break;
            case "Fruits":
                OpenFoodShop();
                FoodManager.Instance.OpenFruits();
                break;
            case "Vegetables":
                OpenFoodShop();
                FoodManager.Instance.OpenVegetables();
                break;
            case "Desserts":
                OpenFoodShop();
                FoodManager.Instance.OpenDesserts();
                break;
            case "Drinks":
                OpenFoodShop();
                FoodManager.Instance.OpenDrinks();
                break;
            case "Specials":
                OpenFoodShop();
                FoodManager.Instance.OpenSpecials();
                break;
        }
        // Unseen-item counters are refreshed for all six shops after the item is presented.
        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_LR();
        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_KI();
        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_FI();
        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_BE();
        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_PA();

        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
        {
            transform.Find("NewLevelHolder/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
        }

        // Unlike CloseNewLevelPopup, the popup is deactivated at once, with no departing
        // animation, and the gesture blocker is released.
        transform.Find("NewLevelHolder").gameObject.SetActive(false);
        SoundManager.Instance.Play_ButtonClick4();
        transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
    }

    //lesson learned - NEVER check condition in every frame - this checks conditions when conditions are necessary... :)
    public void CheckConditions()
    {
        // Schedules one check after checkConditionDelayTime seconds. Each call adds another
        // pending check; a check that triggers a need animation cancels every pending one.
        Invoke("CheckForConditionsWithDelay", checkConditionDelayTime);
    }
    void CheckForConditionsWithDelay()
    {
        // Acts only while base layer 0 is in Idle or Sad and the pet is neither following controls
        // nor being neck-dragged; otherwise nothing happens.
        if (Gestures.Instance.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle") || Gestures.Instance.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Sad"))
        {
            if (Gestures.Instance.petFollowControls == false && Gestures.Instance.initiateNeckDrag == false)
            {
                // Hunger has priority. If the pet is both hungry and sleepy, Random.Range(0, 100)
                // gives 0–99, so values 70–99 (30%) choose Sleepy and values 0–69 (70%) choose
                // Hungry.
                if (hunger < limitForHunger)
                {
                    if (sleepiness < limitForSleepiness)
                    {
                        int randomCrying = Random.Range(0, 100);
                        if (randomCrying >= 70)
                        {
                            Gestures.Instance.animator.SetTrigger("Sleepy");
                            CancelInvoke("CheckForConditionsWithDelay");
                        }
                        else
                        {
                            Gestures.Instance.animator.SetTrigger("Hungry");
                            CancelInvoke("CheckForConditionsWithDelay");
                        }
                    }
                    else
                    {
                        Gestures.Instance.animator.SetTrigger("Hungry");
                        CancelInvoke("CheckForConditionsWithDelay");
                    }
                }
                else if (sleepiness < limitForSleepiness)
                {
                    Gestures.Instance.animator.SetTrigger("Sleepy");
                    CancelInvoke("CheckForConditionsWithDelay");
                }
                else if (fitness < limitForFitness)
                {
                    Gestures.Instance.animator.SetTrigger("NeedExercise");
                    CancelInvoke("CheckForConditionsWithDelay");
                    Gestures.Instance.NoTickle();
                }
            }
        }
    }

    /// <summary>
    /// type 1 opens settings; any other value closes them.
    /// </summary>
    public void OpenSettings(int type)
    {
        if (type == 1)//open
        {
            // The screen behind settings is recorded for back navigation.
            previousLocationForEscapeButton = currentLocationForEscapeButton;
            currentLocationForEscapeButton = location.Settings;
            transform.Find("Settings").gameObject.SetActive(true);
            transformCamera.Find("GestureBlocker").gameObject.SetActive(true);
            transform.Find("Interface/Level/Text").gameObject.SetActive(false);
            transform.Find("Settings/AnimationHolder/ButtonExitSettings").gameObject.SetActive(true);
            SoundManager.Instance.Play_ButtonClick4();
            // The sleeping-pet ad is hidden while settings are open and toggled back on when they
            // close.
            ToggleSleepingPetNativeAd(false);
        }
        else//close
        {
            // Closing plays the departing animation instead of deactivating the Settings object
            // here.
            transform.Find("Settings").GetComponent<Animator>().Play("SettingsDeparting");
            transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
            transform.Find("Interface/Level/Text").gameObject.SetActive(true);
            transform.Find("Settings/AnimationHolder/ButtonExitSettings").gameObject.SetActive(false);
            SoundManager.Instance.Play_ButtonClick4();
            ToggleSleepingPetNativeAd(true);
        }
    }

    /// <summary>
    /// true disables the living-room console's collider and shows SpecialAnimationsBlocker; false
    /// reverses both.
    /// </summary>
    public void BlockOrUnblockCanvasButtons(bool condition)
    {
        livingRoom.Find("Console").GetComponent<Collider>().enabled = !condition;
        transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(condition);
    }

    public void EnableDisableSleepParticle(bool setting)
    {
        // Turning on starts snoring and shows the particle on every call, with no check of the
        // current state.
        if (setting == true)
        {
            SoundManager.Instance.Play_PetSnoring();
            sleepParticle.SetActive(setting);
        }
        else
        {
            // Turning off acts only when the particle is active, so snoring is stopped only if
            // sleep was showing.
            if (sleepParticle.activeSelf)
            {
                SoundManager.Instance.Stop_PetSnoring();
                sleepParticle.SetActive(setting);

                //Parrot if pet is sleeping
                if (activeParrot && activeParrot.transform.childCount > 0)
                {
                    activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
                }
            }
        }
    }

    public void Settings_ChangePetName()
    {
        SoundManager.Instance.Play_ButtonClick4();
        // Opens the keyboard prefilled with petName, using NamePhonePad, no autocorrection,
        // multiline on, non-secure and non-alert, with a placeholder prompt. The handle is stored
        // in keyboard for WaitForKeyboard.
        keyboard = TouchScreenKeyboard.Open(petName, TouchScreenKeyboardType.NamePhonePad,  false,  true, false, false, "Name your pet");
        StartCoroutine(WaitForKeyboard());
    }

    public void Settings_SoundOnOff()
    {
        // soundOn toggles between 1 and 0. The click sound plays only on the ON path, after
        // soundOn is set to 1.
        if (SoundManager.soundOn == 1)//turn OFF
        {
            SoundManager.soundOn = 0;
            transform.Find("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image>().enabled = false;
        }
        else//turn ON
        {
            SoundManager.soundOn = 1;
            SoundManager.Instance.Play_ButtonClick4();
            transform.Find("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image>().enabled = true;
        }

        //save data for sounds
        PlayerPrefs.SetInt("SoundOn", SoundManager.soundOn);
        PlayerPrefs.Save();
    }

    public void Settings_MusicInMiniGames()
    {
        // musicOn toggles between 1 and 0, and the click plays in both cases. The value is saved
        // under "MusicOn".
        if (SoundManager.musicOn == 1)//turn OFF
        {
            SoundManager.musicOn = 0;
            transform.Find("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image>().enabled = false;
        }
        else//turn ON
        {
            SoundManager.musicOn = 1;
            transform.Find("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image>().enabled = true;
        }
        SoundManager.Instance.Play_ButtonClick4();

        //save data for sounds
        PlayerPrefs.SetInt("MusicOn", SoundManager.musicOn);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Starts the gesture tutorial from its first gesture, petting.
    /// </summary>
    public void Settings_OpenGesturesTutorial()
    {
        currentLocationForEscapeButton = location.GesturesTutorial;
        SoundManager.Instance.Play_ButtonClick4();
        // If the tutorial was left on another gesture, gestureScreen is hidden and the cuddle
        // holder is shown again before the reset.
        if (gesturesTutorialIndex != 1)
        {
            gestureScreen.gameObject.SetActive(false);
            transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder").gameObject.SetActive(true);
        }

        //First Gesture = petting
        gesturesTutorialIndex = 1;
        transform.Find("PopUpTutorialGestures").gameObject.SetActive(true);
        transform.Find("PopUpTutorialGestures").GetComponent<Animator>().Play("PopupArriving");
        transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder").GetComponent<Animator>().Play("TutorialGestureFromLeft");
        // The hand animation restarts from normalized time 0 on layer 0, so reopening the tutorial
        // always replays it from the start.
        transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder/AnimationHolder").GetComponent<Animator>().Play("TutorialCuddleHand", 0, 0f);
    }

    /// <summary>
    /// Only plays the departing animation; the popup object is not deactivated in this method.
    /// </summary>
    public void Settings_CloseGesturesTutorial()
    {
        SoundManager.Instance.Play_ButtonClick4();
        transform.Find("PopUpTutorialGestures").GetComponent<Animator>().Play("PopupDeparting");
    }
}

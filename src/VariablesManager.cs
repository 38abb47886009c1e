/*
 * Handles the back and banner-close actions, drains the pet's meters over time and moves the view
 * between rooms. The close actions read currentLocationForEscapeButton, close the matching screen,
 * and then set that field to Default, to previousLocationForEscapeButton or to the screen
 * underneath. The banner variant repeats this until it reaches Default. Each meter is an integer
 * percentage shown twice: as an Image fill that drops 0.01 per point and as a text label. Its own
 * coroutine removes one point per drop-rate interval. Room entry uses lastActiveRoomID to undo the
 * previous room's state, then places camera, pet and parrot, and defers the neck position to end
 * of frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using AdUnionPlugin;


public partial class VariablesManager : MonoBehaviour
{
    /// <summary>
    /// Closes one layer of UI for the back button, chosen by currentLocationForEscapeButton. Some
    /// cases set the field to Default, some restore previousLocationForEscapeButton, and some name
    /// the screen that lies underneath. The GameRoom, GetCoins, GameRoomFromGetCoins and food shop
    /// cases leave the field as it is here.
    /// </summary>
    public void CloseLocation()
    {
        switch (currentLocationForEscapeButton)
        {
            // At Default there is nothing left to close, so the back button calls
            // ShowExitInterstitial with 7 instead.
            case location.Default:
            ZenvirixCMS.Instance.ShowExitInterstitial(7);
            break;

            // The categories panel is closed by calling OpenShopCategories, and the back state
            // then returns to Default.
            case location.ShopCategories:
            OpenShopCategories();
            currentLocationForEscapeButton = location.Default;
            break;

            // Settings is closed by calling OpenSettings(0). The back state goes back to whatever
            // was recorded before settings opened, or to Default where a level-up popup over
            // settings recorded Settings there.
            case location.Settings:
            OpenSettings(0);
            currentLocationForEscapeButton = previousLocationForEscapeButton != location.Settings ? previousLocationForEscapeButton : location.Default;
            break;

            case location.RecordingRoom:
            CloseRecordingRoom();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.GameRoom:
            CloseMiniGamesRoom();
            break;

            case location.GetCoins:
            transform.Find("GetCoins").GetComponent<GetCoins>().CloseGetCoins();
            break;

            // All four food shop screens close the whole food shop in one call, not one step at a
            // time.
            case location.FoodCategories:
            FoodManager.Instance.CloseFoodShop();
            break;

            case location.BuyFood:
            FoodManager.Instance.CloseFoodShop();
            break;

            case location.MakeYourOwnFood:
            FoodManager.Instance.CloseFoodShop();
            break;

            case location.GrowFood:
            FoodManager.Instance.CloseFoodShop();
            break;

            case location.LivingRoomShop:
            CloseLivingRoomShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.KitchenShop:
            CloseKitchenShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.FitnessShop:
            CloseFitnessShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.BedroomShop:
            CloseBedroomShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.Wardrobe:
            CloseWardrobeShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.ParrotsShop:
            CloseParrotShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.OfferWall:
            ClosePopup("PopUpCrossPromotionOfferWall");
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            // The no-energy popup is shown over the game room, so the back state returns to
            // GameRoom rather than Default.
            case location.InsufficientEnergyPopup:
            CloseNoEnergyPopup();
            currentLocationForEscapeButton = location.GameRoom;
            break;

            case location.LevelUpPopup:
            CloseNewLevelPopup();
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            // The gestures tutorial is opened from settings, so closing it leaves settings as the
            // current back target.
            case location.GesturesTutorial:
            Settings_CloseGesturesTutorial();
            currentLocationForEscapeButton = location.Settings;
            break;

            // The food tutorial sits over the make-your-own-food screen, which becomes the back
            // target again.
            case location.MakeFoodTutorial:
            FoodManager.Instance.CloseTutorialMakeYourOwnFood();
            currentLocationForEscapeButton = location.MakeYourOwnFood;
            break;

            // After the locked-item popup closes, the back state becomes the first shop found
            // still active, checked in this fixed order. If no listed shop is active, the field
            // stays LockedItemPopup.
            case location.LockedItemPopup:
            RoomsAndWardrobe.Instance.CloseLockedItemPopup();

            if (transform.Find("LivingRoomShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.LivingRoomShop;
            }
            else if (transform.Find("KitchenShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.KitchenShop;
            }
            else if (transform.Find("FitnessShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.FitnessShop;
            }
            else if (transform.Find("BedroomShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.BedroomShop;
            }
            else if (transform.Find("WardrobeShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.Wardrobe;
            }
            else if (transform.Find("ParrotShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.ParrotsShop;
            }
            break;

            case location.Interstitial:
            ClosePopup("PopUpInterstitial");
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            case location.Rate:
            ClosePopup("PopUpRate");
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            case location.GameRoomFromGetCoins:
            CloseMiniGamesRoom();
            break;
        }
    }

    /// <summary>
    /// Does the same work as CloseLocation, then calls itself until currentLocationForEscapeButton
    /// is Default, so one banner tap closes every stacked layer. Example: Settings opened over
    /// ShopCategories. The first pass closes settings and restores ShopCategories, the second
    /// closes the categories and sets Default. Recursion only ends when each pass moves the field
    /// toward Default. Default itself has no case here, so a call made already at Default goes
    /// straight to the final cleanup.
    /// </summary>
    public void CloseLocationFromBanner()
    {
        switch (currentLocationForEscapeButton)
        {
            case location.ShopCategories:
            OpenShopCategories();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.Settings:
            OpenSettings(0);
            currentLocationForEscapeButton = previousLocationForEscapeButton != location.Settings ? previousLocationForEscapeButton : location.Default;
            break;

            case location.RecordingRoom:
            CloseRecordingRoom();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.GameRoom:
            CloseMiniGamesRoom();
            break;

            case location.GetCoins:
            transform.Find("GetCoins").GetComponent<GetCoins>().CloseGetCoins();
            break;

            case location.FoodCategories:
            FoodManager.Instance.CloseFoodShop();
            break;

            case location.BuyFood:
            FoodManager.Instance.CloseFoodShop();
            break;

            // Unlike the back button, the make-your-own and grow screens first set ShopLocation to
            // 5 or 6 before closing the food shop.
            case location.MakeYourOwnFood:
            FoodManager.Instance.ShopLocation = 5;
            FoodManager.Instance.CloseFoodShop();
            break;

            case location.GrowFood:
            FoodManager.Instance.ShopLocation = 6;
            FoodManager.Instance.CloseFoodShop();
            // Clearing previousIndex to -1 here means the cleanup switch at the end takes its
            // default branch for this path.
            DefaultBanner.previousIndex = -1;
            break;

            case location.LivingRoomShop:
            CloseLivingRoomShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.KitchenShop:
            CloseKitchenShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.FitnessShop:
            CloseFitnessShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.BedroomShop:
            CloseBedroomShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.Wardrobe:
            CloseWardrobeShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.ParrotsShop:
            CloseParrotShop();
            currentLocationForEscapeButton = location.Default;
            break;

            case location.OfferWall:
            ClosePopup("PopUpCrossPromotionOfferWall");
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            case location.InsufficientEnergyPopup:
            CloseNoEnergyPopup();
            // Also deactivates the InsufficientEnergy object under GameRoom directly, which the
            // back-button path does not do.
            transform.Find("GameRoom/InsufficientEnergy").gameObject.SetActive(false);
            currentLocationForEscapeButton = location.GameRoom;
            break;

            case location.LevelUpPopup:
            CloseNewLevelPopup();
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            case location.GesturesTutorial:
            Settings_CloseGesturesTutorial();
            currentLocationForEscapeButton = location.Settings;
            break;

            case location.MakeFoodTutorial:
            FoodManager.Instance.CloseTutorialMakeYourOwnFood();
            currentLocationForEscapeButton = location.MakeYourOwnFood;
            break;

            case location.LockedItemPopup:
            RoomsAndWardrobe.Instance.CloseLockedItemPopup();

            // Besides closing the popup, the banner path also calls TurnOffLockedItemPopup before
            // working out which shop is still open.
            RoomsAndWardrobe.Instance.TurnOffLockedItemPopup();

            if (transform.Find("LivingRoomShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.LivingRoomShop;
            }
            else if (transform.Find("KitchenShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.KitchenShop;
            }
            else if (transform.Find("FitnessShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.FitnessShop;
            }
            else if (transform.Find("BedroomShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.BedroomShop;
            }
            else if (transform.Find("WardrobeShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.Wardrobe;
            }
            else if (transform.Find("ParrotShop").gameObject.activeSelf)
            {
                currentLocationForEscapeButton = location.ParrotsShop;
            }
            break;

            case location.Interstitial:
            ClosePopup("PopUpInterstitial");
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            case location.Rate:
            ClosePopup("PopUpRate");
            currentLocationForEscapeButton = previousLocationForEscapeButton;
            break;

            case location.GameRoomFromGetCoins:
            CloseMiniGamesRoom();
            break;
        }

        // The field is not Default yet, so another pass is needed to close the next layer down.
        if (currentLocationForEscapeButton != location.Default)
        {
            CloseLocationFromBanner();
        }
        else
        {
            // All stacked layers are now closed. The game room is hidden if still visible, then
            // DefaultBanner.previousIndex picks one more screen to close.
            if (transform.Find("GameRoom").gameObject.activeSelf)
            {
                transform.Find("GameRoom").gameObject.SetActive(false);
            }

            // 0 and 3 close the food shop, 1 the wardrobe shop, and 2 the recording room. Only 0
            // resets previousIndex to -1. Both 0 and every unlisted value, -1 included, zero
            // cooldownForGrowFoodInstant.
            switch (DefaultBanner.previousIndex)
            {
                case 0:
                FoodManager.Instance.CloseFoodShop();
                DefaultBanner.previousIndex = -1;
                FoodManager.Instance.cooldownForGrowFoodInstant = 0f;
                break;

                case 1:
                CloseWardrobeShop();
                break;

                case 2:
                CloseRecordingRoom();
                break;

                case 3:
                FoodManager.Instance.CloseFoodShop();
                break;

                default:
                FoodManager.Instance.cooldownForGrowFoodInstant = 0f;
                break;
            }
        }
    }

    /// <summary>
    /// Restarts the sleeping animation from its first frame on layer 0. The animator lives on the
    /// first child of the first child of activeParrot. The childCount guard checks only the first
    /// level, so the grandchild must exist whenever a child does.
    /// </summary>
    void ParrotSleepingOnStart()
    {
        if (activeParrot.activeSelf && activeParrot.transform.childCount > 0)
        {
            activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotSleeping", 0, 0f);
        }
    }

    /// <summary>
    /// Drains happiness one point per happinessDropRate seconds until it reaches 0 or
    /// stopHappinessDrop is set. Example: starting at 50 with a rate of 30, it reaches 0 after 1500
    /// seconds. The stop flag is checked only before each wait, so a point set to stop mid-wait
    /// still loses one more point.
    /// </summary>
    IEnumerator DecreaseHappiness()
    {
        while (!stopHappinessDrop && happiness > 0)
        {
            // The warning uses the value from before this tick's decrement.
            if (happiness < limitForHappiness)
            {
                // The red overlay animation starts only while the overlay is still white, so it
                // fires once per warning instead of on every tick.
                if (fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                    fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");

                // Below the limit the pet's Sad animator flag is also raised. This coroutine never
                // lowers it.
                if (!Gestures.Instance.animator.GetBool("Sad"))
                    Gestures.Instance.animator.SetBool("Sad", true);
            }

            yield return new WaitForSeconds(happinessDropRate);

            // The fill assumes 100 points equal a full bar, so each point removes 0.01 of fill.
            fillHappiness.fillAmount -= 0.01f;
            happiness--;
            percentHappiness.text = happiness.ToString() + "%";
        }

        // The loop never runs for a value of 0 or below. A value that arrives negative is clamped
        // to 0 here and the label is refreshed.
        if (happiness < 0)
        {
            happiness = 0;
            percentHappiness.text = happiness.ToString() + "%";
        }

    }

    /// <summary>
    /// Same drain as happiness, for hunger with its own rate, limit and stop flag. No animator flag
    /// is set for hunger.
    /// </summary>
    IEnumerator DecreaseHunger()
    {
        while (!stopHungerDrop && hunger > 0)
        {
            if (hunger < limitForHunger)
            {
                if (fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                    fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
            }

            yield return new WaitForSeconds(hungerDropRate);

            fillHunger.fillAmount -= 0.01f;
            hunger--;
            percentHunger.text = hunger.ToString() + "%";
        }

        // This clamp matters after DecreaseHungerAffectedByFitness, which can push hunger below 0.
        if (hunger < 0)
        {
            hunger = 0;
            percentHunger.text = hunger.ToString() + "%";
        }

    }

    /// <summary>
    /// Removes amount hunger points at once and animates the bar down one point per frame.
    /// DecreaseHunger is stopped during this and restarted afterward. StopCoroutine by name only
    /// stops a coroutine started by name, which the restart at the end does. Example: hunger 40,
    /// amount 10. The field becomes 30 at once, and over ten frames the label shows 39% down to
    /// 30%.
    /// </summary>
    IEnumerator DecreaseHungerAffectedByFitness(int amount)
    {
        StopCoroutine("DecreaseHunger");
        int tempHunger = hunger;
        // The field changes before the animation, so other code reads the new value at once.
        // Example: hunger 5, amount 10 gives -5, and the label counts down to -5%. The restarted
        // DecreaseHunger then skips its loop and clamps to 0.
        hunger = hunger - amount;

        while (tempHunger > hunger)
        {
            // The warning check uses the displayed value, so the overlay can turn red partway
            // through the animation.
            if (tempHunger < limitForHunger)
            {
                if (fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                    fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
            }

            tempHunger--;
            // The fill is set from the displayed value, not decremented, so bar and label stay
            // matched whatever the bar showed before.
            fillHunger.fillAmount = 0.01f * tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";

            // Yielding any ordinary value, here a float, makes Unity resume the coroutine on the
            // next frame.
            yield return Time.deltaTime;
        }

        // Restarted by name so a later StopCoroutine("DecreaseHunger") can stop it.
        StartCoroutine("DecreaseHunger");
    }

    /// <summary>
    /// Same drain for fitness, using fitnessDropRate, limitForFitness and stopFitnessDrop.
    /// </summary>
    IEnumerator DecreaseFitness()
    {
        while (!stopFitnessDrop && fitness > 0)
        {
            if (fitness < limitForFitness)
            {
                if (fillFitness.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                    fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
            }

            yield return new WaitForSeconds(fitnessDropRate);

            fillFitness.fillAmount -= 0.01f;
            fitness--;
            percentFitness.text = fitness.ToString() + "%";
        }

        if (fitness < 0)
        {
            fitness = 0;
            percentFitness.text = fitness.ToString() + "%";
        }

    }

    /// <summary>
    /// Same drain for sleepiness, using sleepinessDropRate, limitForSleepiness and
    /// stopSleepinessDrop.
    /// </summary>
    IEnumerator DecreaseSleepiness()
    {
        while (!stopSleepinessDrop && sleepiness > 0)
        {
            if (sleepiness < limitForSleepiness)
            {
                if (fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                    fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
            }

            yield return new WaitForSeconds(sleepinessDropRate);

            fillSleepiness.fillAmount -= 0.01f;
            sleepiness--;
            percentSleepiness.text = sleepiness.ToString() + "%";
        }

        if (sleepiness < 0)
        {
            sleepiness = 0;
            percentSleepiness.text = sleepiness.ToString() + "%";
        }

    }

    /// <summary>
    /// A generic drain that works only on its own arguments. value and stopParameter are copies, so
    /// the countdown updates only the given bar and label, never a meter field, and later changes
    /// to a stop flag do not reach it. Whichever meter is passed, it compares against
    /// limitForHappiness. It plays the overlay animation on every low tick, with no colour check.
    /// </summary>
    IEnumerator DecreaseParameter(Image parameter, Text valueText, int value, float droprate, bool stopParameter)
    {
        while (!stopParameter && value > 0)
        {
            if (value < limitForHappiness)
            {
                parameter.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
            }

            yield return new WaitForSeconds(droprate);

            parameter.fillAmount -= 0.01f;
            value--;
            valueText.text = value.ToString() + "%";
        }

        if (value < 0)
        {
            value = 0;
            valueText.text = value.ToString() + "%";
        }
    }

    /// <summary>
    /// When lightON is 0, restores the lit look: Idle animation, light-on button image, camera Dark
    /// overlay hidden and sleep particles off. It leaves lightON and the sleepiness fill untouched,
    /// unlike the room-entry code.
    /// </summary>
    void CheckAndTurnOnLight()
    {
        if (lightON == 0)
        {
            Gestures.Instance.animator.Play("Idle");
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
            Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
            EnableDisableSleepParticle(false);
        }
    }

    /// <summary>
    /// Waits until the end of the current frame before reading positions, so an immediate caller
    /// such as the room-entry methods has already moved the pet. Room IDs 1 to 5 use the stored
    /// per-room neck positions. Any other ID reads the neck transform's position at that moment.
    /// </summary>
    public IEnumerator GetNeckPosWithDelay(int roomID)
    {
        yield return new WaitForEndOfFrame();

        switch(roomID)
        {
            case 1:
            Gestures.Instance.tempNeckPosition = neckPositionLivingRoom;
            break;

            case 2:
            Gestures.Instance.tempNeckPosition = neckPositionKitchen;
            break;

            case 3:
            Gestures.Instance.tempNeckPosition = neckPositionFitness;
            break;

            case 4:
            Gestures.Instance.tempNeckPosition = neckPositionBedroom;
            break;

            case 5:
            Gestures.Instance.tempNeckPosition = neckPositionWardrobe;
            break;

            default:
            Gestures.Instance.tempNeckPosition = Gestures.Instance.neck.transform.position;
            break;
        }

        // The chosen neck height also becomes the lowest point the neck may go.
        Gestures.Instance.bottomNeckLimit = Gestures.Instance.tempNeckPosition.y;
    }

    /// <summary>
    /// Switches to room 1. Nothing happens if room 1 is already active. Before the first tutorial
    /// stage is finished, the living room tutorial opens instead.
    /// </summary>
    public void EnterLivingRoom()
    {
        if(lastActiveRoomID != 1)
        {
            if (tutorialFinished >= 1)
            {
                //Room Specific actions
                #region Leaving Room Specific Actions
                if (lastActiveRoomID == 4 || lastActiveRoomID == 0)
                {
                    transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
                    transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

                    // If the light was off, the pet is woken. The flags and sleeping visuals are
                    // reset, sleepiness filling stops, and the parrot goes back to its idle
                    // animation.
                    if (lightON == 0)
                    {
                        Gestures.Instance.animator.Play("Idle");
                        lightON = 1;
                        GlobalVariables.petIsSleeping = false;

                        // The native ad panel exists only while ads are allowed and not removed by
                        // purchase. Its loading is cancelled before it is hidden.
                        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                        {
                            transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
                            transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                        }


                        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
                        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
                        Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
                        if (!PlayerPrefs.HasKey("InsomniaActive"))
                            StopFillSleepiness();
                        EnableDisableSleepParticle(false);

                        if (activeParrot.activeSelf)
                        {
                            activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
                        }
                    }

                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
                }
                else if (lastActiveRoomID == 2 || lastActiveRoomID == 0)
                {
                    // Coming from room 2, the food browsing arrows are hidden because they belong
                    // to the kitchen.
                    FoodManager.Instance.arrowLeft.SetActive(false);
                    FoodManager.Instance.arrowRight.SetActive(false);
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
                }
                else if (lastActiveRoomID == 3 || lastActiveRoomID == 0)
                {
                    CheckThreadmillAndWeightStatus();
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
                }

                // Makes sure the room-specific button background is visible whichever branch ran,
                // including when none did.
                if (!transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf)
                {
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
                }
                #endregion

                // Resets a showing message cloud to its default animation so it does not carry
                // over between rooms.
                if (messageShown)
                {
                    pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
                }

                Gestures.Instance.animator.Play("Idle", 0, 0);
                Gestures.Instance.gesturesEnabled = true;
                Camera.main.transform.position = cameraPositionLivingRoom;
                // Scale is reset to one because other code may leave the pet resized.
                pet.localScale = Vector3.one;
                pet.position = petPositionLivingRoom;
                // The neck position is only resolved at end of frame, so Gestures keeps its
                // previous neck values until then.
                StartCoroutine(GetNeckPosWithDelay(1));
                // Set after the leaving-room actions, which need the old ID.
                lastActiveRoomID = 1;

                // The tab selector moves to the first of three x positions, -143, 7 and 156, all
                // at y -571.
                selector.anchoredPosition = new Vector2(-143f, -571f);

                // The parrot stand is placed only while the active parrot is visible. Otherwise it
                // is parked at (100,100,100).
                if (atLeastOneParrotBought)
                {
                    activeParrot.transform.position = parrotPositionLivingRoom;

                    if (activeParrot.activeSelf)
                    {
                        parrotStand.transform.position = parrotStandPositionLivingRoom;
                    }
                    else
                    {
                        parrotStand.transform.position = new Vector3(100, 100, 100);
                    }
                }

                // Only the living room sets treasureRewardCheck to 1 and asks about video reward
                // availability with 5.
                treasureRewardCheck = 1;
                ZenvirixCMS.Instance.IsVideoRewardAvailable(5);
            }
            else
            {
                OpenLivingRoomTutorial();
            }
        }
    }

    /// <summary>
    /// Switches to room 2, the kitchen, under the same guards as EnterLivingRoom. Here the
    /// room-specific button background is hidden rather than shown.
    /// </summary>
    public void EnterKitchen()
    {
        if(lastActiveRoomID != 2)
        {
            if (tutorialFinished >= 1)
            {
                //Room Specific actions
                #region Leaving Room Specific Actions
                if (lastActiveRoomID == 4 || lastActiveRoomID == 0)
                {
                    transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
                    transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

                    if (lightON == 0)
                    {
                        Gestures.Instance.animator.Play("Idle");
                        lightON = 1;
                        GlobalVariables.petIsSleeping = false;

                        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                        {
                            transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
                            transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                        }

                        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
                        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
                        Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
                        if (!PlayerPrefs.HasKey("InsomniaActive"))
                            StopFillSleepiness();
                        EnableDisableSleepParticle(false);

                        if (activeParrot.activeSelf)
                        {
                            activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
                        }
                    }
                }
                else if (lastActiveRoomID == 3 || lastActiveRoomID == 0)
                {
                    CheckThreadmillAndWeightStatus();
                }
                else if(lastActiveRoomID == 1)
                {
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
                }

                if (transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf)
                {
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
                }
                #endregion

                // The plates are filled before the camera moves, so the kitchen already shows the
                // current food.
                FoodManager.Instance.SetFoodOnPlates();

                if (messageShown)
                {
                    pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
                }

                Gestures.Instance.animator.Play("Idle", 0, 0);
                Gestures.Instance.gesturesEnabled = true;
                Camera.main.transform.position = cameraPositionKitchen;
                pet.localScale = Vector3.one;
                pet.position = petPositionKitchen;
                StartCoroutine(GetNeckPosWithDelay(2));
                lastActiveRoomID = 2;

                selector.anchoredPosition = new Vector2(7f, -571f);

                // Only the parrot moves here. The stand keeps whatever position the previous room
                // gave it.
                if (atLeastOneParrotBought)
                {
                    activeParrot.transform.position = parrotPositionKitchen;
                }
            }
            else
            {
                OpenKitchenTutorial();
            }
        }  
    }

    /// <summary>
    /// Switches to room 3, the gym, under the same guards. It hides the room-specific buttons and
    /// the kitchen arrows, then places camera, pet, parrot and stand.
    /// </summary>
    public void EnterFitness()
    {
        if(lastActiveRoomID != 3)
        {
            if (tutorialFinished >= 1)
            {
                //Room Specific actions
                #region Leaving Room Specific Actions
                if (lastActiveRoomID == 4 || lastActiveRoomID == 0)
                {
                    transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
                    transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

                    if (lightON == 0)
                    {
                        Gestures.Instance.animator.Play("Idle");
                        lightON = 1;
                        GlobalVariables.petIsSleeping = false;

                        if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                        {
                            transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
                            transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                        }

                        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
                        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
                        Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
                        if (!PlayerPrefs.HasKey("InsomniaActive"))
                            StopFillSleepiness();
                        EnableDisableSleepParticle(false);

                        if (activeParrot.activeSelf)
                        {
                            activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
                        }
                    }
                }
                else if (lastActiveRoomID == 2 || lastActiveRoomID == 0)
                {
                    FoodManager.Instance.arrowLeft.SetActive(false);
                    FoodManager.Instance.arrowRight.SetActive(false);
                }
                else if (lastActiveRoomID == 1)
                {
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
                }

                if (transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf)
                {
                    transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
                }
                #endregion           

                if (messageShown)
                {
                    pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
                }

                Gestures.Instance.animator.Play("Idle", 0, 0);
                Gestures.Instance.gesturesEnabled = true;
                Camera.main.transform.position = cameraPositionFitness;
                pet.localScale = Vector3.one;
                pet.position = petPositionFitness;
                StartCoroutine(GetNeckPosWithDelay(3));
                lastActiveRoomID = 3;

                selector.anchoredPosition = new Vector2(156f, -571f);

                // The stand follows the same rule as the living room: placed beside a visible
                // parrot, otherwise parked at (100,100,100).
                if (atLeastOneParrotBought)
                {
                    activeParrot.transform.position = parrotPositionFitness;

                    if (activeParrot.activeSelf)
                    {
                        parrotStand.transform.position = parrotStandPositionFitness;
                    }
                    else
                    {
                        parrotStand.transform.position = new Vector3(100, 100, 100);
                    }
                }
            }
            else
            {
                OpenFitnessTutorial();
            }
        }
    }

}

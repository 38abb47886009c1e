/*
 * Drives the end of the first-run tutorial: the threadmill and living-room hand prompts, naming
 * the pet with the on-screen keyboard, and the level-up that unlocks the full interface.
 * ClickOnThreadmillTutorial branches on Gestures.Instance.runOnThreadmill and, at step 3, hands
 * over to ShowLivingRoomButton, while OpenLivingRoomTutorial moves the camera and pet into the
 * living room. NameYourPetTutorial opens the keyboard and WaitForKeyboard polls it every frame. On
 * a confirmed name while tutorialFinished is 0, WaitForKeyboard calls
 * TutorialLevelUpAndRevealItems, which runs EnableAllDisabledItems and then raises the level. The
 * static fields hold money, level, experience and unlock slots that the rest of the class and
 * other scripts read and write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour
{
    [HideInInspector]
    public enum location
    {
        /// <summary>
        /// Named screens and popups stored in currentLocationForEscapeButton; the shop openers in
        /// this class set it when they open and reset it to Default when they close.
        /// </summary>
        Default,
        ShopCategories,
        Settings,
        RecordingRoom,
        GameRoom,
        GameRoomFromGetCoins,
        GetCoins,
        FoodCategories,
        BuyFood,
        MakeYourOwnFood,
        GrowFood,
        LivingRoomShop,
        KitchenShop,
        FitnessShop,
        BedroomShop,
        Wardrobe,
        ParrotsShop,
        OfferWall,
        InsufficientEnergyPopup,
        LevelUpPopup,
        GesturesTutorial,
        MakeFoodTutorial,
        LockedItemPopup,
        Interstitial,
        Rate
    };
    // 0 - default closet
    // 1 - shop categories
    // 2 - settings
    // 3 - recording room
    // 4 - game room
    // 5 - game room from get coins
    // 6 - get coins
    // 7 - food categories
    // 8 - buy food
    // 9 - make your food
    // 10 - grow food
    // 11 - living room shop
    // 12 - kitchen shop
    // 13 - fitness shop
    // 14 - bedroom shop
    // 15 - wardrobe
    // 16 - buy parrot
    // 17 - offer wall
    // 18 - insufficient energy popup
    // 19 - level up popup
    // 20 - gestures tutorial
    // 21 - make food dish tutorial
    // 22 - locked item popup
    // 23 - interstitial
    // 24 - rate

    public static int money = 300;
    /// <summary>
    /// Static fields, so one value is shared by every VariablesManager instance and can be read
    /// from other classes without a reference; the initializers are the starting values of 300
    /// coins, level 1 and no experience.
    /// </summary>
    public static int level = 1;
    public static bool miniGameHasPlayed = false;
    public static int additionalFeeForLockedItem = 3000;
    public static int currentExp = 0;
    public static int unlockedItemsSoFar = 0;
    /// <summary>
    /// Three parallel slots pair an item ID with a category string; -1 and the empty string are
    /// their unset values.
    /// </summary>
    public static int unlockedItemID1 = -1;
    public static int unlockedItemID2 = -1;
    public static int unlockedItemID3 = -1;
    public static string categoryID1 = string.Empty;
    public static string categoryID2 = string.Empty;
    public static string categoryID3 = string.Empty;
    public static int totalActiveSecondsInMiniGames = 0;

    /// <summary>
    /// Ends the tutorial: re-enables the buttons, colliders and room objects listed here, hides the
    /// tutorial hand, persists completion, starts the stat decay and resets the four stats.
    /// </summary>
    private void EnableAllDisabledItems()
    {
        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = true;
        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = true;
        GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = true;
        Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = true;
        Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = true;

        transform.Find("Interface/Button1_Happiness").GetComponent<Button>().interactable = true;
        transform.Find("Interface/Button2_Hunger").GetComponent<Button>().interactable = true;
        transform.Find("Interface/Button3_Fitness").GetComponent<Button>().interactable = true;
        transform.Find("Interface/Button4_Sleepiness").GetComponent<Button>().interactable = true;

        tutorialHandHolder.gameObject.SetActive(false);

        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("Interface/Level").gameObject.SetActive(true);
        transform.Find("Interface/Selector").gameObject.SetActive(true);
        transform.Find("Interface/RightBtnsBg").gameObject.SetActive(true);
        transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
        livingRoom.Find("Console").gameObject.SetActive(true);
        kitchen.Find("Mixer").gameObject.SetActive(true);
        kitchen.Find("PlantPot").gameObject.SetActive(true);
        Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(true);
        Gestures.Instance.gymWeightIcon.transform.Find("WeightsGlow").gameObject.SetActive(true);
        Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = true;

        // Completion is written to PlayerPrefs and saved at once, and the tutorialFinished field
        // is set as well, so both the next launch and code running now treat the tutorial as done.
        PlayerPrefs.SetInt("TutFinished", 1);
        PlayerPrefs.Save();
        tutorialFinished = 1;

        // Started by string name, so they can later be stopped with StopCoroutine using the same
        // names; stat decay begins only here, after the tutorial.
        StartCoroutine("DecreaseHappiness");
        StartCoroutine("DecreaseHunger");
        StartCoroutine("DecreaseFitness");
        StartCoroutine("DecreaseSleepiness");

        kitchen.Find("FoodSlot1").gameObject.SetActive(true);
        kitchen.Find("FoodSlot2").gameObject.SetActive(true);
        kitchen.Find("FoodSlot3").gameObject.SetActive(true);
        kitchen.Find("FoodSlot4").gameObject.SetActive(true);
        kitchen.Find("FoodSlot5").gameObject.SetActive(true);

        // All four stats restart from 50, overriding tutorial values such as the happiness of 20
        // set by ShowLivingRoomButton.
        SetHappinessValue(50);
        SetHungerValue(50);
        SetFitnessValue(50);
        SetSleepinessValue(50);

        // Status 2 is stored before TimeRewardDone runs, so that call sees the updated status.
        GlobalVariables.timeRewardStatus = 2;
        TimeRewardDone();

        CheckBannerExistence();
    }

    // Shows the in-house banner after remove-ads, else the ad network's banner when it is ready,
    // else the placeholder banner.
    public void CheckBannerExistence()
    {
        if (GlobalVariables.removeAdsBought)
        {
            GlobalVariables.showZenvirixBanner = false;
            transform.Find("Banner").gameObject.SetActive(true);
            transform.Find("ZenvirixBanner").gameObject.SetActive(false);
        }
        else
        {
            if (ZenvirixCMS.bannerReady)
            {
                ZenvirixCMS.Instance.ShowBanner(1);
                GlobalVariables.showZenvirixBanner = false;
                transform.Find("ZenvirixBanner").gameObject.SetActive(false);
            }
            else
            {
                // Only this branch leaves showZenvirixBanner true, matching the active
                // ZenvirixBanner object; the other two branches clear both the flag and that
                // object.
                GlobalVariables.showZenvirixBanner = true;
                transform.Find("ZenvirixBanner").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Advances the threadmill step of the tutorial by Gestures.Instance.runOnThreadmill: 0 makes
    /// the threadmill clickable and animated, shows the hand and switches off the weight icon's
    /// collider and effects; 3 resets the gym, locks the threadmill again and moves on to the
    /// living-room button; any other value only keeps the threadmill collider on and the hand
    /// visible.
    /// </summary>
    private void ClickOnThreadmillTutorial()
    {
        if (Gestures.Instance.runOnThreadmill == 0)
        {
            Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = true;
            Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = true;
            // Hand placed at (289, -350) and tilted 20 degrees for the threadmill prompt.
            tutorialHandHolder.anchoredPosition = new Vector2(289, -350);
            tutorialHandHolder.localRotation = Quaternion.Euler(0, 0, 20);
            tutorialHandHolder.gameObject.SetActive(true);
            Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = false;
            Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(false);
            Gestures.Instance.gymWeightIcon.transform.Find("WeightsGlow").gameObject.SetActive(false);
        }
        else if (Gestures.Instance.runOnThreadmill == 3)
        {
            Gestures.Instance.DefaultGymPosition();
            Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = false;
            Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = false;
            ShowLivingRoomButton();
        }
        else
        {
            Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = true;
            tutorialHandHolder.gameObject.SetActive(true);
        }
    }

    private void ShowLivingRoomButton()
    {
        // Happiness is lowered to 20 before its button is revealed; EnableAllDisabledItems later
        // puts it back to 50.
        SetHappinessValue(20);
        transform.Find("Interface/Button1_Happiness").gameObject.SetActive(true);
        tutorialHandHolder.anchoredPosition = new Vector2(-50, -491);
        tutorialHandHolder.localRotation = Quaternion.Euler(0, 0, -235);
        tutorialHandHolder.gameObject.SetActive(true);
        GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "18 - Fitness complete, showing living room button");
    }

    private void OpenLivingRoomTutorial()
    {
        // The hand is hidden at once and shown again 0.75 s later through Invoke, which looks up
        // EnableTutorialHand by name, so that method must keep its exact name.
        tutorialHandHolder.gameObject.SetActive(false);
        transform.Find("Interface/Button3_Fitness").GetComponent<Button>().interactable = false;
        Invoke("EnableTutorialHand", 0.75f);
        Gestures.Instance.gesturesEnabled = true;
        Camera.main.transform.position = cameraPositionLivingRoom;
        pet.localScale = Vector3.one;
        pet.position = petPositionLivingRoom;
        StartCoroutine(GetNeckPosWithDelay(1));
        // Room ID 1 is the living room, the same value DetermineCameraPositionAfterShop uses to
        // re-enter it.
        lastActiveRoomID = 1;
        selector.anchoredPosition = new Vector2(-143, -571);
    }

    public void NameYourPetTutorial()
    {
        // Opens a blank keyboard titled Name your pet; WaitForKeyboard reads the result from this
        // keyboard field.
        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, true, false, false, "Name your pet");
        StartCoroutine(WaitForKeyboard());
    }

    private void TutorialLevelUpAndRevealItems()
    {
        EnableAllDisabledItems();

        // Example: from level 1, level becomes 2 and expNeeded grows by 2 * 50 = 100; had
        // expNeeded been 100, the saved string is 2_0_200.
        level++;
        currentExp = 0;
        expNeeded += level * 50;
        string levelParameters = level + "_" + currentExp + "_" + expNeeded;
        PlayerPrefs.SetString("AllForLevel", levelParameters);
        PlayerPrefs.Save();

        expText.text = level.ToString();
        expFill.fillAmount = 0;

        GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "24 - tutorial completed, leveling up");

        // UnlockItems runs only after the new level has been saved and shown.
        UnlockItems();
    }

    IEnumerator WaitForKeyboard()
    {
        if (tutorialFinished == 0)
        {
            GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "22 - keyboard opened");
        }

        // The blocker stays on while the keyboard is open; both exit branches switch it off.
        transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(true);
        // Polls once per frame until the keyboard reports done or cancelled.
        while (!keyboard.done && !keyboard.wasCanceled)
        {
            yield return null;
        }
        if (keyboard.done)
        {
            transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(false);

            // Empty input falls back to Beagle; each character whose code is above 8000 is then
            // dropped, and if nothing is left the name falls back to Beagle again. Example: Rex
            // keeps all three characters.
            petName = keyboard.text.Equals(string.Empty) ? "Beagle" : keyboard.text;
            string tempName = "";
            for (int i = 0; i < petName.Length; i++)
            {
                if (petName[i] <= 8000)
                {
                    tempName += petName[i];
                }
            }
            petName = tempName;

            if (petName.Length == 0)
            {
                petName = "Beagle";
            }

            // The saved name is also passed to NotifficationsManager, whose messages are rebuilt
            // with it.
            PlayerPrefs.SetString("PetName", petName);
            PlayerPrefs.Save();

            if (!petName.Equals(string.Empty))
            {
                NotifficationsManager.petName = petName;
                NotifficationsManager.RefreshMessages();
            }

            // The level-up runs only while tutorialFinished is 0; EnableAllDisabledItems sets it
            // to 1, so later names are only saved.
            if (tutorialFinished == 0)
            {
                GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "23 - keyboard done");
                TutorialLevelUpAndRevealItems();
            }
        }
        else if (keyboard.wasCanceled)
        {
            transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(false);
            keyboard = TouchScreenKeyboard.Open(petName, TouchScreenKeyboardType.Default, false, true, false, false, "Name your pet");
            StartCoroutine(WaitForKeyboard());
        }
        // Runs after either branch; after a cancel it shows the name held before the reopened
        // keyboard.
        transform.Find("Settings/AnimationHolder/PopupBg/FieldName/NameText").GetComponent<Text>().text = petName;
    }
}

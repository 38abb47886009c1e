/*
 * The state the other pieces share, and the start-up: Awake finds the scene's objects by path, Start
 * loads the saved game and runs the initialisers (the tutorial on a first run, otherwise the offline
 * catch-up, the meters' drains, the time reward and the banner), and Update sends the back key to
 * CloseLocation. Rates are seconds a point, limits are the meter values below which a warning shows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour
{
    static VariablesManager instance;
    /// <summary>
    /// Awake stores this object here. A call made before that searches the scene for the first
    /// active VariablesManager, so other objects can use it from their own Awake. With none in the
    /// scene it stays null.
    /// </summary>
    public static VariablesManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType(typeof(VariablesManager)) as VariablesManager;
            return instance;
        }
    }

    public location currentLocationForEscapeButton;
    public location previousLocationForEscapeButton;

    /// <summary>
    /// Start reads this from the key TutFinished. A missing key reads as 0, and Start treats 0 as a
    /// first run: it sets up the tutorial instead of the catch-up and the drains.
    /// </summary>
    public int tutorialFinished;
    public int happiness = 50;
    public int hunger = 50;
    public int fitness = 50;
    public int sleepiness = 50;
    public int limitForHappiness = 30;
    public int limitForHunger = 30;
    public int limitForFitness = 30;
    public int limitForSleepiness = 30;
    public float happinessDropRate = 60f;
    public float hungerDropRate = 45f;
    public float fitnessDropRate = 75f;
    public float sleepinessDropRate = 90f;
    public float happinessFillRate = 0.2f;
    public float happinessFillRateInMiniGame = 2f;
    public float hungerFillRate = 0.05f;
    public float fitnessFillRate = 0.3f;
    public float sleepinessFillRate = 3f;
    public int satietyPeriod = 1800;
    public int insomniaPeriod = 1800;
    public float checkConditionDelayTime = 5f;
    public bool stopHappinessDrop;
    public bool stopHungerDrop;
    public bool stopFitnessDrop;
    public bool stopSleepinessDrop;
    /// <summary>
    /// When this is true as Start reaches the drains, hunger's drain is not started.
    /// insomniaActive, just below, likewise keeps Start from either filling or draining sleepiness.
    /// </summary>
    public bool satietyActive;
    public bool insomniaActive;
    /// <summary>
    /// This is the divisor of the level bar: 40 points of 100 gives a bar fill of 0.4. Start
    /// replaces it with the saved value.
    /// </summary>
    public int expNeeded = 100;
    public int lastActiveRoomID;
    /// <summary>
    /// This is 1 or 0, as saved under LightON. At 0, Start fills sleepiness instead of draining it.
    /// </summary>
    public int lightON = 1;
    public int treasureRewardCheck;
    public int gesturesTutorialIndex = 1;
    /// <summary>
    /// This name shows until one is saved under PetName. Start passes whichever name it ends with
    /// to the notifications and to the settings name field.
    /// </summary>
    public string petName = "Beagle";
    public string openMiniGameName = string.Empty;
    public string miniGameNameForAnalytics = string.Empty;
    public string previousDateTimeString;
    public string currentDateTimeString;
    public bool atLeastOneParrotBought;
    public bool parrotNoSounds;
    public bool parrotSoundInGame;
    public bool doNotEnterTheRoom;
    public bool wardrobeEntered;
    public bool shopCategoryButtonClicked;
    public bool recordingRoomOpened;
    public bool enteredMiniGame;
    public bool messageShown;
    public bool unlockedItemOpened;
    public bool resumeOpened;
    public TouchScreenKeyboard keyboard;

    public Image fillHappiness;
    public Image fillHunger;
    public Image fillFitness;
    public Image fillSleepiness;
    public Text percentHappiness;
    public Text percentHunger;
    public Text percentFitness;
    public Text percentSleepiness;
    public Image expFill;
    public Text expText;
    public Text moneyText;
    public Image btn_RecRoom;
    public RectTransform selector;
    public RectTransform tutorialHandHolder;
    public Transform transformCamera;
    public Transform pet;
    public Transform petShadow;
    public GameObject sleepParticle;
    public GameObject activeParrot;
    public GameObject parrotStand;
    public Transform livingRoom;
    public Transform kitchen;
    public Transform gestureScreen;

    // The rooms stand side by side, 20 units apart: living room, kitchen, fitness, bedroom, then the
    // wardrobe, the parrot shop and the recording room; the neutral view is above them.
    public Vector3 cameraPositionLivingRoom = new Vector3(0f, 0f, -10f);
    public Vector3 cameraPositionKitchen = new Vector3(20f, 0f, -10f);
    public Vector3 cameraPositionFitness = new Vector3(40f, 0f, -10f);
    public Vector3 cameraPositionBedroom = new Vector3(60f, 0f, -10f);
    public Vector3 cameraPositionWardrobe = new Vector3(80f, 0f, -10f);
    public Vector3 cameraPositionParrot = new Vector3(100f, 0f, -10f);
    public Vector3 cameraPositionRecordingRoom = new Vector3(120f, 0f, -10f);
    public Vector3 cameraNeutralPosition = new Vector3(0f, 30f, -10f);
    public Vector3 petPositionLivingRoom = new Vector3(0f, -2f, 0f);
    public Vector3 petPositionKitchen = new Vector3(21f, -2f, 0f);
    public Vector3 petPositionFitness = new Vector3(38f, -2f, 0f);
    public Vector3 petPositionThreadmill = new Vector3(42.5f, -1.5f, 0f);
    public Vector3 petPositionBedroom = new Vector3(61f, -2f, 0f);
    public Vector3 petPositionWardrobe = new Vector3(80f, -1.5f, 0f);
    public Vector3 petPositionRecordingRoom = new Vector3(120f, -2f, 0f);
    public Vector3 neckPositionLivingRoom = new Vector3(0f, -0.5f, 0f);
    public Vector3 neckPositionKitchen = new Vector3(21f, -0.5f, 0f);
    public Vector3 neckPositionFitness = new Vector3(38f, -0.5f, 0f);
    public Vector3 neckPositionBedroom = new Vector3(61f, -0.5f, 0f);
    public Vector3 neckPositionWardrobe = new Vector3(80f, 0f, 0f);
    public Vector3 parrotPositionLivingRoom = new Vector3(-3f, 1f, 0f);
    public Vector3 parrotPositionKitchen = new Vector3(17f, 1.5f, 0f);
    public Vector3 parrotPositionFitness = new Vector3(36f, 1f, 0f);
    public Vector3 parrotPositionBedroom = new Vector3(57f, 1.5f, 0f);
    public Vector3 parrotStandPositionLivingRoom = new Vector3(-3f, -1f, 0f);
    public Vector3 parrotStandPositionFitness = new Vector3(36f, -1f, 0f);
    /// <summary>
    /// Awake takes this from the scene, so it keeps the shadow's placement as laid out there,
    /// beside the treadmill value below.
    /// </summary>
    public Vector3 petShadowLocalPosition;
    public Vector3 petShadowLocalPositionThreadmill = new Vector3(0f, -0.8f, 0f);

    /// <summary>
    /// Each path below must exist under this object, and each tag and name must exist in the scene.
    /// GetComponent on a missing child throws a NullReferenceException, which leaves every later
    /// field unset.
    /// </summary>
    void Awake()
    {
        // This is set first, so Instance no longer searches the scene.
        instance = this;
        TimerTick.timerScene = Application.loadedLevel;
        // Camera.main needs a camera tagged MainCamera. EnableDisableGestureBlocker later looks
        // for the blocker under this transform.
        transformCamera = Camera.main.transform;
        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
        fillHappiness = transform.Find("Interface/Button1_Happiness/Meter/Fill").GetComponent<Image>();
        fillHunger = transform.Find("Interface/Button2_Hunger/Meter/Fill").GetComponent<Image>();
        fillFitness = transform.Find("Interface/Button3_Fitness/Meter/Fill").GetComponent<Image>();
        fillSleepiness = transform.Find("Interface/Button4_Sleepiness/Meter/Fill").GetComponent<Image>();
        percentHappiness = transform.Find("Interface/Button1_Happiness/Meter/Percent").GetComponent<Text>();
        percentHunger = transform.Find("Interface/Button2_Hunger/Meter/Percent").GetComponent<Text>();
        percentFitness = transform.Find("Interface/Button3_Fitness/Meter/Percent").GetComponent<Text>();
        percentSleepiness = transform.Find("Interface/Button4_Sleepiness/Meter/Percent").GetComponent<Text>();
        expFill = transform.Find("Interface/Level/Fill").GetComponent<Image>();
        expText = transform.Find("Interface/Level/Text").GetComponent<Text>();
        btn_RecRoom = transform.Find("Interface/RightBtnsBg/ButtonRecordingRoom").GetComponent<Image>();
        selector = transform.Find("Interface/Selector").GetComponent<RectTransform>();
        tutorialHandHolder = transform.Find("TutorialHandHolder").GetComponent<RectTransform>();
        // This needs an active object tagged Pet, with children named Shadow and SleepParticle, or
        // the lines below throw.
        pet = GameObject.FindGameObjectWithTag("Pet").transform;
        petShadow = pet.Find("Shadow");
        petShadowLocalPosition = petShadow.localPosition;
        sleepParticle = pet.Find("SleepParticle").gameObject;
        // GameObject.Find sees only active objects, so an inactive parrot or stand leaves these
        // fields null. The two room lookups below dereference their result, so those objects must
        // be active.
        activeParrot = GameObject.Find("ActiveParrot");
        parrotStand = GameObject.Find("ParrotStand");
        livingRoom = GameObject.Find("1_LivingRoom").transform;
        kitchen = GameObject.Find("2_Kitchen").transform;
        gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder");
    }

    /// <summary>
    /// Start runs after every Awake, so the fields found there are set. The saved values are read
    /// first, then one of the two branches runs, and the settings values are applied in both.
    /// </summary>
    void Start()
    {
        // Without the Kinta key, money keeps the value it already has. The label shows it either
        // way.
        if (PlayerPrefs.HasKey("Kinta"))
            money = PlayerPrefs.GetInt("Kinta");
        moneyText.text = money.ToString();

        if (PlayerPrefs.HasKey("AllForLevel"))
        {
            // The value is stored as level_exp_needed. For example, "3_40_150" gives level 3, 40
            // exp and 150 needed, with the bar at about 0.27. A value without three numeric parts
            // throws here and stops Start.
            string[] levelParts = PlayerPrefs.GetString("AllForLevel").Split('_');
            level = int.Parse(levelParts[0]);
            currentExp = int.Parse(levelParts[1]);
            expNeeded = int.Parse(levelParts[2]);
        }
        expText.text = level.ToString();
        // The cast makes this a float division. In ints, 40 / 150 would give 0.
        expFill.fillAmount = (float)currentExp / expNeeded;

        tutorialFinished = PlayerPrefs.GetInt("TutFinished");
        if (PlayerPrefs.HasKey("PetName"))
            petName = PlayerPrefs.GetString("PetName");
        NotifficationsManager.petName = petName;
        transform.Find("Settings/AnimationHolder/PopupBg/FieldName/NameText").GetComponent<Text>().text = petName;

        // Each setting is replaced only when a value has been saved; otherwise the owning class's
        // value stands.
        if (PlayerPrefs.HasKey("SoundOn"))
            SoundManager.soundOn = PlayerPrefs.GetInt("SoundOn");
        if (PlayerPrefs.HasKey("MusicOn"))
            SoundManager.musicOn = PlayerPrefs.GetInt("MusicOn");
        if (PlayerPrefs.HasKey("AllowNotif"))
            GlobalVariables.allowNotifications = PlayerPrefs.GetInt("AllowNotif");
        if (PlayerPrefs.HasKey("LightON"))
            lightON = PlayerPrefs.GetInt("LightON");

        // The tutorial branch starts no catch-up, no drains, no time reward and no banner.
        if (tutorialFinished == 0)
        {
            PrepareSceneForTutorial();
        }
        else
        {
            // This runs before the drains are started, so the stops and checks that follow act on
            // whatever it has left running or set.
            CalculateDateAndSetVariables();
            // A potion that ran out while the game was closed has started its meter's drain already.
            StopCoroutine("DecreaseHunger");
            StopCoroutine("DecreaseSleepiness");
            // Happiness and fitness always drain after the tutorial, and hunger drains unless
            // satiety is active. StopCoroutine with a name stops only the coroutines this
            // behaviour started by that name, so the stops above keep a drain from running twice.
            StartCoroutine("DecreaseHappiness");
            if (!satietyActive)
                StartCoroutine("DecreaseHunger");
            StartCoroutine("DecreaseFitness");
            // With the lights off, sleepiness fills rather than drains. Under insomnia it does
            // neither here.
            if (lightON == 0)
            {
                if (!insomniaActive)
                    FillSleepiness();
            }
            else if (!insomniaActive)
                StartCoroutine("DecreaseSleepiness");
            CheckTimeRewardStatus();
            CheckBannerExistence();
        }
        // This runs in both branches, tutorial or not.
        ValuesForSettingsOnStartup();
    }

    void Update()
    {
        // GetKeyDown is true only in the frame of the press, so one press calls CloseLocation
        // once.
        if (Input.GetKeyDown(KeyCode.Escape))
            CloseLocation();
    }

    public void EnableDisableGestureBlocker(bool enable)
    {
        // The blocker is looked for under the camera, not under this object.
        transformCamera.Find("GestureBlocker").gameObject.SetActive(enable);
    }

    /// <summary>
    /// popupName is a path under PopUps, such as PopUpNoVideo or PopUpNoInapp, which the two
    /// methods below open.
    /// </summary>
    public void ClosePopup(string popupName)
    {
        SoundManager.Instance.Play_ButtonClick4();
        transform.Find("PopUps/" + popupName).gameObject.SetActive(false);
        // The blocker is switched off on every close, whether or not this popup turned it on.
        EnableDisableGestureBlocker(false);
    }

    public void ShowNoVideoAvailable()
    {
        transform.Find("PopUps/PopUpNoVideo").gameObject.SetActive(true);
        SoundManager.Instance.Play_PopupOpen();
    }

    public void ShowNoInappPopup()
    {
        transform.Find("PopUps/PopUpNoInapp").gameObject.SetActive(true);
        SoundManager.Instance.Play_PopupOpen();
    }

    public void PlayPlusCoinsAnim(int amount)
    {
        transform.Find("GetCoins/CoinsHolder/+Coins").GetComponent<Text>().text = "+" + amount.ToString();
        // Playing from normalized time 0 restarts the animation even while it is still running, so
        // each reward shows from the start. For example, an amount of 25 shows "+25".
        transform.Find("GetCoins/CoinsHolder/+Coins").GetComponent<Animator>().Play("AddCoins", 0, 0f);
    }

    // After remove-ads: the native-ad holders stop loading and the screens close up without them.
    public void RepositionNormalWithoutNativeAds()
    {
        transform.Find("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
        transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
        transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").gameObject.SetActive(false);
        transform.Find("NewLevelHolder/AnimationHolder/NativeAdsHolder").gameObject.SetActive(false);
    }
}

/*
 * Connects the game's in-app purchases to the payment plugin. BuyInApp starts a purchase through
 * Adunion4Unity and registers InAppBought as the result callback, which grants coins or unlocks
 * permanent items. String message handlers receive status and price text, split it on '#' and '!',
 * and copy prices and bought flags into GlobalVariables and PlayerPrefs. One persistent instance
 * is kept in a static field, so Instance and the handlers refer to the same object across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZenvirixAndroidInApps : MonoBehaviour {

    static ZenvirixAndroidInApps instance;
	/// <summary>
	/// Returns the cached instance, or searches the scene for one if Awake has not yet stored it;
	/// it is null if no such component exists.
	/// </summary>
	public static ZenvirixAndroidInApps Instance {
		get {
			if(instance == null)
                instance = FindObjectOfType (typeof(ZenvirixAndroidInApps)) as ZenvirixAndroidInApps;
			return instance;
		}
	}

	/// <summary>
	/// Each instance that wakes replaces the cached one, then survives scene changes, so purchase
	/// callbacks still have a target after the level changes.
	/// </summary>
	void Awake() {
		instance = this;
		// Fixes the object name, so anything that finds or messages this object by name reaches it
		// whatever it was called in the scene.
		this.transform.name = "ZenvirixAndroidInApps";
		DontDestroyOnLoad (this.gameObject);
	}

    /// <summary>
    /// Only OnInAppLoad writes this here, and it only ever sets it to true.
    /// </summary>
    public static bool canBuyInApp = false;
    /// <summary>
    /// Holds the raw text of the last full price message, before it is parsed.
    /// </summary>
    public static string inAppsPrices = "";

    void OnInAppLoad(string fullsg)
    {
        Debug.Log("ON INAPP LOAD: " + fullsg);
        // Expects "code#rest"; a message without '#' throws on split[1], and only code "1" enables
        // buying.
        string[] split = fullsg.Split('#');
        string returnCode = split[0];
        string args = split[1];

        if (returnCode.Equals("1"))
        {
            canBuyInApp = true;
        }
    }

    /// <summary>
    /// Grants the item named by the product ID; IDs not listed in the switch change nothing.
    /// </summary>
    public void InAppBought(string message)
    {
        string ID = message;

        int resultCode = 0;

        if (resultCode == 0)
        {
            switch (ID)
            {
                // Coin packs add a fixed amount, play the matching animation and log an analytics
                // event; for example "bag_of_coins" adds 24000.
                case "pile_of_coins":
                    VariablesManager.Instance.UpdateMoney(10000);
                    VariablesManager.Instance.PlayPlusCoinsAnim(10000);
                    GlobalVariables.FlurryEvent("Inapp Events", "Inapp actually purchased", ID);
                    break;
                case "bag_of_coins":
                    VariablesManager.Instance.UpdateMoney(24000);
                    VariablesManager.Instance.PlayPlusCoinsAnim(24000);
                    GlobalVariables.FlurryEvent("Inapp Events", "Inapp actually purchased", ID);
                    break;
                case "chest_of_coins":
                    VariablesManager.Instance.UpdateMoney(56000);
                    VariablesManager.Instance.PlayPlusCoinsAnim(56000);
                    GlobalVariables.FlurryEvent("Inapp Events", "Inapp actually purchased", ID);
                    break;
                case "truck_of_coins":
                    VariablesManager.Instance.UpdateMoney(200000);
                    VariablesManager.Instance.PlayPlusCoinsAnim(200000);
                    GlobalVariables.FlurryEvent("Inapp Events", "Inapp actually purchased", ID);
                    break;
                // Saves the flag first so the purchase persists, then hides banners, disables the
                // shop button and relayouts both managers; this case logs no analytics event.
                case "remove_ads":
                    PlayerPrefs.SetInt("RADSForever", 1);
                    PlayerPrefs.Save();
                    GlobalVariables.removeAdsBought = true;
                    GlobalVariables.showZenvirixBanner = false;
                    VariablesManager.Instance.CheckBannerExistence();
                    ZenvirixCMS.Instance.HideBanner();
					// These paths must match the shop hierarchy under VariablesManager, or Find
					// returns null and GetComponent throws.
					VariablesManager.Instance.transform.Find ("GetCoins/InappHolder/RemoveAds").GetComponent<Button> ().interactable = false;
					VariablesManager.Instance.transform.Find ("GetCoins/InappHolder/RemoveAds/ImageDisabled").GetComponent<Image> ().enabled = true;
                    VariablesManager.Instance.RepositionNormalWithoutNativeAds();
                    FoodManager.Instance.RepositionNormalWithoutNativeAds();
                    // Tells the Android activity to stop its own ads; any exception, such as
                    // outside Android, is only logged, and the in-game changes above remain.
                    try
                    {
                        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        {
                            using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                activity.Call("RemoveAds");
                            }
                        }
                    }
                    catch
                    {
                        Debug.Log("Error Contacting Android! Flurry call remove ads.");
                    }
                    break;
                // Persists the parrot unlock and lets RoomsAndWardrobe update its UI.
                case "colorful_parrot":
                    PlayerPrefs.SetInt("PARRForever", 1);
                    PlayerPrefs.Save();
                    GlobalVariables.parrotBought = true;
                    RoomsAndWardrobe.Instance.InappParrotBought();
                    GlobalVariables.FlurryEvent("Inapp Events", "Inapp actually purchased", ID);
                    break;
                // Persists double coins, then hides the game-over price row and moves the
                // watch-video row into its place.
                case "double_coins":
					PlayerPrefs.SetInt("DCForever", 1);
					PlayerPrefs.Save();
					GlobalVariables.doubleCoinsBought = true;

					// GameObject.Find needs an active object named "Canvas"; the nested
					// Transform.Find calls also reach inactive children.
					Transform canvas = GameObject.Find ("Canvas").transform;
					canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").gameObject.SetActive (false);
					canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").localPosition = canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").localPosition;

                    GlobalVariables.FlurryEvent("Inapp Events", "Inapp actually purchased", ID);
                    break;
            }
        }
    }

    /// <summary>
    /// Each known ID is passed to Pay with its own fixed index. The checks are independent, so an
    /// unknown ID starts no payment but still reaches the callback line.
    /// </summary>
    public void BuyInApp(string ID)
    {
		if (ID.Equals ("double_coins")) {
			Adunion4Unity.Instance.Pay (6, ID);
		}
		if (ID.Equals ("colorful_parrot")) {
			Adunion4Unity.Instance.Pay (5, ID);
		}
		if (ID.Equals ("remove_ads")) {
			Adunion4Unity.Instance.Pay (4, ID);
		}
		if (ID.Equals ("truck_of_coins")) {
			Adunion4Unity.Instance.Pay (3, ID);
		}
		if (ID.Equals ("chest_of_coins")) {
			Adunion4Unity.Instance.Pay (2, ID);
		}
		if (ID.Equals ("bag_of_coins")) {
			Adunion4Unity.Instance.Pay (1, ID);
		}
		if (ID.Equals ("pile_of_coins")) {
			Adunion4Unity.Instance.Pay (0, ID);
		}
		// Registers InAppBought as the callback that receives the purchased product ID.
		AdPayCallback.Instance.SetCallback (new System.Action<string> (InAppBought));
    }

    /// <summary>
    /// Parses a '!'-separated list of "id#price#bought" entries. For example,
    /// "remove_ads#1.99#true!pile_of_coins#0.99#false" stores both prices and marks remove_ads as
    /// bought. Unlike InAppBought, this changes no UI.
    /// </summary>
    void PriceForAllInApps(string fullmsg)
    {
        Debug.Log("full msg: " + fullmsg);
        inAppsPrices = fullmsg;

        string[] splitted = fullmsg.Split('!');

        for (int i = 0; i < splitted.Length; i++)
        {
            // Each entry needs three '#' parts, or the index reads throw; entries with unknown IDs
            // are skipped.
            string[] splitArgs = splitted[i].Split('#');
            string inappid = splitArgs[0];
            string inAppPrice = splitArgs[1];
            string boughtValue = splitArgs[2];

            switch (inappid)
            {
                case "pile_of_coins":
                    GlobalVariables.priceInapp1 = inAppPrice;
                    break;
                case "bag_of_coins":
                    GlobalVariables.priceInapp2 = inAppPrice;
                    break;
                case "chest_of_coins":
                    GlobalVariables.priceInapp3 = inAppPrice;
                    break;
                case "truck_of_coins":
                    GlobalVariables.priceInapp4 = inAppPrice;
                    break;
                case "remove_ads":
                    GlobalVariables.priceRemoveAds = inAppPrice;

                    // Only the exact lowercase "true" counts as bought.
                    if (boughtValue.Equals("true"))
                    {
                        GlobalVariables.removeAdsBought = true;
                        GlobalVariables.showZenvirixBanner = false;

                        // Writes the key only if it is missing, so an existing stored value is
                        // kept; Save runs in both cases.
                        if (!PlayerPrefs.HasKey("RADSForever"))
                        {
                            PlayerPrefs.SetInt("RADSForever", 1);
                        }
                        PlayerPrefs.Save();
                    }

                    break;
                case "colorful_parrot":
                    GlobalVariables.priceParrot = inAppPrice;

                    if (boughtValue.Equals("true"))
                    {
                        GlobalVariables.parrotBought = true;

                        if (!PlayerPrefs.HasKey("PARRForever"))
                        {
                            PlayerPrefs.SetInt("PARRForever", 1);
                        }
                        PlayerPrefs.Save();
                    }
                    break;
                case "double_coins":
                    GlobalVariables.priceDoubleCoins = inAppPrice;

                    if (boughtValue.Equals("true"))
                    {
                        GlobalVariables.doubleCoinsBought = true;

                        if (!PlayerPrefs.HasKey("DCForever"))
                        {
                            PlayerPrefs.SetInt("DCForever", 1);
                        }
                        PlayerPrefs.Save();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Parses a single "id#price" message and stores the price for a known ID; unknown IDs are
    /// ignored.
    /// </summary>
    void PriceInApp(string message)
    {
        string[] split = message.Split('#');
        string inappid = split[0];
        string inappCost = split[1];

        switch (inappid)
        {
            case "pile_of_coins":
                GlobalVariables.priceInapp1 = inappCost;
                break;
            case "bag_of_coins":
                GlobalVariables.priceInapp2 = inappCost;
                break;
            case "chest_of_coins":
                GlobalVariables.priceInapp3 = inappCost;
                break;
            case "truck_of_coins":
                GlobalVariables.priceInapp4 = inappCost;
                break;
            case "remove_ads":
                GlobalVariables.priceRemoveAds = inappCost;
                break;
            case "colorful_parrot":
                GlobalVariables.priceParrot = inappCost;
                break;
            case "double_coins":
                GlobalVariables.priceDoubleCoins = inappCost;
                break;
        }
    }

    /// <summary>
    /// Shows the "no in-app" popup through VariablesManager in "MainScene" and through
    /// MiniGameManager in every other scene.
    /// </summary>
    void CantBuyPopUp()
    {
        if (Application.loadedLevelName.Equals("MainScene"))
        {
            VariablesManager.Instance.ShowNoInappPopup();
        }
        else
        {
            MiniGameManager.Instance.ShowNoInappPopup();
        }
    }
}

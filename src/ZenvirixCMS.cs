using UnityEngine;



#if ADUNION_ADMOB
using GoogleMobileAds.Api;
#endif

public class ZenvirixCMS : MonoBehaviour
{
	private string optionID;
	private string fieldID;

	public  static bool CMSinitialized = false;

	private static ZenvirixCMS instance;
	
	public static ZenvirixCMS Instance
	{
		get
		{
			if(instance ==null)
			{
                instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}
			
			return instance;
		}
	}

    public static int START_INTERSTITIAL_ID = -1;
	
	void Awake()
	{

        gameObject.name = this.GetType().Name;
        DontDestroyOnLoad(gameObject);
		
	}

	
	//use this for initialization
	void Start ()
	{	
	}
	void OnCMSReady(string msg){
		switch (msg)
		{
		case "true":
			Debug.Log("CMS je inicijalizovan :)");
			break;
		case "false":
			Debug.Log("Doslo je do greske, CMS jos uvek nije inicijalizovan!");
			break;
		default:
			Debug.Log("GRESKA. Lose prosledjena poruka f-ji OnCMSReady");
			break;
		}
	}

	void ShowMessage(string msg){
		Debug.Log("showMessage " + msg);
	}

	void ReturnedValueFromServer(string msg)
	{
		string[] components = msg.Split('#');
		string value = components[0];
		string option_ID = components[1];
		string field_ID = components[2];

		switch (option_ID) {
		case "10":
			switch(field_ID)
			{
			case "83":
				Debug.Log("Procitana vrednost sa servera je: " + value + " , za optionID: " + option_ID + " , za fieldID: " + field_ID);
				break;
			default:
				Debug.Log("GRESKA. Lose prosledjena field_ID f-ji ReturnedValueFromServer iz Native dela");
				break;
			}
			break;
		default:
			Debug.Log("GRESKA. Lose prosledjena option_ID f-ji ReturnedValueFromServer iz Native dela");
			break;
		}
	}
	
	public static bool bannerReady = false;
	public static bool startInterstitialReady = false;
	
	void BannerStatus(string message)
	{
		switch (message) {
            case "Ready":
                if (!bannerReady)
                {
                    Debug.Log("BANNER READY");
			        bannerReady = true;
                    if (PlayerPrefs.HasKey("TutFinished"))
                    {
                        if (PlayerPrefs.GetInt("TutFinished") > 0)
                        {
                            if (!GlobalVariables.removeAdsBought)
                            {
                                ShowBanner(1);
								GlobalVariables.showZenvirixBanner = false;
                            }
                        }
                        else
                        {
                            if (!GlobalVariables.removeAdsBought)
                            {
								GlobalVariables.showZenvirixBanner = true;
                            }
                        }   
                    }
                    else
                    {
                        if (!GlobalVariables.removeAdsBought)
                        {
							GlobalVariables.showZenvirixBanner = true;
                        }
                    }
                }
                break;
            case "NotReady":
                if (!GlobalVariables.removeAdsBought)
                {
                    GlobalVariables.showZenvirixBanner = true;
                }
                Debug.Log("BANNER UNAVAILABLE");
                break;
            default:
                Debug.Log("GRESKA. Lose prosledjena poruka f-ji BannerStatus");
                break;
		}
	}

    void BannerAvailable(string empty)
    {
        if (Application.loadedLevel != (int)GlobalVariables.Screens.SplashScreen && !GlobalVariables.removeAdsBought)
        {
            if (GlobalVariables.showZenvirixBanner)
            {
                if (Application.loadedLevel == (int)GlobalVariables.Screens.MainScene)
                {
                    if (VariablesManager.Instance.tutorialFinished != 0)
                    {
                        GameObject.Find("Canvas").transform.Find("ZenvirixBanner").gameObject.SetActive(false);
                        GlobalVariables.showZenvirixBanner = false;
                        ShowBanner(1);
                    }
                }
                else if (Application.loadedLevel != (int)GlobalVariables.Screens.MyfaceScene)
                {
                    if (!Application.loadedLevelName.Equals("LoadingAfterMiniGame"))
                    {
                        GameObject.Find("Canvas").transform.Find("ZenvirixBanner").gameObject.SetActive(false);
                    }
                    GlobalVariables.showZenvirixBanner = false;
                    ShowBanner(1);
                }
            }
            else
            {
                if (Application.loadedLevel != (int)GlobalVariables.Screens.MyfaceScene)
                {
                    if (!Application.loadedLevelName.Equals("LoadingAfterMiniGame"))
                    {
                        GameObject.Find("Canvas").transform.Find("ZenvirixBanner").gameObject.SetActive(false);
                    }
                    GlobalVariables.showZenvirixBanner = false;
                    ShowBanner(1);
                }
            }
        }
    }

    void BannerUnavailable(string empty)
    {
        if (Application.loadedLevel != (int)GlobalVariables.Screens.SplashScreen)
        {
            if (!GlobalVariables.removeAdsBought && !GlobalVariables.showZenvirixBanner)
            {
                if (Application.loadedLevel == (int)GlobalVariables.Screens.MainScene)
                {
                    if (VariablesManager.Instance.tutorialFinished != 0)
                    {
                        GameObject.Find("Canvas").transform.Find("ZenvirixBanner").gameObject.SetActive(true);
						GlobalVariables.showZenvirixBanner = true;
                        HideBanner();
                    }
                }
                else
                {
                    GameObject.Find("Canvas").transform.Find("ZenvirixBanner").gameObject.SetActive(true);
					GlobalVariables.showZenvirixBanner = true;
                    HideBanner();
                }
            }
        }
    }

    public void VideoRewardStatus(string fullMessage)
    {
        string[] components = fullMessage.Split('#');
        string satatus = components[0];
        string id = components[1];

        switch (id)
        {
            case "4": //Watch Video
                switch (satatus)
                {
                    case "Ready":
                        Debug.Log("VIDEO IS READY ID " + id);
                        ShowVideoReward(int.Parse(id));
                        break;
                        case "NotReady":
                        Debug.Log("VIDEO IS NOT READY ID " + id);
							VariablesManager.Instance.ShowNoVideoAvailable();
                            break;
                    case "Started":
                        Debug.Log("VIDEO AD STARTED");
                        break;
                    case "Ended":
                        Debug.Log("VIDEO AD ENDED");
                        break;
                    case "Reward":
                        Debug.Log("CE DOBIJES REWARD");                        
                        VariablesManager.Instance.UpdateMoney(GlobalVariables.WatchVideoReward);
                        VariablesManager.Instance.PlayPlusCoinsAnim(GlobalVariables.WatchVideoReward);
                        break;
                    default:
                        Debug.Log("Losa poruka prosledjena VideoADAlert-u za ID: " + id);
                        break;
                }
                break;

            case "5": //Watch Video for Treasure
                switch (satatus)
                {
                    case "Ready":
                        Debug.Log("VIDEO IS READY ID " + id);
						VariablesManager.Instance.TreasureAvailability(true);
                        break;
                    case "NotReady":
                        Debug.Log("VIDEO IS NOT READY ID " + id);
						VariablesManager.Instance.TreasureAvailability(false);
                        break;
                    case "Started":
                        Debug.Log("VIDEO AD STARTED");
                        break;
                    case "Ended":
                        Debug.Log("VIDEO AD ENDED");
                        break;
                    case "Reward":
                        Debug.Log("CE DOBIJES REWARD");
                        VariablesManager.Instance.OpenTreasureRewards();
                        break;
                    default:
                        Debug.Log("Losa poruka prosledjena VideoADAlert-u za ID: " + id);
                        break;
                }
                break;

            case "6": //Double money in mini games
                switch (satatus)
                {
                    case "Ready":
                        Debug.Log("VIDEO IS READY ID " + id);
                        MiniGameManager.Instance.WatchVideoAvailability(true);
                        break;
                    case "NotReady":
                        Debug.Log("VIDEO IS NOT READY ID " + id);
                        MiniGameManager.Instance.WatchVideoAvailability(false);
                        break;
                    case "Started":
                        Debug.Log("VIDEO AD STARTED");
                        break;
                    case "Ended":
                        Debug.Log("VIDEO AD ENDED");
                        break;
                    case "Reward":
                        Debug.Log("CE DOBIJES REWARD");
                        MiniGameManager.Instance.DoubleMoney();
                        break;
                    default:
                        Debug.Log("Losa poruka prosledjena VideoADAlert-u za ID: " + id);
                        break;
                }
                break;

            default:
                Debug.Log("Lose prosledjen ID " + id + " VideoADAlert-u");
                break;
        }
    }


    void ADstatus(string fullMessage)
    {
        string[] components = fullMessage.Split('#');
        string satatus = components[0];
        string id = components[1];

        switch (satatus)
        {
            case "Ready":
                Debug.Log("Reklama sa ID: " + id + " je spremna");
                break;
            case "NotReady":
                Debug.Log("Reklama sa ID: " + id + " nije spremna");
                break;
            default:
                Debug.Log("GRESKA. Lose prosledjena poruka f-ji ADstatus");
                break;
        }
    }

    void InterstitialStatus(string fullMessage)
    {
        string[] components = fullMessage.Split('#');
        string status = components[0];
        string id = components[1];

        switch (status)
        {
            case "Ready":
                Debug.Log("Interstitial sa ID-jem: " + id + " je dostupan");
                break;
            case "NotReady":
                Debug.Log("Interstitial sa ID-jem: " + id + " nije dostupan");
                break;
            default:
                Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
                break;
        }
    }

	void StickeeStatus(string fullMessage)
	{
		string[] components = fullMessage.Split('#');
		string status = components[0];
		string id = components[1];
		
		switch (status)
		{
		case "Ready":
			Debug.Log("StickeeAd sa ID-jem: " + id + " je dostupan");
			ShowStickeeAds(int.Parse(id));
			break;
		case "NotReady":
			Debug.Log("StickeeAd sa ID-jem: " + id + " nije dostupan");
			break;
		default:
			Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
			break;
		}
	}

    void CurrentTime(string date)
    {
        Debug.Log("Trenutno vreme na serveru je: " + date);
    }

    public void IsBannerAvailable(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("IsBannerAvailable", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android! upravo ovde");
        }
    }
		
    public void ShowBanner(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("ShowBanner", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }
	
    public void HideBanner()
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("HideBanner");
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void IsInterstitialAvailable(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                
            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("IsInterstitialAvailable", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowInterstitial(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("ShowInterstitial", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }
    public void ShowStartInterstitial(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                
            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))
                
                androidInstance.Call("ShowStartInterstitial", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowExitInterstitial(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("ShowExitInterstitial", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void IsVideoRewardAvailable(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("IsVideoRewardAvailable", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowVideoReward(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("ShowVideoReward", ID.ToString());
         }   
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

	public void ShowStickeeAds(int ID)
	{
		try
		{
			using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				
				using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))
					
					androidInstance.Call("ShowStickeeAds", ID.ToString());
			
		}   
		catch
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	public void HideStickeeAds(int ID)
	{
		try
		{
			using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				
				using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))
					
					androidInstance.Call("HideStickeeAds", ID.ToString());
			
		}   
		catch
		{
			Debug.Log("Error Contacting Android!");
		}
	}

	public void IsStickeeAdsAvailable(int ID)
	{
		try
		{
			using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				
				using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))
					
					androidInstance.Call("IsStickeeAdsAvailable", ID.ToString());
			
		}   
		catch
		{
			Debug.Log("Error Contacting Android!");
		}
	}
	public void VideoReward()
	{
		VideoRewardStatus("weapon");
	}

    public void GetCurrentTimeFromServer()
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("GetCurrentTimeFromServer");
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void GetValueFromServer(int serverOptionID, int serverFieldID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("getValueFromServer", serverOptionID.ToString(), serverFieldID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }


    public void GetValueFromServerByButton()
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("getValueFromServer", optionID.ToString(), fieldID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }



    public void SetOptionIDByButton(int option_ID)
    {
        optionID = option_ID.ToString();
    }

    public void SetFieldIDByButton(int field_ID)
    {
        fieldID = field_ID.ToString();
    }

    public void IsADreadyForActionForID(int ID)
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))

            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))

                androidInstance.Call("IsADreadyForActionForID", ID.ToString());
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    void RegulateMusic(string status)
    {
        if (status.Equals("off"))
        {
            SoundManager.disableSoundWhileAdShown = true;
			GlobalVariables.adDisplayed = true;
        }
        else if (status.Equals("on"))
        {
            SoundManager.disableSoundWhileAdShown = false;
            GlobalVariables.adDisplayed = false;
            
            if (Application.loadedLevelName.Equals("LoadingAfterMiniGame"))
            {
                GameObject.Find("Canvas").SendMessage("ChangeOrientationNowToPortrait", SendMessageOptions.DontRequireReceiver);
            }
            else if (!Application.loadedLevelName.Equals("MainScene"))
            {
                MiniGameManager.Instance.SendMessage("CheckMiniGamesMusic", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void GetBannerHeight(string height)
    {
        int value = int.Parse(height);
        Debug.Log("Unity - banner height: " + value);
    }

    public void CMSLoadingStarted()
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                
            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))
                
                androidInstance.Call("CMSLoadingStarted");
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void CMSLoadingHidden()
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                
            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))
                
                androidInstance.Call("CMSLoadingHidden");
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void HideFakeLoadingCallback(string message)
    {
        FakeLoading.Instance.SetShowFakeLoading();
    }

    public void SetStartInterstitialAvailability(string message)
    {
        int ind = int.Parse(message);
        if (ind > 0)
        {
            START_INTERSTITIAL_ID = int.Parse(message);
            startInterstitialReady = true;
            
        }
        else
        {
            startInterstitialReady = false;
        }
    }

    public void StartInterstitialBeforeSplashFinished()
    {
        try
        {
            using (var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                
            using (var androidInstance = androidClass.GetStatic<AndroidJavaObject> ("currentActivity"))
                
                androidInstance.Call("StartInterstitialBeforeSplashFinished");
        } catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }
}

/*
 * A persistent singleton. On Awake it checks connectivity, then downloads two XML feeds from the
 * promotion server: an offer-wall app list with icons, and a start/exit pair of full-screen
 * images. Results go into static lists and flags read by scripts such as OfferWallIconChanger. An
 * Initialized flag means a fetch has finished either way, and a hasData flag means it produced
 * content. Every network wait is bounded by one shared countdown that SetTimer restarts; the two
 * fetches run at the same time, so each restart also extends the other's deadline.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public class CrossPromotion : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the Instance getter falls back to searching the scene if it is still null.
    /// </summary>
    private static CrossPromotion instance;
    public static bool internetOn = false;
    public static bool offerwallInitialized = false;
    public static bool interstitialInitialized = false;
    public static bool hasData = false;
    public static bool hasDataInterstitial = false;
    public struct GameOfferWall
    {
        public string appName;
        public string appLink;
        public Texture appIcon;
    }
    public struct GameInterstitial 
	{
        public string appLink;
        public Texture appInterstitial;
    }
    public static List<GameOfferWall> ListGamesOfferWall = new List<GameOfferWall>();
    public static List<GameInterstitial> ListGamesInterstitial = new List<GameInterstitial>();


    private float timerTime;
    private string workAsset;
    public float timeToWait = 7f;
    /// <summary>
    /// Starts out expired, so a wait loop that runs before any SetTimer ends at once.
    /// </summary>
    private bool timerExpired = true;

    public static CrossPromotion Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(CrossPromotion)) as CrossPromotion;
            }
            return instance;
        }
    }

    void Awake ()
    {
        // A copy that comes with the scene loaded again goes, so the data is fetched once.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
		instance = this;
        // The object is renamed to "CrossPromotion" and kept across scene loads, so the downloaded
        // data outlives the current scene.
        transform.name = "CrossPromotion";
        DontDestroyOnLoad(gameObject);

        StartCoroutine(checkInternetConnection());
    }

    public void SetTimer()
    {
        timerExpired = false;
        timerTime = timeToWait;
    }

    /// <summary>
    /// Counts down only while running; once it reaches zero or below it marks itself expired, which
    /// ends every pending wait loop.
    /// </summary>
    private void TimerTick()
    {
        if (!timerExpired)
        {
            if (timerTime > 0)
                timerTime -= Time.deltaTime;
            if (timerTime <= 0)
                timerExpired = true;
        }
    }

    void Update()
    {
        this.TimerTick();
    }


    public IEnumerator checkInternetConnection()
    {
        SetTimer();
        WWW www = new WWW("https://www.google.com");
        // Any request that finishes within timeToWait seconds, even one that ended with an error,
        // sets internetOn; only a timeout leaves it false.
        while (!timerExpired && !www.isDone)
        { 
            yield return new WaitForEndOfFrame();
        }
		 
        if (www.isDone)
        {
            internetOn = true;
        }
        else
        {
            internetOn = false;
        }


	
		// Both fetches start after the check whatever its result; each one still sets its
		// Initialized flag when offline.
		StartCoroutine(GetDataForCrossPromotionOfferWall());
		StartCoroutine(GetDataForCrossPromotionInterstitial());


    }
    IEnumerator GetDataForCrossPromotionOfferWall() { 
        if (internetOn)
        {
            WWW www = new WWW("http://www.promo-content.example/content/CrossPromotionUnity/Android/offerwall.xml");
            SetTimer();
            while (!www.isDone && !timerExpired)
            {
                yield return new WaitForEndOfFrame();
            }
           
           if (www.error == null && www.isDone && !timerExpired)
            {
               
                workAsset = www.text;
                XmlDocument xml = new XmlDocument();
                // With no resolver, no external DTDs or entities are fetched while parsing.
                xml.XmlResolver = null;
                xml.LoadXml(workAsset);
                // Expects a root xml element with app children, each holding name, link and icon
                // elements.
                XmlNodeList appNodes = xml.SelectNodes("/xml/app");
                foreach (XmlNode node in appNodes)
                {
                    // Apps whose link contains this game's applicationID are skipped, so a game
                    // never promotes itself.
                    if (!node.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID))
                    {
                        GameOfferWall AppForPromotion = new GameOfferWall()
                        {
                            appName = node.SelectSingleNode("name").InnerText
                        };
                        AppForPromotion.appLink = node.SelectSingleNode("link").InnerText;
                        // The icon URL is the icon element's text plus ".png" in the icons folder,
                        // escaped before the request.
                        string putanja = "http://www.promo-content.example/content/CrossPromotionUnity/Android/icons/" + node.SelectSingleNode("icon").InnerText + ".png";
                        Debug.Log(putanja);
                        WWW iconTex = new WWW(Uri.EscapeUriString(putanja));
                        SetTimer();
                        while (!iconTex.isDone && !timerExpired)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        // An app is listed only if its icon arrived within the window; otherwise
                        // it is dropped. The list is appended to, never cleared here.
                        if (iconTex.error == null && iconTex.isDone && !timerExpired && iconTex.texture != null)
                        {
                            AppForPromotion.appIcon = iconTex.texture;
                            ListGamesOfferWall.Add(AppForPromotion);
                        }
                    }
                }
                // Set once the XML was parsed, even if no icon loaded, so ListGamesOfferWall can
                // be empty while hasData is true.
                offerwallInitialized = true;
                hasData = true;
            }
            else
            {
                offerwallInitialized = true;
                hasData = false;
            }
        }
        else
        {
            hasData = false;
            offerwallInitialized = true;
           
        }
    }
    IEnumerator GetDataForCrossPromotionInterstitial()
    { 
        if (internetOn)
        {
            WWW www = new WWW("http://www.promo-content.example/content/CrossPromotionUnity/Android/interstitial.xml");
            SetTimer();
            while (!www.isDone && !timerExpired)
            {
                yield return new WaitForEndOfFrame();
            }
           

            if (www.error == null && www.isDone && !timerExpired)
            {
                workAsset = www.text;
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(workAsset);
                // Expects appStart and appExit elements under xml, each with link and interstitial
                // children.
                XmlNode appStartNode = xml.SelectSingleNode("xml/appStart");
                XmlNode appExitNode = xml.SelectSingleNode("xml/appExit");
                // Only the start entry's link is checked; if it is this game, neither image is
                // loaded.
                if (appStartNode.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID))
                {
                    hasDataInterstitial = false;
                    interstitialInitialized = true;
                }
                else
                {
                    GameInterstitial appStartInterstitial = new GameInterstitial()
                    {
                        appLink = appStartNode.SelectSingleNode("link").InnerText
                    };
                    // Images are always taken from the Portrait folder: the interstitial text plus
                    // ".png".
                    string putanjaStartInterstitial = "http://www.promo-content.example/content/CrossPromotionUnity/Android/interstitial/" + "Portrait" + "/" + appStartNode.SelectSingleNode("interstitial").InnerText + ".png";
                    WWW interstitialTexStart = new WWW(Uri.EscapeUriString(putanjaStartInterstitial));
                    SetTimer();
                    while (!interstitialTexStart.isDone && !timerExpired)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    if (interstitialTexStart.error == null && interstitialTexStart.isDone && !timerExpired && interstitialTexStart.texture != null)
                    {
                        appStartInterstitial.appInterstitial = interstitialTexStart.texture;
                        // The start image is added before the exit image, so when both load, index
                        // 0 is start and 1 is exit; a failed start download shifts exit to 0.
                        ListGamesInterstitial.Add(appStartInterstitial);
                    }

                    GameInterstitial appExitInterstitial = new GameInterstitial()
                    {
                        appLink = appExitNode.SelectSingleNode("link").InnerText
                    };
                    string putanjaExitInterstitial = "http://www.promo-content.example/content/CrossPromotionUnity/Android/interstitial/" + "Portrait" + "/" + appExitNode.SelectSingleNode("interstitial").InnerText + ".png";
                    WWW interstitialTexExit = new WWW(Uri.EscapeUriString(putanjaExitInterstitial));
                    SetTimer();
                    while (!interstitialTexExit.isDone && !timerExpired)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    if (interstitialTexExit.error == null && interstitialTexExit.isDone && !timerExpired && interstitialTexExit.texture != null)
                    {
                        appExitInterstitial.appInterstitial = interstitialTexExit.texture;
                        ListGamesInterstitial.Add(appExitInterstitial);
                    }
                    // Set even when neither image loaded, so ListGamesInterstitial may be empty.
                    interstitialInitialized = true;
                    hasDataInterstitial = true;
                }
            }
            else
            {
                hasDataInterstitial = false;
                interstitialInitialized = true;
            }
        }
        else
        {
            hasDataInterstitial = false;
            interstitialInitialized = true;
        }
    }

    public void InitializeOfferWall(Transform obj)
    {
        Debug.LogError("*** T3");
    }
    public void InitializeStartInterstitial()
    { 
        Debug.LogError("*** t1");
    }
    public void InitializeExitInterstitial()
    {
        Debug.LogError("*** T2");
    }
}

using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

// Attach to any Canvas object to render events.
[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class FacebookNativeAd : MonoBehaviour
{
    NativeAd nativeAd;

    public string placementID;

    [Header("Text:")]
    public Text title;

    [Header("Images:")]
    public bool hasCoverImage;
    public Image coverImage;
    public Image iconImage;


    [Header("Buttons:")]
    public Text callToAction;
    public Button callToActionButton;
    public Image adChoiceIcon;

    private string adChoiceLink;

    // Logs that the Native Ad is ready to load.
    void Awake()
    {
        Debug.Log("Native ad ready to load.");
    }

    void OnGUI()
    {
        // Set the Cover Image (if available).
        if (hasCoverImage == true && nativeAd != null && nativeAd.CoverImage != null)
        {
            coverImage.sprite = nativeAd.CoverImage;
        }

        // Set the Icon Image (if available).
        if (nativeAd != null && nativeAd.IconImage != null)
        {
            iconImage.sprite = nativeAd.IconImage;
        }

        // Set the AdChoices Image (if available).
        if (nativeAd != null && nativeAd.AdChoicesImage != null)
        {
            adChoiceIcon.sprite = nativeAd.AdChoicesImage;
        }
    }

    void OnDestroy()
    {
        if (nativeAd)
        {
            // Call Dispose manually when you have finished displaying a native ad object.
            nativeAd.Dispose();
        }

        Debug.Log("NativeAdTest was destroyed!");
    }

    // Begins a new programmatic ad request.
    public void LoadAd()
    {
        if(GlobalVariables.removeAdsBought)
        {
            return;
        }
        
        // The ad asked for before is released as the new one takes its place.
        if (this.nativeAd)
        {
            this.nativeAd.Dispose();
        }

        // Create a native ad.
        NativeAd nativeAd = new NativeAd(placementID);
        this.nativeAd = nativeAd;

        // Register multiple UI elements that should represent this ad, can include the central Transform as well.
        nativeAd.RegisterGameObjectForImpression(gameObject, new Button[] { callToActionButton });

        // Native ad successfully loaded.
        nativeAd.NativeAdDidLoad = () => {

            // Now that the ad has loaded we will manually load the ad Icon.
            StartCoroutine(nativeAd.LoadIconImage(nativeAd.IconImageURL));

            // Now that the ad has loaded we will manually load the Cover Image.
            StartCoroutine(nativeAd.LoadCoverImage(nativeAd.CoverImageURL));

            // Now that the ad has loaded we will manually load the AdChoices Image.
            StartCoroutine(nativeAd.LoadAdChoicesImage(nativeAd.AdChoicesImageURL));

            // Set native ad meta-data UI.
            title.text = nativeAd.Title;
            callToAction.text = nativeAd.CallToAction;

            adChoiceLink = nativeAd.AdChoicesLinkURL;
            adChoiceIcon.GetComponent<Button>().onClick.RemoveAllListeners();
            adChoiceIcon.GetComponent<Button>().onClick.AddListener(() => {OpenLink();});

            if(!transform.Find("AnimationHolder").gameObject.activeSelf)
            {
                transform.Find("AnimationHolder").gameObject.SetActive(true);    
            }
        };

        // Native ad failed to load.
        nativeAd.NativeAdDidFailWithError = (error) => {
            Debug.Log("Native ad failed to load with error: " + error);

            if(transform.Find("AnimationHolder").gameObject.activeSelf)
            {
                transform.Find("AnimationHolder").gameObject.SetActive(false);
            }
        };

        // Native ad reported an impression.
        nativeAd.NativeAdWillLogImpression = () => {
            Debug.Log("Native ad logged impression.");
        };

        // Native ad reported a click.
        nativeAd.NativeAdDidClick = () => {
            Debug.Log("Native ad clicked.");
        };

        if(!GlobalVariables.removeAdsBought)
        {
            // Initiate a request to load an ad.
            nativeAd.LoadAd();

            Invoke("LoadAd", 15);
        }
    }

    public void CancelLoading()
    {
        CancelInvoke("LoadAd");
    }

    public void OpenLink()
    {
        Application.OpenURL (adChoiceLink);
    }
}

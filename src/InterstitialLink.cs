/*
 * Opens the promoted app's store page, then closes the PopUpInterstitial popup through
 * VariablesManager.
 */
using UnityEngine;

public class InterstitialLink : MonoBehaviour
{
    public string appLink;
    public Texture startInterstitial;
    public Texture exitInterstitial;
    public string startInterstitialLink;
    public string exitInterstitialLink;
    public void GetApp()
    {
        string marketLink = string.Empty;
        if (appLink.Contains("?"))
            marketLink = "market://details?" + appLink.Split('?')[1];
        Debug.Log(marketLink);
        if (!string.IsNullOrEmpty(marketLink))
        {
            Application.OpenURL(marketLink);
        }
        else
        {
            Application.OpenURL(appLink);
        }
        VariablesManager.Instance.ClosePopup("PopUpInterstitial");
    }
}

using UnityEngine;

public class OfferWallLink : MonoBehaviour
{
    [SerializeField]
    public string appLink;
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
    }
}

/*
 * A banner whose first child is hidden at Start and whenever it is clicked. RefreshBanner shows
 * the icon, name and link at the same index from three parallel arrays, advances the index, waits
 * timePeriodOfChange, and then starts itself again by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

public class ZenvirixBanner : MonoBehaviour {

    private RawImage iconHolder;
    private Text appNameText;
    public Texture[] listOfIcons;
    public string[] listOfAppNames;
    public string[] listOfAppLinks;
    private int currentAppNumber = 0;
    private String appLink;
    public float timePeriodOfChange;
    void Start()
    {
        HideZenvirixBanner();
    }

    private IEnumerator RefreshBanner()
    {
        iconHolder.texture = listOfIcons[currentAppNumber];
        appNameText.text = listOfAppNames[currentAppNumber];
        appLink = listOfAppLinks[currentAppNumber];
        // Wraparound uses listOfIcons' length, so the name and link arrays need at least as many
        // entries.
        if (currentAppNumber < listOfIcons.Length - 1)
        {
            currentAppNumber++;
        }
        else
        {
            currentAppNumber = 0;
        }
        yield return new WaitForSeconds(timePeriodOfChange);
        StartCoroutine("RefreshBanner");
    }

    public void BannerClicked()
    {
        HideZenvirixBanner();
    }

    public void ShowZenvirixBanner()
    {
    }

    public void HideZenvirixBanner()
    {
        // Needs at least one child; hiding it is how the banner is hidden.
        transform.GetChild(0).gameObject.SetActive(false);
    }

}

/*
 * Cycles a RawImage through promotion icons every timePeriodOfChange seconds while enabled. It
 * uses the downloaded CrossPromotion icons when online data exists, otherwise its own list. Each
 * coroutine shows the current icon, moves the index with wraparound, waits, and then restarts
 * itself by name, which lets OnDisable stop it by that same name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OfferWallIconChanger : MonoBehaviour
{
    private RawImage iconHolder;
    public Texture[] listOfIcons;
    /// <summary>
    /// Not reset on enable, so rotation resumes where it stopped; where the online list is used
    /// next time and is shorter, it starts again at its first icon.
    /// </summary>
    private int currentIconNumber = 0;
    public float timePeriodOfChange = 3f;
    void Start()
    {
    }

    void Awake()
    {
        iconHolder = gameObject.GetComponent<RawImage>();
    }

    void OnEnable()
    {
        if (CrossPromotion.internetOn && CrossPromotion.hasData)
        {
            StartCoroutine("ChangeIconOnline");
        }
        else
        {
            StartCoroutine("ChangeIconOffline");
        }
    }
    void OnDisable()
    {
        // The flags are read again here to choose the name to stop, so they must still match what
        // OnEnable saw.
        if (CrossPromotion.internetOn && CrossPromotion.hasData)
        {
            StopCoroutine("ChangeIconOnline");
        }
        else
        {
            StopCoroutine("ChangeIconOffline");
        }
    }

    private IEnumerator ChangeIconOnline()
    {
        if (currentIconNumber >= CrossPromotion.ListGamesOfferWall.Count)
            currentIconNumber = 0;
        iconHolder.texture = CrossPromotion.ListGamesOfferWall[currentIconNumber].appIcon;
        // With three icons the index runs 0, 1, 2, 0.
        if (currentIconNumber < CrossPromotion.ListGamesOfferWall.Count - 1)
        {
            currentIconNumber++;
        }
        else
        {
            currentIconNumber = 0;
        }
        yield return new WaitForSeconds(timePeriodOfChange);
        StartCoroutine("ChangeIconOnline");
    }
    private IEnumerator ChangeIconOffline()
    {
        iconHolder.texture = listOfIcons[currentIconNumber];
        if (currentIconNumber < listOfIcons.Length - 1)
        {
            currentIconNumber++;
        }
        else
        {
            currentIconNumber = 0;
        }
        yield return new WaitForSeconds(timePeriodOfChange);
        StartCoroutine("ChangeIconOffline");
    }

}

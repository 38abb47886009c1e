// Stand-in for the game's Android activity (com.unity3d.player.UnityPlayer.currentActivity) with the ad
// network, the CMS and the billing service behind it, none of which can be had here. It prints each
// call and answers the way the native side does, with UnitySendMessage. No ad is ready unless the
// setting PET_ADS_READY is 1; then a shown ad plays through and a rewarded video answers Started,
// Ended and Reward. Billing never reports a purchase: the prices arrive, all unbought.
using System;
using UnityEngine;

public class UnityPlayerActivity
{
	private const string Cms = "ZenvirixCMS";
	private const string InApps = "ZenvirixAndroidInApps";

	// The setting is read when the app starts.
	private readonly bool AdsReady = Environment.GetEnvironmentVariable("PET_ADS_READY") == "1";

	private static void Print(string call) { EngineHost.Print("android: " + call); }

	private static void Answer(string method, string message) { EngineHost.UnitySendMessage(Cms, method, message); }

	private string Status(string id) { return (AdsReady ? "Ready#" : "NotReady#") + id; }

	// The billing service connects when the app starts and sends the store's prices.
	public void OnCreate()
	{
		EngineHost.UnitySendMessage(InApps, "OnInAppLoad", "1#billing ready");
		EngineHost.UnitySendMessage(InApps, "PriceForAllInApps",
			"pile_of_coins#$0.99#false!bag_of_coins#$1.99#false!chest_of_coins#$3.99#false!truck_of_coins#$9.99#false!" +
			"remove_ads#$2.99#false!colorful_parrot#$1.99#false!double_coins#$1.99#false");
	}

	public void IsBannerAvailable(string id)
	{
		Print("IsBannerAvailable(" + id + ")");
		Answer("BannerStatus", AdsReady ? "Ready" : "NotReady");
	}

	public void ShowBanner(string id)
	{
		Print("ShowBanner(" + id + ")");
		if (!AdsReady)
			Answer("BannerUnavailable", "");
	}

	public void HideBanner() { Print("HideBanner()"); }

	public void IsInterstitialAvailable(string id)
	{
		Print("IsInterstitialAvailable(" + id + ")");
		Answer("InterstitialStatus", Status(id));
	}

	public void ShowInterstitial(string id) { ShowFullScreen("ShowInterstitial", id); }

	public void ShowStartInterstitial(string id) { ShowFullScreen("ShowStartInterstitial", id); }

	public void ShowExitInterstitial(string id) { ShowFullScreen("ShowExitInterstitial", id); }

	private void ShowFullScreen(string call, string id)
	{
		Print(call + "(" + id + ")");
		if (AdsReady)
		{
			Answer("RegulateMusic", "off");
			Answer("RegulateMusic", "on");
		}
		else
			Answer("InterstitialStatus", Status(id));
	}

	public void IsVideoRewardAvailable(string id)
	{
		Print("IsVideoRewardAvailable(" + id + ")");
		Answer("VideoRewardStatus", Status(id));
	}

	public void ShowVideoReward(string id)
	{
		Print("ShowVideoReward(" + id + ")");
		if (!AdsReady)
		{
			Answer("VideoRewardStatus", Status(id));
			return;
		}
		Answer("RegulateMusic", "off");
		Answer("VideoRewardStatus", "Started#" + id);
		Answer("VideoRewardStatus", "Ended#" + id);
		Answer("VideoRewardStatus", "Reward#" + id);
		Answer("RegulateMusic", "on");
	}

	public void ShowStickeeAds(string id) { Print("ShowStickeeAds(" + id + ")"); }

	public void HideStickeeAds(string id) { Print("HideStickeeAds(" + id + ")"); }

	public void IsStickeeAdsAvailable(string id)
	{
		Print("IsStickeeAdsAvailable(" + id + ")");
		Answer("StickeeStatus", Status(id));
	}

	public void IsADreadyForActionForID(string id)
	{
		Print("IsADreadyForActionForID(" + id + ")");
		Answer("ADstatus", Status(id));
	}

	public void GetCurrentTimeFromServer()
	{
		Print("GetCurrentTimeFromServer()");
		Answer("CurrentTime", DateTime.Now.ToString());
	}

	// The CMS server's values cannot be had; the request is printed and goes unanswered.
	public void getValueFromServer(string optionID, string fieldID) { Print("getValueFromServer(" + optionID + ", " + fieldID + ")"); }

	public void CMSLoadingStarted() { Print("CMSLoadingStarted()"); }

	public void CMSLoadingHidden() { Print("CMSLoadingHidden()"); }

	public void StartInterstitialBeforeSplashFinished() { Print("StartInterstitialBeforeSplashFinished()"); }

	public void RemoveAds() { Print("RemoveAds()"); }

	// The microphone permission: the device stand-in grants it.
	public void checkPermissionAndRun() { Print("checkPermissionAndRun()"); }
}

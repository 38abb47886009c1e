/*
 * Values shared by every scene. The bought flags come back from the keys that a purchase saves
 * (RADSForever, PARRForever, DCForever); the price strings start empty until the store sends them.
 */
using UnityEngine;

public static class GlobalVariables {
	// Build indices of the scenes, as Application.loadedLevel gives them.
	public enum Screens {
		SplashScreen = 0,
		MainScene = 1,
		MyfaceScene = 2
	}

	public static string applicationID = "com.example.penguinpet";

	public static bool removeAdsBought = PlayerPrefs.GetInt("RADSForever") == 1;
	public static bool parrotBought = PlayerPrefs.GetInt("PARRForever") == 1;
	public static bool doubleCoinsBought = PlayerPrefs.GetInt("DCForever") == 1;

	public static string priceInapp1 = string.Empty;
	public static string priceInapp2 = string.Empty;
	public static string priceInapp3 = string.Empty;
	public static string priceInapp4 = string.Empty;
	public static string priceRemoveAds = string.Empty;
	public static string priceParrot = string.Empty;
	public static string priceDoubleCoins = string.Empty;

	public static bool nativeAdsAllowed = true;
	public static bool showZenvirixBanner = false;
	public static bool adDisplayed = false;
	public static bool petIsSleeping = false;

	public static int WatchVideoReward = 100;
	public static int timeRewardAmount = 100;
	// 1 while the time reward counts down, 2 when it can be collected.
	public static int timeRewardStatus;
	public static int allowNotifications = 1;
	public static int chosenMiniGameMusic = 1;
	public static int fakeLoadingRemovalRandom = 1;
	public static int fpsCountingToggle = 0;

	// Analytics: the event goes to the analytics service, which here only prints it.
	public static void FlurryEvent(string category, string action, string label) {
		Debug.Log("Flurry event: " + category + " / " + action + " / " + label);
	}
}

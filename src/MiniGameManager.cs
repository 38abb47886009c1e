/*
 * Runs the shared scene flow around each mini-game. On load it sets the screen orientation from
 * the scene name and trims the UI for bought upgrades. It then either plays the tutorial on the
 * first entry or shows a tap-to-start prompt on replays, and both paths end in a StartGame message
 * to the main camera. Coins collect in a static counter that is added to VariablesManager.money
 * and saved under the "Kinta" key when banked or on exit. The static opened flag survives scene
 * reloads and is cleared only on the exit path, which is what separates a first entry from a
 * replay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniGameManager : MonoBehaviour 
{
	/// <summary>
	/// Cached result of the Instance lookup.
	/// </summary>
	private static MiniGameManager instance = null;

	private static int totalSeconds;
	private DateTime beginTime;
	private DateTime stopTime;
	/// <summary>
	/// Coins earned this visit. It is static so it survives reloads of the game scene until
	/// IncreaseMoney or ExitMiniGame moves it into VariablesManager.money and zeroes it.
	/// </summary>
	private static int money;
	private bool measuring;
	/// <summary>
	/// Records whether timing was running when the app was paused, so resuming restarts it only in
	/// that case.
	/// </summary>
	private bool statusOnPause;
	/// <summary>
	/// Set by the first Start of a mini-game visit, kept across scene reloads, and reset only in
	/// LoadMainScene.
	/// </summary>
	private static bool opened = false;

	[HideInInspector]
	public short doubleCoinsVideoCheck = 1;

	[HideInInspector] 
	public bool canPlay;

	public static bool orientationIsLandscape;

	/// <summary>
	/// Finds the manager in the scene on first use and caches it. Returns null when no such
	/// component exists.
	/// </summary>
	public static MiniGameManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(MiniGameManager)) as MiniGameManager;
			}
			return instance;
		}
	}

	void Awake () {
		// Only the two LandscapeLeft cases are landscape and every other listed scene is portrait.
		// An unlisted scene name leaves both the orientation and orientationIsLandscape unchanged.
		switch (Application.loadedLevelName) {
		case "BasketballGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "ElevatorsGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "FruitGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "OwlGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "PlanetHopGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "ClimbTheTower":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "StickHero":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "FeedTheAnimal":
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			orientationIsLandscape = true;
			break;
		case "WhackAMole":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "AnimalEvade":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "JumpThePenguinGameScreen":
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			orientationIsLandscape = true;
			break;
		case "MemoryGame":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		}

		Transform canvas = GameObject.Find("Canvas").transform;

		//landscape
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			// A portrait aspect such as 0.5625 is inverted to about 1.78. An aspect already at or
			// above 1 is left as it is.
			if (Camera.main.aspect < 1.0f) {
				//change aspect to allow arranging UI elements along the long side of the screen
				Camera.main.aspect = (1.0f / Camera.main.aspect);
			}			
		}

		SoundManagerMiniGames.Instance.Stop_GameOver ();

		// CheckMiniGamesMusic runs one second later, by which time Start has set opened, and it is
		// scheduled only when no ad is displayed.
		if (!GlobalVariables.adDisplayed) {
			Invoke("CheckMiniGamesMusic", 1f);
		}

		// With double coins owned, the price block is hidden and the watch-video block takes its
		// position. The watch-video block then starts hidden in every case until
		// WatchVideoAvailability shows it.
		if (GlobalVariables.doubleCoinsBought) {
			canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").gameObject.SetActive(false);
			canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").localPosition = canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").localPosition;
		}
		canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive (false);

		// Hides both banner objects and moves the timer bar to y = -119.
		if (GlobalVariables.removeAdsBought) {
			canvas.Find("Banner").gameObject.SetActive(false);
			canvas.Find("ZenvirixBanner").gameObject.SetActive(false);
			canvas.Find("UI/TimerLifeBg").GetComponent<RectTransform>().anchoredPosition = new Vector2(canvas.Find("UI/TimerLifeBg").GetComponent<RectTransform>().anchoredPosition.x, -119f);
		}
		if (!GlobalVariables.showZenvirixBanner) {
			canvas.Find("ZenvirixBanner").gameObject.SetActive(false);
		}
	}

	private void CheckMiniGamesMusic() {
		// Does nothing while opened is false. A chosenMiniGameMusic of 1 picks the first track,
		// and any other value picks the second.
		if (opened) {
			if (GlobalVariables.chosenMiniGameMusic == 1)
				SoundManager.Instance.Play_GameplayMusicMiniGames1 ();
			else
				SoundManager.Instance.Play_GameplayMusicMiniGames2 ();
		}
	}

	void Start () 
	{
		// On a first visit, plays the loading screen leaving, marks the visit opened and opens the
		// tutorial half a second later. Replays hide the loading screen and wait for a tap
		// instead.
		if (!opened) {
			GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator>().Play("LoadingGameplayDeparting");
			opened = true;
			GameObject.Find("Canvas").transform.Find("PopUpTutorial").gameObject.SetActive(true);
			Invoke ("OpenTutorial", 0.5f);
		}
		else {
			GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames").gameObject.SetActive(false);
			GameObject.Find("Canvas").transform.Find("TapScreenToStart").gameObject.SetActive(true);
		}
		// When the stored price string is empty, the price label keeps its scene text.
		if (!GlobalVariables.priceDoubleCoins.Equals(string.Empty)) {
			GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder/PriceSlot/Price").GetComponent<Text>().text = GlobalVariables.priceDoubleCoins;
		}
	}

	/// <summary>
	/// Acts only when native ads are allowed, ad removal is not owned and the canvas has a
	/// NativeAdsHolder, and otherwise does nothing. True shows the holder and loads an ad, while
	/// false cancels loading and then hides it.
	/// </summary>
	public void ToggleNativeAd(bool status = true) {
		if (status) {
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && GameObject.Find("Canvas").transform.Find("NativeAdsHolder") != null) {
				GameObject canvas = GameObject.Find("Canvas");
				canvas.transform.Find("NativeAdsHolder").gameObject.SetActive(true);
				canvas.transform.Find("NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
			}
		} else {
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && GameObject.Find("Canvas").transform.Find("NativeAdsHolder") != null) {
				GameObject canvas = GameObject.Find("Canvas");
				canvas.transform.Find("NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
				canvas.transform.Find("NativeAdsHolder").gameObject.SetActive(false);
			}
		}
	}
	
	void OpenTutorial () {
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").GetComponent<Animator>().Play("Open");
	}

	/// <summary>
	/// Copies the coin, score and high score labels from the in-game bar into the game-over popup
	/// as text. DoubleMoney later reads the coin value back from that copy.
	/// </summary>
	public void FinalScore () {
		Transform bodyContent = GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		Transform interfaceBg = GameObject.Find("Canvas").transform.Find("UI/TimerLifeBg/InterfaceBg");
		//money
		bodyContent.Find("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text = interfaceBg.Find("Coins").GetComponent<Text>().text;
		//score
		bodyContent.Find("ScoreFinalSlot/ScoreFinalSlotText").GetComponent<Text>().text = interfaceBg.Find("Score").GetComponent<Text>().text;
		//hiscore
		bodyContent.Find("HiscoreFinalSlot/HiScoreFinalSlotText").GetComponent<Text>().text = interfaceBg.Find("Highscore").GetComponent<Text>().text;
	}

	/// <summary>
	/// Calling this again while measuring restarts the interval and drops the time counted so far.
	/// </summary>
	public void StartMeasureTime() {
		measuring = true;
		beginTime = DateTime.Now;
	}

	public void StopMeasureTime() {
		if (measuring) {
			measuring = false;
			stopTime = DateTime.Now;
			// Counts whole seconds only, so a 12.9 second interval adds 12 to
			// VariablesManager.totalActiveSecondsInMiniGames.
			totalSeconds = (int)(stopTime - beginTime).TotalSeconds;
			VariablesManager.totalActiveSecondsInMiniGames += totalSeconds;
		}
	}

	public void AddMoney(int amount) {
		money += amount;
	}

	public void SetMoney(int amount) {
		money = amount;
	}

	/// <summary>
	/// Moves the counter into the saved total and zeroes it, so a second call adds nothing.
	/// </summary>
	public void IncreaseMoney() {
		VariablesManager.money += money;
		PlayerPrefs.SetInt ("Kinta", VariablesManager.money);
		PlayerPrefs.Save ();
		money = 0;
	}

	void OnApplicationPause(bool status)
	{
		// Stopping on pause keeps background time out of the total, and the saved flag decides
		// whether timing restarts on resume.
		if (status) {
			statusOnPause = measuring;
			StopMeasureTime();
		} else {
			if (statusOnPause)
				StartMeasureTime();
		}
	}

	public void ExitMiniGame() 
	{
		// timeScale is reset first because WaitForSeconds in LoadMainScene counts scaled time and
		// would never finish at a scale of 0.
		Time.timeScale = 1f;
		StopMeasureTime ();
		VariablesManager.money += money;
		money = 0;
		PlayerPrefs.SetInt ("Kinta", VariablesManager.money);
		PlayerPrefs.Save();
		if (GlobalVariables.chosenMiniGameMusic == 1)
			SoundManager.Instance.Stop_GameplayMusicMiniGames1 ();
		else
			SoundManager.Instance.Stop_GameplayMusicMiniGames2 ();
		StartCoroutine (LoadMainScene ());
	}

	IEnumerator LoadMainScene() {
		SoundManager.Instance.Play_DrinkPotion ();
		// Clearing opened makes the next mini-game visit show the tutorial again.
		opened = false;
		GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames").gameObject.SetActive(true);
		GameObject.Find("Canvas/GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator>().Play("LoadingGameplayArriving");
		if (!GlobalVariables.removeAdsBought) {
			ZenvirixCMS.Instance.ShowInterstitial (3);
		}
		// Gives the loading animation two seconds before the scene changes.
		yield return new WaitForSeconds(2f);
		Application.LoadLevel ("LoadingAfterMiniGame");
	}

	public void CloseTutorial () {
		SoundManager.Instance.Play_ButtonClick4();
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").GetComponent<Animator>().Play("MainMenuClosed");
		// Both close controls are disabled so repeated taps cannot replay the close animation
		// while it runs.
		GameObject.Find("Canvas").transform.Find("PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose").GetComponent<Button>().interactable = false;
		GameObject.Find("Canvas").transform.Find("PopUpTutorial/AnimationHolder/Body").GetComponent<Button>().interactable = false;
		// DisableTutorial starts play at 0.9 seconds, after the native ad has been shown at 0.45
		// seconds.
		Invoke ("DisableTutorial", 0.9f);
		StartCoroutine (ToggleNativeAdWithDelay ());
	}

	IEnumerator ToggleNativeAdWithDelay () {
		yield return new WaitForSeconds (0.45f);
		ToggleNativeAd (true);
	}

	void DisableTutorial() {
		canPlay = true;
		// DontRequireReceiver means a camera with no StartGame handler raises no error.
		Camera.main.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").gameObject.SetActive(false);
	}

	public void ShowNoInappPopup () {
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("Open");
	}
	public void CloseNoInappPopup () {
		// The popup is deactivated 0.9 seconds later, once the close animation has played.
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("MainMenuClosed");
		Invoke ("DisableNoInappPopup", 0.9f);
	}
	public void DisableNoInappPopup() {
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(false);
	}

	public void ShowNoWatchVideoPopup () {
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").GetComponent<Animator>().Play("Open");
	}
	public void CloseNoWatchVideoPopup () {
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").GetComponent<Animator>().Play("MainMenuClosed");
		Invoke ("DisableNoWatchVideoPopup", 0.9f);
	}
	public void DisableNoWatchVideoPopup() {
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").gameObject.SetActive(false);
	}

	public void BuyInApp(string ID) {
		ZenvirixAndroidInApps.Instance.BuyInApp(ID);
		GlobalVariables.FlurryEvent ("Inapp Events", "Inapp bought", ID);
	}

	public void ShowAd () {
	}
	void ShowAdWithDelay() {
		if (!GlobalVariables.removeAdsBought) {
			ZenvirixCMS.Instance.ShowInterstitial (3);
		}
	}

	/// <summary>
	/// Replay path: starts play the same way as DisableTutorial and shows the native ad at once.
	/// </summary>
	public void TapScreenToStart() {
		canPlay = true;
		Camera.main.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Canvas").transform.Find("TapScreenToStart").gameObject.SetActive(false);
		ToggleNativeAd();
	}
	public void WatchVideoForDoubleCoins () {
		doubleCoinsVideoCheck = 2;
		// With the check set to 2, the next WatchVideoAvailability call plays the reward video or
		// shows the no-video popup.
		ZenvirixCMS.Instance.IsVideoRewardAvailable (6);
	}
	public void WatchVideoAvailability (bool status) {
		Transform canvas = GameObject.Find ("Canvas").transform;
		if (status) {
			if (doubleCoinsVideoCheck == 1) {
				canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive(true);
			} else if (doubleCoinsVideoCheck == 2) {
				ZenvirixCMS.Instance.ShowVideoReward (6);
			}
		} else {
			if (doubleCoinsVideoCheck == 1) {
				canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive(false);
			} else if (doubleCoinsVideoCheck == 2) {
				ShowNoWatchVideoPopup ();
			}
		}
	}

	public void DoubleMoney() {
		Transform bodyContent = GameObject.Find ("Canvas").transform.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		// int.Parse throws if the label is not a plain integer. With the label at 40, money
		// becomes 40, 40 is added to the saved total, and the label shows 80. Any coins already in
		// the static counter are replaced, not added.
		int currentMoney = int.Parse (bodyContent.Find ("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text> ().text);
		Debug.Log ("current earned money: " + currentMoney + ", trenutno u money: " + money);
		SetMoney (currentMoney);
		IncreaseMoney ();
		bodyContent.Find ("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text> ().text = (currentMoney * 2).ToString();
		bodyContent.Find ("WatchVideoHolder").gameObject.SetActive (false);
	}
}

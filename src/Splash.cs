/*
 * Runs the splash screen: it counts app launches in PlayerPrefs, fills a progress bar in stages
 * that wait for CrossPromotion to initialize, and then loads MainScene. A banner's availability is
 * requested only when removing ads has not been bought.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using AdUnion;

public class Splash : MonoBehaviour {

	AsyncOperation progress;
	Image progressBar;
	int appStartedNumber;
	float myProgress = 0;

	private void Start()
	{
		// On the first launch the key is missing, so the count starts at 0 and is saved as 1.
		if(PlayerPrefs.HasKey("appStartedNumber")){
			appStartedNumber = PlayerPrefs.GetInt("appStartedNumber");
		}
		else{
			appStartedNumber = 0;
		}
		appStartedNumber++;
		PlayerPrefs.SetInt("appStartedNumber", appStartedNumber);

		progressBar = GameObject.Find ("ProgressBarFill").GetComponent<Image>();

		Invoke ("StartLoadScene", 0.5f);

		if(!GlobalVariables.removeAdsBought){
			ZenvirixCMS.Instance.IsBannerAvailable(1);
		}
	}

	IEnumerator LoadScene1()
	{
		yield return new WaitForSeconds(.5f);
		progress = Application.LoadLevelAsync("MainScene");
		yield return progress;
	}

	void StartLoadScene()
	{
		StartCoroutine(LoadScene());
	}

	/// <summary>
	/// This relies on LoadScene1 having set progress first; only once RoomsAndWardrobeInit reports
	/// doneLoading does it allow the loaded scene to activate.
	/// </summary>
	IEnumerator LoadScene2()
	{
		while(!RoomsAndWardrobeInit.Instance.doneLoading){
			yield return null;
		}
		progress.allowSceneActivation = true;
	}

	IEnumerator LoadScene()
	{
		while(!CrossPromotion.interstitialInitialized){
			yield return null;
		}

		// Each step adds 0.05 and then waits at least a frame, so the bar advances in visible
		// steps; the next stage waits until the offerwall is initialized.
		while(myProgress < 0.25){
			myProgress+= 0.05f;
			progressBar.fillAmount = myProgress;
			yield return new WaitForSeconds(0.01f);
		}

		while(!CrossPromotion.offerwallInitialized){
			yield return null;
		}

		while(myProgress < 0.5){
			myProgress+= 0.05f;
			progressBar.fillAmount = myProgress;
			yield return new WaitForSeconds(0.01f);
		}


		// The <= test lets the loop run once more when the sum lands on 1, so the bar is full
		// before MainScene is loaded.
		while(myProgress <= 1){
			myProgress+= 0.05f;
			progressBar.fillAmount = myProgress;
			yield return new WaitForSeconds(0.01f);
		}
		
		
		Application.LoadLevel ("MainScene");
	}

	void LoadSceneSetFakeLoading(){
		FakeLoading.showFakeLoading = true;

		ZenvirixCMS.Instance.CMSLoadingHidden();
		ZenvirixCMS.Instance.StartInterstitialBeforeSplashFinished();
		
		Application.LoadLevel ("MainScene");
	}
}

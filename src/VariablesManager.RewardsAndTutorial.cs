using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class VariablesManager : MonoBehaviour {

	#region Settings Popup
	/// <summary>
	/// Steps the gesture tutorial one screen forward or back through a ring of six holders indexed
	/// 1 to 6: Cuddle, Bite, Leg, Stomach, Eye, Neck. The switch reads the index before it moves,
	/// so each case names the screen now showing and picks its neighbour: forward when direction is
	/// 1, backward otherwise. Example: index 6 with direction 1 goes Neck to Cuddle, and the index
	/// becomes 7, which wraps to 1.
	/// </summary>
	public void Settings_NextGesturesTutorial(int direction){
		SoundManager.Instance.Play_ButtonClick4();
		// The outgoing screen plays this clip: MoveRight for forward steps, MoveLeft for backward
		// ones.
		string transitionAnim = direction>0 ? "TutorialGestureMoveRight" : "TutorialGestureMoveLeft";
		// This value is kept only when gesturesTutorialIndex matches none of the cases; each case
		// assigns its own holder.
		gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder");
		// Both arrows stay locked until PlayNextAnimation unlocks them about 0.5 s later. Without
		// this, a quick second click would start a second transition while the first is still
		// running.
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonLeft").GetComponent<Button>().interactable = false;
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonRight").GetComponent<Button>().interactable = false;
		switch(gesturesTutorialIndex){
		case 1:
			gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder");
			if(direction==1) {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/BiteHolder"),direction,"TutorialBiteHand"));}
			else {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/NeckHolder"),direction,"TutorialNeckHand"));}
			// The outgoing screen animates away while the coroutine started above waits 0.3 s
			// before swapping the screens.
			gestureScreen.GetComponent<Animator>().Play(transitionAnim);
			break;
		case 2:
			gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/BiteHolder");
			if(direction==1) {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/LegHolder"),direction,"TutorialLegHand"));}
			else {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder"),direction,"TutorialCuddleHand"));}
			gestureScreen.GetComponent<Animator>().Play(transitionAnim);
			break;
		case 3:
			gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/LegHolder");
			if(direction==1) {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/StomachHolder"),direction,"TutorialStomachHand"));}
			else {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/BiteHolder"),direction,"TutorialBiteHand"));}
			gestureScreen.GetComponent<Animator>().Play(transitionAnim);
			break;
		case 4:
			gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/StomachHolder");
			if(direction==1) {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/EyeHolder"),direction,"TutorialEyeHand"));}
			else {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/LegHolder"),direction,"TutorialLegHand"));}
			gestureScreen.GetComponent<Animator>().Play(transitionAnim);
			break;
		case 5:
			gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/EyeHolder");
			if(direction==1) {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/NeckHolder"),direction,"TutorialNeckHand"));}
			else {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/StomachHolder"),direction,"TutorialStomachHand"));}
			gestureScreen.GetComponent<Animator>().Play(transitionAnim);
			break;
		case 6:
			gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/NeckHolder");
			if(direction==1) {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder"),direction,"TutorialCuddleHand"));}
			else {StartCoroutine(PlayNextAnimation(gestureScreen,
				transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/EyeHolder"),direction,"TutorialEyeHand"));}
			gestureScreen.GetComponent<Animator>().Play(transitionAnim);
			break;
		}
		// The index moves only after the switch, because the switch needs the old value to know
		// which screen is leaving. Going back from 1 wraps to 6, and going forward from 6 wraps to
		// 1.
		gesturesTutorialIndex = direction>0 ? gesturesTutorialIndex+1 : gesturesTutorialIndex-1;
		if(gesturesTutorialIndex>6){gesturesTutorialIndex = 1;}
		else if(gesturesTutorialIndex<1){gesturesTutorialIndex = 6;}
	}

	/// <summary>
	/// Runs one screen change. It waits 0.3 s for the outgoing clip, then hides the current screen
	/// and shows the next one. It plays the enter clip on the next screen and the hand clip
	/// animName on that screen's "AnimationHolder" child. It then records the new screen in
	/// gestureScreen and waits another 0.2 s before re-enabling the arrows.
	/// </summary>
	IEnumerator PlayNextAnimation(Transform currentGestureScreen,Transform otherGestureScreen,int direction,string animName){
		yield return new WaitForSeconds(0.3f);
		currentGestureScreen.gameObject.SetActive(false);
		otherGestureScreen.gameObject.SetActive(true);
		// A direction of exactly 1 enters with "TutorialGestureFromLeft"; any other value enters
		// with "TutorialGestureFromRight".
		if(direction==1){otherGestureScreen.GetComponent<Animator>().Play("TutorialGestureFromLeft");}
		else{otherGestureScreen.GetComponent<Animator>().Play("TutorialGestureFromRight");}
		otherGestureScreen.Find("AnimationHolder").GetComponent<Animator>().Play(animName);
		gestureScreen = otherGestureScreen;
		yield return new WaitForSeconds(0.2f);
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonLeft").GetComponent<Button>().interactable = true;
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonRight").GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Flips allowNotifications between 0 and 1 and keeps the check image in step with it: 0 hides
	/// the check and 1 shows it. The new value is written to PlayerPrefs under "AllowNotif" and
	/// saved right away.
	/// </summary>
	public void Settings_NotificationsOnOff(){
		if(GlobalVariables.allowNotifications == 0){
			GlobalVariables.allowNotifications = 1;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldNotifications/Check").GetComponent<Image>().enabled = true;
		}
		else{
			GlobalVariables.allowNotifications = 0;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldNotifications/Check").GetComponent<Image>().enabled = false;
		}
		SoundManager.Instance.Play_ButtonClick4();
		PlayerPrefs.SetInt("AllowNotif",GlobalVariables.allowNotifications);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only ever hides checks, so any check left visible stands for a setting that is on. Music and
	/// sound checks are hidden when their flag is 0.
	/// </summary>
	private void ValuesForSettingsOnStartup(){
		if(SoundManager.musicOn == 0){
			transform.Find("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image>().enabled = false;
		}
		if(SoundManager.soundOn == 0){
			transform.Find("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image>().enabled = false;
		}
		// The notifications check is touched only once the "AllowNotif" key exists. Until the
		// first toggle it keeps whatever state the scene gave it.
		if(PlayerPrefs.HasKey("AllowNotif")){
			if(GlobalVariables.allowNotifications == 0){
				transform.Find("Settings/AnimationHolder/PopupBg/FieldNotifications/Check").GetComponent<Image>().enabled = false;
			}
		}
	}
	#endregion



	#region Zenvirix
	/// <summary>
	/// Shows the glass overlay and plays its clip and the main camera's clip on layer 0 from
	/// normalized time 0. A repeated call therefore restarts both clips from the beginning.
	/// TurnOffGlass hides the overlay again.
	/// </summary>
	public void GlassBreak(){
		transform.Find("GlassBreak").gameObject.SetActive(true);
		transform.Find("GlassBreak/AnimationHolder").GetComponent<Animator>().Play("GlassBreak",0,0f);
		Camera.main.GetComponent<Animator>().Play("CameraGlassBreak",0,0f);
	}
	public void TurnOffGlass(){
		transform.Find("GlassBreak").gameObject.SetActive(false);
	}

	/// <summary>
	/// Pays out only when timeRewardStatus is 2, the state CheckTimeRewardStatus draws as
	/// collectable. The status is set back to 1 first, then the progress bar is emptied and the
	/// timer shown before TimerTick starts ticking again. Finally the reward amount is added to the
	/// money, and a "+amount" label and its clip are replayed from the start.
	/// </summary>
	public void TimeRewardClicked(){	//time reward
		if(GlobalVariables.timeRewardStatus == 2){
			GlobalVariables.timeRewardStatus = 1;
			Transform timeReward = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");
			timeReward.Find("ProgressBar").GetComponent<Image>().fillAmount = 0;
			timeReward.Find("ProgressBar").GetComponent<Image>().color = Color.white;
			timeReward.Find("TimerHolder").gameObject.SetActive(true);
			Debug.Log("^^^^^^^^ OvDE POZVAN START TICKING VARIABLES MANAGERu d");
			TimerTick.Instance.StartTicking(false, -1);
			timeReward.GetComponent<Animator>().Play("TimeRewardColected");
			UpdateMoney(GlobalVariables.timeRewardAmount);
			transform.Find("ButtonShop/+CoinsHolder/+Coins").GetComponent<Text>().text = "+"+GlobalVariables.timeRewardAmount.ToString();
			transform.Find("ButtonShop/+CoinsHolder/+Coins").GetComponent<Animator>().Play("AddCoins",0,0f);
			SoundManager.Instance.Play_EarnMoney();
		}
	}
	/// <summary>
	/// Switches the button to its collectable look: timer hidden, Collect image shown, idle collect
	/// clip. It does not change timeRewardStatus itself.
	/// </summary>
	public void TimeRewardDone(){
		Transform timeReward = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");
		timeReward.Find("TimerHolder").gameObject.SetActive(false);
		timeReward.Find("Collect").GetComponent<Image>().enabled = true;
		timeReward.GetComponent<Animator>().Play("TimeRewardColectIdle");
	}
	/// <summary>
	/// Rebuilds the button look from timeRewardStatus. With status 1 the bar resumes from
	/// TimerTick.Instance.fillAmounts[0] and the timer shows. With status 2 the Collect image
	/// shows. Any other value leaves the button as it is.
	/// </summary>
	void CheckTimeRewardStatus(){
		Debug.Log("KOLIKO JE STATUS: " + GlobalVariables.timeRewardStatus);
		if(GlobalVariables.timeRewardStatus == 1){
			Transform timeReward = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");
			timeReward.Find("ProgressBar").GetComponent<Image>().fillAmount = TimerTick.Instance.fillAmounts[0];
			timeReward.Find("ProgressBar").GetComponent<Image>().color = Color.white;
			timeReward.Find("TimerHolder").gameObject.SetActive(true);
			timeReward.GetComponent<Animator>().Play("TimeRewardIdle");
		}
		else if(GlobalVariables.timeRewardStatus == 2){
			Transform timeReward = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");
			timeReward.Find("ProgressBar").GetComponent<Image>().color = Color.white;
			timeReward.Find("Collect").GetComponent<Image>().enabled = true;
			timeReward.Find("TimerHolder").gameObject.SetActive(false);
			timeReward.GetComponent<Animator>().Play("TimeRewardColectIdle");
		}
	}

	/// <summary>
	/// Acts on an availability answer according to treasureRewardCheck, which must be set before
	/// the query. With video available: 1 makes sure the treasure holder is shown, 2 and 4 open the
	/// watch-video popup with the gesture blocker on, and 3 closes that popup and calls
	/// ShowVideoReward(5). With no video: 1 hides the holder, and 2, 3 and 4 play
	/// "TreasureDeparting". Cases 2 and 3 also show the no-video message and turn the blocker on,
	/// and case 3 closes the popup first. Values outside 1 to 4 do nothing.
	/// </summary>
	public void TreasureAvailability(bool status){	//treasure
		if(status == true){
			if(treasureRewardCheck==1){
				Debug.Log("available, check = 1");
				// The holder is switched only when its active state differs from the wanted one.
				if(livingRoom.Find("WatchVideoTreasureHolder").gameObject.activeSelf==false){
					livingRoom.Find("WatchVideoTreasureHolder").gameObject.SetActive(true);
				}
			}
			else if(treasureRewardCheck==2){
				Debug.Log("available, check = 2");
				transform.Find("PopUps/PopUpTreasureWatchVideo").gameObject.SetActive(true);
				SoundManager.Instance.Play_PopupOpen();
				EnableDisableGestureBlocker(true);
			}
			else if(treasureRewardCheck==3){
				Debug.Log("available, check = 3");
				ClosePopup("PopUpTreasureWatchVideo");
				ZenvirixCMS.Instance.ShowVideoReward(5);
			}
			else if(treasureRewardCheck==4){
				Debug.Log("available, check = 4");
				transform.Find("PopUps/PopUpTreasureWatchVideo").gameObject.SetActive(true);
				SoundManager.Instance.Play_PopupOpen();
				EnableDisableGestureBlocker(true);
			}
		}
		else{
			if(treasureRewardCheck==1){
				Debug.Log("UNAVAILABLE, check = 1");
				// Mirror of the available case: the holder is hidden only if it is currently
				// active.
				if(livingRoom.Find("WatchVideoTreasureHolder").gameObject.activeSelf){
					livingRoom.Find("WatchVideoTreasureHolder").gameObject.SetActive(false);
				}
			}
			else if(treasureRewardCheck==2){
				Debug.Log("UNAVAILABLE, check = 2");
				livingRoom.Find("WatchVideoTreasureHolder").GetComponent<Animator>().Play("TreasureDeparting");
				ShowNoVideoAvailable();
				EnableDisableGestureBlocker(true);
			}
			else if(treasureRewardCheck==3){
				Debug.Log("UNAVAILABLE, check = 3");
				ClosePopup("PopUpTreasureWatchVideo");
				livingRoom.Find("WatchVideoTreasureHolder").GetComponent<Animator>().Play("TreasureDeparting");
				ShowNoVideoAvailable();
				EnableDisableGestureBlocker(true);
			}
			else if(treasureRewardCheck==4){
				Debug.Log("UNAVAILABLE, check = 4");
				livingRoom.Find("WatchVideoTreasureHolder").GetComponent<Animator>().Play("TreasureDeparting");
			}
		}
	}

	/// <summary>
	/// Sets treasureRewardCheck to 3 before asking about availability. When TreasureAvailability
	/// later handles the answer, it takes the branch that either plays the video or reports that
	/// none is available.
	/// </summary>
	public void WatchVideoForTreasureButtonClicked(){
		treasureRewardCheck = 3;
		ZenvirixCMS.Instance.IsVideoRewardAvailable(5);
	}

	/// <summary>
	/// Shows the treasure reward panel and turns on the gesture blocker so the scene behind the
	/// panel takes no gestures.
	/// </summary>
	public void OpenTreasureRewards(){
		transform.Find("TreasureReward").gameObject.SetActive(true);
		EnableDisableGestureBlocker(true);
	}
	#endregion



	#region Tutorial
	/// <summary>
	/// Strips the scene down for the first tutorial step. It hides both banners, the shop, the
	/// level, the selector, the side buttons and all four stat buttons. It also hides the console,
	/// mixer, plant and food slots 2 to 5, turns gestures off, stops the treadmill animator and
	/// sparkles, and sets hunger to 20. The kitchen button reappears 2 s later; Invoke looks the
	/// method up by its name string, so renaming ShowKitchenButton breaks this step.
	/// </summary>
	void PrepareSceneForTutorial(){
		transform.Find("ZenvirixBanner").gameObject.SetActive(false);
		transform.Find("Banner").gameObject.SetActive(false);
		SetHungerValue(20);
		transform.Find("ButtonShop").gameObject.SetActive(false);
		transform.Find("Interface/Level").gameObject.SetActive(false);
		transform.Find("Interface/Selector").gameObject.SetActive(false);
		transform.Find("Interface/RightBtnsBg").gameObject.SetActive(false);
		transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
		transform.Find("Interface/Button1_Happiness").gameObject.SetActive(false);
		transform.Find("Interface/Button2_Hunger").gameObject.SetActive(false);
		transform.Find("Interface/Button3_Fitness").gameObject.SetActive(false);
		transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(false);
		livingRoom.Find("Console").gameObject.SetActive(false);
		kitchen.Find("Mixer").gameObject.SetActive(false);
		kitchen.Find("PlantPot").gameObject.SetActive(false);
		Gestures.Instance.gesturesEnabled = false;
		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = false;
		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back/SparkleParticle 1").gameObject.SetActive(false);
		kitchen.Find("FoodSlot2").gameObject.SetActive(false);
		kitchen.Find("FoodSlot3").gameObject.SetActive(false);
		kitchen.Find("FoodSlot4").gameObject.SetActive(false);
		kitchen.Find("FoodSlot5").gameObject.SetActive(false);
		Invoke("ShowKitchenButton",2f);
		// Records a level-up event carrying the current level.
		GlobalVariables.FlurryEvent("LevelUp Events","Level",level.ToString());
	}

	/// <summary>
	/// Tutorial phase 1: shows only the hunger button and places the hand at (80, -492), rotated
	/// -235 degrees, to point at it.
	/// </summary>
	void ShowKitchenButton(){
		transform.Find("Interface/Button2_Hunger").gameObject.SetActive(true);
		tutorialHandHolder.anchoredPosition = new Vector2(80f,-492f);
		tutorialHandHolder.localRotation = Quaternion.Euler(0f,0f,-235f);
		tutorialHandHolder.gameObject.SetActive(true);
		GlobalVariables.FlurryEvent("Tutorial Events","Tutorial Phase","1 - Initial screen, show kitchen button");
	}

	/// <summary>
	/// Sets up the kitchen step. The bought food list is cleared and the first fruit's quantity is
	/// read, set to 0 and written back. AddFood(0) then runs with category 3, and the bought-food
	/// array and plates are rebuilt after it. Afterwards the camera and pet are moved to the
	/// kitchen, the room id is set to 2 and the selector is placed under the kitchen slot.
	/// </summary>
	void OpenKitchenTutorial(){
		FoodManager.Instance.boughtFood.Clear();	//setting apple on table
		FoodManagerInit.Food food = FoodManager.Instance.fruits[0];
		food.quantity = 0;
		FoodManager.Instance.fruits[0] = food;
		FoodManager.Instance.currentCategory = 3;
		FoodManager.Instance.AddFood(0);
		FoodManager.Instance.FillArrayBoughtFood();
		FoodManager.Instance.SetFoodOnPlates();
		Camera.main.transform.position = cameraPositionKitchen;
		pet.position = petPositionKitchen;
		lastActiveRoomID = 2;
		selector.gameObject.SetActive(true);
		selector.anchoredPosition = new Vector2(7f,-571f);
		// The hand offset depends on screen shape. For example, a 3:4 screen (aspect 0.75) uses
		// (-182, -280), and a 9:16 screen (about 0.5625) uses (-192, -290).
		if(Camera.main.aspect >= 0.65f){
			tutorialHandHolder.anchoredPosition = new Vector2(-182f,-280f);
		}
		else{
			tutorialHandHolder.anchoredPosition = new Vector2(-192f,-290f);
		}
		tutorialHandHolder.localRotation = Quaternion.Euler(0f,0f,35f);
		tutorialHandHolder.GetChild(0).GetComponent<Animator>().Play("TutorialHandMoveToRight");
		GlobalVariables.FlurryEvent("Tutorial Events","Tutorial Phase","2 - Kitchen opened, setting apple on table");
	}
	
	/// <summary>
	/// Tutorial phase 4: the pet plays "Sleepy" and sleepiness is set to 20. That value of 20 is
	/// the one EnableTutorialHand tests to choose the light-button step. The sleepiness button is
	/// then shown with the hand pointing at it.
	/// </summary>
	void ShowBedroomButton(){
		Gestures.Instance.animator.Play("Sleepy");
		SetSleepinessValue(20);
		transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(true);
		tutorialHandHolder.anchoredPosition = new Vector2(250f,-480f);
		tutorialHandHolder.localRotation = Quaternion.Euler(0f,0f,200f);
		tutorialHandHolder.gameObject.SetActive(true);
		GlobalVariables.FlurryEvent("Tutorial Events","Tutorial Phase","4 - Kitchen complete, show bedroom button");
	}

	/// <summary>
	/// Moves to the bedroom and locks the hunger button. The hand is hidden and placed over the
	/// light panel, then shown again 0.75 s later through EnableTutorialHand. The light-on button
	/// starts locked here; EnableTutorialHand unlocks it.
	/// </summary>
	void OpenBedroomTutorial(){
		transform.Find("Interface/Button2_Hunger").GetComponent<Button>().interactable = false;
		tutorialHandHolder.gameObject.SetActive(false);
		Camera.main.transform.position = cameraPositionBedroom;
		pet.localScale = Vector3.one;
		pet.position = petPositionBedroom;
		lastActiveRoomID = 4;
		selector.anchoredPosition = new Vector2(306f,-571f);
		tutorialHandHolder.anchoredPosition = new Vector2(250f,-355f);
		tutorialHandHolder.localRotation = Quaternion.Euler(0f,0f,200f);
		Invoke("EnableTutorialHand",0.75f);
		transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = false;
		transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(true);
		transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Small");
	}

	/// <summary>
	/// Shared by the bedroom, fitness and living-room steps, and picks its branch by stat values in
	/// a fixed order. sleepiness == 20 wins first, then fitness == 0, then happiness == 20. So if
	/// sleepiness is still 20, the light branch runs even on the fitness step. When none match,
	/// only the hand is shown.
	/// </summary>
	void EnableTutorialHand(){
		tutorialHandHolder.gameObject.SetActive(true);
		// Unlocks light-on and locks light-off so the only move left is turning the light on.
		if(sleepiness==20){	//1.light
			transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = true;
			transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = false;
			GlobalVariables.FlurryEvent("Tutorial Events","Tutorial Phase","5 - Bedroom opened, hand pointing on light button");
		}
		else if(fitness==0){	//10.fitness
			// The weights collider is switched on only here. OpenFitnessTutorial turns it off so
			// the weights cannot be used before the hand appears.
			Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = true;
			GlobalVariables.FlurryEvent("Tutorial Events","Tutorial Phase","10 - Fitness opened, hand pointing to weights");
		}
		else if(happiness==20){	//19.life
			// Same aspect split as the kitchen: 0.65 or wider uses (56, -268), narrower screens
			// use (67, -260).
			if(Camera.main.aspect >= 0.65f){
				tutorialHandHolder.anchoredPosition = new Vector2(56f,-268f);
			}
			else{
				tutorialHandHolder.anchoredPosition = new Vector2(67f,-260f);
			}
			tutorialHandHolder.localRotation = Quaternion.Euler(0f,0f,90f);
			tutorialHandHolder.GetChild(0).GetComponent<Animator>().Play("TutorialHandMoveRightLeft");
			GlobalVariables.FlurryEvent("Tutorial Events","Tutorial Phase","19 - Living Room opened, hand pointing on beagle");
		}
	}

	/// <summary>
	/// Ends the bedroom step. It locks both light buttons and the lamp collider, hides the hand and
	/// sets checkConditionDelayTime to 2. After 3.5 s it sets fitness to 0, which later steers
	/// EnableTutorialHand to the weights branch. Then it shows the fitness button with the hand
	/// over it. The hand keeps the 200-degree rotation from the bedroom.
	/// </summary>
	IEnumerator WakeUpAndShowFitnessButton(){
		transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = false;
		transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = false;
		GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = false;
		tutorialHandHolder.gameObject.SetActive(false);
		checkConditionDelayTime = 2f;
		yield return new WaitForSeconds(3.5f);
		SetFitnessValue(0);
		transform.Find("Interface/Button3_Fitness").gameObject.SetActive(true);
		tutorialHandHolder.anchoredPosition = new Vector2(103f,-468f);
		tutorialHandHolder.gameObject.SetActive(true);
		GlobalVariables.FlurryEvent("Tutorial Events","Tutorial Phase","9 - Bedroom complete, show fitness button");
	}

	/// <summary>
	/// Sets checkConditionDelayTime back to 5 and hides the light panel. It also locks the
	/// sleepiness button and turns off the weights and treadmill colliders before moving the camera
	/// and pet into the fitness room with room id 3. The weights collider comes back when
	/// EnableTutorialHand runs 0.75 s later.
	/// </summary>
	void OpenFitnessTutorial(){
		checkConditionDelayTime = 5f;
		transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
		transform.Find("Interface/Button4_Sleepiness").GetComponent<Button>().interactable = false;
		Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = false;
		tutorialHandHolder.gameObject.SetActive(false);
		Camera.main.transform.position = cameraPositionFitness;
		pet.localScale = Vector3.one;
		pet.position = petPositionFitness;
		lastActiveRoomID = 3;
		selector.anchoredPosition = new Vector2(156f,-571f);
		tutorialHandHolder.anchoredPosition = new Vector2(-189f,-439f);
		tutorialHandHolder.localRotation = Quaternion.Euler(0f,0f,20f);
		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = false;
		Invoke("EnableTutorialHand",0.75f);
	}

	/// <summary>
	/// Hides the hand, waits 0.75 s, then starts IncreaseFitnessFullTutorial with the same amount
	/// as its own coroutine. This coroutine therefore ends without waiting for the fitness increase
	/// to finish.
	/// </summary>
	public IEnumerator WeightsTutorial(int amount){
		tutorialHandHolder.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(IncreaseFitnessFullTutorial(amount));
	}
	#endregion
}

/*
 * Runs the feed-the-pet mini-game: a row of random food plates sits on a treadmill and the player
 * taps the button matching the front plate. A correct tap locks input and plays the eat and move
 * animations. When the eat clip ends, the front plate is removed, a new one is added at the far
 * end, and a point and a coin are scored. A wrong tap takes time off through the Timer object, and
 * every correctAnswersToAddTime correct taps add time. StartGame builds the food list, so
 * ClickOnButton depends on it having run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FeedThePenguinScript : MonoBehaviour {
	public GameObject[] foodPrefabs;
	private List<GameObject>foodList;
	public float timeRemaining;
	public float timeToAdd;
	public int correctAnswersToAddTime;
	private int currentCorrectAnswers;
	public float timeToRemove;
	private int coins;
	private bool gameOverCalled;
	private bool canClickButton = true;
	private bool firstTimeEat = true;	//To not move first plate

	private Transform timerLifeBg;
	private Image progressBar;
	private float reduceTimeRatio;

	void Start() {
		CanvasInPenguins.Instance.CheckHighscore("FeedTheAnimal_Highscore");

		timerLifeBg = GameObject.Find("TimerLifeBg").transform;
		timerLifeBg.Find("NumberPlusMinusHolder/+2").GetComponent<Text>().text = "+" + timeToAdd.ToString();
		timerLifeBg.Find("NumberPlusMinusHolder/-2").GetComponent<Text>().text = "-" + timeToRemove.ToString();

		progressBar = GameObject.Find("TimerBarr").GetComponent<Image>();
		// Fraction of the bar drained per second of play, e.g. 60 starting seconds gives 1/60.
		reduceTimeRatio = 1f / timeRemaining;
		progressBar.color = Color.green;
	}

	// Update is called once per frame
	void Update () {
		// Acts on release rather than press, and only when ButtonsScript recorded the press on a
		// FoodButton object.
		if (canClickButton && Input.GetMouseButtonUp(0) && MiniGameManager.Instance.canPlay && ButtonsScript.Instance.mouseDownObject != null) {
			if (ButtonsScript.Instance.mouseDownObject.name.Contains("FoodButton")) {
				ClickOnButton(ButtonsScript.Instance.mouseDownObject);
			}
		}
	}
	
	void Awake() {
		// Awake runs before Start, so the Timer receives its starting seconds first;
		// DontRequireReceiver avoids an error if nothing handles the message.
		GameObject.Find ("Timer").SendMessage("SetSeconds", timeRemaining, SendMessageOptions.DontRequireReceiver);
	}
	
	void InitializeGame() {
		foodList = new List<GameObject>();
		CreateFood(6);

		Timer.instance.gamePaused = false;
		
		StartCoroutine(ButtonsScript.Instance.InitializeGame());
	}
	
	void CreateFood(int number) {
		// A full row starts at x 3.7. A single replacement goes at 30.9, to the right of the sixth
		// slot at 3.7 + 4.7 × 5 = 27.2.
		float initialFoodPos = number == 1 ? 30.9f : 3.7f;
		for (int i = 0; i < number; i++) {
			// The integer Random.Range excludes its upper bound, so only prefabs 0 to 4 are
			// picked.
			int whichFood = Random.Range(0, 5);
			Vector3 foodPos = new Vector3(initialFoodPos + 4.7f * i, foodPrefabs[whichFood].transform.position.y, foodPrefabs[whichFood].transform.position.z);
			GameObject food = Instantiate(foodPrefabs[whichFood], foodPos, Quaternion.identity);
			
			foodList.Add(food);
		}
	}

	private void ClickOnButton(GameObject button) {
		// The expected food is the front plate's name up to "Prefab", and the tapped button's name
		// must contain that text.
		string foodName = foodList[0].name.Split(new string[]{"Prefab"}, System.StringSplitOptions.None)[0];

		if (button.name.Contains(foodName)) {
			canClickButton = false;
			currentCorrectAnswers++;
			if (currentCorrectAnswers == correctAnswersToAddTime) {
				AddTime(timeToAdd);
				SoundManagerMiniGames.Instance.Play_TimeBonus();
				currentCorrectAnswers = 0;
			}

			GameObject.Find("FeedTheAnimalHolder/Treadmil/AnimationHolder").GetComponent<Animation>().Play("FeedTheAnimalTreadmil");
			GameObject.Find("FeedTheAnimalHolder/PetHolder").GetComponent<Animator>().Play("FeedTheAnimalPetEat", 0, 0);

			// Every correct tap after the first shifts each plate left by one 4.7-unit slot before
			// the animations play.
			if (firstTimeEat) {
				firstTimeEat =false;	
			}
			else {
				for (int j = 0; j < foodList.Count; j++) {
					Vector3 foodPos = new Vector3(foodList[j].transform.position.x - 4.7f, foodList[j].transform.position.y, foodList[j].transform.position.z);
					foodList[j].transform.position = foodPos;
				}
			}

			foodList[0].transform.GetChild(0).GetComponent<Animation>().Play("EatFood");
			for (int j = 1; j < foodList.Count; j++) {
				foodList[j].transform.GetChild(0).GetComponent<Animation>().Play("MoveFood");
			}

			SoundManagerMiniGames.Instance.Play_MoveAssembly();
			SoundManagerMiniGames.Instance.Play_EatFood();

			// canClickButton stays false until EatingAnimation finishes, so no second tap can
			// target the plate being eaten.
			StartCoroutine (EatingAnimation());
		}
		else {
			AddTime(-timeToRemove);
			SoundManagerMiniGames.Instance.Play_TimePenalty();
		}
	}
	
	private	IEnumerator EatingAnimation() {		
		// Waits the length of the front plate's EatFood clip. Removing that plate afterwards makes
		// the next one foodList[0].
		yield return new WaitForSeconds(foodList[0].transform.GetChild(0).GetComponent<Animation>()["EatFood"].length);

		canClickButton = true;

		Destroy(foodList[0]);
		foodList.RemoveAt(0);
		CreateFood(1);
		ButtonsScript.Instance.AddScore(1);

		coins++;
		// With double coins bought the shown total is doubled, so 5 coins display as 10.
		CanvasInPenguins.Instance.SetCoins(GlobalVariables.doubleCoinsBought ? coins * 2 : coins);
	}	
	
	private	IEnumerator UpdateTime() {
		// Each call waits one fixed step, counts it off and starts a new copy of itself until time
		// runs out, then pins the text and bar at zero. The bar turns yellow under 30 seconds and
		// red under 10.
		if (timeRemaining > 0.0f) {
			yield return new WaitForSeconds(Time.fixedDeltaTime);
			timeRemaining -= Time.fixedDeltaTime;
			GameObject.Find ("Timer").GetComponent<Text> ().text = timeRemaining.ToString ("n0");
			progressBar.fillAmount -= reduceTimeRatio * Time.fixedDeltaTime;
			
			if (timeRemaining < 10.0f) {
				progressBar.color = Color.red;
			}
			else if (timeRemaining < 30.0f) {
				progressBar.color = Color.yellow;
			}
			
			StartCoroutine(UpdateTime());
		}
		else {
			timeRemaining = 0.0f;
			GameObject.Find ("Timer").GetComponent<Text> ().text = timeRemaining.ToString ("n0");
			progressBar.fillAmount = 0;
		}
	}

	private void AddTime(float amount) {
		GameObject.Find("Timer").GetComponent<Timer>().AddTime(amount);	
	}
	private void StartGame() {
		InitializeGame();
	}
}

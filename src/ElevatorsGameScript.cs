/*
 * Runs the elevator jumping mini-game, where elevators are named "Elevator" plus a count and found
 * again by that name. A tap makes the pet jump, and once didHitBlockade is set, Update checks
 * whether the pet's height lies in a landing window of the next elevator. A good landing scores a
 * point and creates one more elevator. A miss ends the game. The current and next elevator are
 * looked up from the score, so the score and the scene names must stay in step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ElevatorsGameScript : MonoBehaviour {
	/// <summary>
	/// Its values double as the half of the pop-up array to use: Portrait 0, Landscape 1.
	/// </summary>
	private enum orientation {Portrait, Landscape};
	private EventSystem eventSystem;

	public GameObject player;
	public GameObject[] elevatorPrefabs;
	/// <summary>
	/// Starts one step back so the first elevator lands at x = 0 once CreateElevator adds 1.6.
	/// </summary>
	private float nextElevatorPos = -1.6f;

	private GameObject currentElevator;
	private GameObject nextElevator;

	[HideInInspector] public int score;
	private int highscore;
	[HideInInspector] public bool didHitBlockade = false;
	private int currentOrientation;

	private int elevatorCount;
	private int elevatorMoveDirection;
	private float elevatorMoveSpeed;

	private int coins;
	public GameObject diamondPrefab;

	[HideInInspector] public bool fallen;

	[HideInInspector] public bool canPlay = true;
	[HideInInspector] public bool inCorrectLanding = true;

	
	//////////////////////////////////////////////////////////////////////////
	/// Inbuilt Methods	
	private void Start() {
		CanvasInPenguins.Instance.CheckHighscore("Elevators_Highscore");

		currentOrientation = ((Camera.main.aspect < 1.0f) ? (int)orientation.Portrait : (int)orientation.Landscape);
		eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
		// Gravity pushes right as well as down, so a dynamic pet drifts toward the elevators,
		// which are placed at rising x.
		Physics2D.gravity = new Vector2(10, -15);

		SetOrientation();
		for (int i = 0; i < 7; i++) {
			CreateElevator();
		}

		SetElevatorsValues();
	}
	
	private void Update() {		
		// The tap is ignored while a UI element is selected, so pressing a button does not also
		// make the pet jump.
		if (canPlay && Input.GetMouseButtonDown(0) && eventSystem.currentSelectedGameObject == null && MiniGameManager.Instance.canPlay) {
			MovePlayer();
		}

		// This class only clears didHitBlockade. The pet counts as landed when its y lies between
		// TopPart and LandingPart, or between TopPart2 and LandingPart2, of the next elevator.
		if (didHitBlockade) {
			if ((player.transform.position.y < nextElevator.transform.Find("Movable/TopPart").transform.position.y && player.transform.position.y > nextElevator.transform.Find("Movable/LandingPart").transform.position.y) || 
			    (player.transform.position.y < nextElevator.transform.Find("Movable/TopPart2").transform.position.y && player.transform.position.y > nextElevator.transform.Find("Movable/LandingPart2").transform.position.y)) {
				AddScore(1);
			}
			else {
				// Game over stops whichever mini-game track was chosen and shows the final score.
				// It shows an ad unless ad removal was bought and opens pop-up 2 for the current
				// orientation.
				fallen = true;

				if (GlobalVariables.chosenMiniGameMusic == 1) {
					SoundManager.Instance.Stop_GameplayMusicMiniGames1();	
				}
				else{
					SoundManager.Instance.Stop_GameplayMusicMiniGames2();	
				}
				
				SoundManagerMiniGames.Instance.Play_GameOver();

				MiniGameManager.Instance.FinalScore();

				if (!GlobalVariables.removeAdsBought) {
					MiniGameManager.Instance.ShowAd();
				}
				
				PauseGame(2);
				didHitBlockade = false;
			}
		}
	}
	
	private void FixedUpdate() {
		if (canPlay && MiniGameManager.Instance.canPlay) {
			MoveElevator();	
		}

		gameObject.transform.position = new Vector3(player.transform.position.x + 1.6f, gameObject.transform.position.y, gameObject.transform.position.z);
	}
	//////////////////////////////////////////////////////////////////////////	
	/// Set methods

	private void SetOrientation() {
		if (currentOrientation == (int)orientation.Landscape) {
		}
	}
	//////////////////////////////////////////////////////////////////////////
	/// Button Methods	
	public void PauseGame(int popUpMenuIndex) {
		SoundManager.Instance.Play_ButtonClick4();

		canPlay = false;
		// Portrait pop-ups fill the first half of disabledObjects and landscape ones the second:
		// with 8 objects, landscape index 2 resolves to 4 × 1 + 2 = 6.
		int popUpsPerOrientation = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
		GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[popUpsPerOrientation* currentOrientation + popUpMenuIndex]);
	}
	
	public void ResumeGame(int popUpMenuIndex) {
		SoundManager.Instance.Play_ButtonClick4();

		canPlay = true;
		int popUpsPerOrientation = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
		GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[popUpsPerOrientation* currentOrientation + popUpMenuIndex]);
	}
	
	public void LoadLevel(string sceneName) {
		Application.LoadLevel(sceneName);
	}
	//////////////////////////////////////////////////////////////////////////
	/// My Methods	
	private void ShowTutorial() {
		GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(true);	
	}
	
	private void HideTutorial() {
		GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(false);
	}

	public void AddScore(int amount) {
		score += amount;
		CanvasInPenguins.Instance.SetScore(score);

		// Clearing the flag stops Update from judging the landing again. SetElevatorsValues then
		// reads the pair by the new score, moving one elevator forward.
		didHitBlockade = false;
		inCorrectLanding = true;
		CreateElevator();
		SetElevatorsValues();
	}

	public void CreateElevator() {
		nextElevatorPos += 1.6f;

		elevatorCount++;
		///////////////////////////////////////////////////////////////////
		int whichElevator;
		// About 80% of elevators use the first prefab. The rest pick uniformly from all prefabs,
		// the first included.
		float elevatorChance = Random.Range(0.0f, 1.0f);
		if (elevatorChance <= 0.8f) {
			whichElevator = 0;
		}
		else {
			whichElevator = Random.Range(0, elevatorPrefabs.Length);
		}
		///////////////////////////////////////////////////////////////////
		float max;
		// Height ranges by prefab name: Elevator1 from -3.5 to 3, Elevator2 from -2 to 3,
		// Elevator3 from -1 to 3, Elevator4 from -1 to 1, and any other prefab from -1 to 0.25.
		if (elevatorPrefabs[whichElevator].name == "Elevator1" || elevatorPrefabs[whichElevator].name == "Elevator2" || elevatorPrefabs[whichElevator].name == "Elevator3") {
			max = 3f;
		}
		else if (elevatorPrefabs[whichElevator].name == "Elevator4") {
			max = 1f;
		}
		else {
			max = 0.25f;
		}
		///////////////////////////////////////////////////////////////////
		float min;
		if (elevatorPrefabs[whichElevator].name == "Elevator1") {
			min = -3.5f;
		}
		else if (elevatorPrefabs[whichElevator].name == "Elevator2") {
			min = -2f;
		}
		else if (elevatorPrefabs[whichElevator].name == "Elevator3" || elevatorPrefabs[whichElevator].name == "Elevator5" || elevatorPrefabs[whichElevator].name == "Elevator4") {
			min = -1f;

		}
		else {
			min = -1f;	
		}
		///////////////////////////////////////////////////////////////////
		float posY = Random.Range(min, max);

		// A height within 1 unit of the previous elevator is shifted by 3 units. It moves down
		// when moving up would pass max, up when moving down would pass min, and down otherwise.
		// Example: Elevator1 with the previous one at 0.5 and posY 1.0 gives 1.0 + 3 > 3, so posY
		// becomes -2.0.
		if (elevatorCount > 0) {
			GameObject previousElevator = GameObject.Find("Elevator" + (elevatorCount - 1).ToString());
			if (posY < (previousElevator.transform.position.y + 1f)) {
				if (posY > (previousElevator.transform.position.y - 1f)) {
					if (posY + 3f > max) {
						posY -= 3f;
					}
					else if (posY - 3f < min) {
						posY += 3f;
					}
					else{
						posY -= 3f;
					}
					Debug.Log(posY);
				}
			}
		}

		Vector3 elevatorPos = new Vector3(nextElevatorPos, posY, elevatorPrefabs[0].transform.position.z);
		// The clone is renamed so that SetElevatorsValues and the next CreateElevator can find it
		// with GameObject.Find.
		GameObject ele = Instantiate(elevatorPrefabs[whichElevator], elevatorPos, Quaternion.identity);
		ele.name = "Elevator" + elevatorCount.ToString();
		CreateDiamond(elevatorPos);
	}
	
	private void MovePlayer() {
		SoundManagerMiniGames.Instance.Play_JumpElevators();

		// inCorrectLanding stays false until AddScore sets it again. A dynamic rigidbody lets
		// gravity carry the pet, and a trigger blockade lets it pass out of the current elevator.
		inCorrectLanding = false;
		player.GetComponent<Rigidbody2D>().isKinematic = false;
		currentElevator.transform.Find("Blockade").GetComponent<BoxCollider2D>().isTrigger = true;
		
		player.GetComponent<Animator>().Play("ElevatorsPetJump", 0, 0);
	}
	
	private void SetElevatorsValues() {
		currentElevator = GameObject.Find("Elevator" + score.ToString());
		nextElevator = GameObject.Find("Elevator" + (score + 1).ToString());

		// The current elevator travels toward the next one's landing height: down (-1) when it
		// sits higher, otherwise up.
		elevatorMoveDirection = currentElevator.transform.Find("Movable/LandingPart").transform.position.y > nextElevator.transform.Find("Movable/LandingPart").transform.position.y ? -1 : 1; 

		// The first pair moves one fixedDeltaTime per step, and later speeds grow with the height
		// gap. Example: a 3-unit gap gives heightDifference 1 and a speed between 1.5 and 2 times
		// fixedDeltaTime.
		if (score == 0) {
			elevatorMoveSpeed = Time.fixedDeltaTime;
		}
		else {
			float heightDifference = Mathf.Abs(currentElevator.transform.Find("Movable/LandingPart").transform.position.y - nextElevator.transform.Find("Movable/LandingPart").transform.position.y) / 3f;
			elevatorMoveSpeed = Random.Range(Time.fixedDeltaTime + Time.fixedDeltaTime * heightDifference / 2, Time.fixedDeltaTime + Time.fixedDeltaTime * heightDifference);
		}
	}

	private void MoveElevator() {
		currentElevator.transform.Translate(new Vector3(0, elevatorMoveDirection * elevatorMoveSpeed, 0));
		// Moving the pet by the same offset keeps it riding on the elevator.
		player.transform.Translate(new Vector3(0, elevatorMoveDirection * elevatorMoveSpeed, 0));
	}

	public void AddCoins(int amount) {
		coins += amount;
		GameObject.Find("Coins").GetComponent<Text>().text = coins.ToString();
		MiniGameManager.Instance.SetMoney(coins);
	}

	public void CreateDiamond(Vector3 position) {
		float diamondChance = Random.Range(0.0f, 1f);
		// About 30% of elevators get a diamond, placed 0.25 units below the elevator's position.
		if (diamondChance < 0.3f) {
			Instantiate(diamondPrefab, position - new Vector3(0, 0.25f, 0), Quaternion.identity);
		}
	}

	private void StartGame() {
		
	}
}

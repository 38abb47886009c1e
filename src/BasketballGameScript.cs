/*
 * Runs a drag-to-throw basketball mini-game. A press starts a drag, and dragging below the press
 * point previews the arc with sprite dots. Releasing applies a force proportional to the drag.
 * BasketballScript sets firstTrigger and secondTrigger as the ball passes the hoop, and Update
 * scores once both are set. After floor bounces the ball script calls GenerateBall, which charges
 * a life if no basket was scored and then either respawns a static ball or ends the game. Pop-ups
 * are picked from the canvas MenuManager's disabledObjects by orientation.
 */
using UnityEngine;
using System.Collections;

public class BasketballGameScript : MonoBehaviour {

	public GameObject basketball;
	private enum orientation {Portrait, Landscape};
	private UnityEngine.EventSystems.EventSystem eventSystem;
	/// <summary>
	/// pathDotCount is how many dots exist under BasketballPath. totalPathDotCount is the divisor
	/// that spreads them over the flight time, so a larger total previews a shorter part of the
	/// arc. ballCounter counts spawned balls for choosing the special ball.
	/// </summary>
	private int pathDotCount = 0, totalPathDotCount = 0, ballCounter = 1;
	/// <summary>
	/// forceConst ends up negative (10 × -15 = -150), which makes throws go opposite to the drag.
	/// </summary>
	private float gravity, forceConst, deltaTime;
	private Vector2 ballVelocity;
	private int score;
	private int highscore;
	public int lives;
	private int initialLives;
	[HideInInspector]
	public bool firstTrigger, secondTrigger;
	/// <summary>
	/// tutorialBlock is set when a drag reaches the screen margin. It suppresses the preview and
	/// the throw until the next release clears it.
	/// </summary>
	private bool didHit, canLaunchBall = true, tutorialBlock, shouldMoveHoop;
	private Vector3 startDrag, endDrag;
	private GameObject basketballNetColliders;
	private int currentOrientation;

	// Use this for initialization
	void Start () {
		// Gravity is set before gravity and forceConst are copied from it, so the trajectory math
		// uses -15.
		Physics2D.gravity = new Vector2 (0, -15);
		gravity = Physics2D.gravity.y;
		forceConst = 10 * gravity;
		deltaTime = Time.deltaTime;
		initialLives = lives;

		// An aspect below 1 means the screen is taller than wide.
		if (Camera.main.aspect < 1)
			currentOrientation = (int) orientation.Portrait;
		else
			currentOrientation = (int) orientation.Landscape;

		pathDotCount = GameObject.Find ("BasketballPath").transform.childCount;

		// Dot i sits at time i/totalPathDotCount of the flight. With 15 dots, landscape gives a
		// total of 20 and previews the first three quarters of the arc. Portrait gives 30 and
		// previews the first half.
		if (currentOrientation == (int) orientation.Landscape)
			totalPathDotCount = (int) (pathDotCount / 0.75f);
		else
			totalPathDotCount = pathDotCount * 2;
		
		eventSystem = GameObject.Find ("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem> ();

		// Without a stored key, highscore stays 0 and the label keeps its scene text.
		if (PlayerPrefs.HasKey ("BasketballShoot_Highscore")) {
			highscore = PlayerPrefs.GetInt ("BasketballShoot_Highscore");
			GameObject.Find ("Highscore").GetComponent<UnityEngine.UI.Text> ().text = highscore.ToString ();
		}

		GameObject.Find ("Lives").GetComponent<UnityEngine.UI.Text> ().text = lives.ToString ();
		SetOrientation ();

		basketball.transform.position = GenerateBallPosition ();

		CanvasInPenguins.Instance.CheckHighscore ("BasketballShoot_Highscore");
		MiniGameManager.Instance.StartMeasureTime ();
		basketballNetColliders = GameObject.Find ("Basketball net back");
	}

	// Update is called once per frame
	void Update () {
		// The press is ignored while a UI element is selected, while a throw is in progress, or
		// while the tutorial blocks input.
		if (Input.GetMouseButtonDown (0) && eventSystem.currentSelectedGameObject == null && canLaunchBall && !tutorialBlock && MiniGameManager.Instance.canPlay) {
			startDrag = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			HideTutorial ();

			for (int i = 0; i < pathDotCount; i++) {
				GameObject.Find ("PathDot" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = true;
			}
		}

		if (Input.GetMouseButton (0) && eventSystem.currentSelectedGameObject == null && canLaunchBall && !tutorialBlock) {
			
			endDrag = Camera.main.ScreenToWorldPoint (Input.mousePosition);

			// The margin is half a unit inside the orthographic view edges (±size·aspect
			// horizontally, ±size vertically).
			if (endDrag.x > Camera.main.orthographicSize * Camera.main.aspect - 0.5f ||
			    endDrag.x < -Camera.main.orthographicSize * Camera.main.aspect + 0.5f ||
			    endDrag.y > Camera.main.orthographicSize - 0.5f ||
			    endDrag.y < -Camera.main.orthographicSize + 0.5f)
				ShowTutorial ();

			// Only a drag downward from the press point is previewed, since the negative
			// forceConst turns it into an upward throw. Otherwise the dots are hidden.
			if (endDrag.y < startDrag.y)
				DrawBallPath ();
			else {
				for (int i = 0; i < pathDotCount; i++) {
					GameObject.Find ("PathDot" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
				}
			}
		}

		if (Input.GetMouseButtonUp (0) && eventSystem.currentSelectedGameObject == null && canLaunchBall && !tutorialBlock && MiniGameManager.Instance.canPlay) {
			LaunchBall ();
		}

		// A release that ends a tutorial block throws nothing and only re-arms input.
		if (Input.GetMouseButtonUp (0) && eventSystem.currentSelectedGameObject == null && canLaunchBall && tutorialBlock && MiniGameManager.Instance.canPlay) {
			tutorialBlock = false;
		}

		// AddScore clears both flags, so this block runs once per basket.
		if (firstTrigger && secondTrigger) {	
			// The two back-net edge colliders become solid after a basket. ResetTriggers turns
			// them back into triggers about 1.1 seconds later (0.1 s here plus 1.0 s).
			basketballNetColliders.GetComponents<EdgeCollider2D> () [0].isTrigger = false;
			basketballNetColliders.GetComponents<EdgeCollider2D> () [1].isTrigger = false;

			AddScore ();

			Invoke ("NetAnimation", 0.1f);
		}
	}

	void NetAnimation () {
		// Restarts the net animation from time 0 on layer 0, even if it is already playing.
		GameObject.Find ("Basketball net front").GetComponent<Animator> ().Play ("BasketballNet", 0, 0);
		Invoke ("ResetTriggers", 1.0f);
	}

	void ResetTriggers() {
		basketballNetColliders.GetComponents<EdgeCollider2D> () [0].isTrigger = true;
		basketballNetColliders.GetComponents<EdgeCollider2D> () [1].isTrigger = true;
	}

	/// <summary>
	/// Only portrait repositions the scene. The hoop goes 1 unit from the left edge and 4 below the
	/// top, and the walls go to the screen edges. Landscape keeps the scene layout.
	/// </summary>
	void SetOrientation () {
		if (currentOrientation == (int) orientation.Portrait) {
			GameObject hoop = GameObject.Find ("Hoop");
			GameObject leftWall = GameObject.Find ("LeftWall");
			GameObject rightWall = GameObject.Find ("RightWall");

			hoop.transform.position = new Vector3 (-Camera.main.orthographicSize * Camera.main.aspect + 1, Camera.main.orthographicSize - 4, hoop.transform.position.z);
			leftWall.transform.position = new Vector3 (-Camera.main.orthographicSize * Camera.main.aspect, leftWall.transform.position.y, leftWall.transform.position.z);
			rightWall.transform.position = new Vector3 (Camera.main.orthographicSize * Camera.main.aspect, rightWall.transform.position.y, rightWall.transform.position.z);
		}
	}

	void GameOver () {

		MiniGameManager.Instance.doubleCoinsVideoCheck = 1;

		ZenvirixCMS.Instance.IsVideoRewardAvailable(6);

		if (GlobalVariables.chosenMiniGameMusic == 1)
			SoundManager.Instance.Stop_GameplayMusicMiniGames1();
		else
			SoundManager.Instance.Stop_GameplayMusicMiniGames2();

		SoundManagerMiniGames.Instance.Play_GameOver ();

		MiniGameManager.Instance.FinalScore ();
		if (!GlobalVariables.removeAdsBought)
			MiniGameManager.Instance.ShowAd();

		// disabledObjects is treated as two equal halves, portrait first and landscape second.
		// With 10 objects in landscape, the index is 5 × 1 + 2 = 7. The game-over pop-up sits at
		// offset 2.
		int PopUpLenght = GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects.Length / 2;
		int index = (PopUpLenght * currentOrientation) + 2;

		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpMenu (GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects[index]);
		MiniGameManager.Instance.IncreaseMoney();
		MiniGameManager.Instance.StopMeasureTime();
	}

	public void PauseGame(int popUpMenuIndex) {
		canLaunchBall = false;
		// The velocity is saved before sleeping so ResumeGame can restore the flight.
		ballVelocity = basketball.GetComponent<Rigidbody2D> ().velocity;
		basketball.GetComponent<Rigidbody2D>().Sleep();

		int PopUpLenght = GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects.Length / 2;
		int index = (PopUpLenght * currentOrientation) + popUpMenuIndex;

		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpMenu (GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects[index]);
		MiniGameManager.Instance.StopMeasureTime();
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	public void ResumeGame(int popUpMenuIndex) {
		int PopUpLenght = GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects.Length / 2;
		int index = (PopUpLenght * currentOrientation) + popUpMenuIndex;
	
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ClosePopUpMenu (GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects[index]);
		basketball.GetComponent<Rigidbody2D>().WakeUp();
		basketball.GetComponent<Rigidbody2D>().velocity = ballVelocity;
		// A throw is re-allowed only if the ball is still static at its spawn point, not
		// mid-flight.
		canLaunchBall = basketball.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Static;
		MiniGameManager.Instance.StartMeasureTime();
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	public void LoadLevel(string sceneName) {
		if (GlobalVariables.chosenMiniGameMusic == 1)
			SoundManager.Instance.Stop_GameplayMusicMiniGames1();
		else
			SoundManager.Instance.Stop_GameplayMusicMiniGames2();

		if (!GlobalVariables.removeAdsBought)
			ZenvirixCMS.Instance.ShowInterstitial (3);

		Application.LoadLevel (sceneName);
	}

	public void GenerateBall() {
		if (!didHit)
			RemoveLife ();

		if (lives > 0) {
			ballCounter++;

			// ballCounter starts at 1 and grows per spawn, so every fifth ball (5, 10, …) is the
			// special type, which AddScore counts as 2 points.
			if (ballCounter > 0 && ballCounter % 5 == 0) {
				basketball.GetComponent<SpriteRenderer> ().sprite =  GameObject.Find ("BasketballSpecial_Reference").GetComponent<SpriteRenderer> ().sprite;
				basketball.GetComponent<BasketballScript> ().ballType = 1;
			} else {
				basketball.GetComponent<SpriteRenderer> ().sprite =  GameObject.Find ("Basketball_Reference").GetComponent<SpriteRenderer> ().sprite;
				basketball.GetComponent<BasketballScript> ().ballType = 0;
			}

			// A static body stays put until LaunchBall makes it dynamic.
			basketball.GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Static;
			basketball.transform.position = GenerateBallPosition ();

			canLaunchBall = true;
			didHit = false;
		} else {
			basketball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
			GameOver ();
		}
	}

	Vector3 GenerateBallPosition () {

		// Allow the ball to spawn randomly in some part of the screen

		float randomPosX = Random.Range (GameObject.Find ("Hoop").transform.position.x + 2, Camera.main.orthographicSize * Camera.main.aspect - 1);
		float randomPosY = Random.Range (-Camera.main.orthographicSize + 2.1f, GameObject.Find ("Hoop").transform.position.y);
		return new Vector3 (randomPosX, randomPosY, 0);
	}

	void ShowTutorial() {
		tutorialBlock = true;
		// Element 6 of disabledObjects is used as the tutorial overlay regardless of orientation.
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects [6].SetActive (true);
	}

	void HideTutorial() {
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects [6].SetActive (false);
	}

	void AddScore () {
		SoundManagerMiniGames.Instance.Play_Score ();

		if (basketball.GetComponent<BasketballScript> ().ballType == 0)
			score++;
		else
			score += 2;

		firstTrigger = false;
		secondTrigger = false;

		didHit = true;

		// Each score landing exactly on a multiple of 5 lengthens the divisor by one, up to twice
		// pathDotCount. For example, with 15 dots in landscape it goes from 20 toward 30,
		// shortening the preview. A 2-point special ball can step over a multiple, for example
		// from 4 to 6.
		if (score > 0 && score % 5 == 0 && totalPathDotCount < (pathDotCount * 2))
			totalPathDotCount++;

		CanvasInPenguins.Instance.SetScore (score);
		CanvasInPenguins.Instance.SetCoins (GlobalVariables.doubleCoinsBought ? score * 2 : score);
	
		// The first time score passes 9, the hoop starts moving. The flag keeps the coroutine from
		// being started again.
		if (score > 9 && !shouldMoveHoop) {
			shouldMoveHoop = true;
			Vector3 hoopPosition = GameObject.Find ("Hoop").transform.position;
			// The end height is 1.5. MoveHoop then mirrors it, so the hoop swings between y = 1.5
			// and y = -1.5.
			Vector3 hoopEndPos = new Vector3 (hoopPosition.x, 1.5f, hoopPosition.z);
			StartCoroutine (MoveHoop (hoopPosition, hoopEndPos, 2, 0));
		}
	}

	public void RemoveLife () {
		lives--;

		if (lives < 0)
			lives = 0;

		GameObject.Find ("Lives").GetComponent<UnityEngine.UI.Text> ().text = lives.ToString ();
	}

	void LaunchBall () {	
		SoundManagerMiniGames.Instance.Play_ThrowBall ();
		canLaunchBall = false;

		// The drag vector times the negative forceConst pushes against the drag. Scaling by mass
		// makes the resulting velocity change independent of the ball's mass.
		float directionX = endDrag.x - startDrag.x;
		float directionY = endDrag.y - startDrag.y;

		basketball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
		basketball.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (directionX * forceConst * basketball.GetComponent<Rigidbody2D>().mass, directionY * forceConst * basketball.GetComponent<Rigidbody2D>().mass));

		for (int i = 0; i < pathDotCount; i++) {
			GameObject.Find ("PathDot" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
		}
	}

	void DrawBallPath () {
		float directionX = startDrag.x - endDrag.x;
		float directionY = startDrag.y - endDrag.y; 

		// These are the launch velocity components with both signs flipped, because startDrag
		// minus endDrag is used with the negative forceConst.
		float forceY = directionY * forceConst * Time.fixedDeltaTime;
		float forceX = directionX * forceConst * Time.fixedDeltaTime;
		// Time to return to launch height, 2·v/g. Here both forceY and the flight time come out
		// negative, so forceY·t and t² match the real launch and the dots trace the true arc.
		float totalFlightTime = (2 * forceY) / (-gravity);

		for (int i = 0; i < pathDotCount; i++) {
			GameObject.Find ("PathDot" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = true;
		}

		for (int i = 0; i < pathDotCount; i++) {
			float t = (totalFlightTime / totalPathDotCount) * i;
			float resultX = forceX * t;
			float resultY = (forceY * t) + ((gravity * t * t) / 2);

			Vector3 dotPosition = new Vector3 (resultX + basketball.transform.position.x, resultY + basketball.transform.position.y, 0);
			GameObject.Find ("PathDot" + i.ToString ()).transform.position = dotPosition;
		}
	}

	/// <summary>
	/// The hoop lerps from initialPos to endPos over timeToMove seconds. Each step advances by
	/// fixedDeltaTime/timeToMove and starts a fresh coroutine. For example, with timeToMove 2 the
	/// lerp factor grows by half a physics step per wait. On reaching 1 it restarts toward the
	/// y-mirrored end, so the motion never stops.
	/// </summary>
	IEnumerator MoveHoop (Vector3 initialPos, Vector3 endPos, float timeToMove, float currentTime) {
		Vector3 pos = Vector3.Lerp (initialPos, endPos, currentTime);
		GameObject.Find ("Hoop").transform.position = pos;	
		currentTime += Time.fixedDeltaTime / timeToMove;

		yield return new WaitForSeconds (Time.fixedDeltaTime);

		if (currentTime >= 1) {
			StartCoroutine (MoveHoop (GameObject.Find ("Hoop").transform.position, new Vector3 (endPos.x, -endPos.y, endPos.z), timeToMove, 0));
		} else {
			StartCoroutine (MoveHoop (initialPos, endPos, timeToMove, currentTime));
		}
	}

	void StartGame () {
		
	}
}

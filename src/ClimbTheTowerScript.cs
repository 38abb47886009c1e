/*
 * Runs the climbing loop. While both ButtonsScript and MiniGameManager allow play, the penguin's
 * body is left to physics and the camera follows it above y = 0. The score rises with its height,
 * a tap makes it hop, and obstacle groups and diamonds are spawned ahead of the camera. Obstacles
 * come in groups of five slots that alternate sides. MovePenguin and penguinDirection are also
 * used by the penguin's collision script after a wall bounce.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClimbTheTowerScript : MonoBehaviour {


	public GameObject[] obstaclePrefabs;
	public GameObject diamondCollect;
    public GameObject penguin;
    private Vector3 lastObstaclePosition;
    private bool createNewObstacles = false;
	private float lastDiamondY;
	private bool createNewDiamond = false;


	/// <summary>
	/// Flipped at the start of every CreateObstacles call, so the first group uses +1 (the prefab's
	/// own x) and later groups alternate sides.
	/// </summary>
	private int obstacleSide = -1;
	private float obstacleDistance = 2f;
	public int penguinDirection = (int)PenguinDirection.RIGHT;
	/// <summary>
	/// MovePenguin uses maxDistance as the horizontal travel of one full hop and maxHeight as its
	/// peak height.
	/// </summary>
	private float maxDistance = 45f;
	private float maxHeight = 15f;



	void Start() {
		CanvasInPenguins.Instance.CheckHighscore("ClimbTheTower_Highscore");
		InitializeGame ();	
		Physics2D.gravity = new Vector2 (0, -9.81f);
	}

    void Update () 
	{
		if (ButtonsScript.Instance.canPlay && MiniGameManager.Instance.canPlay) {
			penguin.GetComponent<Rigidbody2D> ().isKinematic = false;
			
			if (penguin.transform.position.y > 0)
				Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, penguin.transform.position.y, Camera.main.transform.position.z);

			// The score is height plus 8.4, truncated, and it only ever increases; for example, y
			// = 3.7 gives 12.
			if ((int)(penguin.transform.position.y + 8.4f) > ButtonsScript.Instance.playerScore) {
				ButtonsScript.Instance.playerScore = (int)(penguin.transform.position.y + 8.4f);
				CanvasInPenguins.Instance.SetScore (ButtonsScript.Instance.playerScore);
			}


            // Taps are ignored while a UI element is selected or ButtonsScript holds a pressed
            // object, so pressing buttons does not make the penguin hop.
            if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == null && ButtonsScript.Instance.mouseDownObject == null) {
                MovePenguin(1);
            }

            // Spawning starts once the last marker is within 5 units above the top of the view;
            // for example, camera y 10 with size 5 gives a threshold of 20.
            if (lastObstaclePosition.y < Camera.main.transform.position.y + Camera.main.orthographicSize + 5) {
                createNewObstacles = true;
            }
			if (lastDiamondY < Camera.main.transform.position.y + Camera.main.orthographicSize + 5) {
				createNewDiamond = true;
			}
            if (createNewObstacles) {
                CreateObstacles(lastObstaclePosition);
            }
			if (createNewDiamond) {
				CreateDiamond ();
			}
 
        }
		else {
			// Kinematic while play is off, so the penguin neither falls nor moves.
			penguin.GetComponent<Rigidbody2D> ().isKinematic = true;
		}

    }
		

    private void InitializeGame()
	{
		lastDiamondY = Random.Range (1f, 15f);
        // The first group starts at y 0, using the first prefab's x and z.
        lastObstaclePosition = new Vector3(obstaclePrefabs[0].transform.position.x, 0, obstaclePrefabs[0].transform.position.z);
		CreateObstacles (lastObstaclePosition);
		CreateDiamond ();

		StartCoroutine(ButtonsScript.Instance.InitializeGame());
    }


	public void CreateObstacles(Vector3 obstacleGroupPosition) {
		obstacleSide *= -1;
		createNewObstacles = false;
		int numOfObstaclesInARow = 5;
		int numOfNotEmptyObstacles = 0;
		float startY = obstacleGroupPosition.y;
		for (int i = 0; i < numOfObstaclesInARow; i++) {
			float randomNumber = Random.Range (0f, 0.7f);
			// The threshold works out to 0.5 + 0.1*i - 0.2*filled, against a uniform 0 to 0.7. For
			// the first slot that is 0.5 (about 71%); at i 2 after two filled slots it is 0.3
			// (about 43%).
			bool createObstacle = randomNumber <= ((numOfObstaclesInARow + i - numOfNotEmptyObstacles) * 0.1f - numOfNotEmptyObstacles * 0.1f);
			// A filled slot advances 2 units and an empty one advances 4.
			float offset = createObstacle ? obstacleDistance : 2 * obstacleDistance;
			float positionY = startY + offset;
			if (createObstacle) {
				CreateSingleObstacle (positionY);
				numOfNotEmptyObstacles++;
			}
			if (i == numOfObstaclesInARow - 1) {
				// The next group starts 2.5 units (5/4 of 2) below this group's last slot; for
				// example, a last slot at 20 gives a start at 17.5.
				lastObstaclePosition = new Vector3 (obstacleGroupPosition.x, positionY - (numOfObstaclesInARow / 4f) * obstacleDistance,
                                                    obstaclePrefabs[0].transform.position.z);
			}
			startY += offset;
		}
	}


	public void CreateSingleObstacle(float positionY) {
		int randomObstacle = Random.Range(0, obstaclePrefabs.Length);
        // The x is mirrored by obstacleSide, and left-side obstacles are turned 180 degrees about
        // y.
        Vector3 obstaclePosition = new Vector3(obstaclePrefabs[randomObstacle].transform.position.x * obstacleSide, positionY, obstaclePrefabs[randomObstacle].transform.position.z);
		GameObject obstacle = Instantiate(obstaclePrefabs[randomObstacle], obstaclePosition, Quaternion.identity);

		// worldPositionStays is false, so obstaclePosition is taken as local to the "Ground"
		// object.
		obstacle.transform.SetParent (GameObject.Find ("Ground").transform, false);
		if (obstacleSide == -1)
			obstacle.transform.Rotate (new Vector3 (0, 180f, 0));
	}

	public void CreateDiamond() {
		createNewDiamond = false;
		float randomX = Random.Range (-4f, 4f);
		// Each diamond sits 1 to 15 units above the previous one, at an x between -4 and 4.
		float lastDiamondYPosition = lastDiamondY + Random.Range (1f, 15f);
        Instantiate(diamondCollect, new Vector3(randomX, lastDiamondYPosition, diamondCollect.transform.position.z), Quaternion.identity);
		lastDiamondY = lastDiamondYPosition;
	}

    public void MovePenguin(float heightOffset) {
		SoundManagerMiniGames.Instance.Play_Hop ();

		penguin.transform.Find ("AnimatonHolder").GetComponent<Animator> ().CrossFade ("FlayJump", 0f, -1, 0f);
		// With g 9.81 and height 15: vy = sqrt(294.3) ≈ 17.16, air time ≈ 3.50 s, and vx ≈ 45/3.50
		// ≈ 12.86 times the direction. heightOffset scales only vy.
		float gravity = Physics.gravity.magnitude;
		float yVelocity = Mathf.Sqrt (2 * gravity * maxHeight);
		float airTime = 2 * yVelocity / gravity;
		float xVelocity = maxDistance * penguinDirection / airTime;
		penguin.GetComponent<Rigidbody2D> ().velocity = new Vector2(xVelocity, yVelocity * heightOffset);
    }

	public void GameOver() {
		
	}

   private void StartGame() {
        
   }

}

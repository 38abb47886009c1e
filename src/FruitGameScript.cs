/*
 * Runs a one-touch mini-game in which the player holds and releases the pointer to move a monkey
 * along one axis through a stream of spawned fruit, hazards and bonuses. Start picks portrait or
 * landscape from the camera aspect, sets the movement and spawn vectors to match, and rearranges
 * the scene for landscape. StartGame waits one frame, then frees the monkey and starts two
 * self-restarting spawner coroutines. Fruit raises a carried score and multiplier; AddBonusScore
 * banks them into the score. Pause, resume and scene changes go through the Canvas MenuManager,
 * MiniGameManager and SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class FruitGameScript : MonoBehaviour
{
	private enum orientation { Portrait, Landscape };

	public GameObject monkey;
	public GameObject[] collectables;
	public GameObject[] damagers;
	public GameObject[] bonuses;
	public GameObject fruitFrenzySpawn;
	public GameObject coinPrefab;
	/// <summary>
	/// Starts at 1, meaning no fruit is carried; each collected fruit adds one, and AddBonusScore
	/// resets it to 1.
	/// </summary>
	[HideInInspector] public int multiplier = 1;
	[HideInInspector] public int score;
	[HideInInspector] public bool canPlay;

	private EventSystem eventSystem;

	private GameObject currentBonus;

	/// <summary>
	/// Kept as an int so it can multiply into the disabledObjects index, giving 0 for portrait and
	/// 1 for landscape.
	/// </summary>
	private int currentOrientation;
	private Vector2 gravity;
	private Vector2 force;
	/// <summary>
	/// Velocity saved when the monkey is frozen; only TurnOnCollider reads it back.
	/// </summary>
	private Vector2 monkeyVelocity;
	private int highscore;
	private int coins;
	private int carryingScore;
	private bool fruitFrenzy;
	/// <summary>
	/// Fruit spawned per wave in CreateCollect, each wave lasting at most 15 seconds; grows by 5
	/// per wave up to 30.
	/// </summary>
	private int collectPer15;
	/// <summary>
	/// Damagers per wave in CreateDamage; grows by 1 per wave up to 12.
	/// </summary>
	private int damagePerMin;
	private Vector2 elemVelocity;
	private Animator animator;
	private Transform basket;

	private void Start()
	{
		CanvasInPenguins.Instance.CheckHighscore("FruitGame_Highscore");
		animator = monkey.transform.Find("AnimationHolder").GetComponent<Animator>();

		// Set Orientation
		currentOrientation = Camera.main.aspect < 1f ? (int)orientation.Portrait : (int)orientation.Landscape;

		basket = GameObject.Find("Basket").transform;

		if (currentOrientation == (int)orientation.Portrait)
		{
			// Built-in 2D gravity is zeroed, so the monkey moves only by the velocities this
			// script sets.
			Physics2D.gravity = new Vector2(0f, 0f);

			gravity = new Vector2(0f, -3f);
			elemVelocity = new Vector2(3f, 0f);
		}
		else
		{
			Physics2D.gravity = new Vector2(0f, 0f);
			gravity = new Vector2(3f, 0f);
			elemVelocity = new Vector2(0f, 3f);
		}

		// Holding the pointer pushes against the gravity vector at twice its size. In portrait,
		// gravity (0,-3) gives force (0,6); in landscape, gravity (3,0) gives force (-6,0).
		force = -gravity * 2f;
		eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

		collectPer15 = 5;
		damagePerMin = 10;

		SetOrientation();

		MiniGameManager.Instance.StartMeasureTime();
	}

	private void Update()
	{
		// The check on currentSelectedGameObject blocks play input while a UI element holds
		// selection.
		if (Input.GetMouseButton(0) && eventSystem.currentSelectedGameObject == null && canPlay && MiniGameManager.Instance.canPlay)
		{
			// The 3D Physics.Raycast only hits objects with 3D colliders. A hit whose name
			// contains "Coin" is collected instead of moving the monkey.
			if (RaycastFunct(Input.mousePosition) != null && RaycastFunct(Input.mousePosition).name.Contains("Coin"))
			{
				AddCoin(RaycastFunct(Input.mousePosition));
			}
			else
			{
				monkey.GetComponent<Rigidbody2D>().velocity = force;
			}

			animator.Play("FruitGamePetUp");
		}
		
		// Releasing sends the monkey back at the same speed. In portrait, holding moves it up at 6
		// and releasing moves it down at 6.
		if (Input.GetMouseButtonUp(0) && eventSystem.currentSelectedGameObject == null && canPlay && MiniGameManager.Instance.canPlay)
		{
			monkey.GetComponent<Rigidbody2D>().velocity = -force;
			animator.Play("FruitGamePetDown");
		}
	}

	/// <summary>Starts the game on the next frame.</summary>
	private IEnumerator InitializeGame()
	{
		// Waiting one frame lets other objects finish their first-frame setup before physics and
		// spawning begin.
		yield return null;

		monkey.GetComponent<Rigidbody2D>().isKinematic = false;
		monkey.GetComponent<Rigidbody2D>().velocity = -force;
		// These spawners restart themselves forever, so each call to InitializeGame adds another
		// pair of running spawner chains.
		StartCoroutine(CreateCollect());
		StartCoroutine(CreateDamage());

		canPlay = true;
	}

	public GameObject RaycastFunct(Vector3 v)
	{
		// The screen point is moved 10 units forward along z before projection. The ray reaches
		// 500 units and returns the first object hit, or null.
		Ray theRay = Camera.main.ScreenPointToRay(v + Vector3.forward * 10f);
		RaycastHit hit;
		if (Physics.Raycast(theRay, out hit, 500f))
		{
			return hit.transform.gameObject;
		}

		return null;
	}

	/// <summary>Sets the position of all game objects relative to the current orientation.</summary>
	private void SetOrientation()
	{
		// Portrait relies on the scene's own layout; only landscape moves objects. This is why the
		// spawners use the other axis in that mode.
		if (currentOrientation == (int)orientation.Landscape)
		{
			GameObject Basket = GameObject.Find("Basket");
			GameObject Vine = GameObject.Find("Vine");
			GameObject LeftWall = GameObject.Find("LeftWall");
			GameObject RightWall = GameObject.Find("RightWall");
			GameObject TopWall = GameObject.Find("TopWall");
			
			// Puts the basket 1 unit inside the right edge. With orthographicSize 5 and aspect
			// 1.6, x = 5 * 1.6 - 1 = 7.
			Basket.transform.position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect - 1f, 0f, Basket.transform.position.z);
			Vine.transform.localScale = new Vector3(16f, 0.15f, 1f);
			Vine.transform.position = new Vector3(-1f, 0f, Vine.transform.position.z);
			LeftWall.transform.localScale = new Vector3(5f, 0.5f, 1f);
			RightWall.transform.localScale = new Vector3(5f, 0.5f, 1f);
			TopWall.transform.localScale = new Vector3(0.5f, 10f, 1f);
			// The side walls sit 5 units beyond the bottom and top edges.
			LeftWall.transform.position = new Vector3(0f, -Camera.main.orthographicSize - 5f, LeftWall.transform.position.z);
			RightWall.transform.position = new Vector3(0f, Camera.main.orthographicSize + 5f, RightWall.transform.position.z);
			TopWall.transform.position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect, 0f, TopWall.transform.position.z);
			GameObject.Find("Fan").GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	/// <summary>Pauses the game.</summary>
	public void PauseGame(int popUpMenuIndex)
	{
		SoundManager.Instance.Play_ButtonClick4();
		canPlay = false;
		monkey.GetComponent<Rigidbody2D>().isKinematic = true;
		monkeyVelocity = monkey.GetComponent<Rigidbody2D>().velocity;
		monkey.GetComponent<Collider2D>().enabled = false;

		// disabledObjects holds portrait pop-ups in its first half and landscape ones in its
		// second. With 8 entries there are 4 per orientation, so landscape index 1 selects entry 4
		// * 1 + 1 = 5.
		int popUpsPerOrientation = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
		Debug.Log(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[popUpsPerOrientation * currentOrientation + popUpMenuIndex].name);

		GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[popUpsPerOrientation * currentOrientation + popUpMenuIndex]);

		MiniGameManager.Instance.StopMeasureTime();
		MiniGameManager.Instance.ToggleNativeAd(false);
	}

	/// <summary>
	/// Freezes the monkey and stores its velocity. TurnOnCollider restores it, so the two are meant
	/// to be called as a pair.
	/// </summary>
	private void TurnOffCollider()
	{
		canPlay = false;
		monkey.GetComponent<Rigidbody2D>().isKinematic = true;
		monkeyVelocity = monkey.GetComponent<Rigidbody2D>().velocity;
		monkey.GetComponent<Collider2D>().enabled = false;
	}

	private void TurnOnCollider()
	{
		canPlay = true;
		monkey.GetComponent<Rigidbody2D>().isKinematic = false;
		monkey.GetComponent<Rigidbody2D>().velocity = monkeyVelocity;
		monkey.GetComponent<Collider2D>().enabled = true;
	}

	/// <summary>Resumes the game.</summary>
	public void ResumeGame(int popUpMenuIndex)
	{
		SoundManager.Instance.Play_ButtonClick4();
		canPlay = true;
		monkey.GetComponent<Rigidbody2D>().isKinematic = false;
		// Resuming sets the velocity to -force, the released-pointer motion, not the velocity
		// stored in monkeyVelocity.
		monkey.GetComponent<Rigidbody2D>().velocity = -force;
		monkey.GetComponent<Collider2D>().enabled = true;

		int popUpsPerOrientation = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
		GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[popUpsPerOrientation * currentOrientation + popUpMenuIndex]);

		MiniGameManager.Instance.StartMeasureTime();
		MiniGameManager.Instance.ToggleNativeAd(true);
	}

	public void LoadLevel(string sceneName)
	{
		// A value of 1 stops the first track; any other value stops the second.
		if (GlobalVariables.chosenMiniGameMusic == 1)
		{
			SoundManager.Instance.Stop_GameplayMusicMiniGames1();
		}
		else
		{
			SoundManager.Instance.Stop_GameplayMusicMiniGames2();
		}
		
		if (!GlobalVariables.removeAdsBought)
		{
			ZenvirixCMS.Instance.ShowInterstitial(3);
		}

		Application.LoadLevel(sceneName);
	}

	/// <summary>Called on button click. Enable the Tutorial GameObject.</summary>
	private void ShowTutorial()
	{
		// Entry 6 is used in both orientations, unlike the pop-ups, which are offset by
		// orientation.
		GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(true);
	}

	/// <summary>Called on button click. Disable the Tutorial GameObject.</summary>
	private void HideTutorial()
	{
		GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(false);
	}

	/// <summary>Adds score and updates the rest of the UI elements.</summary>
	public void AddScore(int amount, bool isFruit)
	{
		score += amount;

		// Only fruit feeds the carried score and multiplier; banked bonus points pass false so
		// they are not carried again.
		if (isFruit)
		{
			carryingScore += amount;
			multiplier++;
		}

		// Awards coins each time the score crosses a multiple of 10000. For example, 9500 + 800 =
		// 10300, and 10300 / 10000 = 1 > 9500 / 10000 = 0, so coins are added. A single call that
		// crosses several multiples still awards once.
		if (score > 0 && score / 10000 > (score - amount) / 10000)
		{
			coins += GlobalVariables.doubleCoinsBought ? 4 : 2;
			GameObject.Find("Coins").GetComponent<Text>().text = coins.ToString();
			CanvasInPenguins.Instance.SetCoins(coins);
		}

		CanvasInPenguins.Instance.SetScore(score);
	}

	public void AddBonusScore()
	{
		// Does nothing until at least one fruit has been carried since the last banking.
		if (multiplier > 1)
		{
			// The integer Random.Range excludes its upper bound, so a multiplier above 15 picks
			// entries 2 to 5, otherwise 0 to 2. bonuses therefore needs at least 6 entries.
			int bonusIndex = multiplier > 15 ? Random.Range(2, 6) : Random.Range(0, 3);

			// Only one bonus object exists at a time; the previous one is replaced.
			if (currentBonus != null) Destroy(currentBonus);

			Vector3 position = currentOrientation == (int) orientation.Portrait ? bonuses[bonusIndex].transform.position : new Vector3(-Camera.main.orthographicSize * Camera.main.aspect + 2f, 0f, bonuses[bonusIndex].transform.position.z);

			if (GlobalVariables.removeAdsBought) position += Vector3.up * 0.45f;
			if (Camera.main.aspect >= 0.66f) position -= new Vector3(0f, 0.3f, 0f);

			currentBonus = Instantiate(bonuses[bonusIndex], position, Quaternion.identity);
			currentBonus.name = currentBonus.name + "-Bonus";
			// The bonus is the carried score times one less than the multiplier. For example,
			// three fruits of 100 give carried 300 and multiplier 4, so 300 * 3 = 900 extra
			// points.
			AddScore(carryingScore * (multiplier - 1), false);
			carryingScore = 0;
			multiplier = 1;
			basket.Find("ParticleCollected").GetComponent<ParticleSystem>().Play();
			SoundManagerMiniGames.Instance.Play_StoreInBasket();

			// The full basket appears once the score passes 10000; before that, the half-full
			// basket is shown the first time anything is banked.
			if (score > 10000 && !basket.Find("FruitBasketFull").GetComponent<SpriteRenderer>().enabled)
			{
				basket.Find("FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled = false;
				basket.Find("FruitBasketFull").GetComponent<SpriteRenderer>().enabled = true;
			}
			else if (!basket.Find("FruitBasketFull").GetComponent<SpriteRenderer>().enabled && !basket.Find("FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled)
			{
				basket.Find("FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}

	private void AddCoin(GameObject coin)
	{
		coins++;
		Destroy(coin);

		// Tap-collected coins are reported to MiniGameManager, while score-earned coins go to
		// CanvasInPenguins.
		MiniGameManager.Instance.SetMoney(coins);
	}

	/// <summary>Sets the Fruit Frenzy up and down.</summary>
	public IEnumerator FruitFrenzy()
	{
		// While this flag is set, CreateDamage spawns no hazards, which gives a 5 second
		// hazard-free window.
		fruitFrenzy = true;
		Vector3 position;

		if (currentOrientation == (int)orientation.Portrait)
		{
			position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect - 1f, 0f, 0f);
		}
		else
		{
			position = new Vector3(0f, -Camera.main.orthographicSize - 1f, 0f);
		}

		GameObject frenzyLeft = Instantiate(fruitFrenzySpawn, position, Quaternion.identity);
		// The second formation mirrors the first through the origin, so the two start off opposite
		// edges.
		GameObject frenzyRight = Instantiate(fruitFrenzySpawn, position * -1f, Quaternion.identity);

		for (int i = 0; i < frenzyLeft.transform.childCount; i++)
		{
			if (currentOrientation == (int)orientation.Portrait)
			{
				// Children form columns of 6. In portrait, child i = 7 lands in column 1, row 1,
				// at x = left.x - 1 and y = 2.5 - 1 = 1.5.
				frenzyLeft.transform.GetChild(i).transform.position = new Vector3(i / 6 * -1f + frenzyLeft.transform.position.x, 2.5f - (i % 6) * 1f, 0f);
			}
			else
			{
				frenzyLeft.transform.GetChild(i).transform.position = new Vector3(3.75f - (i % 6) * 1.5f, i / 6 * -1f + frenzyLeft.transform.position.y, 0f);
			}

			// The "-Collect" suffix matches the name CreateElement gives ordinary fruit.
			frenzyLeft.transform.GetChild(i).name = frenzyLeft.transform.GetChild(i).name + "-Collect";
			frenzyLeft.transform.GetChild(i).GetComponent<Rigidbody2D>().velocity = elemVelocity;
			// Only the first three collectables are used for sprites, so that array needs at least
			// 3 entries.
			int fruitIndex = Random.Range(0, 3);
			frenzyLeft.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = collectables[fruitIndex].GetComponent<SpriteRenderer>().sprite;
		}

		for (int i = 0; i < frenzyRight.transform.childCount; i++)
		{
			if (currentOrientation == (int)orientation.Portrait)
			{
				// Mirrors the left formation using the left spawner's position, so the columns
				// extend outward from the right edge.
				frenzyRight.transform.GetChild(i).transform.position = new Vector3(i / 6 * 1f - frenzyLeft.transform.position.x, 2.5f - (i % 6) * 1f, 0f);
			}
			else
			{
				frenzyRight.transform.GetChild(i).transform.position = new Vector3(3.75f - (i % 6) * 1.5f, i / 6 * 1f - frenzyLeft.transform.position.y, 0f);
			}

			frenzyRight.transform.GetChild(i).name = frenzyRight.transform.GetChild(i).name + "-Collect";
			frenzyRight.transform.GetChild(i).GetComponent<Rigidbody2D>().velocity = -elemVelocity;
			int fruitIndex = Random.Range(0, 3);
			frenzyRight.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = collectables[fruitIndex].GetComponent<SpriteRenderer>().sprite;
		}

		yield return new WaitForSeconds(5f);
		fruitFrenzy = false;
	}
	
	private IEnumerator CreateCoins()
	{
		//InstanceCoin 1
		float x1 = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize * Camera.main.aspect);
		float y1 = Random.Range(-Camera.main.orthographicSize, Camera.main.orthographicSize);
		GameObject coin1 = Instantiate(coinPrefab, new Vector3(x1, y1, coinPrefab.transform.position.z), Quaternion.identity);
		//Instance Coin 2
		float x2 = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize * Camera.main.aspect);
		float y2 = Random.Range(-Camera.main.orthographicSize, Camera.main.orthographicSize);
		GameObject coin2 = Instantiate(coinPrefab, new Vector3(x2, y2, coinPrefab.transform.position.z), Quaternion.identity);

		yield return new WaitForSeconds(5f);

		// Coins not tapped within 5 seconds are removed.
		Destroy(coin1);
		Destroy(coin2);
	}

	/// <summary>
	/// Creates a random amount of collectables in a roughly even interval based on the number of collectables.
	/// Ex. For 12 collectables the next one will show up about every 15 / 12 secons.
	/// </summary>
	private IEnumerator CreateCollect()
	{
		// The fruit spawns before each wait, and each wait is at most 15 / collectPer15 seconds.
		// With 10 fruit that is up to 1.5 s each, so a wave lasts at most 15 s.
		for (int i = 0; i < collectPer15; i ++)
		{
			// While play is paused, spawns are skipped but the loop still counts and waits.
			if(canPlay) CreateElement("Collect");
			float nextTime = Random.Range(0f, 15f / collectPer15);
			yield return new WaitForSeconds(nextTime);
		}
		if (collectPer15 < 30) collectPer15 += 5;
		// Runs the next, larger wave as a new coroutine once this one ends.
		StartCoroutine(CreateCollect());
	}

	/// <summary>
	/// Creates a random amount of damagers in a semi random say with an upper limit.
	/// </summary>
	private IEnumerator CreateDamage()
	{
		for (int i = 0; i < damagePerMin; i++)
		{
			// Waits between one fifth and the whole of 60 / damagePerMin seconds. For 10 damagers
			// that is 1.2 to 6 seconds; the wait comes before each spawn.
			float nextTime = Random.Range(60f / (5f * damagePerMin), 60f / damagePerMin);
			yield return new WaitForSeconds(nextTime);
			if (canPlay && !fruitFrenzy) CreateElement("Damage");
		}
		if (damagePerMin < 12) damagePerMin ++;
		StartCoroutine(CreateDamage());
	}

	/// <summary>
	/// Creates and element of type collect or damage. Spawns at random height with random velocity (left to right) and direction.
	/// </summary>
	/// <param name="elemType">Element type.</param>
	private void CreateElement(string elemType)
	{
		// Any type other than "Collect" draws from damagers.
		GameObject[] elements = elemType == "Collect" ? collectables : damagers;

		int objRand = Random.Range(0, elements.Length);
		int perspectRand = Random.Range(0, 2);
		float x, y;

		if (currentOrientation == (int)orientation.Portrait)
		{
			// In portrait, elements enter just beyond the left or right edge, at a height kept 2
			// units away from the top and bottom.
			y = Random.Range(-Camera.main.orthographicSize + 2f, Camera.main.orthographicSize - 2f);
			x = perspectRand == 0 ? -Camera.main.orthographicSize * Camera.main.aspect - 1f : Camera.main.orthographicSize * Camera.main.aspect + 1f;
		}
		else
		{
			// In landscape, elements enter just beyond the bottom or top edge.
			y = perspectRand == 0 ? -Camera.main.orthographicSize - 1f : Camera.main.orthographicSize + 1f;
			x = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect + 1f, Camera.main.orthographicSize * Camera.main.aspect - 2f);
		}

		// Side 0 uses elemVelocity, so each element crosses toward the opposite side. In portrait,
		// (3,0) moves a left-side spawn to the right.
		Vector2 velocity = perspectRand == 0 ? elemVelocity : -elemVelocity;

		GameObject element = Instantiate(elements[objRand], new Vector3(x, y, elements[objRand].transform.position.z), Quaternion.identity);
		element.name = element.name + "-" + elemType;
		element.GetComponent<Rigidbody2D>().velocity = velocity;
	}

	private void StartGame()
	{
		StartCoroutine(InitializeGame());
	}
}

// The mini-games' scenes: each with its camera and game script, the sound managers, the event system and
// the Canvas that runs the round (MiniGameManager, the score board, the menus and their pop-ups); the
// loading scene that brings the player back to MainScene; and MiniGameTest's scene.
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	internal static partial class Scenes
	{
		// What every mini-game scene holds. The pop-ups in MenuManager.disabledObjects: 0 tutorial, 1 pause,
		// 2 game over, 3 no in-app, 4 no video, 5 tap to start, 6 the tutorial hint; the landscape half
		// names the same ones, as MiniGameManager finds them by the same paths in either orientation.
		private static T MiniGame<T>() where T : MonoBehaviour
		{
			GameObject camera = Camera("Main Camera");
			camera.transform.position = new Vector3(0f, 0f, -10f);
			Add<EventSystem>("EventSystem");
			Sounds(Add<SoundManager>("SoundManager"));
			Sounds(Add<SoundManagerMiniGames>("SoundManagerMiniGames"));

			GameObject canvas = Make("Canvas");
			canvas.AddComponent<MiniGameManager>();
			canvas.AddComponent<CanvasInPenguins>();
			foreach (string text in new[] { "Coins", "Score", "Highscore" })
				Add<Text>("Canvas/UI/TimerLifeBg/InterfaceBg/" + text).text = "0";
			Make("Canvas/GameLoadingHolderInMiniGames/AnimationHolder").AddComponent<Animator>();
			string body = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/";
			foreach (string slot in new[] { "CoinsFinalSlot/CoinsFinalSlotText", "ScoreFinalSlot/ScoreFinalSlotText", "HiscoreFinalSlot/HiScoreFinalSlotText" })
				Add<Text>(body + slot);
			Inactive(body + "WatchVideoHolder");
			string[] popUps = { "PopUpTutorial", "PopUps/PopUpPause", "PopUps/PopUpGameOverPortrait", "PopUpNoInapp", "PopUpNoWatchVideo", "TapScreenToStart", "TutorialHint" };
			GameObject[] disabled = new GameObject[popUps.Length * 2];
			for (int i = 0; i < popUps.Length; i++)
			{
				disabled[i] = disabled[i + popUps.Length] = Inactive("Canvas/" + popUps[i]);
				disabled[i].AddComponent<Animator>();
			}
			canvas.AddComponent<MenuManager>().disabledObjects = disabled;
			Inactive("Canvas/FpsCounter");
			Inactive("Canvas/NativeAdsHolder");
			NativeAd("Canvas/NativeAdsHolder");
			Inactive("Canvas/ZenvirixBanner").AddComponent<ZenvirixBanner>();
			Make("Canvas/ZenvirixBanner/BannerContent");
			return camera.AddComponent<T>();
		}

		private static GameObject Prefab(string name, params string[] parts)
		{
			GameObject prefab = EngineHost.CreatePrefab(name);
			prefab.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>(name);
			foreach (string part in parts)
				prefab.transform.Find(part);
			return prefab;
		}

		// ---- Basketball: a slingshot throw at a hoop; three misses end the round ----

		private static void BasketballGameScene()
		{
			BasketballGameScript game = MiniGame<BasketballGameScript>();
			game.lives = 3;
			GameObject ball = Make("Basketball");
			ball.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>("Basketball");
			ball.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
			ball.AddComponent<BasketballScript>();
			game.basketball = ball;
			for (int i = 0; i < 8; i++)
				Add<SpriteRenderer>("BasketballPath/PathDot" + i).enabled = false;
			Add<Text>("Canvas/UI/TimerLifeBg/InterfaceBg/Lives");
			Add<SpriteRenderer>("Basketball_Reference").sprite = Asset<Sprite>("Basketball");
			Add<SpriteRenderer>("BasketballSpecial_Reference").sprite = Asset<Sprite>("BasketballSpecial");
			foreach (string part in new[] { "HoopTriggerTop", "HoopTriggerBottom", "HoopBack", "HoopFront", "HoopBackBoard" })
				Make("Hoop/" + part);
			GameObject net = Make("Hoop/Basketball net back");
			net.AddComponent<EdgeCollider2D>().isTrigger = true;
			net.AddComponent<EdgeCollider2D>().isTrigger = true;
			Add<Animator>("Hoop/Basketball net front");
			foreach (string wall in new[] { "LeftWall", "RightWall", "BottomWall" })
				Make(wall);
		}

		// ---- Fruit: the pet flies up while the finger is held; fruit and bombs cross the screen ----

		private static void FruitGameScene()
		{
			FruitGameScript game = MiniGame<FruitGameScript>();
			GameObject monkey = Make("Monkey");
			monkey.AddComponent<Rigidbody2D>().isKinematic = true;
			Add<Animator>("Monkey/AnimationHolder");
			game.monkey = monkey;
			game.collectables = new[] { Prefab("Banana"), Prefab("Apple"), Prefab("Orange") };
			game.damagers = new[] { Prefab("Bomb"), Prefab("Rock") };
			game.bonuses = new GameObject[6];
			for (int i = 0; i < 6; i++)
				game.bonuses[i] = Prefab("Bonus" + (i + 1));
			game.fruitFrenzySpawn = Prefab("FruitFrenzy", "Fruit0", "Fruit1", "Fruit2", "Fruit3", "Fruit4", "Fruit5", "Fruit6", "Fruit7", "Fruit8", "Fruit9", "Fruit10", "Fruit11");
			game.coinPrefab = Prefab("Coin");
			game.coinPrefab.AddComponent<BoxCollider>().size = Vector3.one;
			Add<SpriteRenderer>("Basket/FruitBasketHalfFull").enabled = false;
			Add<SpriteRenderer>("Basket/FruitBasketFull").enabled = false;
			Make("Vine");
			Add<WallScript>("LeftWall");
			Add<WallScript>("RightWall");
			Make("TopWall");
			Add<SpriteRenderer>("Fan").enabled = false;
		}

		// ---- Feed the penguin: tap the button of the food that comes first on the belt, against the clock ----

		private static void FeedTheAnimal()
		{
			FeedThePenguinScript game = MiniGame<FeedThePenguinScript>();
			Make("Canvas").AddComponent<ButtonsScript>();
			string[] foods = { "Fish", "Shrimp", "Squid", "IceCream", "Cookie" };
			game.foodPrefabs = new GameObject[foods.Length];
			for (int i = 0; i < foods.Length; i++)
			{
				game.foodPrefabs[i] = Prefab(foods[i] + "Prefab");
				game.foodPrefabs[i].transform.Find("Plate").gameObject.AddComponent<Animation>();
				game.foodPrefabs[i].transform.position = new Vector3(0f, -2f, 0f);
				Add<Button>("Canvas/FoodButtons/" + foods[i] + "FoodButton");
			}
			game.timeRemaining = 60f;
			game.timeToAdd = 2f;
			game.timeToRemove = 2f;
			game.correctAnswersToAddTime = 5;
			Add<Timer>("Canvas/UI/TimerLifeBg/Timer").gameObject.AddComponent<Text>();
			Add<Image>("Canvas/UI/TimerLifeBg/TimerBarr");
			Add<Animation>("FeedTheAnimalHolder/Treadmil/AnimationHolder");
			Add<Animator>("FeedTheAnimalHolder/PetHolder");
		}

		// ---- Whack-a-mole: tap the good moles and the clock, not the bad ones, against the clock ----

		private static void WhackAMole()
		{
			MiniGame<WhackAMoleManager>();
			Make("Canvas").AddComponent<ButtonsScript>();
			Add<Timer>("Canvas/UI/TimerLifeBg/Timer").gameObject.AddComponent<Text>().text = "30";
			for (int i = 1; i <= 9; i++)
			{
				GameObject hole = Make("Moles/Hole" + i);
				hole.AddComponent<Animator>();
				hole.transform.position = new Vector3((i - 1) % 3 * 1.8f - 1.8f, (i - 1) / 3 * -2f + 1f, 0f);
				MoleScript mole = Add<MoleScript>("Moles/Hole" + i + "/Mole");
				mole.goodSprite = Asset<Sprite>("MoleGood");
				mole.badSprite = Asset<Sprite>("MoleBad");
				mole.timeSprite = Asset<Sprite>("MoleClock");
				Add<SpriteRenderer>("Moles/Hole" + i + "/Mole/MoleSprite");
			}
		}

		// ---- Elevators: jump from one moving elevator onto the next ----

		private static void ElevatorsGameScene()
		{
			ElevatorsGameScript game = MiniGame<ElevatorsGameScript>();
			GameObject player = Make("Player");
			player.AddComponent<Rigidbody2D>().isKinematic = true;
			player.AddComponent<Animator>();
			player.AddComponent<ElevatorsPenguinScript>();
			player.transform.position = new Vector3(-1.6f, -0.5f, 0f);
			game.player = player;
			game.elevatorPrefabs = new GameObject[5];
			for (int i = 0; i < 5; i++)
				game.elevatorPrefabs[i] = Elevator(EngineHost.CreatePrefab("Elevator" + (i + 1)));
			Elevator(Make("Elevator0")).transform.position = new Vector3(-1.6f, -1f, 0f);
			game.diamondPrefab = Prefab("Diamond");
		}

		// An elevator: the blockade the pet jumps over, and the top and landing heights of its two cabins.
		private static GameObject Elevator(GameObject elevator)
		{
			elevator.transform.Find("Blockade");
			float[] heights = { 1.5f, 0.5f, -1.5f, -2.5f };
			string[] parts = { "TopPart", "LandingPart", "TopPart2", "LandingPart2" };
			for (int i = 0; i < parts.Length; i++)
				elevator.transform.Find("Movable/" + parts[i]).localPosition = new Vector3(0f, heights[i], 0f);
			return elevator;
		}

		// ---- Climb the tower: the pet hops from wall to wall up past the obstacles, picking up diamonds ----

		private static void ClimbTheTower()
		{
			ClimbTheTowerScript game = MiniGame<ClimbTheTowerScript>();
			Make("Canvas").AddComponent<ButtonsScript>();
			GameObject penguin = Make("Penguin");
			penguin.AddComponent<Rigidbody2D>().isKinematic = true;
			penguin.AddComponent<ClimbTheTowerPenguinScript>();
			Add<Animator>("Penguin/AnimatonHolder");
			Inactive("Penguin/PenguinExplodeParticle");
			penguin.transform.position = new Vector3(0f, -7f, 0f);
			game.penguin = penguin;
			game.obstaclePrefabs = new[] { Obstacle("Spikes") };
			game.diamondCollect = Prefab("Diamond", "AnimationHolder");
			game.diamondCollect.tag = "Collectable";
			foreach (string part in new[] { "Ground", "BackgroundWallLeft", "BackgroundWallRight", "BackgroundGround" })
				Make(part);
		}

		private static GameObject Obstacle(string name)
		{
			GameObject prefab = Prefab(name);
			prefab.tag = "Obstacle";
			prefab.transform.position = new Vector3(2.3f, 0f, 0f);
			return prefab;
		}

		// ---- Build the tower: boxes dropped onto the tower; the camera's trigger clears the fallen ones ----

		private static void BuildTheTower()
		{
			BuildTheTowerScript game = MiniGame<BuildTheTowerScript>();
			game.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			game.previousBoxes = new[] { Box("Box0", -4f) };
			Box("Box1", 2f);
		}

		private static GameObject Box(string name, float y)
		{
			GameObject box = Make(name);
			box.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>("Box");
			box.AddComponent<Rigidbody2D>();
			box.AddComponent<BuildTheTowerBoxScript>();
			Inactive(name + "/SmokeParticle");
			box.transform.position = new Vector3(0f, y, 0f);
			return box;
		}

		// ---- the loading scene between a mini-game and MainScene ----

		private static void LoadingAfterMiniGame()
		{
			Camera("Main Camera");
			GameObject canvas = Make("Canvas");
			canvas.AddComponent<MenuManager>();
			canvas.AddComponent<ReturnToMainScene>();
		}

		// The loading scene's own part, whose script the game's sources do not hold: in portrait, it goes on to MainScene.
		private sealed class ReturnToMainScene : MonoBehaviour
		{
			private IEnumerator Start()
			{
				SendMessage("ChangeOrientationNowToPortrait", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(1f);
				Application.LoadLevel("MainScene");
			}
		}

		// ---- MiniGameTest: a button that gives money and one that goes back ----

		private static void MiniGameTest()
		{
			Camera("Main Camera");
			Add<EventSystem>("EventSystem");
			Make("Canvas").AddComponent<MiniGameTest>();
			Add<Text>("Canvas/MoneyText");
		}
	}
}

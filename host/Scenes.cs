// The scenes, as Unity's scene files would hold them: each root object with its scripts, the values its
// inspector held, and blank placeholders for the art and prefabs it referenced. Engine children and
// components that a script looks up by path are made by the engine stand-in on first use.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	internal static partial class Scenes
	{
		public const string First = "Splash";

		// Build indices: 2 is a scene this game does not have.
		public static void Register()
		{
			EngineHost.AddScene((int)GlobalVariables.Screens.SplashScreen, "Splash", Splash);
			EngineHost.AddScene((int)GlobalVariables.Screens.MainScene, "MainScene", MainScene);
			EngineHost.AddScene(3, "LoadingAfterMiniGame", LoadingAfterMiniGame);
			EngineHost.AddScene(4, "BasketballGameScene", BasketballGameScene);
			EngineHost.AddScene(5, "FruitGameScene", FruitGameScene);
			EngineHost.AddScene(6, "FeedTheAnimal", FeedTheAnimal);
			EngineHost.AddScene(7, "WhackAMole", WhackAMole);
			EngineHost.AddScene(8, "ElevatorsGameScene", ElevatorsGameScene);
			EngineHost.AddScene(9, "ClimbTheTower", ClimbTheTower);
			EngineHost.AddScene(10, "BuildTheTower", BuildTheTower);
			EngineHost.AddScene(11, "MiniGameTest", MiniGameTest);
			EngineHost.AddScene(13, "AnimalEvade", AnimalEvade);
		}

		// ---- helpers ----

		// The object at "Root/Child/...", made where it does not exist yet.
		internal static GameObject Make(string path)
		{
			string[] parts = path.Split('/');
			GameObject go = null;
			foreach (GameObject root in EngineHost.Roots())
				if (root.name == parts[0])
					go = root;
			if (go == null)
				go = new GameObject(parts[0]);
			for (int i = 1; i < parts.Length; i++)
			{
				Transform child = null;
				foreach (Transform t in go.transform)
					if (t.name == parts[i])
						child = t;
				if (child == null)
				{
					child = new GameObject(parts[i]).transform;
					child.SetParent(go.transform, false);
				}
				go = child.gameObject;
			}
			return go;
		}

		internal static T Add<T>(string path) where T : Component { return Make(path).AddComponent<T>(); }

		internal static GameObject Inactive(string path)
		{
			GameObject go = Make(path);
			go.SetActive(false);
			return go;
		}

		internal static T Asset<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

		internal static Sprite[] Sprites(string prefix, int count)
		{
			Sprite[] sprites = new Sprite[count];
			for (int i = 0; i < count; i++)
				sprites[i] = Asset<Sprite>(prefix + (i + 1));
			return sprites;
		}

		internal static GameObject Camera(string name)
		{
			GameObject camera = Make(name);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			return camera;
		}

		// ---- AnimalEvade: an endless vertical run past obstacles that arm as they come into view ----

		private static void AnimalEvade()
		{
			GameObject camera = MiniGame<PenguinEvadeCameraScript>().gameObject;
			camera.AddComponent<BoxCollider2D>().isTrigger = true;

			Add<ScrollingScript>("Background").isHorizontal = false;
			for (int i = 0; i < 3; i++)
			{
				GameObject tile = Make("Background/Tile" + (i + 1));
				tile.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>("EvadeBackground");
				tile.transform.localScale = new Vector3(12, 20, 1);
				tile.transform.position = new Vector3(0, i * 20, 10);
			}

			Obstacle("Obstacles/RockFall", "RockFallTrigger", "Holder/Rock", "Fall");
			Obstacle("Obstacles/Blades", "BladesTrigger", "Blade", "Obstacle");
			Obstacle("Obstacles/Tree", "TreeIdle", "Trunk", "Obstacle");
			Make("Obstacles/WoodenDoor").AddComponent<Animator>().runtimeAnimatorController = Asset<RuntimeAnimatorController>("WoodenDoorTrigger");
			Add<BoxCollider2D>("Obstacles/WoodenDoor/Frame/DoorWall").isTrigger = true;

			Add<WallScript>("BottomWall").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			GameObject penguin = Make("Penguin");
			penguin.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>("Penguin");
			penguin.AddComponent<BoxCollider2D>();
			penguin.AddComponent<Rigidbody2D>();
			penguin.AddComponent<PenguinEvadeResetAnimationScript>();
		}

		private static void Obstacle(string path, string controller, string part, string tag)
		{
			GameObject obstacle = Make(path);
			obstacle.AddComponent<Animator>().runtimeAnimatorController = Asset<RuntimeAnimatorController>(controller);
			GameObject collider = Make(path + "/" + part);
			collider.tag = tag;
			collider.AddComponent<BoxCollider2D>().isTrigger = true;
		}
	}
}

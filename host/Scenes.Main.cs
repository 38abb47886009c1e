// The splash and the main game's scene.
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	internal static partial class Scenes
	{
		// The splash: the services that live on across scenes, the progress bar and the fake loading overlay.
		private static void Splash()
		{
			// Each service sits on its own root object, built at the splash.
			Camera("Main Camera");
			Make("ZenvirixCMS").AddComponent<ZenvirixCMS>();
			Make("ZenvirixAndroidInApps").AddComponent<ZenvirixAndroidInApps>();
			Make("CrossPromotion").AddComponent<CrossPromotion>();
			Make("FakeLoading").AddComponent<FakeLoading>();
			Make("FakeLoading/FakeLoadingPopup");
			Add<Splash>("Canvas");
			// The progress bar starts empty.
			Add<Image>("Canvas/ProgressBar/ProgressBarFill").fillAmount = 0f;
		}

		private static void MainScene()
		{
			GameObject camera = Camera("Main Camera");
			// The camera stands 10 units in front of the rooms at z 0. Point projects object
			// positions through this camera to find where a tap lands.
			camera.transform.position = new Vector3(0f, 0f, -10f);
			camera.AddComponent<Animator>();
			Add<SpriteRenderer>("Main Camera/Dark").enabled = false;
			Inactive("Main Camera/GestureBlocker");
			// A 20 by 20 box, kept inactive until used, whose centre sits 1 unit behind its
			// object.
			Box("Main Camera/GestureBlocker", 20f, 20f).center = new Vector3(0f, 0f, 1f);
			Add<EventSystem>("EventSystem");
			Sounds(Add<SoundManager>("SoundManager"));
			Add<RoomsAndWardrobeInit>("RoomsAndWardrobeInit");
			TimerTick timer = Add<TimerTick>("TimerTick");
			// Entries at the same index belong together: one timer of 900 seconds, saved under
			// that pref key and shown in that text.
			timer.totalTimesToWaitInSeconds = new[] { 900 };
			timer.playerPrefsNamesForTime = new[] { "TimeRewardSecondsLeft" };
			timer.timerTexts = new[] { Add<Text>("Canvas/Interface/RightBtnsBg/ButtonTimeReward/TimerHolder/TimerText") };
			timer.fillAmountPresent = true;

			// Rooms and Pet run before PetCare, which reaches into objects and components they
			// built.
			Rooms();
			Pet();

			GameObject canvas = Make("Canvas");
			canvas.AddComponent<RoomsAndWardrobe>();
			canvas.AddComponent<VariablesManager>();
			// The shop button's image cycles through three sprites.
			Make("Canvas/ButtonShop").AddComponent<ShopButtonChangeImage>().images = Sprites("ShopImage", 3);
			Add<Image>("Canvas/ButtonShop/ShopImage");
			Inactive("Canvas/ButtonExitShop");
			Interface();
			Inactive("Canvas/TutorialHandHolder");
			Inactive("Canvas/Settings");
			Inactive("Canvas/GameRoom");
			Inactive("Canvas/GameRoom/InsufficientEnergy");
			Inactive("Canvas/GetCoins").AddComponent<GetCoins>();
			Inactive("Canvas/NewLevelHolder");
			NativeAd("Canvas/NewLevelHolder/AnimationHolder/NativeAdsHolder");
			foreach (string icon in new[] { "IconChair", "IconCarpet", "IconPicture", "IconTV", "IconWall", "IconFoodTray", "IconFridge", "IconTableCloth",
				"IconEquipment", "IconWeights", "IconLamp", "IconBedSheets", "IconSkin", "IconEyes", "IconClothes", "IconHead", "IconParrot" })
				Add<Image>("Canvas/NewLevelHolder/References/" + icon).sprite = Asset<Sprite>(icon);
			Inactive("Canvas/ShopCategories/AnimationHolder");
			NativeAd("Canvas/ShopCategories/AnimationHolder/NativeAdsHolder");
			foreach (string shop in new[] { "LivingRoomShop", "KitchenShop", "FitnessShop", "BedroomShop", "WardrobeShop", "ParrotShop" })
				Inactive("Canvas/" + shop);
			// Of the six shops made inactive above, only the living-room shop gets a script here.
			Add<ShopLivingRoom>("Canvas/LivingRoomShop");
			ShopPanels();
			Add<FoodManager>("Canvas/FoodShop");
			Inactive("Canvas/FoodShop/AnimationHolder");
			NativeAd("Canvas/FoodShop/AnimationHolder/AllCategories/NativeAdsHolder");
			NativeAd("Canvas/FoodShop/AnimationHolder/MakeYourOwnFood/NativeAdsHolder");
			Inactive("Canvas/SleepingPetNativeAds");
			NativeAd("Canvas/SleepingPetNativeAds/NativeAdsHolder");
			RecordingRoom();
			// The treasure reward is hidden until shown and is given the coin sprite.
			Inactive("Canvas/TreasureReward").AddComponent<TreasureReward>().coin = Asset<Sprite>("Coin");
			foreach (string popup in new[] { "PopUpTreasureWatchVideo", "PopUpNoVideo", "PopUpNoInapp", "PopUpCrossPromotionOfferWall", "PopUpInterstitial", "PopUpRate" })
				Inactive("Canvas/PopUps/" + popup);
			Add<InterstitialLink>("Canvas/PopUps/PopUpInterstitial").appLink = "https://play.google.com/store/apps/details?id=com.example.penguinrun";
			Inactive("Canvas/PopUpTutorialGestures");
			Inactive("Canvas/GlassBreak");
			Inactive("Canvas/SpecialAnimationsBlocker");
			Inactive("Canvas/GameLoadingHolder");
			Banner();
			Inactive("Canvas/ZenvirixBanner").AddComponent<ZenvirixBanner>();
			Make("Canvas/ZenvirixBanner/BannerContent");
			PetCare();
		}

		// The food shop's screens, the plates' food where FoodInstance puts it back, the pet's weights
		// and ball (put away), and the pet's animator: the states whose behaviours turn gestures off or
		// block the canvas, and the states that end on their own after their one-second clip.
		private static void PetCare()
		{
			foreach (string screen in new[] { "FoodList", "MakeYourOwnFood", "GrowFood", "MakeYourOwnFood/Tutorial" })
				Inactive("Canvas/FoodShop/AnimationHolder/" + screen);
			Add<Animator>("Canvas/FoodShop/AnimationHolder/AllCategories");
			Add<Canvas>("Canvas/FoodShop/AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront");
			Add<Text>("Canvas/FoodShop/AnimationHolder/FoodList/Title");
			for (int i = 1; i <= 6; i++)
			{
				Add<Image>("Canvas/FoodShop/AnimationHolder/FoodList/Items/Item" + i + "/Image");
				Add<Text>("Canvas/FoodShop/AnimationHolder/FoodList/Items/Item" + i + "/Quantity");
				Inactive("Canvas/FoodShop/AnimationHolder/FoodList/Items/Item" + i + "/Lock");
			}
			for (int i = 1; i <= 5; i++)
				Make("2_Kitchen/FoodSlot" + i + "/Food").transform.localPosition = new Vector3(0f, 0f, 1f);
			Inactive("Pet/GymWeight");
			Inactive("Pet/Ball");

			Animator animator = Make("Pet").GetComponent<Animator>();
			// GoToSleep, Sleeping, WakingUp and Sleepy each get their own DisableEnableGestures.
			foreach (string state in new[] { "GoToSleep", "Sleeping", "WakingUp", "Sleepy" })
				animator.AddStateBehaviour(state, new DisableEnableGestures());
			animator.AddStateBehaviour("Dressing", new BlockUnblockCanvas());
			// The pairs read GoToSleep to Sleeping, WakingUp to Idle, Sleepy to Idle and Dressing
			// to IdleShop; Sleeping has no exit of its own here.
			Make("Pet").AddComponent<StateExits>().next = new[] { "GoToSleep", "Sleeping", "WakingUp", "Idle", "Sleepy", "Idle", "Dressing", "IdleShop" };
		}

		private static void Rooms()
		{
			foreach (string item in new[] { "Chair", "Carpet", "WallAccessories", "TV" })
				Add<SpriteRenderer>("1_LivingRoom/" + item);
			Add<MeshRenderer>("1_LivingRoom/Wall");
			Make("1_LivingRoom/Console").transform.localPosition = new Vector3(1.5f, -3.6f, 0f);
			Box("1_LivingRoom/Console", 1.6f, 1f);
			Inactive("1_LivingRoom/WatchVideoTreasureHolder").AddComponent<Animator>();
			// Children take local positions and the room root is then placed, so each room's items
			// move with it. The rooms lie 20 units apart on x: 0, 20, 40 and 60.
			Make("1_LivingRoom").transform.position = new Vector3(0f, 0f, 0f);

			foreach (string item in new[] { "Tray", "Fridge", "Mixer", "PlantPot", "BuyFoodIcon" })
				Add<SpriteRenderer>("2_Kitchen/" + item);
			Add<SkinnedMeshRenderer>("2_Kitchen/TableCloth/TableCloth");
			Add<MeshRenderer>("2_Kitchen/Wall");
			for (int i = 1; i <= 5; i++)
			{
				// Slots 1 to 5 sit at local x -2, -1, 0, 1, 2 along y 3, so slot 1 ends at world
				// (18, 3) once the kitchen moves to x 20.
				Make("2_Kitchen/FoodSlot" + i).transform.localPosition = new Vector3(i - 3f, 3f, 0f);
				FoodInstance food = Add<FoodInstance>("2_Kitchen/FoodSlot" + i + "/Food");
				// Plate indices run 0 to 4, one below the slot number.
				food.foodPlateIndex = i - 1;
				food.gameObject.AddComponent<SpriteRenderer>();
				Box("2_Kitchen/FoodSlot" + i + "/Food", 0.8f, 0.8f);
			}
			Make("2_Kitchen").transform.position = new Vector3(20f, 0f, 0f);

			Add<SpriteRenderer>("3_Fitness/Equipment");
			Make("3_Fitness/WeightsHolder").transform.localPosition = new Vector3(0.5f, -4f, 0f);
			Add<SpriteRenderer>("3_Fitness/WeightsHolder/Weights");
			Box("3_Fitness/WeightsHolder/Weights", 1f, 0.8f);
			Make("3_Fitness/WeightsHolder/Weights/SparkleParticle");
			Make("3_Fitness/WeightsHolder/Weights/WeightsGlow");
			GameObject threadmill = Make("3_Fitness/Threadmill_back");
			threadmill.transform.localPosition = new Vector3(2.5f, -1.5f, 0f);
			threadmill.AddComponent<Animator>();
			// The treadmill's box sits 1.7 units below the object's own position.
			Box("3_Fitness/Threadmill_back", 2.4f, 0.8f).center = new Vector3(0f, -1.7f, 0f);
			Inactive("3_Fitness/Threadmill_back/RunParticles");
			Make("3_Fitness/Threadmill_back/SparkleParticle 1");
			Add<MeshRenderer>("3_Fitness/Wall");
			Make("3_Fitness").transform.position = new Vector3(40f, 0f, 0f);

			foreach (string item in new[] { "Lamp", "Shelf" })
				Add<SpriteRenderer>("4_Bedroom/" + item);
			Make("4_Bedroom/Lamp").transform.localPosition = new Vector3(-1.8f, 1f, 0f);
			Box("4_Bedroom/Lamp", 1f, 2f);
			Add<MeshRenderer>("4_Bedroom/BlanketAndPillow/Pillow");
			Add<MeshRenderer>("4_Bedroom/Wall");
			Make("4_Bedroom").transform.position = new Vector3(60f, 0f, 0f);
		}

		// Each shop's bottom panel holds its own locked-item popup, hidden until a locked item is bought.
		private static void ShopPanels()
		{
			foreach (string shop in new[] { "LivingRoomShop", "KitchenShop", "FitnessShop", "BedroomShop", "WardrobeShop", "ParrotShop" })
				Inactive("Canvas/" + shop + "/BottomInterface/BuyLockedItemPopup");
		}

		// The penguin, tagged "Pet", with its animator and touch controls, and the parrot's place.
		private static void Pet()
		{
			GameObject pet = Make("Pet");
			// Tagged so that code looking up the tag "Pet" finds this object.
			pet.tag = "Pet";
			pet.transform.position = new Vector3(0f, -2f, 0f);
			pet.AddComponent<Animator>();
			pet.AddComponent<Gestures>();
			// The box's centre is 0.5 above the pet's position at y -2, so the pet is tapped at
			// world (0, -1.5).
			Box("Pet", 1.6f, 3f).center = new Vector3(0f, 0.5f, 0f);
			Add<SkinnedMeshRenderer>("Pet/Body");
			Add<MeshRenderer>("Pet/Eyes");
			Make("Pet/Head");
			Make("Pet/Neck").transform.localPosition = new Vector3(0f, 1.5f, 0f);
			// The neck and leg boxes sit 0.5 toward the camera, in front of the body's box.
			Box("Pet/Neck", 0.8f, 0.6f).center = new Vector3(0f, 0f, -0.5f);
			Make("Pet/Leg").transform.localPosition = new Vector3(0.4f, -0.8f, 0f);
			Box("Pet/Leg", 0.5f, 0.5f).center = new Vector3(0f, 0f, -0.5f);
			Make("Pet/GymWeight/WeightsLightMesh");
			Make("Pet/Shadow").transform.localPosition = new Vector3(0f, -1.2f, 0f);
			Inactive("Pet/SleepParticle");
			Add<Animator>("Pet/MessageHolder/AnimationHolder");
			Make("ActiveParrot");
			Make("ParrotStand");
		}

		private static void Interface()
		{
			string[] meters = { "Button1_Happiness", "Button2_Hunger", "Button3_Fitness", "Button4_Sleepiness" };
			foreach (string meter in meters)
			{
				Add<Button>("Canvas/Interface/" + meter);
				Add<Image>("Canvas/Interface/" + meter + "/Meter");
				// Each of the four meters starts at half: a 0.5 fill and "50%" text.
				Add<Image>("Canvas/Interface/" + meter + "/Meter/Fill").fillAmount = 0.5f;
				Add<Text>("Canvas/Interface/" + meter + "/Meter/Percent").text = "50%";
				// The red overlay gets an Animator and OverlayColours, which sets its colour when
				// a clip ends.
				Add<Animator>("Canvas/Interface/" + meter + "/Meter/RedOverlay").gameObject.AddComponent<OverlayColours>();
			}
			Inactive("Canvas/Interface/Button4-1_LightOnOff");
			// The light-off graphic starts hidden, inside an inactive button.
			Add<Image>("Canvas/Interface/Button4-1_LightOnOff/ButtonLightOff").enabled = false;
			Inactive("Canvas/Interface/Button4-2_DrinkPotion");
			Inactive("Canvas/Interface/SpecificBtnsBg");
			Inactive("Canvas/Interface/ArrowLeft");
			Inactive("Canvas/Interface/ArrowRight");
			Add<Image>("Canvas/Interface/RightBtnsBg/ButtonTimeReward/Collect").enabled = false;
			Add<Image>("Canvas/Interface/RightBtnsBg/ButtonRecordingRoom").sprite = Asset<Sprite>("OpenRecRoom");
			GameObject moreGames = Make("Canvas/Interface/ButtonMoreGames");
			moreGames.AddComponent<RawImage>();
			// The more-games icon takes its pictures from these two textures.
			moreGames.AddComponent<OfferWallIconChanger>().listOfIcons = new Texture[] { Asset<Texture2D>("MoreGames1"), Asset<Texture2D>("MoreGames2") };
			moreGames.AddComponent<OfferWallLink>().appLink = "https://play.google.com/store/apps/details?id=com.example.moregames";
		}

		private static void RecordingRoom()
		{
			GameObject room = Inactive("Canvas/RecordingRoom");
			room.AddComponent<AudioSource>();
			room.AddComponent<VoiceRepeater>();
			TalkAndRepeat talk = room.AddComponent<TalkAndRepeat>();
			talk.audioMixer = Asset<AudioMixer>("VoiceMixer");
			talk.effects = new[] { Asset<AudioMixerGroup>("Normal"), Asset<AudioMixerGroup>("Chipmunk"), Asset<AudioMixerGroup>("Robot"), Asset<AudioMixerGroup>("Echo") };
			Add<Image>("Canvas/RecordingRoom/ButtonReferences/OpenRecRoom").sprite = Asset<Sprite>("OpenRecRoom");
			Add<Image>("Canvas/RecordingRoom/ButtonReferences/CloseRecRoom").sprite = Asset<Sprite>("CloseRecRoom");
			// The selected label starts with the first effect's name, and its marker below sits at
			// the first button's x.
			Add<Text>("Canvas/RecordingRoom/Selected/Text").text = talk.effects[0].name;
			for (int i = 0; i < talk.effects.Length; i++)
			{
				// Buttons are named after each mixer group's name and spaced 200 apart from x
				// -300: -300, -100, 100, 300, at y -500.
				Add<Button>("Canvas/RecordingRoom/Effects/Button" + talk.effects[i].name).transform.localPosition = new Vector3(-300f + 200f * i, -500f, 0f);
				Add<Text>("Canvas/RecordingRoom/Effects/Button" + talk.effects[i].name + "/Text").text = talk.effects[i].name;
			}
			Make("Canvas/RecordingRoom/Selected").transform.localPosition = new Vector3(-300f, -500f, 0f);
		}

		// The in-house banner that promotes the rooms, shown after remove-ads. BannerClicked reads the index
		// that SetBanner has already moved on, so banner k names the room of case k + 1.
		private static void Banner()
		{
			DefaultBanner banner = Inactive("Canvas/Banner").AddComponent<DefaultBanner>();
			banner.gameObject.AddComponent<Image>();
			banner.gameObject.AddComponent<Button>();
			banner.leftGraphics = Sprites("BannerLeft", 4);
			banner.rightGraphics = Sprites("BannerRight", 4);
			// Index k of every array describes banner k. The same four colours serve all three
			// layers and the outline.
			banner.layer1 = new[] { new Color(0.2f, 0.6f, 1f), new Color(1f, 0.5f, 0.2f), new Color(0.5f, 0.8f, 0.3f), new Color(0.9f, 0.4f, 0.7f) };
			banner.layer2 = banner.layer1;
			banner.layer3 = banner.layer1;
			banner.content = new[] { "New clothes in the wardrobe!", "Talk to your penguin!", "Make your own dish!", "Grow your own food!" };
			banner.textColor = new[] { Color.white, Color.white, Color.white, Color.white };
			banner.outlineColor = banner.layer1;
			Add<Shadow>("Canvas/Banner/Text");
		}

		// The box in which the finger finds an object: its centre from the object and its size.
		internal static BoxCollider Box(string path, float width, float height)
		{
			BoxCollider box = Add<BoxCollider>(path);
			// The depth is always 1. The centre stays as Add left it unless the caller sets it on
			// the returned box.
			box.size = new Vector3(width, height, 1f);
			return box;
		}

		private static void NativeAd(string path)
		{
			// Every native-ad holder gets the same fixed placement ID.
			FacebookNativeAd ad = Add<FacebookNativeAd>(path);
			ad.placementID = "000000000000000_000000000000000";
		}

		// The AudioSources a sound manager's inspector held, each with its clip, named after the field.
		internal static void Sounds(MonoBehaviour manager)
		{
			// Only public fields of type AudioSource are filled. Each gets a child under the
			// manager's object named after the field.
			foreach (FieldInfo field in manager.GetType().GetFields())
				if (field.FieldType == typeof(AudioSource))
				{
					AudioSource source = Add<AudioSource>(manager.name + "/" + field.Name);
					// The clip's asset name is the field name with its first letter upper-cased: a
					// field soundOne would take the clip SoundOne.
					source.clip = Asset<AudioClip>(char.ToUpper(field.Name[0]) + field.Name.Substring(1));
					field.SetValue(manager, source);
				}
		}
	}

	// The animator controller's exits after a state's clip: next holds pairs, a state then the state it
	// goes on to.
	internal class StateExits : MonoBehaviour
	{
		public string[] next;

		void Update()
		{
			Animator animator = GetComponent<Animator>();
			// The array is read two entries at a time, so next must have even length. The first
			// pair whose state has finished its clip at least once wins, and only one jump happens
			// per frame.
			for (int i = 0; i < next.Length; i += 2)
				if (animator.state == next[i] && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
				{
					animator.Play(next[i + 1]);
					return;
				}
		}
	}

	// The meter overlay's animator controller: its clips WhiteOverlayToRed and RedOverlayToWhite leave the
	// overlay's Image red or white at their end.
	internal class OverlayColours : MonoBehaviour
	{
		void Update()
		{
			Animator animator = GetComponent<Animator>();
			// Nothing happens until the current clip has played through at least once; states
			// other than these two leave the colour as it is.
			if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
				return;
			if (animator.state == "WhiteOverlayToRed")
				GetComponent<Image>().color = Color.red;
			else if (animator.state == "RedOverlayToWhite")
				GetComponent<Image>().color = Color.white;
		}
	}
}

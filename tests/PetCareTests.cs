// Pet care in the main scene: the meters, feeding and potions, the food shop, light and sleep, the gym,
// the rooms, the offline catch-up, levels, settings, the tutorial, the back key and
// the banner.
using System;
using Xunit;

/// <summary>
/// Every test starts from Saves.AfterTutorial, which holds all four meters at 80 and AllForLevel
/// 2_0_200. The keys each test passes are appended after those defaults.
/// </summary>
public class PetCareTests
{
	// A game past the tutorial, started from the saved keys given, in MainScene.
	private static Game Started(params (string, object)[] keys)
	{
		// The 2.5 s wait lets MainScene finish starting before the test sends its own commands.
		Game game = new Game(prefs: Saves.AfterTutorial(keys));
		game.Run("wait 2.5");
		return game;
	}

	private static void NoExceptions(Game game)
	{
		// Checks every line the Game has printed since it started, not only the last Run.
		Assert.DoesNotContain(game.Lines, line => line.StartsWith("exception:"));
	}

	private static string Meter(string button) { return "show Canvas/Interface/" + button + "/Meter/Percent"; }

	// The finger takes the food from a plate to the pet.
	private static string Eat(Game game, int plate = 1) { return game.Run("press 2_Kitchen/FoodSlot" + plate + "/Food", "drag Pet", "release Pet", "wait 1"); }

	/// <summary>
	/// Builds the whole printed line, so the match also pins the percent sign and the zero position
	/// and cannot hit another meter's text.
	/// </summary>
	private static string Shows(string button, int percent) { return button + "/Meter/Percent: active position=(0.00, 0.00, 0.00) text=\"" + percent + "%\""; }

	[Fact]
	public void MetersDrainOnTheirTimersTurnRedBelowTheirLimitsAndThePetAsksForFood()
	{
		// Happiness 25 is expected to make the pet sad from the start. Hunger 31 drains one point
		// in each of the 46 s and 45 s waits. At 30 the overlay is expected to sit at
		// RedOverlayOnlyWhite, and at 29 it is expected to move on to WhiteOverlayToRed.
		Game game = Started(("Hunger", 31), ("Happiness", 25));
		Assert.Contains("Sad=True", game.Run("show Pet"));
		Assert.Contains("text=\"30%\"", game.Run("wait 46", Meter("Button2_Hunger")));
		Assert.Contains("RedOverlay: active position=(0.00, 0.00, 0.00) animator(state=RedOverlayOnlyWhite)", game.Run("show Canvas/Interface/Button2_Hunger/Meter/RedOverlay"));
		string later = game.Run("wait 45", Meter("Button2_Hunger"), "show Canvas/Interface/Button2_Hunger/Meter/RedOverlay");
		Assert.Contains("text=\"29%\"", later);
		Assert.Contains("state=WhiteOverlayToRed", later);
		// After a tap, the Hungry trigger is expected to be absent at 4.9 s and set by 5.1 s.
		Assert.DoesNotContain("Hungry", game.Run("tap Pet", "wait 4.9", "show Pet"));
		Assert.Contains("Hungry=trigger", game.Run("wait 0.2", "show Pet"));
		NoExceptions(game);
	}

	[Fact]
	public void ThePetWithEnoughFoodAsksForSleepOrElseForExercise()
	{
		// With hunger at 80, low sleepiness is expected to make the pet ask for sleep. Low fitness
		// with a leg tap is expected to play LegHop and ask for exercise, and not for sleep.
		Game sleepy = Started(("Sleepiness", 10));
		Assert.Contains("Sleepy=trigger", sleepy.Run("tap Pet", "wait 5.1", "show Pet"));
		Game lazy = Started(("Fitness", 10));
		string shown = lazy.Run("tap Pet/Leg", "wait 5.1", "show Pet");
		Assert.Contains("sound: LegHop", shown);
		Assert.Contains("NeedExercise=trigger", shown);
		Assert.DoesNotContain("Sleepy", shown);
	}

	[Fact]
	public void StrokingThePetFillsHappinessAndClearsItsWarningUntilTheFingerLetsGoButNotThroughTheUI()
	{
		Game game = Started(("Happiness", 25));
		// While ButtonShop is selected, a stroke on the pet is expected to leave happiness at 25.
		Assert.Contains(Shows("Button1_Happiness", 25), game.Run("select Canvas/ButtonShop", "press Pet", "drag 560 620", "wait 1", "release 560 620", "select -", Meter("Button1_Happiness")));
		// A 2.6 s stroke is expected to raise happiness from 25 to 37, clear the red overlay and
		// sadness, and raise the middle field of AllForLevel from 0 to 12, the same 12 points.
		string over = game.Run("press Pet", "drag 560 620", "wait 2.6", "release 560 620", "wait 1.1", Meter("Button1_Happiness"),
			"show Canvas/Interface/Button1_Happiness/Meter/RedOverlay", "show Pet", "pref AllForLevel");
		Assert.Contains(Shows("Button1_Happiness", 37), over);
		Assert.Contains("animator(state=RedOverlayToWhite) [OverlayColours] image(sprite=none fill=1.00 color=RGBA(1.000, 1.000, 1.000, 1.000))", over);
		Assert.Contains("Sad=False", over);
		Assert.Contains("AllForLevel = \"2_12_200\"", over);
		NoExceptions(game);
	}

	[Fact]
	public void FoodFromAPlateFeedsThePetByItsTypeAndIsUsedUp()
	{
		// BoughtFood is read here as id#count pairs joined by "_". "2#1_7#2" is expected to fill
		// only two plates, the burger first and then the apple.
		Game game = Started(("Hunger", 50), ("BoughtFood", "2#1_7#2"));
		string plates = game.Run("send Canvas EnterKitchen", "show 2_Kitchen/FoodSlot1/Food", "show 2_Kitchen/FoodSlot2/Food", "show 2_Kitchen/FoodSlot3/Food");
		Assert.Contains("FoodSlot1/Food: active position=(18.00, 3.00, 1.00) [FoodInstance] sprite=FoodBurger", plates);
		Assert.Contains("FoodSlot2/Food: active position=(19.00, 3.00, 1.00) [FoodInstance] sprite=FoodApple", plates);
		Assert.Contains("FoodSlot3/Food: inactive", plates);

		// Released away from the pet, the food is expected to go back to its plate at (18, 3), and
		// the stock to stay unchanged.
		string dragged = game.Run("press 2_Kitchen/FoodSlot1/Food", "drag 300 300", "show 2_Kitchen/FoodSlot1/Food", "release 300 300", "show 2_Kitchen/FoodSlot1/Food", "pref BoughtFood");
		Assert.Contains("FoodSlot1/Food: active position=(18.75, -3.44, 1.00)", dragged);
		Assert.Contains("FoodSlot1/Food: active position=(18.00, 3.00, 1.00)", dragged);
		Assert.Contains("BoughtFood = \"2#1_7#2\"", dragged);

		// Eating the burger is expected to raise hunger from 50 to 90, remove 2#1 from the stock,
		// and move the apple up to the first plate.
		Eat(game);
		string fed = game.Run("wait 1", Meter("Button2_Hunger"), "pref BoughtFood", "show 2_Kitchen/FoodSlot1/Food", "show 2_Kitchen/FoodSlot2/Food");
		Assert.Contains("text=\"90%\"", fed);
		Assert.Contains("BoughtFood = \"7#2\"", fed);
		Assert.Contains("FoodSlot1/Food: active position=(18.00, 3.00, 1.00) [FoodInstance] sprite=FoodApple", fed);
		Assert.Contains("FoodSlot2/Food: inactive", fed);

		Eat(game);
		Assert.Contains("text=\"100%\"", game.Run(Meter("Button2_Hunger")));
		// The third meal is offered at full hunger. The expected stock of 7#1 shows it is not used
		// up, and the 150 in AllForLevel comes from the two meals eaten.
		string full = Eat(game) + game.Run("pref BoughtFood", "pref AllForLevel");
		Assert.Contains("ANIMACIJA KAD NECE JEDE VISE", full);
		Assert.Contains("BoughtFood = \"7#1\"", full);
		Assert.Contains("AllForLevel = \"2_150_200\"", full);
		NoExceptions(game);
	}

	[Fact]
	public void TheKitchenArrowsPageThePlatesToTheSixthFoodWhichIsEaten()
	{
		// With six stocked foods in the kitchen, the right arrow is expected to show. Paging once
		// is expected to leave only the sixth food, the orange, on the first plate, and eating it
		// takes one off 9#2.
		Game game = Started(("LastActiveRoomID", 2), ("Hunger", 50), ("BoughtFood", "0#1_1#1_2#1_4#1_7#1_9#2"));
		string paged = game.Run("show Canvas/Interface/ArrowRight", "send Canvas/FoodShop NextFoodOnPlates 1", "show 2_Kitchen/FoodSlot1/Food", "show 2_Kitchen/FoodSlot2/Food");
		Assert.Contains("ArrowRight: active", paged);
		Assert.Contains("FoodSlot1/Food: active position=(18.00, 3.00, 1.00) [FoodInstance] sprite=FoodOrange", paged);
		Assert.Contains("FoodSlot2/Food: inactive", paged);
		Assert.Contains("BoughtFood = \"0#1_1#1_2#1_4#1_7#1_9#1\"", Eat(game) + game.Run("wait 1", "pref BoughtFood"));
		NoExceptions(game);
	}

	[Fact]
	public void TheFourPotionsOnTheTrayFillTheirMetersAndHoldHungerAndSleep()
	{
		// Four potions, ids 19 to 22, are stocked with every meter at 40.
		Game game = Started(("Happiness", 40), ("Hunger", 40), ("Fitness", 40), ("Sleepiness", 40), ("BoughtFood", "19#1_20#1_21#1_22#1"));
		game.Run("send Canvas EnterKitchen");
		// The first potion is expected to fill sleepiness to 100 and to leave hunger at 40.
		Assert.Contains("sound: DrinkPotion", Eat(game));
		Assert.Contains("text=\"100%\"", game.Run(Meter("Button4_Sleepiness")));
		Assert.Contains("text=\"40%\"", game.Run(Meter("Button2_Hunger")));
		// The second potion is expected to fill hunger, tint its meter, and set SatietyActive.
		string satiety = Eat(game) + game.Run(Meter("Button2_Hunger"), "show Canvas/Interface/Button2_Hunger/Meter", "pref SatietyActive");
		Assert.Contains("text=\"100%\"", satiety);
		Assert.Contains("color=RGBA(0.730, 1.000, 0.000, 1.000)", satiety);
		Assert.DoesNotContain("SatietyActive = (none)", satiety);
		// The third potion is expected to tint the sleepiness meter and set InsomniaActive.
		string insomnia = game.Run("back", "wait 0.5") + Eat(game) + game.Run("show Canvas/Interface/Button4_Sleepiness/Meter", "pref InsomniaActive");
		Assert.Contains("color=RGBA(0.730, 1.000, 0.000, 1.000)", insomnia);
		Assert.DoesNotContain("InsomniaActive = (none)", insomnia);
		// The fourth potion is expected to fill happiness and fitness and empty the stock.
		string max = Eat(game) + game.Run(Meter("Button1_Happiness"), Meter("Button3_Fitness"), "pref BoughtFood", "show 2_Kitchen/FoodSlot1/Food");
		Assert.Contains(Shows("Button1_Happiness", 100), max);
		Assert.Contains(Shows("Button3_Fitness", 100), max);
		Assert.Contains("BoughtFood = \"\"", max);
		Assert.Contains("FoodSlot1/Food: inactive", max);
		// After 100 s, hunger and sleepiness are both expected to still be held at 100.
		string held = game.Run("wait 100", Meter("Button2_Hunger"), Meter("Button4_Sleepiness"));
		Assert.Contains(Shows("Button2_Hunger", 100), held);
		Assert.Contains(Shows("Button4_Sleepiness", 100), held);
		NoExceptions(game);
	}

	[Fact]
	public void TheBedroomPotionIsDrunkFromStockElseBoughtElseGetCoinsOpens()
	{
		// The same bedroom potion button is tried three ways. With one potion in stock it is drunk
		// from stock, Kinta stays 200 and the button hides. Without stock, its 150 price takes
		// Kinta from 200 to 50. With only 100 coins, GetCoins opens, shows 100, and the meter
		// stays at 40.
		Game owned = Started(("LastActiveRoomID", 4), ("Sleepiness", 40), ("Kinta", 200), ("BoughtFood", "19#1"));
		Assert.Contains("QuantityText: active position=(0.00, 0.00, 0.00) text=\"1\"", owned.Run("show Canvas/Interface/Button4-2_DrinkPotion/QuantityBg/QuantityText"));
		string drunk = owned.Run("send Canvas DrinkEnergyPotion", "wait 1", Meter("Button4_Sleepiness"), "pref BoughtFood", "pref Kinta", "show Canvas/Interface/Button4-2_DrinkPotion");
		Assert.Contains("text=\"100%\"", drunk);
		Assert.Contains("BoughtFood = \"\"", drunk);
		Assert.Contains("Kinta = 200", drunk);
		Assert.Contains("Button4-2_DrinkPotion: inactive", drunk);

		Game bought = Started(("LastActiveRoomID", 4), ("Sleepiness", 40), ("Kinta", 200));
		Assert.Contains("PriceText: active position=(0.00, 0.00, 0.00) text=\"150\"", bought.Run("show Canvas/Interface/Button4-2_DrinkPotion/PriceBg/PriceText"));
		string paid = bought.Run("send Canvas DrinkEnergyPotion", "wait 1", Meter("Button4_Sleepiness"), "pref Kinta");
		Assert.Contains("text=\"100%\"", paid);
		Assert.Contains("Kinta = 50", paid);

		Game poor = Started(("LastActiveRoomID", 4), ("Sleepiness", 40), ("Kinta", 100));
		string coins = poor.Run("send Canvas DrinkEnergyPotion", "show Canvas/GetCoins", "show Canvas/GetCoins/CoinsHolder/CoinsText", Meter("Button4_Sleepiness"));
		Assert.Contains("Canvas/GetCoins: active", coins);
		Assert.Contains("CoinsText: active position=(0.00, 0.00, 0.00) text=\"100\"", coins);
		Assert.Contains("text=\"40%\"", coins);
		// Back is expected to close GetCoins, and UpdateMoney 5 is expected to take the shown
		// money from 100 to 105.
		string closed = poor.Run("back", "show Canvas/GetCoins", "send Canvas UpdateMoney 5", "show Canvas/ButtonShop/MoneyText");
		Assert.Contains("Canvas/GetCoins: inactive", closed);
		Assert.Contains("MoneyText: active position=(0.00, 0.00, 0.00) text=\"105\"", closed);
		NoExceptions(owned);
		NoExceptions(bought);
		NoExceptions(poor);
	}

	[Fact]
	public void TheFoodShopOpensACategorySellsItsUnlockedFoodForCoinsAndClosesBackToTheRoom()
	{
		Game game = Started(("LastActiveRoomID", 2), ("Kinta", 25));
		game.Run("send Canvas OpenShopCategories", "send Canvas OpenFoodShop");
		// The pet is expected to be hidden while the food shop is open.
		Assert.Contains("Pet: inactive", game.Run("show Pet"));
		string list = game.Run("send Canvas/FoodShop OpenFastFood", "show Canvas/FoodShop/AnimationHolder/FoodList/Title", "show Canvas/FoodShop/AnimationHolder/FoodList/Items/Item1/Image", "show Canvas/FoodShop/AnimationHolder/AllCategories");
		Assert.Contains("Title: active position=(0.00, 0.00, 0.00) text=\"Fast Food\"", list);
		Assert.Contains("image(sprite=FoodFries ", list);
		Assert.Contains("AllCategories: inactive", list);
		Assert.Contains("AllCategories: active", game.Run("back", "show Canvas/FoodShop/AnimationHolder/AllCategories"));
		string items = "show Canvas/FoodShop/AnimationHolder/FoodList/Items/";
		// The two purchases leave Kinta at 15, so only 10 was charged. BuyFood 1 is expected to
		// show a quantity of 1 on Item2, while Item4 stays locked with a quantity of 0.
		string bought = game.Run("send Canvas/FoodShop OpenFruits", "send Canvas/FoodShop BuyFood 1", "send Canvas/FoodShop BuyFood 3", items + "Item2/Quantity", items + "Item4/Lock", items + "Item4/Quantity", "pref Kinta");
		Assert.Contains("Item2/Quantity: active position=(0.00, 0.00, 0.00) text=\"1\"", bought);
		Assert.Contains("Item4/Lock: active", bought);
		Assert.Contains("Item4/Quantity: active position=(0.00, 0.00, 0.00) text=\"0\"", bought);
		Assert.Contains("Kinta = 15", bought);
		// With 15 coins left, BuyFood 2 is expected to open GetCoins.
		Assert.Contains("Canvas/GetCoins: active", game.Run("send Canvas/FoodShop BuyFood 2", "show Canvas/GetCoins"));
		// Three backs are expected to close GetCoins, the list and the shop. The pet and camera
		// are expected back in the kitchen, with the bought banana on the first plate.
		string room = game.Run("back", "back", "back", "show Canvas/FoodShop/AnimationHolder", "show Pet", "show \"Main Camera\"", "show 2_Kitchen/FoodSlot1/Food");
		Assert.Contains("AnimationHolder: inactive", room);
		Assert.Contains("Pet: active position=(21.00, -2.00, 0.00)", room);
		Assert.Contains("Main Camera: active position=(20.00, 0.00, -10.00)", room);
		Assert.Contains("FoodSlot1/Food: active position=(18.00, 3.00, 1.00) [FoodInstance] sprite=FoodBanana", room);
		NoExceptions(game);
	}

	[Fact]
	public void LightOffPutsThePetToSleepSnoringWhileSleepFillsAndLightOnWakesIt()
	{
		// Tapping the lamp off is expected to start GoToSleep and to bring the camera's Dark
		// overlay out of its disabled state.
		Game game = Started(("LastActiveRoomID", 4), ("Sleepiness", 50));
		string off = game.Run("tap 4_Bedroom/Lamp", "show Pet", "show \"Main Camera/Dark\"", "show Canvas/Interface/Button4-1_LightOnOff/ButtonLightOff");
		Assert.Contains("animator(state=GoToSleep)", off);
		Assert.DoesNotContain("Dark: active position=(60.00, 0.00, -10.00) sprite=none (disabled)", off);
		Assert.Contains("ButtonLightOff: active position=(0.00, 0.00, 0.00) image(sprite", off);
		// After 1.2 s the pet is expected to be sleeping and snoring, and 2 s more are expected to
		// raise sleepiness from 50 to 51.
		string asleep = game.Run("wait 1.2", "show Pet", "show Pet/SleepParticle");
		Assert.Contains("sound: PetSnoring", asleep);
		Assert.Contains("animator(state=Sleeping)", asleep);
		Assert.Contains("SleepParticle: active", asleep);
		Assert.Contains("text=\"51%\"", game.Run("wait 2", Meter("Button4_Sleepiness")));
		// Turning the lamp on is expected to wake the pet and disable Dark again. After that,
		// sleepiness is expected to stay at 51 through 5 s.
		string on = game.Run("tap 4_Bedroom/Lamp", "show Pet", "show Pet/SleepParticle", "show \"Main Camera/Dark\"");
		Assert.Contains("sound: PetWakingUp", on);
		Assert.Contains("animator(state=WakingUp)", on);
		Assert.Contains("SleepParticle: inactive", on);
		Assert.Contains("(disabled)", on);
		Assert.Contains("animator(state=Idle)", game.Run("wait 1.1", "show Pet"));
		Assert.Contains("text=\"51%\"", game.Run("wait 5", Meter("Button4_Sleepiness")));
		NoExceptions(game);
	}

	[Fact]
	public void TheWeightsAndEachThreadmillLevelFillFitnessUntilThePetLeavesTheGym()
	{
		Game game = Started(("LastActiveRoomID", 3), ("Fitness", 40));
		// Lifting weights for 3.5 s is expected to show the gym weight in the pet's hand instead
		// of on the rack, and to raise fitness from 40 to 49.
		string lifting = game.Run("tap 3_Fitness/WeightsHolder/Weights", "wait 3.5", "show Pet", "show Pet/GymWeight", "show 3_Fitness/WeightsHolder/Weights", Meter("Button3_Fitness"));
		Assert.Contains("sound: LiftingWeights", lifting);
		Assert.Contains("animator(state=LiftingWeights)", lifting);
		Assert.Contains("GymWeight: active", lifting);
		Assert.Contains("Weights: inactive", lifting);
		Assert.Contains(Shows("Button3_Fitness", 49), lifting);
		// Four taps on the treadmill are expected to reach ThreadmillLevel 3 and fitness 56.
		string running = game.Run("tap 3_Fitness/Threadmill_back", "wait 1", "tap 3_Fitness/Threadmill_back", "tap 3_Fitness/Threadmill_back", "tap 3_Fitness/Threadmill_back",
			"wait 1", "show Pet", "show Pet/GymWeight", "show 3_Fitness/Threadmill_back", "show 3_Fitness/Threadmill_back/RunParticles", Meter("Button3_Fitness"));
		Assert.Contains("sound: ThreadmillLevel1", running);
		Assert.Contains("sound: ThreadmillLevel3", running);
		Assert.Contains("Pet: active position=(42.50, -1.50, 0.00) animator(state=Idle ThreadmillLevel=3)", running);
		Assert.Contains("GymWeight: inactive", running);
		Assert.Contains("Threadmill_back: active position=(42.50, -1.50, 0.00) animator(state=ThreadmillLevel3)", running);
		Assert.Contains("RunParticles: active", running);
		Assert.Contains(Shows("Button3_Fitness", 56), running);
		// Entering the kitchen is expected to stop the level-3 sound, move the pet to the kitchen
		// at ThreadmillLevel 0, and keep fitness at 56.
		string left = game.Run("send Canvas EnterKitchen", "wait 3", "show Pet", "show 3_Fitness/Threadmill_back", Meter("Button3_Fitness"));
		Assert.Contains("sound stop: ThreadmillLevel3", left);
		Assert.Contains("Pet: active position=(21.00, -2.00, 0.00) animator(state=Idle ThreadmillLevel=0)", left);
		Assert.Contains("animator(state=ThreadmillIdle)", left);
		Assert.Contains(Shows("Button3_Fitness", 56), left);
		NoExceptions(game);
	}

	[Fact]
	public void AFullRunOnTheThreadmillPutsThePetBackInTheGymAndFitnessDrainsAgain()
	{
		// Starting at 96, fitness is expected at 98 after 1.2 s of running and at 100 a second
		// later. By then the pet should be back on the gym floor at (38, -2) with the weights on
		// the rack. After 75 s fitness is expected to drain again to 99.
		Game game = Started(("LastActiveRoomID", 3), ("Fitness", 96));
		string running = game.Run("tap 3_Fitness/Threadmill_back", "wait 1.2", "show Pet", Meter("Button3_Fitness"));
		Assert.Contains("Pet: active position=(42.50, -1.50, 0.00)", running);
		Assert.Contains("text=\"98%\"", running);
		string done = game.Run("wait 1", "show Pet", "show Pet/Shadow", "show Pet/GymWeight", "show 3_Fitness/WeightsHolder/Weights", "show 3_Fitness/Threadmill_back", Meter("Button3_Fitness"));
		Assert.Contains("Pet: active position=(38.00, -2.00, 0.00) animator(state=Idle ThreadmillLevel=0)", done);
		Assert.Contains("Shadow: active position=(38.00, -3.20, 0.00)", done);
		Assert.Contains("GymWeight: inactive", done);
		Assert.Contains("Weights: active", done);
		Assert.Contains("animator(state=ThreadmillIdle)", done);
		Assert.Contains("text=\"100%\"", done);
		Assert.Contains("text=\"99%\"", game.Run("wait 75", Meter("Button3_Fitness")));
		NoExceptions(game);
	}

	[Fact]
	public void EachRoomIsEnteredFromEachOtherRoom()
	{
		Game game = Started();
		string[] rooms = { "LivingRoom", "Kitchen", "Fitness", "Bedroom" };
		string[] cameras = { "(0.00, 0.00, -10.00)", "(20.00, 0.00, -10.00)", "(40.00, 0.00, -10.00)", "(60.00, 0.00, -10.00)" };
		string[] pets = { "(0.00, -2.00, 0.00)", "(21.00, -2.00, 0.00)", "(38.00, -2.00, 0.00)", "(61.00, -2.00, 0.00)" };
		string[] selectors = { "(-143.00, -571.00, 0.00)", "(7.00, -571.00, 0.00)", "(156.00, -571.00, 0.00)", "(306.00, -571.00, 0.00)" };
		// From the living room the save starts in, these twelve entries make every ordered pair of
		// the four rooms exactly once: 0→1, 1→2, 2→3, 3→0, 0→2, 2→1, 1→3, 3→2, 2→0, 0→3, 3→1, 1→0.
		int[] tour = { 1, 2, 3, 0, 2, 1, 3, 2, 0, 3, 1, 0 };
		foreach (int room in tour)
		{
			string shown = game.Run("send Canvas Enter" + rooms[room], "show \"Main Camera\"", "show Pet", "show Canvas/Interface/Selector", "show Canvas/Interface/Button4-1_LightOnOff");
			Assert.Contains("Main Camera: active position=" + cameras[room], shown);
			Assert.Contains("Pet: active position=" + pets[room], shown);
			Assert.Contains("Selector: active position=" + selectors[room], shown);
			// The light button is expected to be active only in the bedroom, index 3.
			Assert.Contains("Button4-1_LightOnOff: " + (room == 3 ? "active" : "inactive"), shown);
		}
		NoExceptions(game);
	}

	[Fact]
	public void ComingBackAfterAWhileDrainsTheMetersOrEmptiesThemAfterEightHours()
	{
		Game game = Started(("LastActiveRoomID", 4));
		// LastDate is rewritten between pause and resume, so the resume sees a gap of 2 minutes
		// and later of 10 hours. The strings use DateTime's default format, the same way Saves
		// writes LastDate.
		string twoMinutes = DateTime.Now.AddSeconds(-120).ToString(), tenHours = DateTime.Now.AddHours(-10).ToString();
		// Two minutes asleep in the dark bedroom are expected to take happiness and hunger from 80
		// to 78 and fitness to 79, to fill sleepiness to 100, and to add 40 experience.
		string asleep = game.Run("send Canvas RegulateLight", "pause", "setpref LastDate string " + twoMinutes, "resume", "wait 0.5",
			Meter("Button1_Happiness"), Meter("Button2_Hunger"), Meter("Button3_Fitness"), Meter("Button4_Sleepiness"), "pref AllForLevel");
		Assert.Contains(Shows("Button1_Happiness", 78), asleep);
		Assert.Contains(Shows("Button2_Hunger", 78), asleep);
		Assert.Contains(Shows("Button3_Fitness", 79), asleep);
		Assert.Contains(Shows("Button4_Sleepiness", 100), asleep);
		Assert.Contains("AllForLevel = \"2_40_200\"", asleep);
		// Ten hours asleep are expected to empty happiness while sleepiness stays at 100.
		string sleptLong = game.Run("pause", "setpref LastDate string " + tenHours, "resume", Meter("Button1_Happiness"), Meter("Button4_Sleepiness"));
		Assert.Contains(Shows("Button1_Happiness", 0), sleptLong);
		Assert.Contains(Shows("Button4_Sleepiness", 100), sleptLong);
		// Once RegulateLight is sent again, the same ten hours are expected to empty fitness and
		// sleepiness.
		string awake = game.Run("send Canvas RegulateLight", "pause", "setpref LastDate string " + tenHours, "resume", Meter("Button3_Fitness"), Meter("Button4_Sleepiness"));
		Assert.Contains(Shows("Button3_Fitness", 0), awake);
		Assert.Contains(Shows("Button4_Sleepiness", 0), awake);
		NoExceptions(game);
	}

	[Fact]
	public void PotionsCaughtUpAtStartEndOnTimeAndTheirMetersDrainOnce()
	{
		// SatietyActive is set an hour back and InsomniaActive 1795 s back. After the start the
		// sleepiness meter is expected to be tinted and hunger to be at 60.
		Game game = Started(("Sleepiness", 60), ("SatietyActive", DateTime.Now.AddHours(-1).ToString()), ("InsomniaActive", DateTime.Now.AddSeconds(-1795).ToString()));
		string started = game.Run("pause", "resume", "show Canvas/Interface/Button4_Sleepiness/Meter", Meter("Button2_Hunger"));
		Assert.Contains("color=RGBA(0.730, 1.000, 0.000, 1.000)", started);
		Assert.Contains(Shows("Button2_Hunger", 60), started);
		// Insomnia began 1795 s before the start, so a 6 s wait is expected to end it: the tint
		// returns to white and InsomniaActive is cleared.
		string ended = game.Run("wait 6", "show Canvas/Interface/Button4_Sleepiness/Meter", "pref InsomniaActive");
		Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000)", ended);
		Assert.Contains("InsomniaActive = (none)", ended);
		// After the catch-up, hunger is expected to take 85 s to go from 60 to 58, and sleepiness
		// to take a further 5 s to show 99.
		Assert.Contains(Shows("Button2_Hunger", 58), game.Run("wait 85", Meter("Button2_Hunger")));
		Assert.Contains(Shows("Button4_Sleepiness", 99), game.Run("wait 5", Meter("Button4_Sleepiness")));
		Game resumed = Started(("SatietyActive", DateTime.Now.AddSeconds(-1795).ToString()));
		// With satiety started 1795 s back, hunger is expected at 99 after 52 s.
		Assert.Contains(Shows("Button2_Hunger", 99), resumed.Run("pause", "resume", "wait 52", Meter("Button2_Hunger")));
	}

	[Fact]
	public void LeavingTheDarkBedroomDuringInsomniaKeepsSleepinessFull()
	{
		// The potion with id 21 is eaten in the kitchen. The pet then sleeps in the dark bedroom
		// and leaves for the kitchen, and 91 s later sleepiness is expected to still be full.
		Game game = Started(("LastActiveRoomID", 2), ("Sleepiness", 60), ("BoughtFood", "21#1"));
		Eat(game);
		game.Run("send Canvas EnterBedroom", "send Canvas RegulateLight", "wait 1", "send Canvas EnterKitchen");
		Assert.Contains(Shows("Button4_Sleepiness", 100), game.Run("wait 91", Meter("Button4_Sleepiness")));
		NoExceptions(game);
	}

	[Fact]
	public void LevellingUpPaysCoinsShowsTheUnlockedFoodAndOpensItsShop()
	{
		Game game = Started(("AllForLevel", "10_0_600"), ("Kinta", 100));
		// 600 experience at level 10 of 600 is expected to reach level 11 with 0 of 1150 and to
		// pay +105, taking Kinta from 100 to 205. Pizza is expected as the only unlocked item.
		string eleven = game.Run("send Canvas UpdateExp 600", "wait 2", "pref AllForLevel", "pref Kinta", "show Canvas/NewLevelHolder",
			"show Canvas/NewLevelHolder/AnimationHolder/CoinsHolder/CoinsText", "show Canvas/NewLevelHolder/AnimationHolder/Items/Item1/Name", "show Canvas/NewLevelHolder/AnimationHolder/Items/Item2");
		Assert.Contains("sound: LevelUp", eleven);
		Assert.Contains("AllForLevel = \"11_0_1150\"", eleven);
		Assert.Contains("Kinta = 205", eleven);
		Assert.Contains("NewLevelHolder: active position=(0.00, 0.00, 0.00) animator(state=PopupLevelUpArrival)", eleven);
		Assert.Contains("text=\"+105\"", eleven);
		Assert.Contains("Item1/Name: active position=(0.00, 0.00, 0.00) text=\"Pizza\"", eleven);
		Assert.Contains("Item2: inactive", eleven);
		Assert.Contains("state=PopupLevelUpDeparting", game.Run("back", "show Canvas/NewLevelHolder"));

		// Reaching level 12 is expected to show a second unlocked item, Watermelon.
		string twelve = game.Run("send Canvas UpdateExp 1150", "wait 2", "show Canvas/NewLevelHolder/AnimationHolder/Items/Item2", "show Canvas/NewLevelHolder/AnimationHolder/Items/Item2/Name");
		Assert.Contains("Item2: active", twelve);
		Assert.Contains("text=\"Watermelon\"", twelve);
		// OpenUnlockedItem 2 is expected to close the popup and open the Fruits list with Item4 no
		// longer locked.
		string opened = game.Run("send Canvas OpenUnlockedItem 2", "wait 0.3", "show Canvas/NewLevelHolder", "show Canvas/FoodShop/AnimationHolder/FoodList/Title", "show Canvas/FoodShop/AnimationHolder/FoodList/Items/Item4/Lock");
		Assert.Contains("NewLevelHolder: inactive", opened);
		Assert.Contains("Title: active position=(0.00, 0.00, 0.00) text=\"Fruits\"", opened);
		Assert.Contains("Item4/Lock: inactive", opened);
		NoExceptions(game);
	}

	[Fact]
	public void ALevelUpOverSettingsOrGetCoinsClosesByTheBackKeyOrTheBannerAndThenTheExitQuestionComes()
	{
		(string, object)[] save = { ("LastActiveRoomID", 4), ("Sleepiness", 50), ("AllForLevel", "2_198_200") };
		// At 198 of 200 experience, sleeping in the dark bedroom is expected to level up within
		// the 7 s wait while Settings or GetCoins is open. Two backs are then expected to close
		// the level-up and that screen, and a third to bring the exit question.
		foreach (string open in new[] { "send Canvas OpenSettings 1", "send Canvas OpenGetCoins" })
		{
			string[] levelUpOverScreen = { "send Canvas RegulateLight", open, "wait 7" };
			Game game = Started(save), banner = Started(save);
			Assert.Contains("sound: LevelUp", game.Run(levelUpOverScreen));
			Assert.Contains("ShowExitInterstitial(7)", game.Run("back", "back", "back"));
			banner.Run(levelUpOverScreen);
			// A banner click is expected to leave only two backs before the exit question.
			banner.Run("send Canvas/Banner BannerClicked");
			Assert.Contains("ShowExitInterstitial(7)", banner.Run("back", "back"));
			NoExceptions(game);
			NoExceptions(banner);
		}
	}

	[Fact]
	public void SettingsToggleSoundMusicAndNotificationsRenameThePetAndPageTheGestures()
	{
		Game game = Started();
		game.Run("send Canvas OpenSettings 1");
		// All three toggles are switched off. With sound off, no sound line is expected, even for
		// the clicks.
		string off = game.Run("send Canvas Settings_SoundOnOff", "send Canvas Settings_MusicInMiniGames", "send Canvas Settings_NotificationsOnOff", "pref SoundOn", "pref MusicOn", "pref AllowNotif");
		Assert.DoesNotContain("sound:", off);
		Assert.Contains("SoundOn = 0", off);
		Assert.Contains("MusicOn = 0", off);
		Assert.Contains("AllowNotif = 0", off);
		// Switching sound back on is expected to play the click and show the check mark.
		string on = game.Run("send Canvas Settings_SoundOnOff", "show Canvas/Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check");
		Assert.Contains("sound: ButtonClick4", on);
		Assert.Contains("Check: active position=(0.00, 0.00, 0.00) image(sprite", on);

		// The keyboard is expected to open holding the current name, Beagle, and the typed name is
		// expected to be saved and shown.
		string named = game.Run("send Canvas Settings_ChangePetName", "type Pingu", "pref PetName", "show Canvas/Settings/AnimationHolder/PopupBg/FieldName/NameText");
		Assert.Contains("keyboard: open \"Beagle\"", named);
		Assert.Contains("PetName = \"Pingu\"", named);
		Assert.Contains("text=\"Pingu\"", named);

		string holders = "Canvas/PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/";
		// Paging forward once is expected to show BiteHolder; paging back twice is expected to
		// land on NeckHolder entering from the right.
		game.Run("send Canvas Settings_OpenGesturesTutorial", "send Canvas Settings_NextGesturesTutorial 1", "wait 0.6");
		Assert.Contains("BiteHolder: active", game.Run("show " + holders + "BiteHolder"));
		string pages = game.Run("send Canvas Settings_NextGesturesTutorial -1", "wait 0.6", "send Canvas Settings_NextGesturesTutorial -1", "wait 0.6", "show " + holders + "NeckHolder", "show " + holders + "CuddleHolder");
		Assert.Contains("NeckHolder: active position=(0.00, 0.00, 0.00) animator(state=TutorialGestureFromRight)", pages);
		Assert.Contains("CuddleHolder: inactive", pages);
		// Each back is expected to close one layer: first the gestures popup, then Settings, and
		// the third brings the exit question.
		Assert.Contains("PopUpTutorialGestures: active position=(0.00, 0.00, 0.00) animator(state=PopupDeparting)", game.Run("back", "show Canvas/PopUpTutorialGestures"));
		Assert.Contains("Settings: active position=(0.00, 0.00, 0.00) animator(state=SettingsDeparting)", game.Run("back", "show Canvas/Settings"));
		Assert.Contains("ShowExitInterstitial(7)", game.Run("back"));
		NoExceptions(game);
	}

	[Fact]
	public void TheFirstRunTutorialGoesByTheFingerFromTheKitchenToTheLevelUp()
	{
		// No prefs are given, so the game starts with a fresh save and runs the first-run
		// tutorial. Its numbered steps are printed and matched as the test goes through them.
		Game game = new Game();
		Assert.Contains("1 - Initial screen, show kitchen button", game.Run("wait 5"));
		Assert.Contains("sprite=FoodApple", game.Run("send Canvas EnterKitchen", "show 2_Kitchen/FoodSlot1/Food"));
		string eaten = Eat(game) + game.Run("wait 3.5", Meter("Button2_Hunger"), "show 2_Kitchen/FoodSlot1/Food");
		Assert.Contains("3 - Apple eaten", eaten);
		Assert.Contains("4 - Kitchen complete, show bedroom button", eaten);
		Assert.Contains("text=\"100%\"", eaten);
		Assert.Contains("FoodSlot1/Food: inactive", eaten);
		Assert.Contains("5 - Bedroom opened", game.Run("send Canvas EnterBedroom", "wait 1"));
		string slept = game.Run("send Canvas RegulateLight", "wait 7.5");
		Assert.Contains("sound: PetSnoring", slept);
		Assert.Contains("7 - sleepiness to 100%", slept);
		Assert.Contains("9 - Bedroom complete, show fitness button", game.Run("tap 4_Bedroom/Lamp", "wait 4"));
		Assert.Contains("10 - Fitness opened, hand pointing to weights", game.Run("send Canvas EnterFitness", "wait 1"));
		Assert.Contains("11 - Weights done, hand pointing to threadmill", game.Run("tap 3_Fitness/WeightsHolder/Weights", "wait 5"));
		string run = game.Run("tap 3_Fitness/Threadmill_back", "wait 5", "tap 3_Fitness/Threadmill_back", "wait 5", "tap 3_Fitness/Threadmill_back", "wait 5");
		Assert.Contains("13 - Threadmill level 1 done", run);
		Assert.Contains("15 - Threadmill level 2 done", run);
		Assert.Contains("18 - Fitness complete, showing living room button", run);
		Assert.Contains("19 - Living Room opened, hand pointing on beagle", game.Run("send Canvas EnterLivingRoom", "wait 1"));
		Assert.Contains("keyboard: open \"\"", game.Run("press Pet", "drag 560 600", "release 560 600", "wait 4"));
		// Typing the name ends the tutorial with TutFinished 1 and AllForLevel 2_0_200, the same
		// values Saves writes for a game past the tutorial.
		string done = game.Run("type Pingu", "wait 3", "pref TutFinished", "pref AllForLevel", "pref PetName", "show Canvas/NewLevelHolder", "show Canvas/ButtonShop");
		Assert.Contains("24 - tutorial completed, leveling up", done);
		Assert.Contains("TutFinished = 1", done);
		Assert.Contains("AllForLevel = \"2_0_200\"", done);
		Assert.Contains("PetName = \"Pingu\"", done);
		Assert.Contains("NewLevelHolder: active", done);
		Assert.Contains("ButtonShop: active", done);
		NoExceptions(game);
	}

	[Fact]
	public void TheBackKeyClosesEachScreenItNames()
	{
		Game game = Started(("Kinta", 10));
		(string open, string check, string closed)[] screens =
		{
			("send Canvas OpenShopCategories", "show Canvas/ShopCategories/AnimationHolder", "AnimationHolder: inactive"),
			("send Canvas OpenSettings 1", "show Canvas/Settings", "state=SettingsDeparting"),
			("tap 1_LivingRoom/Console", "show Canvas/GameRoom", "GameRoom: inactive"),
			("send Canvas OpenGetCoins", "show Canvas/GetCoins", "GetCoins: inactive"),
			("send Canvas OpenFoodShop", "show Canvas/FoodShop/AnimationHolder", "AnimationHolder: inactive"),
			("send Canvas OpenMakeYourOwnFoodInstant", "show Canvas/FoodShop/AnimationHolder", "AnimationHolder: inactive"),
			("send Canvas OpenGrowFoodInstant", "show Canvas/FoodShop/AnimationHolder", "AnimationHolder: inactive"),
			("send Canvas OpenLivingRoomShop", "show Canvas/LivingRoomShop", "LivingRoomShop: inactive"),
			("send Canvas OpenKitchenShop", "show Canvas/KitchenShop", "KitchenShop: inactive"),
			("send Canvas OpenFitnessShop", "show Canvas/FitnessShop", "FitnessShop: inactive"),
			("send Canvas OpenBedroomShop", "show Canvas/BedroomShop", "BedroomShop: inactive"),
			("send Canvas OpenWardrobe", "show Canvas/WardrobeShop", "WardrobeShop: inactive"),
			("send Canvas OpenParrotShop", "show Canvas/ParrotShop", "ParrotShop: inactive"),
			("send Canvas OpenRecordingRoom", "show Canvas/RecordingRoom", "RecordingRoom: inactive"),
			("send Canvas UpdateExp 200", "show Canvas/NewLevelHolder", "state=PopupLevelUpDeparting"),
		};
		// Each screen is opened, given 1.5 s, closed with one back, and checked. No exit question
		// may appear while a screen is open.
		foreach (var screen in screens)
		{
			string closed = game.Run(screen.open, "wait 1.5", "back", "wait 0.5", screen.check);
			Assert.Contains(screen.closed, closed);
			Assert.DoesNotContain("ShowExitInterstitial", closed);
		}
		// With every screen closed, one more back is expected to bring the exit question.
		Assert.Contains("ShowExitInterstitial(7)", game.Run("back"));
		Assert.Contains("Pet: active position=(61.00, -2.00, 0.00)", game.Run("show Pet"));
		NoExceptions(game);
	}

	[Fact]
	public void TheBannerClosesEveryStackedScreenBeforeOpeningItsOwn()
	{
		// After the 10 s wait, a banner click is expected to close both open screens,
		// ShopCategories and Settings, and to open MakeYourOwnFood.
		Game game = Started(("RADSForever", 1));
		game.Run("wait 10", "send Canvas OpenShopCategories", "send Canvas OpenSettings 1");
		string made = game.Run("send Canvas/Banner BannerClicked", "show Canvas/ShopCategories/AnimationHolder", "show Canvas/Settings", "show Canvas/FoodShop/AnimationHolder/MakeYourOwnFood");
		Assert.Contains("ShopCategories/AnimationHolder: inactive", made);
		Assert.Contains("state=SettingsDeparting", made);
		Assert.Contains("MakeYourOwnFood: active", made);
		game.Run("wait 5", "send Canvas OpenGetCoins");
		// A second click, 5 s later with GetCoins open, is expected to close GetCoins and
		// MakeYourOwnFood and to open GrowFood instead.
		string grow = game.Run("send Canvas/Banner BannerClicked", "show Canvas/GetCoins", "show Canvas/FoodShop/AnimationHolder/MakeYourOwnFood", "show Canvas/FoodShop/AnimationHolder/GrowFood");
		Assert.Contains("GetCoins: inactive", grow);
		Assert.Contains("MakeYourOwnFood: inactive", grow);
		Assert.Contains("GrowFood: active", grow);
		Assert.Contains("Pet: active position=(0.00, -2.00, 0.00)", game.Run("wait 0.5", "back", "show Pet"));
		NoExceptions(game);
	}

	[Fact]
	public void TheDressingAnimationBlocksTheCanvasUntilItEnds()
	{
		Game game = Started();
		// Stepping to the next item in wardrobe category 15 is expected to play Dressing and to
		// turn on both the canvas blocker and the camera's gesture blocker.
		string dressing = game.Run("send Canvas OpenWardrobe", "send Canvas OpenItemCategory 15", "send Canvas NextInCategory 1", "show Pet", "show Canvas/SpecialAnimationsBlocker", "show \"Main Camera/GestureBlocker\"");
		Assert.Contains("state=Dressing", dressing);
		Assert.Contains("SpecialAnimationsBlocker: active", dressing);
		Assert.Contains("GestureBlocker: active", dressing);
		// After 1.2 s the pet is expected back in IdleShop with both blockers off.
		string dressed = game.Run("wait 1.2", "show Pet", "show Canvas/SpecialAnimationsBlocker", "show \"Main Camera/GestureBlocker\"");
		Assert.Contains("state=IdleShop", dressed);
		Assert.Contains("SpecialAnimationsBlocker: inactive", dressed);
		Assert.Contains("GestureBlocker: inactive", dressed);
		NoExceptions(game);
	}
}

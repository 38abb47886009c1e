// The room, wardrobe and parrot shop: browsing, buying, equipping, the new-item badges, the level-up slots
// and a purchase coming back after a restart, driven through the shop buttons as a player taps them.
using System.Linq;
using Xunit;

/// <summary>
/// Shows and NoExceptions are internal so that RewardsAdsTests can share them. Every test builds
/// its own Game, so no state carries over from one test to another.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Both prefixes end in "/" so that child names can be appended directly.
	/// </summary>
	private const string Panel = "Canvas/LivingRoomShop/BottomInterface/";
	private const string ParrotPanel = "Canvas/ParrotShop/BottomInterface/";

	// A player past the tutorial at level 2 with 5000 coins (or as the extra keys say), in MainScene.
	private static Game Start(params (string, object)[] keys)
	{
		// The extra keys come after the 5000 Kinta. The too-few-coins test passes ("Kinta", 100)
		// and sees 100, so the later key is the one that counts.
		Game game = new Game(prefs: Saves.AfterTutorial(new[] { ("Kinta", (object)5000) }.Concat(keys).ToArray()));
		game.Run("wait 2.5");
		return game;
	}

	private static string Open(Game game, string shop, params string[] commands)
	{
		// The shop categories must open before a shop can. For example, "LivingRoomShop" becomes
		// VariablesManager.OpenLivingRoomShop. The output returned covers the whole run, including
		// the extra commands.
		return game.Run(new[] { "send Canvas VariablesManager.OpenShopCategories", "send Canvas VariablesManager.Open" + shop }.Concat(commands).ToArray());
	}

	internal static void Shows(string output, params string[] parts)
	{
		// Each part only has to appear somewhere in the output, in any order. A part can match any
		// shown line, so distinct text is needed where two lines look alike.
		foreach (string part in parts)
			Assert.Contains(part, output);
	}

	internal static void NoExceptions(Game game)
	{
		// This scans every line since the game started, not only the output of the last Run.
		Assert.DoesNotContain(game.Lines, line => line.StartsWith("exception:"));
	}

	[Fact]
	public void BrowsingAChairWrapsAroundBothWaysAndClosingPutsTheChosenChairBack()
	{
		Game game = Start();
		// Category 0 opens on Wooden Chair, which is owned and chosen, so the selection ON image
		// is shown.
		string first = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "show " + Panel + "ItemName",
			"show " + Panel + "ButtonBuy/BgImageSelection/ON");
		Shows(first,
			"ItemName: active position=(0.00, 0.00, 0.00) text=\"Wooden Chair\"",
			"BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite");

		// Going back from the first chair wraps to the last one, Royal Throne. It is locked at
		// level 8 with a price of 3500, and the room previews it.
		string back = game.Run("send Canvas RoomsAndWardrobe.NextInCategory 0", "show " + Panel + "ItemName", "show 1_LivingRoom/Chair",
			"show " + Panel + "ButtonBuy/BgImageLocked", "show " + Panel + "ButtonBuy/BgImageLocked/Price", "show " + Panel + "ButtonBuy/BgImageLocked/RequiredLevel");
		Shows(back,
			"text=\"Royal Throne\"",
			"sprite=ChairThrone",
			"BgImageLocked: active",
			"Price: active position=(0.00, 0.00, 0.00) text=\"3500\"",
			"RequiredLevel: active position=(0.00, 0.00, 0.00) text=\"8\"");

		// Going forward from the throne wraps to Wooden Chair. The next step shows the 400-coin
		// chair, which the room previews as ChairRed. Closing the shop puts the chosen Wooden
		// Chair back.
		string forward = game.Run("send Canvas RoomsAndWardrobe.NextInCategory 1", "show " + Panel + "ItemName",
			"send Canvas RoomsAndWardrobe.NextInCategory 1", "show " + Panel + "ItemName", "show " + Panel + "ButtonBuy/BgImageButtonBuy/Price",
			"show 1_LivingRoom/Chair", "send Canvas VariablesManager.CloseLivingRoomShop", "show 1_LivingRoom/Chair");
		Shows(forward,
			"text=\"Wooden Chair\"",
			"Price: active position=(0.00, 0.00, 0.00) text=\"400\"");
		// EndsWith checks that the last show, which comes after closing, is the wooden chair.
		Assert.EndsWith("1_LivingRoom/Chair: active position=(0.00, 0.00, 0.00) sprite=ChairWooden", forward);
		// The trailing newline ties the match to a line before the last one, that is, the preview
		// before closing.
		Assert.Contains("sprite=ChairRed\n", forward);
		NoExceptions(game);
	}

	[Fact]
	public void BuyingWithEnoughCoinsTakesThePriceAndSavesThePurchaseAndTheChoice()
	{
		Game game = Start();
		// Buying the 400-coin chair at index 1 leaves 5000 - 400 = 4600. "CH#1" is added to the
		// owned list and AI_LRCH becomes 1, which makes it the chosen chair.
		string bought = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "show " + Panel + "ButtonBuy/BgImageSelection/ON", "pref Kinta", "pref AI_LRCH", "pref LivingRoomItems");
		Shows(bought,
			"sound: DrinkPotion",
			"BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite",
			"Kinta = 4600",
			"AI_LRCH = 1",
			"LivingRoomItems = \"CH#0_CA#0_WA#0_WP#0_WP#1_WP#2_WP#3_TV#0_CH#1\"");
		// After closing, the room keeps the red chair because it was bought and chosen.
		Assert.Contains("sprite=ChairRed", game.Run("send Canvas VariablesManager.CloseLivingRoomShop", "show 1_LivingRoom/Chair"));
		NoExceptions(game);
	}

	[Fact]
	public void BuyingWithTooFewCoinsOpensGetCoinsAndBuysNothing()
	{
		Game game = Start(("Kinta", 100));
		// 100 coins are fewer than the 400 price, so Get Coins opens and the coins, the choice and
		// the owned list all stay as they were.
		string refused = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "show Canvas/GetCoins", "pref Kinta", "pref AI_LRCH", "pref LivingRoomItems");
		Shows(refused,
			"Canvas/GetCoins: active",
			"Kinta = 100",
			"AI_LRCH = (none)",
			"LivingRoomItems = \"CH#0_CA#0_WA#0_WP#0_WP#1_WP#2_WP#3_TV#0\"");
		NoExceptions(game);
	}

	[Fact]
	public void LockedItemAsksFirstAndIsThenBoughtAtPricePlusFee()
	{
		Game game = Start();
		// Two steps back from Wooden Chair reach the item before the throne. It is above the
		// player's level, so the first press only opens the popup, showing level 4 and 3900, and
		// no coins are taken.
		string popup = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 0",
			"send Canvas RoomsAndWardrobe.NextInCategory 0", "send Canvas RoomsAndWardrobe.BuyCategoryItem", "tree " + Panel + "BuyLockedItemPopup 5", "pref Kinta");
		Shows(popup,
			"BuyLockedItemPopup: active",
			"TextBG/Level: active position=(0.00, 0.00, 0.00) text=\"4\"",
			"ButtonBuy/Price: active position=(0.00, 0.00, 0.00) text=\"3900\"",
			"Kinta = 5000");

		// A second press while the popup is up buys the item: 5000 - 3900 = 1100, and "CH#2" is
		// added. The popup leaves through its departing state, and TurnOffLockedItemPopup hides
		// it.
		string bought = game.Run("send Canvas RoomsAndWardrobe.BuyCategoryItem", "show " + Panel + "BuyLockedItemPopup", "pref Kinta", "pref LivingRoomItems",
			"send Canvas RoomsAndWardrobe.TurnOffLockedItemPopup", "show " + Panel + "BuyLockedItemPopup");
		Shows(bought,
			"BuyLockedItemPopup: active position=(0.00, 0.00, 0.00) animator(state=PopupDeparting)",
			"Kinta = 1100",
			"_TV#0_CH#2\"",
			"BuyLockedItemPopup: inactive");
		NoExceptions(game);
	}

	[Fact]
	public void OwnedHatIsPutOnAndTakenOffAndTheCoveredEarsGoWithIt()
	{
		// The save already owns hat 1 (HE#1), so pressing buy on it only puts it on.
		Game game = Start(("WardrobeItems", "SK#0_EY#0_HE#1"));
		// Wearing the hat costs nothing (Kinta stays 5000) and AI_WAHE becomes 1. In the recording
		// room, listening then shows Talking=3. The second OpenRecordingRoom comes after the show.
		string on = Open(game, "Wardrobe", "send Canvas RoomsAndWardrobe.OpenItemCategory 18", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "show Pet/Head/HeadWinterHat", "show Canvas/WardrobeShop/BottomInterface/ButtonBuy/BgImageSelection/ON",
			"pref AI_WAHE", "pref Kinta", "send Canvas VariablesManager.CloseWardrobeShop",
			"send Canvas VariablesManager.OpenRecordingRoom", "native RecordingRoom StartedListening", "show Pet", "send Canvas VariablesManager.OpenRecordingRoom");
		Shows(on,
			"HeadWinterHat: active",
			"BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite",
			"AI_WAHE = 1",
			"Kinta = 5000",
			"Talking=3");

		// The category reopens on the worn hat, and pressing buy again takes it off. AI_WAHE
		// becomes -1, the OFF image shows, and listening reports Talking=1.
		string off = Open(game, "Wardrobe", "send Canvas RoomsAndWardrobe.OpenItemCategory 18", "send Canvas RoomsAndWardrobe.BuyCategoryItem",
			"show Pet/Head/HeadWinterHat", "show Canvas/WardrobeShop/BottomInterface/ButtonBuy/BgImageSelection/OFF", "pref AI_WAHE",
			"send Canvas VariablesManager.CloseWardrobeShop", "send Canvas VariablesManager.OpenRecordingRoom", "native RecordingRoom StartedListening", "show Pet");
		Shows(off,
			"HeadWinterHat: inactive",
			"BgImageSelection/OFF: active position=(0.00, 0.00, 0.00) image(sprite",
			"AI_WAHE = -1",
			"Talking=1");
		NoExceptions(game);
	}

	[Fact]
	public void BadgesCountTheUnlockedItemsNotYetSeenAndBrowsingClearsThem()
	{
		Game game = Start();
		// The counts come from a level-2 save. The chair badge is read while its shop is closed,
		// hence "parent hidden". The carpet badge is hidden. The last send closes the categories
		// again.
		string before = game.Run("send Canvas VariablesManager.OpenShopCategories", "show Canvas/ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText",
			"show Canvas/ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle/NewItemsText", "show Canvas/ShopCategories/AnimationHolder/ButtonParrot/RedCircle/NewItemsText",
			"show Canvas/ShopCategories/AnimationHolder/ButtonKitchen/RedCircle/NewItemsText", "show Canvas/ShopCategories/AnimationHolder/ButtonFitness/RedCircle/NewItemsText",
			"show Canvas/ShopCategories/AnimationHolder/ButtonBedroom/RedCircle/NewItemsText", "show Canvas/LivingRoomShop/NewItemsChair/NewItemsText",
			"show Canvas/LivingRoomShop/NewItemsCarpet", "send Canvas VariablesManager.OpenShopCategories");
		Shows(before,
			"ButtonLivingRoom/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"5\"",
			"ButtonWardrobe/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"5\"",
			"ButtonParrot/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"2\"",
			"ButtonKitchen/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"",
			"ButtonFitness/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"",
			"ButtonBedroom/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"",
			"NewItemsChair/NewItemsText: active (parent hidden) position=(0.00, 0.00, 0.00) text=\"1\"",
			"NewItemsCarpet: inactive");

		// Browsing two chairs forward marks the new one as seen. The living-room count drops from
		// 5 to 4, and the chair badge disappears.
		string after = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.NextInCategory 1", "send Canvas VariablesManager.CloseLivingRoomShop", "send Canvas VariablesManager.OpenShopCategories",
			"show Canvas/ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText", "show Canvas/LivingRoomShop/NewItemsChair", "pref LRCH_Seen");
		// LRCH_Seen is saved with its first two of four entries set to 1.
		Shows(after,
			"ButtonLivingRoom/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"",
			"NewItemsChair: inactive",
			"LRCH_Seen = \"1#1#0#0\"");
		NoExceptions(game);
	}

	[Fact]
	public void ParrotBoughtWithCoinsPerchesInTheRoom()
	{
		Game game = Start();
		// The first parrot costs 500 coins (5000 to 4500) and is saved as parrot 0 and chosen.
		// After the purchase, DisableButtonIfBought makes the buy button non-interactable.
		string bought = Open(game, "ParrotShop", "show " + ParrotPanel + "ItemName", "send Canvas RoomsAndWardrobe.BuyParrot", "tree ActiveParrot",
			"pref Parrots", "pref AI_PARR", "pref Kinta", "send Canvas RoomsAndWardrobe.DisableButtonIfBought " + ParrotPanel + "ButtonBuy",
			"show " + ParrotPanel + "ButtonBuy", "send Canvas VariablesManager.CloseParrotShop", "show ActiveParrot", "show ParrotStand");
		// After the shop closes, the parrot sits at (-3, 1) above its stand at (-3, -1).
		Shows(bought,
			"text=\"Green Parrot\"",
			"ActiveParrot/ParrotGreen(Clone)/Child0: active position=(0.00, 0.00, 0.00) animator(state=ParrotIdleGame)",
			"Parrots = \"0\"",
			"AI_PARR = 0",
			"Kinta = 4500",
			"button(not interactable)",
			"ActiveParrot: active position=(-3.00, 1.00, 0.00)",
			"ParrotStand: active position=(-3.00, -1.00, 0.00)");
		NoExceptions(game);
	}

	[Fact]
	public void InAppParrotStaysUnboughtWhenBillingAnswersUnpaid()
	{
		Game game = Start();
		// Two steps forward reach the store-priced parrot. Billing answers "not paid", so its
		// in-app button stays, no parrot appears, and neither Parrots nor the coins change.
		string store = Open(game, "ParrotShop", "send Canvas RoomsAndWardrobe.NextInCategory_Parrots 1", "send Canvas RoomsAndWardrobe.NextInCategory_Parrots 1",
			"show " + ParrotPanel + "ItemName", "show " + ParrotPanel + "ButtonBuy/BgImageButtonBuyInapp/Price", "send Canvas RoomsAndWardrobe.BuyParrot", "frames 2",
			"show Canvas/PopUps/PopUpNoInapp", "show " + ParrotPanel + "ButtonBuy/BgImageButtonBuyInapp", "show ActiveParrot", "pref Parrots", "pref PARRForever", "pref Kinta");
		Shows(store,
			"text=\"Colorful Parrot\"",
			"BgImageButtonBuyInapp/Price: active position=(0.00, 0.00, 0.00) text=\"$1.99\"",
			"billing: pay 5 colorful_parrot -> not paid",
			"PopUpNoInapp: active",
			"BgImageButtonBuyInapp: active",
			"ActiveParrot: inactive",
			"Parrots = (none)",
			"PARRForever = (none)",
			"Kinta = 5000");

		// One more step reaches a locked parrot, which shows only the locked image.
		string locked = game.Run("send Canvas RoomsAndWardrobe.NextInCategory_Parrots 1", "show " + ParrotPanel + "ButtonBuy/BgImageButtonBuyInapp",
			"show " + ParrotPanel + "ButtonBuy/BgImageLocked");
		Shows(locked,
			"BgImageButtonBuyInapp: inactive",
			"BgImageLocked: active");
		NoExceptions(game);
	}

	[Fact]
	public void LevelUpFillsThreeSlotsWithTheItemsOfTheNewLevelAndASlotOpensTheShopThere()
	{
		// The first field of AllForLevel is the level (StartTests shows "3_40_250" as level 3), so
		// this save is at level 2.
		Game game = Start(("AllForLevel", "2_190_200"));
		// The single 400-coin chair purchase moves the save to level 3. After 2 s, the three slots
		// list that level's carpet, painting and fridge.
		string levelUp = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "wait 2", "tree Canvas/NewLevelHolder/AnimationHolder/Items 2", "pref AllForLevel");
		Shows(levelUp,
			"AllForLevel = \"3_70_350\"",
			"Item1/Icon: active position=(-139.20, 3.00, 0.00) image(sprite=IconCarpet",
			"Item1/Name: active position=(0.00, 0.00, 0.00) text=\"Striped Rug\"",
			"Item2/Icon: active position=(-139.20, 3.00, 0.00) image(sprite=IconPicture",
			"Item2/Name: active position=(0.00, 0.00, 0.00) text=\"Iceberg Painting\"",
			"Item3/Icon: active position=(-139.20, 3.00, 0.00) image(sprite=IconFridge",
			"Item3/Name: active position=(0.00, 0.00, 0.00) text=\"Retro Fridge\"");

		// Slot 3 closes the level popup and opens the kitchen shop on Retro Fridge, previewed in
		// the kitchen. The living room keeps its red chair.
		string opened = game.Run("send Canvas VariablesManager.OpenUnlockedItem 3", "wait 0.5", "show Canvas/NewLevelHolder", "show Canvas/KitchenShop",
			"show Canvas/KitchenShop/BottomInterface/ItemName", "show 2_Kitchen/Fridge", "show 1_LivingRoom/Chair");
		Shows(opened,
			"NewLevelHolder: inactive",
			"Canvas/KitchenShop: active",
			"text=\"Retro Fridge\"",
			"sprite=FridgeRetro",
			"sprite=ChairRed");
		NoExceptions(game);
	}

	[Fact]
	public void FreshSaveWearsNothingAndPurchasesComeBackAfterARestart()
	{
		Game first = Start();
		string fresh = first.Run("show Pet/Body", "tree Pet/Head", "show ActiveParrot");
		// A fresh save has the classic skin with no decal and all blend values at zero.
		Assert.Contains("Pet/Body: active position=(0.00, -2.00, 0.00) material(main=SkinClassic decal=none tiling=(0.00, 0.00)) blend=0,0,0,0,0", fresh);
		// The head has no children and no parrot is shown.
		Assert.EndsWith("Pet/Head: active position=(0.00, -2.00, 0.00)\nActiveParrot: inactive position=(0.00, 0.00, 0.00)", fresh);
		// Three purchases are made: the red chair, the first item of wardrobe category 17 and the
		// first parrot. "quit" then saves them.
		Open(first, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "send Canvas VariablesManager.CloseLivingRoomShop");
		Open(first, "Wardrobe", "send Canvas RoomsAndWardrobe.OpenItemCategory 17", "send Canvas RoomsAndWardrobe.BuyCategoryItem",
			"send Canvas VariablesManager.CloseWardrobeShop");
		Open(first, "ParrotShop", "send Canvas RoomsAndWardrobe.BuyParrot", "send Canvas VariablesManager.CloseParrotShop");
		first.Run("quit");
		NoExceptions(first);

		Game second = new Game(prefs: first.Prefs);
		// The restart from that save brings back the chair, a shirt decal at blend 100 and the
		// perched green parrot.
		string restored = second.Run("wait 2.5", "show 1_LivingRoom/Chair", "show Pet/Body", "show ActiveParrot", "tree ActiveParrot 1");
		Shows(restored,
			"1_LivingRoom/Chair: active position=(0.00, 0.00, 0.00) sprite=ChairRed",
			"material(main=SkinClassic decal=ClothesRedShirt tiling=(0.00, 0.00)) blend=100,0,0,0,0",
			"ActiveParrot: active position=(-3.00, 1.00, 0.00)",
			"ActiveParrot/ParrotGreen(Clone): active");

		// The seen state also survives, so the badge still reads 4. Category 0 now opens on the
		// chosen Red Armchair rather than on Wooden Chair.
		string shop = Open(second, "LivingRoomShop", "show Canvas/ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText",
			"send Canvas RoomsAndWardrobe.OpenItemCategory 0", "show " + Panel + "ItemName", "show " + Panel + "ButtonBuy/BgImageSelection/ON");
		Shows(shop,
			"NewItemsText: active (parent hidden) position=(0.00, 0.00, 0.00) text=\"4\"",
			"text=\"Red Armchair\"",
			"BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite");
		NoExceptions(second);
	}
}

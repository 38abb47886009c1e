// The room, wardrobe and parrot shop: browsing, buying, equipping, the new-item badges, the level-up slots
// and a purchase coming back after a restart, driven through the shop buttons as a player taps them.
using System.Linq;
using Xunit;

public class ShopTests
{
	private const string Panel = "Canvas/LivingRoomShop/BottomInterface/";
	private const string ParrotPanel = "Canvas/ParrotShop/BottomInterface/";

	// A player past the tutorial at level 2 with 5000 coins (or as the extra keys say), in MainScene.
	private static Game Start(params (string, object)[] keys)
	{
		Game game = new Game(prefs: Saves.AfterTutorial(new[] { ("Kinta", (object)5000) }.Concat(keys).ToArray()));
		game.Run("wait 2.5");
		return game;
	}

	private static string Open(Game game, string shop, params string[] commands)
	{
		return game.Run(new[] { "send Canvas VariablesManager.OpenShopCategories", "send Canvas VariablesManager.Open" + shop }.Concat(commands).ToArray());
	}

	private static void NoExceptions(Game game)
	{
		Assert.DoesNotContain(game.Lines, line => line.StartsWith("exception:"));
	}

	[Fact]
	public void BrowsingAChairWrapsAroundBothWaysAndClosingPutsTheChosenChairBack()
	{
		Game game = Start();
		string first = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "show " + Panel + "ItemName",
			"show " + Panel + "ButtonBuy/BgImageSelection/ON");
		Assert.Contains("ItemName: active position=(0.00, 0.00, 0.00) text=\"Wooden Chair\"", first);
		Assert.Contains("BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite", first);

		string back = game.Run("send Canvas RoomsAndWardrobe.NextInCategory 0", "show " + Panel + "ItemName", "show 1_LivingRoom/Chair",
			"show " + Panel + "ButtonBuy/BgImageLocked", "show " + Panel + "ButtonBuy/BgImageLocked/Price", "show " + Panel + "ButtonBuy/BgImageLocked/RequiredLevel");
		Assert.Contains("text=\"Royal Throne\"", back);
		Assert.Contains("sprite=ChairThrone", back);
		Assert.Contains("BgImageLocked: active", back);
		Assert.Contains("Price: active position=(0.00, 0.00, 0.00) text=\"3500\"", back);
		Assert.Contains("RequiredLevel: active position=(0.00, 0.00, 0.00) text=\"8\"", back);

		string forward = game.Run("send Canvas RoomsAndWardrobe.NextInCategory 1", "show " + Panel + "ItemName",
			"send Canvas RoomsAndWardrobe.NextInCategory 1", "show " + Panel + "ItemName", "show " + Panel + "ButtonBuy/BgImageButtonBuy/Price",
			"show 1_LivingRoom/Chair", "send Canvas VariablesManager.CloseLivingRoomShop", "show 1_LivingRoom/Chair");
		Assert.Contains("text=\"Wooden Chair\"", forward);
		Assert.Contains("Price: active position=(0.00, 0.00, 0.00) text=\"400\"", forward);
		Assert.EndsWith("1_LivingRoom/Chair: active position=(0.00, 0.00, 0.00) sprite=ChairWooden", forward);
		Assert.Contains("sprite=ChairRed\n", forward);
		NoExceptions(game);
	}

	[Fact]
	public void BuyingWithEnoughCoinsTakesThePriceAndSavesThePurchaseAndTheChoice()
	{
		Game game = Start();
		string bought = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "show " + Panel + "ButtonBuy/BgImageSelection/ON", "pref Kinta", "pref AI_LRCH", "pref LivingRoomItems");
		Assert.Contains("sound: DrinkPotion", bought);
		Assert.Contains("BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite", bought);
		Assert.Contains("Kinta = 4600", bought);
		Assert.Contains("AI_LRCH = 1", bought);
		Assert.Contains("LivingRoomItems = \"CH#0_CA#0_WA#0_WP#0_WP#1_WP#2_WP#3_TV#0_CH#1\"", bought);
		Assert.Contains("sprite=ChairRed", game.Run("send Canvas VariablesManager.CloseLivingRoomShop", "show 1_LivingRoom/Chair"));
		NoExceptions(game);
	}

	[Fact]
	public void BuyingWithTooFewCoinsOpensGetCoinsAndBuysNothing()
	{
		Game game = Start(("Kinta", 100));
		string refused = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "show Canvas/GetCoins", "pref Kinta", "pref AI_LRCH", "pref LivingRoomItems");
		Assert.Contains("Canvas/GetCoins: active", refused);
		Assert.Contains("Kinta = 100", refused);
		Assert.Contains("AI_LRCH = (none)", refused);
		Assert.Contains("LivingRoomItems = \"CH#0_CA#0_WA#0_WP#0_WP#1_WP#2_WP#3_TV#0\"", refused);
		NoExceptions(game);
	}

	[Fact]
	public void LockedItemAsksFirstAndIsThenBoughtAtPricePlusFee()
	{
		Game game = Start();
		string popup = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 0",
			"send Canvas RoomsAndWardrobe.NextInCategory 0", "send Canvas RoomsAndWardrobe.BuyCategoryItem", "tree " + Panel + "BuyLockedItemPopup 5", "pref Kinta");
		Assert.Contains("BuyLockedItemPopup: active", popup);
		Assert.Contains("TextBG/Level: active position=(0.00, 0.00, 0.00) text=\"4\"", popup);
		Assert.Contains("ButtonBuy/Price: active position=(0.00, 0.00, 0.00) text=\"3900\"", popup);
		Assert.Contains("Kinta = 5000", popup);

		string bought = game.Run("send Canvas RoomsAndWardrobe.BuyCategoryItem", "show " + Panel + "BuyLockedItemPopup", "pref Kinta", "pref LivingRoomItems",
			"send Canvas RoomsAndWardrobe.TurnOffLockedItemPopup", "show " + Panel + "BuyLockedItemPopup");
		Assert.Contains("BuyLockedItemPopup: active position=(0.00, 0.00, 0.00) animator(state=PopupDeparting)", bought);
		Assert.Contains("Kinta = 1100", bought);
		Assert.Contains("_TV#0_CH#2\"", bought);
		Assert.Contains("BuyLockedItemPopup: inactive", bought);
		NoExceptions(game);
	}

	[Fact]
	public void OwnedHatIsPutOnAndTakenOffAndTheCoveredEarsGoWithIt()
	{
		Game game = Start(("WardrobeItems", "SK#0_EY#0_HE#1"));
		string on = Open(game, "Wardrobe", "send Canvas RoomsAndWardrobe.OpenItemCategory 18", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "show Pet/Head/HeadWinterHat", "show Canvas/WardrobeShop/BottomInterface/ButtonBuy/BgImageSelection/ON",
			"pref AI_WAHE", "pref Kinta", "send Canvas VariablesManager.CloseWardrobeShop",
			"send Canvas VariablesManager.OpenRecordingRoom", "native RecordingRoom StartedListening", "show Pet", "send Canvas VariablesManager.OpenRecordingRoom");
		Assert.Contains("HeadWinterHat: active", on);
		Assert.Contains("BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite", on);
		Assert.Contains("AI_WAHE = 1", on);
		Assert.Contains("Kinta = 5000", on);
		Assert.Contains("Talking=3", on);

		string off = Open(game, "Wardrobe", "send Canvas RoomsAndWardrobe.OpenItemCategory 18", "send Canvas RoomsAndWardrobe.BuyCategoryItem",
			"show Pet/Head/HeadWinterHat", "show Canvas/WardrobeShop/BottomInterface/ButtonBuy/BgImageSelection/OFF", "pref AI_WAHE",
			"send Canvas VariablesManager.CloseWardrobeShop", "send Canvas VariablesManager.OpenRecordingRoom", "native RecordingRoom StartedListening", "show Pet");
		Assert.Contains("HeadWinterHat: inactive", off);
		Assert.Contains("BgImageSelection/OFF: active position=(0.00, 0.00, 0.00) image(sprite", off);
		Assert.Contains("AI_WAHE = -1", off);
		Assert.Contains("Talking=1", off);
		NoExceptions(game);
	}

	[Fact]
	public void BadgesCountTheUnlockedItemsNotYetSeenAndBrowsingClearsThem()
	{
		Game game = Start();
		string before = game.Run("send Canvas VariablesManager.OpenShopCategories", "show Canvas/ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText",
			"show Canvas/ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle/NewItemsText", "show Canvas/ShopCategories/AnimationHolder/ButtonParrot/RedCircle/NewItemsText",
			"show Canvas/ShopCategories/AnimationHolder/ButtonKitchen/RedCircle/NewItemsText", "show Canvas/ShopCategories/AnimationHolder/ButtonFitness/RedCircle/NewItemsText",
			"show Canvas/ShopCategories/AnimationHolder/ButtonBedroom/RedCircle/NewItemsText", "show Canvas/LivingRoomShop/NewItemsChair/NewItemsText",
			"show Canvas/LivingRoomShop/NewItemsCarpet", "send Canvas VariablesManager.OpenShopCategories");
		Assert.Contains("ButtonLivingRoom/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"5\"", before);
		Assert.Contains("ButtonWardrobe/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"5\"", before);
		Assert.Contains("ButtonParrot/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"2\"", before);
		Assert.Contains("ButtonKitchen/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"", before);
		Assert.Contains("ButtonFitness/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"", before);
		Assert.Contains("ButtonBedroom/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"", before);
		Assert.Contains("NewItemsChair/NewItemsText: active (parent hidden) position=(0.00, 0.00, 0.00) text=\"1\"", before);
		Assert.Contains("NewItemsCarpet: inactive", before);

		string after = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.NextInCategory 1", "send Canvas VariablesManager.CloseLivingRoomShop", "send Canvas VariablesManager.OpenShopCategories",
			"show Canvas/ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText", "show Canvas/LivingRoomShop/NewItemsChair", "pref LRCH_Seen");
		Assert.Contains("ButtonLivingRoom/RedCircle/NewItemsText: active position=(0.00, 0.00, 0.00) text=\"4\"", after);
		Assert.Contains("NewItemsChair: inactive", after);
		Assert.Contains("LRCH_Seen = \"1#1#0#0\"", after);
		NoExceptions(game);
	}

	[Fact]
	public void ParrotBoughtWithCoinsPerchesInTheRoom()
	{
		Game game = Start();
		string bought = Open(game, "ParrotShop", "show " + ParrotPanel + "ItemName", "send Canvas RoomsAndWardrobe.BuyParrot", "tree ActiveParrot",
			"pref Parrots", "pref AI_PARR", "pref Kinta", "send Canvas RoomsAndWardrobe.DisableButtonIfBought " + ParrotPanel + "ButtonBuy",
			"show " + ParrotPanel + "ButtonBuy", "send Canvas VariablesManager.CloseParrotShop", "show ActiveParrot", "show ParrotStand");
		Assert.Contains("text=\"Green Parrot\"", bought);
		Assert.Contains("ActiveParrot/ParrotGreen(Clone)/Child0: active position=(0.00, 0.00, 0.00) animator(state=ParrotIdleGame)", bought);
		Assert.Contains("Parrots = \"0\"", bought);
		Assert.Contains("AI_PARR = 0", bought);
		Assert.Contains("Kinta = 4500", bought);
		Assert.Contains("button(not interactable)", bought);
		Assert.Contains("ActiveParrot: active position=(-3.00, 1.00, 0.00)", bought);
		Assert.Contains("ParrotStand: active position=(-3.00, -1.00, 0.00)", bought);
		NoExceptions(game);
	}

	[Fact]
	public void InAppParrotStaysUnboughtWhenBillingAnswersUnpaid()
	{
		Game game = Start();
		string store = Open(game, "ParrotShop", "send Canvas RoomsAndWardrobe.NextInCategory_Parrots 1", "send Canvas RoomsAndWardrobe.NextInCategory_Parrots 1",
			"show " + ParrotPanel + "ItemName", "show " + ParrotPanel + "ButtonBuy/BgImageButtonBuyInapp/Price", "send Canvas RoomsAndWardrobe.BuyParrot", "frames 2",
			"show Canvas/PopUps/PopUpNoInapp", "show " + ParrotPanel + "ButtonBuy/BgImageButtonBuyInapp", "show ActiveParrot", "pref Parrots", "pref PARRForever", "pref Kinta");
		Assert.Contains("text=\"Colorful Parrot\"", store);
		Assert.Contains("BgImageButtonBuyInapp/Price: active position=(0.00, 0.00, 0.00) text=\"$1.99\"", store);
		Assert.Contains("billing: pay 5 colorful_parrot -> not paid", store);
		Assert.Contains("PopUpNoInapp: active", store);
		Assert.Contains("BgImageButtonBuyInapp: active", store);
		Assert.Contains("ActiveParrot: inactive", store);
		Assert.Contains("Parrots = (none)", store);
		Assert.Contains("PARRForever = (none)", store);
		Assert.Contains("Kinta = 5000", store);

		string locked = game.Run("send Canvas RoomsAndWardrobe.NextInCategory_Parrots 1", "show " + ParrotPanel + "ButtonBuy/BgImageButtonBuyInapp",
			"show " + ParrotPanel + "ButtonBuy/BgImageLocked");
		Assert.Contains("BgImageButtonBuyInapp: inactive", locked);
		Assert.Contains("BgImageLocked: active", locked);
		NoExceptions(game);
	}

	[Fact]
	public void LevelUpFillsThreeSlotsWithTheItemsOfTheNewLevelAndASlotOpensTheShopThere()
	{
		Game game = Start(("AllForLevel", "2_190_200"));
		string levelUp = Open(game, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "wait 2", "tree Canvas/NewLevelHolder/AnimationHolder/Items 2", "pref AllForLevel");
		Assert.Contains("AllForLevel = \"3_70_350\"", levelUp);
		Assert.Contains("Item1/Icon: active position=(-139.20, 3.00, 0.00) image(sprite=IconCarpet", levelUp);
		Assert.Contains("Item1/Name: active position=(0.00, 0.00, 0.00) text=\"Striped Rug\"", levelUp);
		Assert.Contains("Item2/Icon: active position=(-139.20, 3.00, 0.00) image(sprite=IconPicture", levelUp);
		Assert.Contains("Item2/Name: active position=(0.00, 0.00, 0.00) text=\"Iceberg Painting\"", levelUp);
		Assert.Contains("Item3/Icon: active position=(-139.20, 3.00, 0.00) image(sprite=IconFridge", levelUp);
		Assert.Contains("Item3/Name: active position=(0.00, 0.00, 0.00) text=\"Retro Fridge\"", levelUp);

		string opened = game.Run("send Canvas VariablesManager.OpenUnlockedItem 3", "wait 0.5", "show Canvas/NewLevelHolder", "show Canvas/KitchenShop",
			"show Canvas/KitchenShop/BottomInterface/ItemName", "show 2_Kitchen/Fridge", "show 1_LivingRoom/Chair");
		Assert.Contains("NewLevelHolder: inactive", opened);
		Assert.Contains("Canvas/KitchenShop: active", opened);
		Assert.Contains("text=\"Retro Fridge\"", opened);
		Assert.Contains("sprite=FridgeRetro", opened);
		Assert.Contains("sprite=ChairRed", opened);
		NoExceptions(game);
	}

	[Fact]
	public void FreshSaveWearsNothingAndPurchasesComeBackAfterARestart()
	{
		Game first = Start();
		string fresh = first.Run("show Pet/Body", "tree Pet/Head", "show ActiveParrot");
		Assert.Contains("Pet/Body: active position=(0.00, -2.00, 0.00) material(main=SkinClassic decal=none tiling=(0.00, 0.00)) blend=0,0,0,0,0", fresh);
		Assert.EndsWith("Pet/Head: active position=(0.00, -2.00, 0.00)\nActiveParrot: inactive position=(0.00, 0.00, 0.00)", fresh);
		Open(first, "LivingRoomShop", "send Canvas RoomsAndWardrobe.OpenItemCategory 0", "send Canvas RoomsAndWardrobe.NextInCategory 1",
			"send Canvas RoomsAndWardrobe.BuyCategoryItem", "send Canvas VariablesManager.CloseLivingRoomShop");
		Open(first, "Wardrobe", "send Canvas RoomsAndWardrobe.OpenItemCategory 17", "send Canvas RoomsAndWardrobe.BuyCategoryItem",
			"send Canvas VariablesManager.CloseWardrobeShop");
		Open(first, "ParrotShop", "send Canvas RoomsAndWardrobe.BuyParrot", "send Canvas VariablesManager.CloseParrotShop");
		first.Run("quit");
		NoExceptions(first);

		Game second = new Game(prefs: first.Prefs);
		string restored = second.Run("wait 2.5", "show 1_LivingRoom/Chair", "show Pet/Body", "show ActiveParrot", "tree ActiveParrot 1");
		Assert.Contains("1_LivingRoom/Chair: active position=(0.00, 0.00, 0.00) sprite=ChairRed", restored);
		Assert.Contains("material(main=SkinClassic decal=ClothesRedShirt tiling=(0.00, 0.00)) blend=100,0,0,0,0", restored);
		Assert.Contains("ActiveParrot: active position=(-3.00, 1.00, 0.00)", restored);
		Assert.Contains("ActiveParrot/ParrotGreen(Clone): active", restored);

		string shop = Open(second, "LivingRoomShop", "show Canvas/ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText",
			"send Canvas RoomsAndWardrobe.OpenItemCategory 0", "show " + Panel + "ItemName", "show " + Panel + "ButtonBuy/BgImageSelection/ON");
		Assert.Contains("NewItemsText: active (parent hidden) position=(0.00, 0.00, 0.00) text=\"4\"", shop);
		Assert.Contains("text=\"Red Armchair\"", shop);
		Assert.Contains("BgImageSelection/ON: active position=(0.00, 0.00, 0.00) image(sprite", shop);
		NoExceptions(second);
	}
}

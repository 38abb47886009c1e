// Rewards, ads, cross-promotion and in-app purchases against the stand-ins: the time reward, the rewarded
// videos and the treasure, the billing that answers unpaid, the in-house banner, the native ads and the
// interstitial's link. The offer wall's icons and link are in StartTests and EngineScriptsTests.
using System;
using Xunit;

public class RewardsAdsTests
{
	/// <summary>
	/// Path of the time-reward button; the tests append "/ProgressBar", "/TimerHolder" and
	/// "/TimerHolder/TimerText" to reach its parts.
	/// </summary>
	private const string TimeReward = "Canvas/Interface/RightBtnsBg/ButtonTimeReward";

	// A game past the tutorial with the time reward ready to collect, started in the living room.
	private static Game Started(string prefs = null, params (string, string)[] settings)
	{
		// A null save gets 500 Kinta, zero seconds left and LastDateTR set to now, so the reward
		// starts ready. A save that is passed in replaces all of this, for example the earlier
		// game's Prefs in the unpaid-billing test.
		prefs ??= Saves.AfterTutorial(("Kinta", 500), ("TimeRewardSecondsLeft", 0), ("LastDateTR", DateTime.Now.ToString()));
		// The settings pairs, such as PET_ADS_READY and PET_SEED, go straight through to the game;
		// without them the no-video test finds no video ready.
		Game game = new Game(null, prefs, settings);
		// Every test waits 2.5 s so the start has finished before anything is sent or shown.
		game.Run("wait 2.5");
		return game;
	}

	[Fact]
	public void TheTimeRewardCountsDownToItsEndPaysOnceAndEndsAgainAfterABreak()
	{
		// Ten seconds left out of the 900 s period gives 1 - 10/900 ≈ 0.989, shown as fill=0.99
		// with the idle animator state.
		Game game = Started(Saves.AfterTutorial(("Kinta", 500), ("TimeRewardSecondsLeft", 10), ("LastDateTR", DateTime.Now.ToString())));
		ShopTests.Shows(game.Run("show " + TimeReward, "show " + TimeReward + "/ProgressBar"), "animator(state=TimeRewardIdle)", "fill=0.99");
		// After the 10 s wait the timer has run out, so the button switches to its collect state,
		// hides the timer and fills the bar.
		string ended = game.Run("wait 10", "show " + TimeReward, "show " + TimeReward + "/TimerHolder", "show " + TimeReward + "/ProgressBar");
		ShopTests.Shows(ended, "animator(state=TimeRewardColectIdle)", "TimerHolder: inactive", "fill=1.00");

		// The reward is clicked twice in a row, but only the first click pays: 500 becomes 600,
		// the timer restarts at 00:15:00 (900 s) and the bar empties. A notification is scheduled
		// for the same 900 s before the pause.
		string paid = game.Run("send Canvas TimeRewardClicked", "send Canvas TimeRewardClicked", "pref Kinta",
			"show " + TimeReward + "/TimerHolder/TimerText", "show " + TimeReward + "/ProgressBar", "pause");
		ShopTests.Shows(paid, "Kinta = 600", "text=\"00:15:00\"", "fill=0.00",
			"notification: scheduled 11223312 in 900 s: Beagle: Your reward is ready, come back to collect it!");

		// LastDateTR must be moved back 1000 s before "resume". That is more than the 900 s
		// period, so on resuming the reward is ready again, the notification is cancelled and the
		// next click pays another 100, giving 700.
		string back = game.Run("setpref LastDateTR string " + DateTime.Now.AddSeconds(-1000).ToString(), "resume", "show " + TimeReward,
			"send Canvas TimeRewardClicked", "pref Kinta");
		ShopTests.Shows(back, "notification: cancelled 11223312", "animator(state=TimeRewardColectIdle)", "Kinta = 700");
		ShopTests.NoExceptions(game);
	}

	[Fact]
	public void EachVideoGivesItsOwnRewardOnlyOnRewardAndTheTreasureGivesWhatItShows()
	{
		// With ads ready, the seed fixes which treasures are dealt, and the treasure checks below
		// depend on that.
		Game game = Started(null, ("PET_ADS_READY", "1"), ("PET_SEED", "4"));
		// Video status for ids 4 and 5 arrives without the game having asked for either video. No
		// coins are paid and no treasure opens, so a reward needs a request first.
		string early = game.Run("native ZenvirixCMS VideoRewardStatus Started#4", "native ZenvirixCMS VideoRewardStatus Ended#4",
			"native ZenvirixCMS VideoRewardStatus Started#5", "native ZenvirixCMS VideoRewardStatus Ended#5", "pref Kinta", "show Canvas/TreasureReward");
		ShopTests.Shows(early, "Kinta = 500", "TreasureReward: inactive");

		// Asking for video 4 is the coins video: it is shown, two frames later it pays 100 (500 to
		// 600), and the treasure popup stays closed.
		string coins = game.Run("send ZenvirixCMS IsVideoRewardAvailable 4", "frames 2", "pref Kinta", "show Canvas/TreasureReward");
		ShopTests.Shows(coins, "android: ShowVideoReward(4)", "Kinta = 600", "TreasureReward: inactive");

		// With this seed treasure 2 shows two bananas and treasure 3, dealt later, three burgers.
		const string treasures = "Canvas/TreasureReward/AnimationHolder/TreasuresHolder/Treasure";
		// The treasure button asks for video 5 instead, and it opens the treasure popup without
		// changing the coins.
		string treasure = game.Run("show 1_LivingRoom/WatchVideoTreasureHolder", "send Canvas WatchVideoForTreasureButtonClicked", "frames 3",
			"show Canvas/TreasureReward", "pref Kinta", "show " + treasures + "2Holder/AnimationHolder/Treasure1/RewardText",
			"show " + treasures + "2Holder/AnimationHolder/Treasure1/RewardImage", "show " + treasures + "3Holder/AnimationHolder/Treasure1/RewardText");
		ShopTests.Shows(treasure, "WatchVideoTreasureHolder: active", "android: ShowVideoReward(5)", "TreasureReward: active", "Kinta = 600",
			"Treasure2Holder/AnimationHolder/Treasure1/RewardText: active position=(0.00, 0.00, 0.00) text=\"+2\"", "sprite=FoodBanana",
			"Treasure3Holder/AnimationHolder/Treasure1/RewardText: active position=(0.00, 0.00, 0.00) text=\"+3\"");

		// Choosing treasure 2 stores "8#2" in BoughtFood, with the same count of 2 that the
		// treasure showed. Coins stay at 600, and the popup has closed by 5.5 s later.
		string given = game.Run("send Canvas/TreasureReward RewardChosen 2", "pref BoughtFood", "pref Kinta", "wait 5.5", "show Canvas/TreasureReward");
		ShopTests.Shows(given, "BoughtFood = \"8#2\"", "Kinta = 600", "TreasureReward: inactive");
		ShopTests.NoExceptions(game);
	}

	[Fact]
	public void WithNoVideoReadyTheCoinsAndTreasureVideosShowTheNoVideoPopup()
	{
		Game game = Started();
		// The popup is closed at the end of this run so that the treasure step below has to open
		// it again.
		string coins = game.Run("send ZenvirixCMS IsVideoRewardAvailable 4", "frames 2", "show Canvas/PopUps/PopUpNoVideo",
			"send Canvas ClosePopup PopUpNoVideo");
		Assert.Contains("PopUpNoVideo: active", coins);
		// The treasure holder plays its departing state, and neither coins nor the treasure popup
		// change.
		string treasure = game.Run("send Canvas WatchVideoForTreasureButtonClicked", "frames 2", "show Canvas/PopUps/PopUpNoVideo",
			"show 1_LivingRoom/WatchVideoTreasureHolder", "show Canvas/TreasureReward", "pref Kinta");
		ShopTests.Shows(treasure, "PopUpNoVideo: active", "animator(state=TreasureDeparting)", "TreasureReward: inactive", "Kinta = 500");
		// The check covers every line the game has written, so no video was asked for at any
		// point.
		Assert.DoesNotContain("ShowVideoReward", string.Join("\n", game.Lines));
		ShopTests.NoExceptions(game);
	}

	[Fact]
	public void AProductStaysUnboughtWhenBillingAnswersUnpaid()
	{
		Game game = Started();
		// Billing answers "not paid" for remove_ads, and the no-in-app popup opens instead of a
		// delivery.
		string bought = game.Run("send Canvas OpenGetCoins", "send ZenvirixAndroidInApps BuyInApp remove_ads", "frames 2", "show Canvas/PopUps/PopUpNoInapp",
			"send Canvas ClosePopup PopUpNoInapp");
		ShopTests.Shows(bought, "billing: pay 4 remove_ads -> not paid", "PopUpNoInapp: active");
		// The coins stay at 500 and none of the three bought flags is set. "quit" comes last so
		// that the save can be reused below.
		string after = game.Run("show Canvas/GetCoins/CoinsHolder/CoinsText", "pref Kinta", "pref RADSForever", "pref PARRForever", "pref DCForever",
			"quit");
		ShopTests.Shows(after, "text=\"500\"", "Kinta = 500", "RADSForever = (none)", "PARRForever = (none)", "DCForever = (none)");
		ShopTests.NoExceptions(game);

		// After restarting from that save, Canvas/Banner stays hidden, unlike the in-house banner
		// test where RADSForever = 1 shows it.
		Game again = Started(game.Prefs);
		string banners = again.Run("show Canvas/Banner", "show Canvas/ZenvirixBanner");
		ShopTests.Shows(banners, "Canvas/Banner: inactive", "Canvas/ZenvirixBanner: active");
	}

	[Fact]
	public void GetCoinsShowsTheStorePricesOfItsCoinPacksAndRemoveAds()
	{
		Game game = Started();
		const string offers = "show Canvas/GetCoins/InappHolder/";
		// Each price shown comes from the store answer for its product, not from a fixed label.
		string prices = game.Run("send Canvas OpenGetCoins", offers + "Inapp1/Price", offers + "Inapp4/Price", offers + "RemoveAds/Price");
		ShopTests.Shows(prices, "Inapp1/Price: active position=(0.00, 0.00, 0.00) text=\"$0.99\"", "Inapp4/Price: active position=(0.00, 0.00, 0.00) text=\"$9.99\"",
			"RemoveAds/Price: active position=(0.00, 0.00, 0.00) text=\"$2.99\"");
		ShopTests.NoExceptions(game);
	}

	[Fact]
	public void TheHostRefusesToDeliverAPurchaseOrSetABoughtFlag()
	{
		Game game = Started();
		// InAppBought is sent twice (native and send), and together with the price answer and the
		// flag write this makes four refusals. The coins and RADSForever stay untouched.
		string refused = game.Run("native ZenvirixAndroidInApps InAppBought pile_of_coins", "send ZenvirixAndroidInApps InAppBought remove_ads",
			"native ZenvirixAndroidInApps PriceForAllInApps remove_ads#$2.99#true", "setpref RADSForever int 1", "pref Kinta", "pref RADSForever");
		ShopTests.Shows(refused, "? refused: InAppBought is a purchase result", "? refused: PriceForAllInApps", "? refused: RADSForever is a bought flag",
			"Kinta = 500", "RADSForever = (none)");
		// Splitting on the marker gives one piece more than the number of times it occurs: 5
		// pieces, so 4 refusals.
		Assert.Equal(4, refused.Split("? refused:").Length - 1);
	}

	[Fact]
	public void TheInHouseBannerChangesEveryFiveSecondsAndItsTapOpensTheRoomItNames()
	{
		// This save has RADSForever set, which is the case where Canvas/Banner is shown.
		Game game = Started(Saves.AfterTutorial(("RADSForever", 1)));
		// The first text is the wardrobe one, and tapping it moves the camera to x = 80.
		string wardrobe = game.Run("show Canvas/Banner/Text", "send Canvas/Banner BannerClicked", "show \"Main Camera\"");
		ShopTests.Shows(wardrobe, "text=\"New clothes in the wardrobe!\"", "Main Camera: active position=(80.00, 0.00, -10.00)");
		// "back" leaves the wardrobe view. After 5 s the text has changed, and its tap opens the
		// recording room instead.
		string talk = game.Run("back", "wait 5", "show Canvas/Banner/Text", "send Canvas/Banner BannerClicked", "show Canvas/RecordingRoom");
		ShopTests.Shows(talk, "text=\"Talk to your penguin!\"", "RecordingRoom: active");
		ShopTests.NoExceptions(game);
	}

	[Fact]
	public void TheNativeAdAsksWithItsPlacementTakesTheErrorPathAndStopsWhenItsScreenCloses()
	{
		Game game = Started();
		// The ad is asked for with the placement as soon as the shop categories open. With no
		// fill, the holder stays hidden.
		string opened = game.Run("send Canvas OpenShopCategories", "show Canvas/ShopCategories/AnimationHolder/NativeAdsHolder/AnimationHolder");
		ShopTests.Shows(opened, "ads: native ad requested for 000000000000000_000000000000000", "log: Native ad failed to load with error: No fill",
			"NativeAdsHolder/AnimationHolder: inactive");
		// About 15 s later the failed ad is released and asked for again.
		ShopTests.Shows(game.Run("wait 15.1"), "ads: native ad released for", "ads: native ad requested for");
		// Sending OpenShopCategories again closes the screen, as in the badge test, and no request
		// follows in the next 16 s.
		Assert.DoesNotContain("ads: native ad requested for", game.Run("send Canvas OpenShopCategories", "wait 16"));
		ShopTests.NoExceptions(game);
	}

	[Fact]
	public void TheInterstitialLinkOpensTheMarketLinkAndClosesItsPopup()
	{
		Game game = Started();
		string opened = game.Run("send Canvas/PopUps/PopUpInterstitial InterstitialLink.GetApp", "show Canvas/PopUps/PopUpInterstitial");
		// The tap opens the market link, plays the click sound and hides the popup.
		ShopTests.Shows(opened, "url: market://details?id=com.example.penguinrun", "sound: ButtonClick4", "PopUpInterstitial: inactive");
		ShopTests.NoExceptions(game);
	}
}

// Rewards, ads, cross-promotion and in-app purchases against the stand-ins: the time reward, the rewarded
// videos and the treasure, the billing that answers unpaid, the in-house banner, the native ads and the
// interstitial's link. The offer wall's icons and link are in StartTests and EngineScriptsTests.
using System;
using Xunit;

public class RewardsAdsTests
{
	private const string TimeReward = "Canvas/Interface/RightBtnsBg/ButtonTimeReward";

	// A game past the tutorial with the time reward ready to collect, started in the living room.
	private static Game Started(string prefs = null, params (string, string)[] settings)
	{
		Game game = new Game(null, prefs ?? Saves.AfterTutorial(("Kinta", 500), ("TimeRewardSecondsLeft", 0), ("LastDateTR", DateTime.Now.ToString())), settings);
		game.Run("wait 2.5");
		return game;
	}

	private static void NoExceptions(Game game)
	{
		Assert.DoesNotContain(game.Lines, line => line.StartsWith("exception:"));
	}

	[Fact]
	public void TheTimeRewardCountsDownToItsEndPaysOnceAndEndsAgainAfterABreak()
	{
		Game game = Started(Saves.AfterTutorial(("Kinta", 500), ("TimeRewardSecondsLeft", 10), ("LastDateTR", DateTime.Now.ToString())));
		Assert.Contains("TimerHolder: active", game.Run("show " + TimeReward + "/TimerHolder"));
		string ended = game.Run("wait 10", "show " + TimeReward, "show " + TimeReward + "/TimerHolder", "show " + TimeReward + "/ProgressBar");
		Assert.Contains("animator(state=TimeRewardColectIdle)", ended);
		Assert.Contains("TimerHolder: inactive", ended);
		Assert.Contains("fill=1.00", ended);

		string paid = game.Run("send Canvas TimeRewardClicked", "send Canvas TimeRewardClicked", "pref Kinta", "show " + TimeReward + "/TimerHolder/TimerText",
			"show " + TimeReward + "/ProgressBar", "pause");
		Assert.Contains("Kinta = 600", paid);
		Assert.Contains("text=\"00:15:00\"", paid);
		Assert.Contains("fill=0.00", paid);
		Assert.Contains("notification: scheduled 11223312 in 900 s: Beagle: Your reward is ready, come back to collect it!", paid);

		string back = game.Run("setpref LastDateTR string " + DateTime.Now.AddSeconds(-1000).ToString(), "resume", "show " + TimeReward,
			"send Canvas TimeRewardClicked", "pref Kinta");
		Assert.Contains("notification: cancelled 11223312", back);
		Assert.Contains("animator(state=TimeRewardColectIdle)", back);
		Assert.Contains("Kinta = 700", back);
		NoExceptions(game);
	}

	[Fact]
	public void EachVideoGivesItsOwnRewardOnlyOnRewardAndTheTreasureGivesWhatItShows()
	{
		Game game = Started(null, ("PET_ADS_READY", "1"), ("PET_SEED", "4"));
		string early = game.Run("native ZenvirixCMS VideoRewardStatus Started#4", "native ZenvirixCMS VideoRewardStatus Ended#4",
			"native ZenvirixCMS VideoRewardStatus Started#5", "native ZenvirixCMS VideoRewardStatus Ended#5", "pref Kinta", "show Canvas/TreasureReward");
		Assert.Contains("Kinta = 500", early);
		Assert.Contains("TreasureReward: inactive", early);

		string coins = game.Run("send ZenvirixCMS IsVideoRewardAvailable 4", "frames 2", "pref Kinta", "show Canvas/TreasureReward");
		Assert.Contains("android: ShowVideoReward(4)", coins);
		Assert.Contains("Kinta = 600", coins);
		Assert.Contains("TreasureReward: inactive", coins);

		const string banana = "Canvas/TreasureReward/AnimationHolder/TreasuresHolder/Treasure2Holder/AnimationHolder/Treasure1/";
		string treasure = game.Run("show 1_LivingRoom/WatchVideoTreasureHolder", "send Canvas WatchVideoForTreasureButtonClicked", "frames 3",
			"show Canvas/TreasureReward", "pref Kinta", "show " + banana + "RewardText", "show " + banana + "RewardImage", "show Canvas/TreasureReward/AnimationHolder/TreasuresHolder/Treasure3Holder/AnimationHolder/Treasure1/RewardText");
		Assert.Contains("WatchVideoTreasureHolder: active", treasure);
		Assert.Contains("android: ShowVideoReward(5)", treasure);
		Assert.Contains("TreasureReward: active", treasure);
		Assert.Contains("Kinta = 600", treasure);
		Assert.Contains("RewardText: active position=(0.00, 0.00, 0.00) text=\"+2\"", treasure);
		Assert.Contains("sprite=FoodBanana", treasure);
		Assert.Contains("text=\"+3\"", treasure);

		string given = game.Run("send Canvas/TreasureReward RewardChosen 2", "pref BoughtFood", "pref Kinta", "wait 5.5", "show Canvas/TreasureReward");
		Assert.Contains("BoughtFood = \"8#2\"", given);
		Assert.Contains("Kinta = 600", given);
		Assert.Contains("TreasureReward: inactive", given);
		NoExceptions(game);
	}

	[Fact]
	public void WithNoVideoReadyTheCoinsAndTreasureVideosShowTheNoVideoPopup()
	{
		Game game = Started();
		string coins = game.Run("send ZenvirixCMS IsVideoRewardAvailable 4", "frames 2", "show Canvas/PopUps/PopUpNoVideo", "send Canvas ClosePopup PopUpNoVideo");
		Assert.Contains("PopUpNoVideo: active", coins);
		string treasure = game.Run("send Canvas WatchVideoForTreasureButtonClicked", "frames 2", "show Canvas/PopUps/PopUpNoVideo",
			"show 1_LivingRoom/WatchVideoTreasureHolder", "show Canvas/TreasureReward", "pref Kinta");
		Assert.Contains("PopUpNoVideo: active", treasure);
		Assert.Contains("animator(state=TreasureDeparting)", treasure);
		Assert.Contains("TreasureReward: inactive", treasure);
		Assert.Contains("Kinta = 500", treasure);
		Assert.DoesNotContain("ShowVideoReward", string.Join("\n", game.Lines));
		NoExceptions(game);
	}

	[Fact]
	public void EveryProductStaysUnboughtWhenBillingAnswersUnpaid()
	{
		Game game = Started();
		string[] products = { "pile_of_coins", "bag_of_coins", "chest_of_coins", "truck_of_coins", "remove_ads", "colorful_parrot", "double_coins" };
		game.Run("send Canvas OpenGetCoins");
		for (int i = 0; i < products.Length; i++)
		{
			string bought = game.Run("send ZenvirixAndroidInApps BuyInApp " + products[i], "frames 2", "show Canvas/PopUps/PopUpNoInapp", "send Canvas ClosePopup PopUpNoInapp");
			Assert.Contains("billing: pay " + i + " " + products[i] + " -> not paid", bought);
			Assert.Contains("PopUpNoInapp: active", bought);
		}
		string after = game.Run("show Canvas/GetCoins/CoinsHolder/CoinsText", "pref Kinta", "pref RADSForever", "pref PARRForever", "pref DCForever", "quit");
		Assert.Contains("text=\"500\"", after);
		Assert.Contains("Kinta = 500", after);
		Assert.Contains("RADSForever = (none)", after);
		Assert.Contains("PARRForever = (none)", after);
		Assert.Contains("DCForever = (none)", after);
		NoExceptions(game);

		Game again = Started(game.Prefs);
		string banners = again.Run("show Canvas/Banner", "show Canvas/ZenvirixBanner");
		Assert.Contains("Canvas/Banner: inactive", banners);
		Assert.Contains("Canvas/ZenvirixBanner: active", banners);
	}

	[Fact]
	public void TheInHouseBannerChangesEveryFiveSecondsAndItsTapOpensTheRoomItNames()
	{
		Game game = Started(Saves.AfterTutorial(("RADSForever", 1)));
		string wardrobe = game.Run("show Canvas/Banner/Text", "send Canvas/Banner BannerClicked", "show \"Main Camera\"");
		Assert.Contains("text=\"New clothes in the wardrobe!\"", wardrobe);
		Assert.Contains("Main Camera: active position=(80.00, 0.00, -10.00)", wardrobe);
		string talk = game.Run("back", "wait 5", "show Canvas/Banner/Text", "send Canvas/Banner BannerClicked", "show Canvas/RecordingRoom");
		Assert.Contains("text=\"Talk to your penguin!\"", talk);
		Assert.Contains("RecordingRoom: active", talk);
		NoExceptions(game);
	}

	[Fact]
	public void TheNativeAdAsksWithItsPlacementTakesTheErrorPathAndStopsWhenItsScreenCloses()
	{
		Game game = Started();
		string opened = game.Run("send Canvas OpenShopCategories", "show Canvas/ShopCategories/AnimationHolder/NativeAdsHolder/AnimationHolder");
		Assert.Contains("ads: native ad requested for 000000000000000_000000000000000", opened);
		Assert.Contains("log: Native ad failed to load with error: No fill", opened);
		Assert.Contains("NativeAdsHolder/AnimationHolder: inactive", opened);
		Assert.Contains("ads: native ad requested for", game.Run("wait 15.1"));
		Assert.DoesNotContain("ads: native ad requested for", game.Run("send Canvas OpenShopCategories", "wait 16"));
		NoExceptions(game);
	}

	[Fact]
	public void TheInterstitialLinkOpensTheMarketLinkAndClosesItsPopup()
	{
		Game game = Started();
		string opened = game.Run("send Canvas/PopUps/PopUpInterstitial InterstitialLink.GetApp", "show Canvas/PopUps/PopUpInterstitial");
		Assert.Contains("url: market://details?id=com.example.penguinrun", opened);
		Assert.Contains("sound: ButtonClick4", opened);
		Assert.Contains("PopUpInterstitial: inactive", opened);
		NoExceptions(game);
	}
}

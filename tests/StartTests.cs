// The start: Splash to MainScene, a saved game coming back, the cross-promotion content and the fake loading overlay.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
	[Fact]
	public void FreshStartGoesFromSplashToMainSceneAndBeginsTheTutorial()
	{
		// With no save, this is a first launch.
		Game game = new Game();
		float lastFill = 0f;
		// The loop steps one frame at a time, for at most 300 frames, until MainScene is loaded,
		// and keeps the last fill read.
		for (int frame = 0; frame < 300 && !game.Run("scene").Contains("MainScene"); frame++)
		{
			Match fill = Regex.Match(game.Run("show Canvas/ProgressBar/ProgressBarFill"), @"fill=([\d.]+)");
			// The fill is written with a dot, so it is parsed with the invariant culture.
			lastFill = float.Parse(fill.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
			game.Run("frames 1");
		}
		// The bar must have reached at least 1 before the scene changed.
		Assert.True(lastFill >= 1f, "the progress bar ended at " + lastFill);
		Assert.Contains("1 - Initial screen, show kitchen button", game.Run("wait 2.5"));
		// The first tutorial step shows only the hunger button.
		Assert.Contains("Canvas/Interface/Button2_Hunger: active", game.Run("show Canvas/Interface/Button2_Hunger"));
		Assert.Contains("Canvas/Interface/Button1_Happiness: inactive", game.Run("show Canvas/Interface/Button1_Happiness"));
		// "quit" saves the start count of 1 for this first launch.
		Assert.Contains("appStartedNumber = 1", game.Run("quit", "pref appStartedNumber"));
	}

	[Fact]
	public void SecondStartBringsBackTheSavedGame()
	{
		Game first = new Game();
		// Sound and notifications are turned off, and the pet is named through the typed text. The
		// coins, level and tutorial flag are written directly, and "quit" saves it all.
		first.Run("wait 2.5", "send Canvas Settings_SoundOnOff", "send Canvas Settings_NotificationsOnOff",
			"send Canvas Settings_ChangePetName", "type Pingu",
			"setpref Kinta int 1234", "setpref AllForLevel string 3_40_250", "setpref TutFinished int 1", "quit");

		Game second = new Game(prefs: first.Prefs);
		// The second game shows 1234 coins, level 3 from "3_40_250", the name and both toggles
		// still off.
		string shown = second.Run("wait 2.5", "show Canvas/ButtonShop/MoneyText", "show Canvas/Interface/Level/Text",
			"show Canvas/Settings/AnimationHolder/PopupBg/FieldName/NameText", "show Canvas/Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check",
			"show Canvas/Settings/AnimationHolder/PopupBg/FieldNotifications/Check");
		Assert.Contains("MoneyText: active position=(0.00, 0.00, 0.00) text=\"1234\"", shown);
		Assert.Contains("Level/Text: active position=(0.00, 0.00, 0.00) text=\"3\"", shown);
		Assert.Contains("NameText: active (parent hidden) position=(0.00, 0.00, 0.00) text=\"Pingu\"", shown);
		Assert.Contains("FieldSoundONOFF/Check: active (parent hidden) position=(0.00, 0.00, 0.00) image(disabled ", shown);
		Assert.Contains("FieldNotifications/Check: active (parent hidden) position=(0.00, 0.00, 0.00) image(disabled ", shown);
	}

	[Fact]
	public void OfferWallListsTheServedAppsWhoseIconArrivedButNotThisGame()
	{
		Game game = new Game();
		// The button's icon changes every 3 s. Four reads catch three different icons and then the
		// first one again.
		string icons = game.Run("wait 2.5", "show Canvas/Interface/ButtonMoreGames", "wait 3", "show Canvas/Interface/ButtonMoreGames",
			"wait 3", "show Canvas/Interface/ButtonMoreGames", "wait 3", "show Canvas/Interface/ButtonMoreGames");
		// The pattern takes each icon name up to the " [" that follows it.
		Assert.Equal(new[] { "penguinrun", "snowbuilder", "ice puzzle", "penguinrun" },
			Regex.Matches(icons, "rawimage=([^\\[]*?) \\[").Select(m => m.Groups[1].Value).ToArray());
		// Loading Splash again reaches MainScene with no "icons/" line in the output.
		string again = game.Run("load Splash", "wait 2.5", "scene");
		Assert.Contains("scene 1 MainScene", again);
		Assert.DoesNotContain("icons/", again);
	}

	[Fact]
	public void MissingOfferWallLeavesTheListEmptyAndSplashStillReachesMainScene()
	{
		// A unique temporary folder keeps runs apart.
		string content = Path.Combine(Path.GetTempPath(), "pet-www-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(content);
		File.Copy(Path.Combine(AppContext.BaseDirectory, "CrossPromotion", "interstitial.xml"), Path.Combine(content, "interstitial.xml"));
		File.WriteAllText(Path.Combine(content, "probe.html"), "ok");
		// The map sends one address to probe.html and the cross-promotion folder to this content
		// folder, which holds only the interstitial file.
		File.WriteAllText(Path.Combine(content, "www.map"), "https://www.google.com = probe.html\n" +
			"http://www.promo-content.example/content/CrossPromotionUnity/Android/ = .\n");
		Game game = new Game(null, null, ("PET_WWW_MAP", Path.Combine(content, "www.map")));
		string shown = game.Run("wait 2.5", "scene", "show Canvas/Interface/ButtonMoreGames", "wait 3", "show Canvas/Interface/ButtonMoreGames");
		Assert.Contains("scene 1 MainScene", shown);
		// Without a served list, the button shows the built-in MoreGames1 and MoreGames2 images.
		Assert.Contains("rawimage=MoreGames1", shown);
		Assert.Contains("rawimage=MoreGames2", shown);
	}

	[Fact]
	public void FakeLoadingHidesItsPopupWithinOneToFourSecondsOfASceneLoad()
	{
		Game game = new Game();
		// The overlay is still up at 0.9 s.
		Assert.Contains("FakeLoadingPopup: active", game.Run("wait 0.9", "show FakeLoading/FakeLoadingPopup"));
		// By 4.1 s it is hidden, and the time scale is back to 1.
		string later = game.Run("wait 3.2", "show FakeLoading/FakeLoadingPopup", "scene");
		Assert.Contains("FakeLoadingPopup: inactive", later);
		Assert.Contains("timeScale=1", later);
	}
}

// The scripts that need only the engine, run in their scenes through the host.
using Xunit;

/// <summary>
/// Each test builds its own Game and matches substrings of the lines that the host's show command
/// prints, so the expected text must match the host's output exactly, including spacing and
/// two-decimal coordinates.
/// </summary>
public class EngineScriptsTests
{
	[Fact]
	public void ScrollingBackgroundMovesTheFirstTileBeyondTheLastAndBack()
	{
		Game game = new Game("AnimalEvade");
		// With the camera moved to y 45 and one frame run, Tile1 is expected at y 60, ahead of the
		// camera. Moving the camera back to -5 is expected to return the tile to y 0.
		string ahead = game.Run("move \"Main Camera\" 0 45", "frames 1", "show Background/Tile1");
		Assert.Contains("Background/Tile1: active position=(0.00, 60.00, 10.00)", ahead);
		string back = game.Run("move \"Main Camera\" 0 -5", "frames 1", "show Background/Tile1");
		Assert.Contains("Background/Tile1: active position=(0.00, 0.00, 10.00)", back);
	}

	[Fact]
	public void ShopButtonStepsItsImageEveryTwoSecondsAndWraps()
	{
		// The shop button exists only past the tutorial, so this test starts from a saved game
		// rather than a scene name.
		Game game = new Game(prefs: Saves.AfterTutorial());
		game.Run("wait 2.5");
		// The 2.5 s start-up plus 2.2 s lands past the first step, on the second sprite with its
		// scale animation. Each further 2 s wait advances one sprite, and the step after the third
		// wraps back to ShopImage1.
		Assert.Contains("sprite=ShopImage2", game.Run("wait 2.2", "show Canvas/ButtonShop/ShopImage"));
		Assert.Contains("animator(state=ShopImageScale)", game.Run("show Canvas/ButtonShop/ShopImage"));
		Assert.Contains("sprite=ShopImage3", game.Run("wait 2", "show Canvas/ButtonShop/ShopImage"));
		Assert.Contains("sprite=ShopImage1", game.Run("wait 2", "show Canvas/ButtonShop/ShopImage"));
	}

	[Fact]
	public void WallDestroysWhatEntersIt()
	{
		Game game = new Game("AnimalEvade");
		Assert.Contains("? no object Penguin", game.Run("trigger BottomWall Penguin", "show Penguin"));
	}

	[Fact]
	public void OfferWallLinkOpensTheMarketLink()
	{
		Game game = new Game();
		string opened = game.Run("wait 2.5", "send Canvas/Interface/ButtonMoreGames OfferWallLink.GetApp");
		Assert.Contains("url: market://details?id=com.example.moregames", opened);
	}

	[Fact]
	public void EvadeCameraArmsOnlyObstaclesWithATriggerController()
	{
		Game game = new Game("AnimalEvade");
		// Each obstacle part enters the camera's trigger. Blades, WoodenDoor and RockFall are
		// expected to reach the Animate state, while Tree's animator is expected to keep an empty
		// state.
		string shown = game.Run("trigger \"Main Camera\" Obstacles/Blades/Blade", "trigger \"Main Camera\" Obstacles/Tree/Trunk",
			"trigger \"Main Camera\" Obstacles/WoodenDoor/Frame/DoorWall", "trigger \"Main Camera\" Obstacles/RockFall/Holder/Rock",
			"show Obstacles/Blades", "show Obstacles/Tree", "show Obstacles/WoodenDoor", "show Obstacles/RockFall");
		Assert.Contains("Obstacles/Blades: active position=(0.00, 0.00, 0.00) animator(state=Animate)", shown);
		Assert.Contains("Obstacles/Tree: active position=(0.00, 0.00, 0.00) animator(state=)", shown);
		Assert.Contains("Obstacles/WoodenDoor: active position=(0.00, 0.00, 0.00) animator(state=Animate)", shown);
		Assert.Contains("Obstacles/RockFall: active position=(0.00, 0.00, 0.00) animator(state=Animate)", shown);
	}
}

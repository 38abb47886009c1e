// The mini-games: opening one from MainScene, a round of each to its end, and the coins going back to the main game.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Every test reaches its mini-game from MainScene through Open, drives it with host commands, and
/// ends by checking all printed lines of each Game for an exception line.
/// </summary>
public class MiniGamesTests
{
	private const string Board = "Canvas/UI/TimerLifeBg/InterfaceBg/";
	private const string Final = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/";
	/// <summary>
	/// Miss is a single upward drag and release followed by three bottom-wall collisions; Hit adds
	/// the top and then the bottom hoop trigger and a frame before those collisions. The basketball
	/// tests expect lives to stay at 3 after a Hit and to drop by one for each Miss, so three
	/// Misses end a round.
	/// </summary>
	private const string Miss = "press 540 960|drag 540 600|release 540 600|collide Basketball BottomWall|collide Basketball BottomWall|collide Basketball BottomWall";
	private const string Hit = "press 540 960|drag 540 600|release 540 600|trigger Basketball Hoop/HoopTriggerTop|trigger Basketball Hoop/HoopTriggerBottom|frames 1|" +
		"collide Basketball BottomWall|collide Basketball BottomWall|collide Basketball BottomWall";

	// MainScene past the tutorial, then the mini-game opened from the game room that the console opens (an index) or loaded (a scene name).
	private static Game Open(string miniGame, string prefs = null, params (string, string)[] settings)
	{
		Game started = new Game(null, prefs ?? Saves.AfterTutorial(), settings);
		// A numeric argument is taken as a game-room index: the console is tapped and OpenMiniGame
		// is sent with that index. Any other argument is loaded as a scene by name. The 2.5 s
		// waits before and after give MainScene and then the mini-game time to come up.
		Play(started, "wait 2.5", int.TryParse(miniGame, out _) ? "tap 1_LivingRoom/Console|send Canvas VariablesManager.OpenMiniGame " + miniGame : "load " + miniGame, "wait 2.5");
		return started;
	}

	/// <summary>
	/// Joining with '|' and splitting again lets any argument carry several commands at once, as
	/// Miss and Hit do. The result is everything those commands printed.
	/// </summary>
	private static string Play(Game game, params string[] commands) { return game.Run(string.Join("|", commands).Split('|')); }

	/// <summary>
	/// Scans every line each Game has collected since it started, not just the output of the last
	/// Run.
	/// </summary>
	private static void NoExceptions(params Game[] games) { Assert.DoesNotContain(games.SelectMany(g => g.Lines), l => l.StartsWith("exception:")); }

	// A mole showing the sprite given, waiting for one to pop up.
	private static string Mole(Game game, string sprite)
	{
		// The inner loop scans holes 1 to 9 and returns the first mole showing the sprite. The
		// half-second wait runs only after a full scan finds nothing, so the search gives up after
		// 20 scans, about 10 s of game time.
		for (int tries = 0; tries < 20; tries++, game.Run("wait 0.5"))
			for (int hole = 1; hole <= 9; hole++)
				if (game.Run("show Moles/Hole" + hole + "/Mole/MoleSprite").Contains("sprite=" + sprite))
					return "Moles/Hole" + hole + "/Mole";
		throw new Exception("no mole showed " + sprite);
	}

	// A static field of the game's own code, in the load context of this start of the app.
	private static object Static(Game game, string type, string field)
	{
		// Each Game loads the game code in its own load context. The private runner field is read
		// by reflection, and the Game assembly is then looked up in the runner's context, so the
		// static value comes from this start of the app and not from another copy.
		object runner = typeof(Game).GetField("runner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
		Assembly code = AssemblyLoadContext.GetLoadContext(runner.GetType().Assembly).Assemblies.First(a => a.GetName().Name == "Game");
		return code.GetType(type).GetField(field).GetValue(null);
	}

	[Fact]
	public void OpeningAMiniGameNeedsEnergyAndClosingItsTutorialStartsTheRound()
	{
		// With Sleepiness 10, opening index 8 is expected to be refused: the scene stays MainScene
		// and InsufficientEnergy shows over the still-open game room.
		Game tired = Open("8", Saves.AfterTutorial(("Sleepiness", 10)));
		Assert.Contains("scene 1 MainScene", tired.Run("scene"));
		Assert.Contains("InsufficientEnergy: active", tired.Run("show Canvas/GameRoom/InsufficientEnergy"));
		Assert.Contains("GameRoom: active", tired.Run("show Canvas/GameRoom"));

		Game game = Open("8");
		Assert.Contains("scene 7 WhackAMole", game.Run("scene"));
		Assert.Contains("PopUpTutorial: active position=(0.00, 0.00, 0.00) animator(state=Open)", game.Run("wait 1", "show Canvas/PopUpTutorial"));
		// The timer is expected to still read 30 while the tutorial popup is open. After
		// CloseTutorial and 3 s it should read 28, so the countdown is tied to closing the
		// tutorial.
		Assert.Contains("Timer: active position=(0.00, 0.00, 0.00) [Timer] text=\"30\"", game.Run("wait 2", "show Canvas/UI/TimerLifeBg/Timer"));
		string started = game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 3", "show Canvas/PopUpTutorial", "show Canvas/UI/TimerLifeBg/Timer");
		Assert.Contains("PopUpTutorial: inactive", started);
		Assert.Contains("text=\"28\"", started);
		NoExceptions(tired, game);
	}

	[Fact]
	public void WhackAMoleScoresTheGoodMolesAndPenalisesTheBadOnesUntilTheTimeRunsOut()
	{
		Game game = Open("8");
		game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 1");
		// A good mole is expected to give 10 points, 1 coin and the Score sound.
		string scored = game.Run("mousedown " + Mole(game, "MoleGood"), "show " + Board + "Score", "show " + Board + "Coins", "show Canvas/UI/TimerLifeBg/Timer");
		Assert.Contains("sound: Score", scored);
		Assert.Contains("Score: active position=(0.00, 0.00, 0.00) text=\"10\"", scored);
		Assert.Contains("Coins: active position=(0.00, 0.00, 0.00) text=\"1\"", scored);
		string wrong = Mole(game, "MoleBad");
		string time = game.Run("show Canvas/UI/TimerLifeBg/Timer");
		// The timer is read just before the click; its value is the text between the first pair of
		// quotes. A bad mole is expected to take 3 seconds off that value and to leave the score
		// at 10.
		string penalised = game.Run("mousedown " + wrong, "show Canvas/UI/TimerLifeBg/Timer", "show " + Board + "Score");
		Assert.Contains("sound: TimePenalty", penalised);
		Assert.Contains("text=\"" + (int.Parse(time.Split('"')[1]) - 3) + "\"", penalised);
		Assert.Contains("Score: active position=(0.00, 0.00, 0.00) text=\"10\"", penalised);

		// Waiting 30 s outlasts the round. The final popup, the highscore pref and Kinta are all
		// expected to carry the single good mole: 10 points, 1 coin, Kinta 301.
		string over = game.Run("wait 30", "show Canvas/PopUps/PopUpGameOverPortrait", "show " + Final + "ScoreFinalSlot/ScoreFinalSlotText",
			"show " + Final + "CoinsFinalSlot/CoinsFinalSlotText", "pref WhackAMole_Highscore", "pref Kinta");
		Assert.Contains("PopUpGameOverPortrait: active position=(0.00, 0.00, 0.00) animator(state=Open)", over);
		Assert.Contains("ScoreFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"10\"", over);
		Assert.Contains("CoinsFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"1\"", over);
		Assert.Contains("WhackAMole_Highscore = 10", over);
		Assert.Contains("Kinta = 301", over);
		// After game over, clicking all nine holes is expected to produce no sound line at all.
		Assert.DoesNotContain("sound:", game.Run(Enumerable.Range(1, 9).Select(hole => "mousedown Moles/Hole" + hole + "/Mole").ToArray()));
		NoExceptions(game);
	}

	[Fact]
	public void BasketballScoresThroughTheHoopAndEndsAfterThreeMissesKeepingTheHighScoreForTheNextRound()
	{
		Game game = Open("5");
		game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 1");
		// The path dot is checked while the drag is still held. The release from (540, 960) to
		// (540, 600) is expected to throw straight up at velocity (0.00, 5.62).
		string thrown = game.Run("press 540 960", "drag 540 600", "show BasketballPath/PathDot0", "release 540 600", "show Basketball");
		Assert.Contains("PathDot0: active", thrown);
		Assert.Contains("sound: ThrowBall", thrown);
		Assert.Contains("velocity=(0.00, 5.62)", thrown);
		string scored = Play(game, "trigger Basketball Hoop/HoopTriggerTop|trigger Basketball Hoop/HoopTriggerBottom|frames 1",
			"show " + Board + "Score|show " + Board + "Coins|collide Basketball BottomWall|collide Basketball BottomWall|collide Basketball BottomWall|show " + Board + "Lives");
		Assert.Contains("Score: active position=(0.00, 0.00, 0.00) text=\"1\"", scored);
		Assert.Contains("Coins: active position=(0.00, 0.00, 0.00) text=\"1\"", scored);
		Assert.Contains("text=\"3\"", scored);
		// Two more Misses are expected to leave 1 life, and the third to sound GameOver. The final
		// score and hiscore are expected to be 1, from the single scored throw.
		string over = Play(game, Miss, Miss, "show " + Board + "Lives", Miss, "show Canvas/PopUps/PopUpGameOverPortrait",
			"show " + Final + "ScoreFinalSlot/ScoreFinalSlotText|show " + Final + "HiscoreFinalSlot/HiScoreFinalSlotText|pref Kinta");
		Assert.Contains("Lives: active position=(0.00, 0.00, 0.00) text=\"1\"", over);
		Assert.Contains("sound: GameOver", over);
		Assert.Contains("PopUpGameOverPortrait: active", over);
		Assert.Contains("ScoreFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"1\"", over);
		Assert.Contains("HiScoreFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"1\"", over);
		Assert.Contains("Kinta = 301", over);

		// Reloading the scene through LoadLevel is expected to skip the tutorial popup and show
		// TapScreenToStart with Highscore still 1. Once TapScreenToStart is sent, a throw is
		// expected to sound again.
		string again = game.Run("send \"Main Camera\" BasketballGameScript.LoadLevel BasketballGameScene", "wait 1", "show Canvas/TapScreenToStart",
			"show Canvas/PopUpTutorial", "show " + Board + "Highscore", "send Canvas MiniGameManager.TapScreenToStart", "show Canvas/TapScreenToStart");
		Assert.Contains("TapScreenToStart: active", again);
		Assert.Contains("PopUpTutorial: inactive", again);
		Assert.Contains("Highscore: active position=(0.00, 0.00, 0.00) text=\"1\"", again);
		Assert.Contains("TapScreenToStart: inactive", again);
		Assert.Contains("sound: ThrowBall", game.Run("press 540 960", "drag 540 600", "release 540 600"));
		NoExceptions(game);
	}

	[Fact]
	public void PausingStopsTheThrowsAndResumingGivesTheBallItsFlightBack()
	{
		Game game = Open("5");
		game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 1", "press 540 960", "drag 540 600", "release 540 600");
		// While paused, a full drag and release is expected to make no ThrowBall sound.
		string paused = game.Run("send \"Main Camera\" BasketballGameScript.PauseGame 1", "show Canvas/PopUps/PopUpPause", "press 540 960", "drag 540 600", "release 540 600");
		Assert.Contains("PopUpPause: active position=(0.00, 0.00, 0.00) animator(state=Open)", paused);
		Assert.DoesNotContain("ThrowBall", paused);
		// Resuming is expected to give the ball thrown before the pause its velocity (0.00, 5.62)
		// again.
		string resumed = game.Run("send \"Main Camera\" BasketballGameScript.ResumeGame 1", "wait 1", "show Canvas/PopUps/PopUpPause", "show Basketball");
		Assert.Contains("PopUpPause: inactive position=(0.00, 0.00, 0.00) animator(state=MainMenuClosed)", resumed);
		Assert.Contains("velocity=(0.00, 5.62)", resumed);
		// A throw is still refused while that first ball is in flight. Its three bottom-wall
		// collisions, then another pause and resume, come before a throw is expected to sound.
		Assert.DoesNotContain("ThrowBall", game.Run("press 540 960", "drag 540 600", "release 540 600"));
		game.Run("collide Basketball BottomWall", "collide Basketball BottomWall", "collide Basketball BottomWall",
			"send \"Main Camera\" BasketballGameScript.PauseGame 1", "send \"Main Camera\" BasketballGameScript.ResumeGame 1");
		Assert.Contains("sound: ThrowBall", game.Run("press 540 960", "drag 540 600", "release 540 600"));
		NoExceptions(game);
	}

	[Fact]
	public void VideoDoublesTheCoinsOfTheRoundWhenTheAdIsReady()
	{
		// Game sets PET_ADS_READY as an environment variable only while it starts, so the setting
		// applies to this start alone.
		Game game = Open("5", null, ("PET_ADS_READY", "1"));
		// One Hit and three Misses end the round with 1 coin, so Kinta is expected at 301 and the
		// video offer is shown.
		string over = Play(game, "send Canvas MiniGameManager.CloseTutorial|wait 1", Hit, Miss, Miss, Miss, "frames 2|show " + Final + "WatchVideoHolder|pref Kinta");
		Assert.Contains("WatchVideoHolder: active", over);
		Assert.Contains("Kinta = 301", over);
		string doubled = game.Run("send Canvas MiniGameManager.WatchVideoForDoubleCoins", "frames 2", "show " + Final + "CoinsFinalSlot/CoinsFinalSlotText",
			"show " + Final + "WatchVideoHolder", "pref Kinta");
		// Watching the video is expected to double the round's coins from 1 to 2, raise Kinta by
		// the same single coin to 302, and hide the offer.
		Assert.Contains("android: ShowVideoReward(6)", doubled);
		Assert.Contains("CoinsFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"2\"", doubled);
		Assert.Contains("WatchVideoHolder: inactive", doubled);
		Assert.Contains("Kinta = 302", doubled);
		// A fresh start without the ads setting is expected never to show the video offer.
		Assert.DoesNotContain("WatchVideoHolder: active", Play(Open("5"), "send Canvas MiniGameManager.CloseTutorial|wait 1", Miss, Miss, Miss, "frames 2|show " + Final + "WatchVideoHolder"));
		NoExceptions(game);
	}

	[Fact]
	public void LeavingAMiniGameBringsItsCoinsAndTimePlayedBackToMainSceneOnce()
	{
		Game game = Open("8");
		game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 1");
		game.Run("mousedown " + Mole(game, "MoleGood"));
		// Real time passes here, 1.1 s, before leaving; the later assertion expects at least one
		// second counted in totalActiveSecondsInMiniGames.
		Thread.Sleep(1100);
		// Leaving is expected to pass through LoadingAfterMiniGame before MainScene, and to carry
		// the one mole coin into Kinta and the money text as 301.
		string back = game.Run("send Canvas MiniGameManager.ExitMiniGame", "wait 2.1", "scene", "wait 1.5", "scene", "pref Kinta", "show Canvas/ButtonShop/MoneyText");
		Assert.Contains("sound: DrinkPotion", back);
		Assert.Contains("scene 3 LoadingAfterMiniGame", back);
		Assert.Contains("scene 1 MainScene", back);
		Assert.Contains("Kinta = 301", back);
		Assert.Contains("MoneyText: active position=(0.00, 0.00, 0.00) text=\"301\"", back);
		Assert.True((int)Static(game, "VariablesManager", "totalActiveSecondsInMiniGames") >= 1);

		// A second round that wins nothing is expected to end with 0 coins and Kinta still 301, so
		// the first round's coin is not counted again.
		string nothingWon = game.Run("send Canvas VariablesManager.OpenMiniGame 8", "wait 3", "send Canvas MiniGameManager.CloseTutorial", "wait 32",
			"show " + Final + "CoinsFinalSlot/CoinsFinalSlotText", "pref Kinta");
		Assert.Contains("CoinsFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"0\"", nothingWon);
		Assert.Contains("Kinta = 301", nothingWon);
		NoExceptions(game);
	}

	[Fact]
	public void FeedingTheFoodFirstOnTheBeltScoresAndAWrongButtonCostsTimeUntilTheClockEndsTheRound()
	{
		Game game = Open("7");
		game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 1");
		string[] foods = { "Fish", "Shrimp", "Squid", "IceCream", "Cookie" };
		// The food expected to be fed first is the clone standing at x 3.70; the one standing at x
		// 8.40 is taken as the next.
		string first = foods.First(f => game.Run("show \"" + f + "Prefab(Clone)\"").Contains("position=(3.70,"));
		// A food button is selected, a tap is made, and the selection is cleared with "select -".
		// The matching food is expected to give 1 point, 1 coin and the EatFood sound.
		string eaten = game.Run("select Canvas/FoodButtons/" + first + "FoodButton", "tap 100 100", "select -", "wait 1.1", "show " + Board + "Score", "show " + Board + "Coins");
		Assert.Contains("sound: EatFood", eaten);
		Assert.Contains("Score: active position=(0.00, 0.00, 0.00) text=\"1\"", eaten);
		Assert.Contains("Coins: active position=(0.00, 0.00, 0.00) text=\"1\"", eaten);
		string next = foods.First(f => game.Run("show \"" + f + "Prefab(Clone)\"").Contains("position=(8.40,"));
		string wrong = foods.First(f => f != next);
		string time = game.Run("show Canvas/UI/TimerLifeBg/Timer");
		// The timer is taken as the first quoted text of the output. Between 2 and 3 seconds off
		// is accepted, which leaves room for the clock to tick. The second tap, made after the
		// selection is cleared, must not add a second TimePenalty line.
		string penalised = game.Run("select Canvas/FoodButtons/" + wrong + "FoodButton", "tap 100 100", "select -", "show Canvas/UI/TimerLifeBg/Timer", "tap 100 100");
		Assert.Contains("sound: TimePenalty", penalised);
		Assert.InRange(int.Parse(time.Split('"')[1]) - int.Parse(penalised.Split('"')[1]), 2, 3);
		Assert.Equal(1, penalised.Split('\n').Count(l => l.Contains("TimePenalty")));
		// Waiting 57 s outlasts the rest of the round. The single fed food is expected as the
		// final score and the highscore, with Kinta at 301.
		string over = game.Run("wait 57", "show " + Final + "ScoreFinalSlot/ScoreFinalSlotText", "pref FeedTheAnimal_Highscore", "pref Kinta");
		Assert.Contains("sound: GameOver", over);
		Assert.Contains("ScoreFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"1\"", over);
		Assert.Contains("FeedTheAnimal_Highscore = 1", over);
		Assert.Contains("Kinta = 301", over);
		NoExceptions(game);
	}

	[Fact]
	public void ClimbingScoresTheHeightCollectsDiamondsAndAnObstacleEndsTheRound()
	{
		Game game = Open("ClimbTheTower");
		game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 1");
		// The tap is expected to hop with velocity (12.87, 17.16). Moving the penguin to y 10 is
		// expected to give a score of 18 and to bring the camera up to y 10.
		string hop = game.Run("tap 540 500", "show Penguin", "move Penguin -2 10", "frames 1", "show " + Board + "Score", "show \"Main Camera\"");
		Assert.Contains("sound: Hop", hop);
		Assert.Contains("velocity=(12.87, 17.16)", hop);
		Assert.Contains("Score: active position=(0.00, 0.00, 0.00) text=\"18\"", hop);
		Assert.Contains("Main Camera: active position=(0.00, 10.00, -10.00)", hop);
		string bounced = game.Run("collide Penguin BackgroundWallLeft", "show Penguin");
		// The left-wall collision is expected to flip the horizontal speed and halve the vertical
		// one: 12.87 becomes -12.87, and 17.16 becomes 8.58.
		Assert.Contains("velocity=(-12.87, 8.58)", bounced);
		string diamond = game.Run("trigger Penguin \"Diamond(Clone)\"", "show " + Board + "Coins", "show \"Diamond(Clone)/AnimationHolder\"");
		Assert.Contains("sound: CollectCoin", diamond);
		Assert.Contains("Coins: active position=(0.00, 0.00, 0.00) text=\"1\"", diamond);
		Assert.Contains("animator(state=CollectableColected)", diamond);
		// Touching the spikes is expected to end the round with the height score of 18 as final
		// score and highscore. The tap that follows must not hop.
		string over = game.Run("trigger Penguin \"Ground/Spikes(Clone)\"", "show Penguin/PenguinExplodeParticle", "show " + Final + "ScoreFinalSlot/ScoreFinalSlotText",
			"pref ClimbTheTower_Highscore", "pref Kinta", "tap 540 500");
		Assert.Contains("sound: ExplodeClimb", over);
		Assert.Contains("PenguinExplodeParticle: active", over);
		Assert.Contains("ScoreFinalSlotText: active position=(0.00, 0.00, 0.00) text=\"18\"", over);
		Assert.Contains("ClimbTheTower_Highscore = 18", over);
		Assert.Contains("Kinta = 301", over);
		Assert.DoesNotContain("sound: Hop", over);
		NoExceptions(game);
	}

	[Fact]
	public void ElevatorsScoresALandingBetweenTheCabinsPartsAndEndsOnAMissedOne()
	{
		Game game = Open("ElevatorsGameScene");
		game.Run("send Canvas MiniGameManager.CloseTutorial", "wait 1");
		// Elevator1's y is read from its printed position with the invariant culture, so the parse
		// does not depend on the machine's decimal separator. The player is then moved 1 above
		// that y before colliding with the cabin's blockade.
		float next = float.Parse(Regex.Match(game.Run("show Elevator1"), @"position=\([-\d.]+, ([-\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
		string landed = game.Run("tap 540 500", "move Player 0 " + (next + 1f).ToString(CultureInfo.InvariantCulture), "collide Player Elevator1/Blockade", "frames 1",
			"show " + Board + "Score");
		Assert.Contains("sound: JumpElevator", landed);
		Assert.Contains("Score: active position=(0.00, 0.00, 0.00) text=\"1\"", landed);
		// The second jump puts the player at (1.6, 20) against Elevator2's blockade, which is
		// expected to count as a miss and end the game.
		string missed = game.Run("tap 540 500", "move Player 1.6 20", "collide Player Elevator2/Blockade", "frames 2", "show Canvas/PopUps/PopUpGameOverPortrait");
		Assert.Contains("sound: GameOver", missed);
		Assert.Contains("PopUpGameOverPortrait: active", missed);
		NoExceptions(game);
	}

	// The games whose round ends in a script that src/ does not hold: each runs as far as its own scripts go.
	[Fact]
	public void FruitAndBuildTheTowerRunTheirRoundsAsFarAsTheirScriptsGo()
	{
		Game game = Open("FruitGameScene");
		// Pressing is expected to send the monkey up at 6 and releasing to send it down at 6.
		// After 5 s at least one collectable clone is expected to move at ±3 along x, since the
		// regex may match any of the three.
		string fruit = game.Run("wait 1", "send Canvas MiniGameManager.TapScreenToStart", "wait 1", "press 540 500", "frames 1", "show Monkey",
			"release 540 500", "show Monkey", "wait 5", "show \"Banana(Clone)-Collect\"", "show \"Apple(Clone)-Collect\"", "show \"Orange(Clone)-Collect\"");
		Assert.Contains("Monkey: active position=(0.00, 0.00, 0.00) velocity=(-0.00, 6.00)", fruit);
		Assert.Contains("Monkey: active position=(0.00, 0.00, 0.00) velocity=(0.00, -6.00)", fruit);
		Assert.Matches("\\(Clone\\)-Collect: active .* velocity=\\(-?3.00, ", fruit);

		// BuildTheTower is loaded in the same Game. Box1 hitting Box0 is expected to play
		// BlocksHit and show smoke, and Box0 leaving the camera's trigger is expected to remove
		// it.
		string box = game.Run("load BuildTheTower", "frames 1", "collide Box1 Box0", "frames 3", "show Box1/SmokeParticle", "untrigger Box0 \"Main Camera\"", "show Box0");
		Assert.Contains("sound: BlocksHit", box);
		Assert.Contains("Box1/SmokeParticle: active", box);
		Assert.Contains("? no object Box0", box);
		NoExceptions(game);
	}

	[Fact]
	public void MiniGameSoundsAndMusicFollowTheSettings()
	{
		// One game with default settings, one saved with MusicOn 0 and one saved with SoundOn 0.
		// Each expected music name is the one for its own mini-game index.
		Game[] games = { Open("8"), Open("5", Saves.AfterTutorial(("MusicOn", 0))), Open("5", Saves.AfterTutorial(("SoundOn", 0))) };
		Assert.Contains("sound: GameplayMusicMiniGames2", Play(games[0], "wait 1|send Canvas MiniGameManager.CloseTutorial|wait 1"));
		// With music off, effects are still expected, but no GameplayMusic line.
		string noMusic = Play(games[1], "send Canvas MiniGameManager.CloseTutorial|wait 1", Hit);
		Assert.DoesNotContain("GameplayMusic", noMusic);
		Assert.Contains("sound: Score", noMusic);
		// With sound off, the music is still expected, but neither Score nor ThrowBall.
		string noSound = Play(games[2], "send Canvas MiniGameManager.CloseTutorial|wait 1", Hit);
		Assert.Contains("sound: GameplayMusicMiniGames1", noSound);
		Assert.DoesNotContain("sound: Score", noSound);
		Assert.DoesNotContain("sound: ThrowBall", noSound);
		NoExceptions(games);
	}

	[Fact]
	public void MiniGameTestGivesMoneyThatMainSceneKeeps()
	{
		Game game = new Game(prefs: Saves.AfterTutorial(("Kinta", 50)));
		string given = game.Run("wait 2.5", "load MiniGameTest", "send Canvas MiniGameTest.AddSomeMoney", "show Canvas/MoneyText");
		// The amount is taken from the printed "Money given" line and must lie between 5 and 99.
		// After exit, MainScene is expected to show the saved 50 plus that amount.
		int money = int.Parse(Regex.Match(given, "Money given: (\\d+)").Groups[1].Value);
		Assert.InRange(money, 5, 99);
		string back = game.Run("send Canvas MiniGameTest.ExitMiniGame", "frames 1", "scene", "show Canvas/ButtonShop/MoneyText");
		Assert.Contains("scene 1 MainScene", back);
		Assert.Contains("text=\"" + (50 + money) + "\"", back);
		NoExceptions(game);
	}
}

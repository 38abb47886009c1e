// The recording room: opening and closing it, the pet hearing a spoken WAV and repeating it, and the
// voice effects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Drives a scripted Game through text commands passed to Run and checks the printed text it
/// returns for the recording room. Each test builds a game from a save and optional settings, then
/// opens the room by waiting 2.5 and sending OpenRecordingRoom. The tests then assert camera and
/// pet positions, which buttons are shown, the sounds played, or the pet's sequence of Talking
/// values. The spoken input is supplied as a WAV file through the PET_MIC_WAV setting.
/// </summary>
public class RecordingRoomTests
{
	/// <summary>
	/// The WAV is looked up in a Data folder under the test binaries' directory.
	/// </summary>
	private static readonly string Voice = Path.Combine(AppContext.BaseDirectory, "Data", "HelloPenguin.wav");

	private static Game OpenRoom(string prefs, params (string, string)[] settings)
	{
		Game game = new Game(prefs: prefs, settings: settings);
		// No frames are advanced after the open message, so callers run frames before reading
		// state.
		game.Run("wait 2.5", "send Canvas VariablesManager.OpenRecordingRoom");
		return game;
	}

	// The pet's Talking parameter frame by frame, each change once; all that was printed goes to the log.
	private static List<string> Talking(Game game, int frames, List<string> log)
	{
		List<string> states = new List<string>();
		for (int i = 0; i < frames; i++)
		{
			string shown = game.Run("frames 1", "show Pet");
			log.Add(shown);
			// Only one digit after Talking= is captured, and frames without a match add nothing.
			Match talking = Regex.Match(shown, @"Talking=(\d)");
			// A value is kept only when it differs from the last one kept, so frames showing 1, 1,
			// 2, 2, 0 give 1, 2, 0.
			if (talking.Success && (states.Count == 0 || states[states.Count - 1] != talking.Groups[1].Value))
				states.Add(talking.Groups[1].Value);
		}
		return states;
	}

	[Fact]
	public void OpeningTheRoomPlacesCameraAndPetHidesTheOtherButtonsAndAsksForTheMicrophone()
	{
		Game game = new Game(prefs: Saves.AfterTutorial());
		string opened = game.Run("wait 2.5", "send Canvas VariablesManager.OpenRecordingRoom", "frames 1", "show \"Main Camera\"", "show Pet",
			"show Canvas/RecordingRoom", "show Canvas/Interface/Button2_Hunger", "show Canvas/ButtonShop", "show Canvas/Interface/RightBtnsBg/ButtonRecordingRoom");
		Assert.Contains("android: checkPermissionAndRun()", opened);
		Assert.Contains("Main Camera: active position=(120.00, 0.00, -10.00)", opened);
		Assert.Contains("Pet: active position=(120.00, -2.00, 0.00) animator(state=IdleRecording)", opened);
		Assert.Contains("Canvas/RecordingRoom: active", opened);
		Assert.Contains("Canvas/Interface/Button2_Hunger: inactive", opened);
		Assert.Contains("Canvas/ButtonShop: inactive", opened);
		Assert.Contains("sprite=CloseRecRoom", opened);
		Assert.DoesNotContain("exception:", opened);
	}

	[Fact]
	public void SpokenVoiceIsHeardThenRepeatedAndThePetGoesBackToIdle()
	{
		Game game = OpenRoom(Saves.AfterTutorial(), ("PET_MIC_WAV", Voice));
		List<string> log = new List<string>();
		// Within 80 frames the pet must hear (1), then repeat (2), then return to 0, and the
		// joined log must show that the Voice sound played.
		Assert.Equal(new[] { "1", "2", "0" }, Talking(game, 80, log));
		Assert.Contains("sound: Voice", string.Join("\n", log));
		Assert.DoesNotContain("exception:", string.Join("\n", log));
	}

	[Fact]
	public void WithAnEarCoveringHatThePetListensWithItsEarsCovered()
	{
		Game game = OpenRoom(Saves.AfterTutorial(("WardrobeItems", "SK#0_EY#0_HE#1"), ("AI_WAHE", 1)), ("PET_MIC_WAV", Voice));
		// With hat HE#1 worn and AI_WAHE set to 1, listening shows 3 instead of 1, followed by the
		// same 2 and 0.
		Assert.Equal(new[] { "3", "2", "0" }, Talking(game, 80, new List<string>()));
	}

	[Fact]
	public void TheChosenEffectCarriesTheVoiceAndItsButtonGetsTheMarker()
	{
		Game game = OpenRoom(Saves.AfterTutorial(), ("PET_MIC_WAV", Voice));
		// The Selected text is expected at the robot button's position and reading Robot, and the
		// wait of 2 lets the voice play through that effect.
		string chosen = game.Run("send Canvas/RecordingRoom TalkAndRepeat.SoundEffect 2",
			"send Canvas/RecordingRoom TalkAndRepeat.SelectButton Canvas/RecordingRoom/Effects/ButtonRobot",
			"show Canvas/RecordingRoom/Effects/ButtonRobot", "show Canvas/RecordingRoom/Selected/Text", "wait 2");
		Assert.Contains("ButtonRobot: active position=(100.00, -500.00, 0.00)", chosen);
		Assert.Contains("Selected/Text: active position=(100.00, -500.00, 0.00) text=\"Robot\"", chosen);
		Assert.Contains("sound: Voice through Robot", chosen);
	}

	[Fact]
	public void ClosingTheRoomBringsBackTheMainScreen()
	{
		Game game = OpenRoom(Saves.AfterTutorial());
		string closed = game.Run("send Canvas VariablesManager.CloseRecordingRoom", "frames 1", "show \"Main Camera\"", "show Pet",
			"show Canvas/RecordingRoom", "show Canvas/Interface/Button2_Hunger", "show Canvas/ButtonShop", "show Canvas/Interface/RightBtnsBg/ButtonRecordingRoom");
		Assert.Contains("Main Camera: active position=(0.00, 0.00, -10.00)", closed);
		Assert.Contains("Pet: active position=(0.00, -2.00, 0.00) animator(state=Idle)", closed);
		Assert.Contains("Canvas/RecordingRoom: inactive", closed);
		Assert.Contains("Canvas/Interface/Button2_Hunger: active", closed);
		Assert.Contains("Canvas/ButtonShop: active", closed);
		// After closing, the room button's sprite switches back to OpenRecRoom.
		Assert.Contains("sprite=OpenRecRoom", closed);
	}
}

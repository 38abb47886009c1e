/*
 * The mini-games' score board: score, coins, the high score and game over.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the mini-game's score, coins and best score on the interface texts, and ends a round.
/// CheckHighscore must run first, since it sets the PlayerPrefs key that SetScore saves a new best
/// under. SetCoins also passes coins on to MiniGameManager, and GameOver stops play and music
/// before opening the popup and paying out.
/// </summary>
public class CanvasInPenguins : MonoBehaviour {
	static CanvasInPenguins instance;
	public static CanvasInPenguins Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(CanvasInPenguins)) as CanvasInPenguins;
			return instance;
		}
	}

	string highscoreKey;
	int highscore;

	Text InterfaceText(string name) {
		return transform.Find("UI/TimerLifeBg/InterfaceBg/" + name).GetComponent<Text>();
	}

	public void SetScore(int score) {
		InterfaceText("Score").text = score.ToString();
		// A new best is saved at once, not only at game over.
		if (score > highscore) {
			highscore = score;
			PlayerPrefs.SetInt(highscoreKey, highscore);
			PlayerPrefs.Save();
			InterfaceText("Highscore").text = highscore.ToString();
		}
	}

	public void SetCoins(int coins) {
		InterfaceText("Coins").text = coins.ToString();
		MiniGameManager.Instance.SetMoney(coins);
	}

	public void CheckHighscore(string key) {
		highscoreKey = key;
		// An unsaved key reads as 0, so a first game's best is 0.
		highscore = PlayerPrefs.GetInt(key);
		InterfaceText("Highscore").text = highscore.ToString();
	}

	public void GameOver() {
		MiniGameManager.Instance.canPlay = false;
		MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
		ZenvirixCMS.Instance.IsVideoRewardAvailable(6);

		if (GlobalVariables.chosenMiniGameMusic == 1)
			SoundManager.Instance.Stop_GameplayMusicMiniGames1();
		else
			SoundManager.Instance.Stop_GameplayMusicMiniGames2();
		SoundManagerMiniGames.Instance.Play_GameOver();

		MiniGameManager.Instance.FinalScore();
		MenuManager menuManager = GetComponent<MenuManager>();
		int orientation = MiniGameManager.orientationIsLandscape ? 1 : 0;
		// The popups are split in half by orientation: with 6 entries, portrait opens entry 2 and
		// landscape opens 6/2*1+2 = 5.
		menuManager.ShowPopUpMenu(menuManager.disabledObjects[menuManager.disabledObjects.Length / 2 * orientation + 2]);
		MiniGameManager.Instance.IncreaseMoney();
		MiniGameManager.Instance.StopMeasureTime();
	}
}

/*
 * Gives a random 5 to 99 coins on demand, since integer Random.Range excludes its upper bound. On
 * exit it adds them to VariablesManager.money, stores the total under "Kinta" and loads MainScene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MiniGameTest : MonoBehaviour 
{
	int money;

	void Start () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	public void AddSomeMoney() {
		money = UnityEngine.Random.Range(5,100);
		GameObject.Find("MoneyText").GetComponent<Text>().text = "Money given: " + money.ToString();
	}
	
	public void ExitMiniGame() {
		VariablesManager.money += money;
		PlayerPrefs.SetInt ("Kinta", VariablesManager.money);
		Application.LoadLevel ("MainScene");
	}
}

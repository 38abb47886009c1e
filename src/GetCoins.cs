/*
 * The Get Coins screen: coin packs and the remove-ads and mini-game offers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCoins : MonoBehaviour {
	public static Text lastMoneyObj;

	public void CloseGetCoins() {
	}
}

/*
 * The Get Coins screen: coin packs and the remove-ads and mini-game offers. It opens over another
 * screen (VariablesManager.OpenGetCoins), whose coin label it keeps in lastMoneyObj.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCoins : MonoBehaviour {
	public static Text lastMoneyObj;

	// On opening, the coin packs and the remove-ads offer show the store's prices, where it has sent them.
	void OnEnable() {
		string[] offers = { "Inapp1", "Inapp2", "Inapp3", "Inapp4", "RemoveAds" };
		string[] prices = { GlobalVariables.priceInapp1, GlobalVariables.priceInapp2, GlobalVariables.priceInapp3, GlobalVariables.priceInapp4, GlobalVariables.priceRemoveAds };
		for (int i = 0; i < offers.Length; i++)
			if (!prices[i].Equals(string.Empty))
				transform.Find("InappHolder/" + offers[i] + "/Price").GetComponent<Text>().text = prices[i];
	}

	// Back to the screen underneath: its coin label shows the money again, the food shop's native ad
	// loads again, and the shop categories, which Get Coins closed, open again.
	public void CloseGetCoins() {
		VariablesManager variables = VariablesManager.Instance;
		gameObject.SetActive(false);
		SoundManager.Instance.Play_ButtonClick4();
		variables.moneyText = lastMoneyObj;
		variables.moneyText.text = VariablesManager.money.ToString();
		variables.currentLocationForEscapeButton = variables.previousLocationForEscapeButton != VariablesManager.location.GetCoins ? variables.previousLocationForEscapeButton : VariablesManager.location.Default;
		if (variables.currentLocationForEscapeButton == VariablesManager.location.ShopCategories)
			variables.OpenShopCategories();

		Transform foodShop = FoodManager.Instance.transform;
		if (FoodManager.Instance.ShopLocation == 3)
			foodShop.Find("AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>().overrideSorting = true;
		if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
			if (FoodManager.Instance.ShopLocation == 3)
				foodShop.Find("AnimationHolder/MakeYourOwnFood/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
			else if (FoodManager.Instance.ShopLocation == 1)
				foodShop.Find("AnimationHolder/AllCategories/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
		}
	}
}

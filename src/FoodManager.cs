/*
 * The food shop, the food the player owns, the plates in the kitchen and the energy potions.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodManager : MonoBehaviour {
	static FoodManager instance;
	public static FoodManager Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(FoodManager)) as FoodManager;
			return instance;
		}
	}

	public int ShopLocation;
	public int currentCategory;
	public float cooldownForGrowFoodInstant;
	public int numberOfEnergyPotions;
	public int priceOfEnergyPotion = 150;
	public int priceType1 = 10;
	public int priceType2 = 20;
	public int priceType3 = 40;
	public int priceType1_specials = 25;
	public int priceType2_specials = 45;
	public int priceType3_specials = 90;
	public GameObject arrowLeft;
	public GameObject arrowRight;
	public List<int> boughtFood = new List<int>();
	public List<FoodManagerInit.Food> fruits = new List<FoodManagerInit.Food>();

	void Awake() {
		instance = this;
		arrowLeft = transform.parent.Find("Interface/ArrowLeft").gameObject;
		arrowRight = transform.parent.Find("Interface/ArrowRight").gameObject;
	}

	public void OpenFastFood() { }
	public void OpenBagels() { }
	public void OpenFruits() { }
	public void OpenVegetables() { }
	public void OpenDesserts() { }
	public void OpenDrinks() { }
	public void CloseFoodShop() { }
	public void AddFood(int id) { }
	public void AddFoodWithID(int id, int amount) { }
	public void FillArrayBoughtFood() { }
	public List<int> ReturnAllAvailableFoodIDs(bool potions) { return new List<int>(); }
	public Sprite ReturnSpriteForID(int id) { return null; }
	public void SetFoodOnPlates() { }
	public void DisableAllPlatesBeforeKitchenShop() { }
	public void EnableAllPlatesAfterKitchenShop() { }
	public void DetermineIndexAndTypeOfSelectedFood(Transform t, int selectedFoodIndex, int foodPlateIndex) { }
	public void SpendOneDrinkPotion() { }
	public void OpenGrowFoodInstant() { }
	public void OpenMakeYourOwnFoodInstant() { }
	public void CloseTutorialMakeYourOwnFood() { }
	public void StopGrowFoodTimers() { }
	public void RepositionCoinsAndExitBecauseOfGrowFood(bool exit) { }
	public void RepositionNormalWithoutNativeAds() { }
	public void CheckAndUnlockItems() { }
}

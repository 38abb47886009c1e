/*
 * The food shop, the food the player owns, the plates in the kitchen and the energy potions. The
 * catalogue's food lines fill one list a shop category, currentCategory 1-7: fast food, bagels,
 * fruits, vegetables, desserts, drinks and specials. ShopLocation is the food shop's open screen: 0
 * none, 1 all categories, 2 one category's food, 3 make your own food, 4 grow food (the banner marks
 * these two 5 and 6 before it closes them; any screen but 2 closes the whole shop). The quantities
 * owned are saved under BoughtFood as "id#quantity" pairs; boughtFood holds the ids of the food owned,
 * in catalogue order, and the five plates show five of them at a time, paged by the kitchen's arrows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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

	static readonly string[] categoryNames = { "Fast Food", "Bagels", "Fruits", "Vegetables", "Desserts", "Drinks", "Specials" };
	List<FoodManagerInit.Food>[] categories = new List<FoodManagerInit.Food>[categoryNames.Length];
	int firstFoodOnPlates;

	void Awake() {
		instance = this;
		arrowLeft = transform.parent.Find("Interface/ArrowLeft").gameObject;
		arrowRight = transform.parent.Find("Interface/ArrowRight").gameObject;

		for (int i = 0; i < categories.Length; i++)
			categories[i] = i == 2 ? fruits : new List<FoodManagerInit.Food>();
		Dictionary<int, int> saved = new Dictionary<int, int>();
		foreach (string pair in PlayerPrefs.GetString("BoughtFood").Split('_'))
			if (pair.Contains("#"))
				saved[int.Parse(pair.Split('#')[0])] = int.Parse(pair.Split('#')[1]);
		int id = 0;
		foreach (KeyValuePair<string, Dictionary<string, string>> entry in RoomsAndWardrobeInit.ReadCatalogue()) {
			if (entry.Key != "food")
				continue;
			Dictionary<string, string> item = entry.Value;
			FoodManagerInit.Food food = new FoodManagerInit.Food {
				id = id,
				name = item["name"],
				category = item["category"],
				type = RoomsAndWardrobeInit.Field(item, "type") == "" ? 0 : int.Parse(item["type"]),
				potion = RoomsAndWardrobeInit.Field(item, "potion"),
				requiredLevel = int.Parse(item["level"]),
				image = Resources.Load<Sprite>(item["image"]),
				quantity = saved.ContainsKey(id) ? saved[id] : 0
			};
			id++;
			categories[System.Array.IndexOf(categoryNames, food.category)].Add(food);
			if (food.potion == "Energy")
				numberOfEnergyPotions = food.quantity;
		}
		FillArrayBoughtFood();
	}

	public void OpenFastFood() { OpenCategory(1); }
	public void OpenBagels() { OpenCategory(2); }
	public void OpenFruits() { OpenCategory(3); }
	public void OpenVegetables() { OpenCategory(4); }
	public void OpenDesserts() { OpenCategory(5); }
	public void OpenDrinks() { OpenCategory(6); }
	public void OpenSpecials() { OpenCategory(7); }

	void OpenCategory(int category) {
		currentCategory = category;
		ShopLocation = 2;
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.BuyFood;
		transform.Find("AnimationHolder/AllCategories").gameObject.SetActive(false);
		transform.Find("AnimationHolder/FoodList").gameObject.SetActive(true);
		transform.Find("AnimationHolder/FoodList/Title").GetComponent<Text>().text = categoryNames[category - 1];
		ShowFoodList();
		SoundManager.Instance.Play_ButtonClick4();
	}

	// The open category's food, one a slot: its picture, how many the player owns, and a lock until
	// the player's level reaches the food's.
	void ShowFoodList() {
		List<FoodManagerInit.Food> list = categories[currentCategory - 1];
		Transform items = transform.Find("AnimationHolder/FoodList/Items");
		for (int i = 0; i < items.childCount; i++) {
			items.GetChild(i).gameObject.SetActive(i < list.Count);
			if (i < list.Count) {
				items.GetChild(i).Find("Image").GetComponent<Image>().sprite = list[i].image;
				items.GetChild(i).Find("Quantity").GetComponent<Text>().text = list[i].quantity.ToString();
				items.GetChild(i).Find("Lock").gameObject.SetActive(list[i].requiredLevel > VariablesManager.level);
			}
		}
	}

	// One category's food goes back to all categories; any other screen closes the food shop and the
	// room comes back.
	public void CloseFoodShop() {
		SoundManager.Instance.Play_ButtonClick4();
		if (ShopLocation == 2) {
			transform.Find("AnimationHolder/FoodList").gameObject.SetActive(false);
			transform.Find("AnimationHolder/AllCategories").gameObject.SetActive(true);
			ShopLocation = 1;
			VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.FoodCategories;
			return;
		}
		if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
			transform.Find("AnimationHolder/AllCategories/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
			transform.Find("AnimationHolder/MakeYourOwnFood/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
		}
		transform.Find("AnimationHolder/FoodList").gameObject.SetActive(false);
		transform.Find("AnimationHolder/MakeYourOwnFood").gameObject.SetActive(false);
		transform.Find("AnimationHolder/GrowFood").gameObject.SetActive(false);
		transform.Find("AnimationHolder/AllCategories").gameObject.SetActive(true);
		transform.Find("AnimationHolder").gameObject.SetActive(false);
		ShopLocation = 0;
		VariablesManager.Instance.parrotNoSounds = false;
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Default;
		VariablesManager.Instance.DetermineCameraPositionAfterShop();
	}

	// One more of the food at this place in the open category, free: the tutorial's apple.
	public void AddFood(int index) {
		AddFoodWithID(categories[currentCategory - 1][index].id, 1);
	}

	// A food's button in the open category buys one for its type's price (the energy potion for its
	// own); short of coins Get Coins opens. A locked food, and one with no price, is not sold.
	public void BuyFood(int index) {
		FoodManagerInit.Food food = categories[currentCategory - 1][index];
		int[] prices = { 0, priceType1, priceType2, priceType3, priceType1_specials, priceType2_specials, priceType3_specials };
		int price = food.potion == "Energy" ? priceOfEnergyPotion : prices[food.type];
		if (food.requiredLevel > VariablesManager.level || price == 0)
			return;
		if (VariablesManager.money < price) {
			VariablesManager.Instance.OpenGetCoins();
			return;
		}
		VariablesManager.Instance.UpdateMoney(-price);
		AddFood(index);
	}

	public void AddFoodWithID(int id, int amount) {
		SetQuantity(id, FoodWithID(id).quantity + amount);
	}

	void SetQuantity(int id, int quantity) {
		foreach (List<FoodManagerInit.Food> list in categories) {
			int index = list.FindIndex(food => food.id == id);
			if (index >= 0) {
				FoodManagerInit.Food food = list[index];
				food.quantity = quantity;
				list[index] = food;
				if (food.potion == "Energy")
					numberOfEnergyPotions = quantity;
			}
		}
		FillArrayBoughtFood();
		if (ShopLocation == 2)
			ShowFoodList();
	}

	FoodManagerInit.Food FoodWithID(int id) {
		return AllFood().Find(food => food.id == id);
	}

	List<FoodManagerInit.Food> AllFood() {
		List<FoodManagerInit.Food> all = new List<FoodManagerInit.Food>();
		foreach (List<FoodManagerInit.Food> list in categories)
			all.AddRange(list);
		all.Sort((a, b) => a.id - b.id);
		return all;
	}

	public void FillArrayBoughtFood() {
		boughtFood.Clear();
		string saved = string.Empty;
		foreach (FoodManagerInit.Food food in AllFood())
			if (food.quantity > 0) {
				boughtFood.Add(food.id);
				saved += (saved.Length > 0 ? "_" : "") + food.id + "#" + food.quantity;
			}
		PlayerPrefs.SetString("BoughtFood", saved);
		PlayerPrefs.Save();
	}

	// The ids of the food, or of the potions, that the player's level has unlocked.
	public List<int> ReturnAllAvailableFoodIDs(bool potions) {
		List<int> ids = new List<int>();
		foreach (FoodManagerInit.Food food in AllFood())
			if (food.requiredLevel <= VariablesManager.level && (food.potion != "") == potions)
				ids.Add(food.id);
		return ids;
	}

	public Sprite ReturnSpriteForID(int id) {
		return FoodWithID(id).image;
	}

	public void SetFoodOnPlates() {
		if (firstFoodOnPlates >= boughtFood.Count)
			firstFoodOnPlates = 0;
		for (int plate = 0; plate < 5; plate++) {
			Transform food = VariablesManager.Instance.kitchen.Find("FoodSlot" + (plate + 1) + "/Food");
			int index = firstFoodOnPlates + plate;
			food.gameObject.SetActive(index < boughtFood.Count);
			if (index < boughtFood.Count) {
				food.GetComponent<SpriteRenderer>().sprite = ReturnSpriteForID(boughtFood[index]);
				food.GetComponent<FoodInstance>().selectedFoodIndex = index;
			}
		}
		arrowLeft.SetActive(boughtFood.Count > 5);
		arrowRight.SetActive(boughtFood.Count > 5);
	}

	// The kitchen's arrows: the plates show the next five of the food owned, or the five before, going
	// round.
	public void NextFoodOnPlates(int direction) {
		int pages = (boughtFood.Count + 4) / 5;
		firstFoodOnPlates = (firstFoodOnPlates / 5 + direction + pages) % pages * 5;
		SetFoodOnPlates();
	}

	public void DisableAllPlatesBeforeKitchenShop() {
		for (int plate = 1; plate <= 5; plate++)
			VariablesManager.Instance.kitchen.Find("FoodSlot" + plate).gameObject.SetActive(false);
	}

	public void EnableAllPlatesAfterKitchenShop() {
		for (int plate = 1; plate <= 5; plate++)
			VariablesManager.Instance.kitchen.Find("FoodSlot" + plate).gameObject.SetActive(true);
	}

	// The pet ate the food from a plate: a potion works, food feeds the pet by its type (a full pet
	// eats nothing), and one is used up.
	public void DetermineIndexAndTypeOfSelectedFood(Transform t, int selectedFoodIndex, int foodPlateIndex) {
		VariablesManager variables = VariablesManager.Instance;
		FoodManagerInit.Food food = FoodWithID(boughtFood[selectedFoodIndex]);
		switch (food.potion) {
			case "Energy":
				variables.DrinkEnergyPotionFromFoodTray();
				break;
			case "Satiety":
				variables.DrinkSatietyPotionFromFoodTray();
				break;
			case "Insomnia":
				variables.DrinkInsomniaPotionFromFoodTray();
				break;
			case "Max":
				variables.DrinkMaxPotionFromFoodTray();
				break;
			default:
				if (variables.tutorialFinished == 0) {
					variables.StartCoroutine(variables.IncreaseHungerFullTutorial());
					break;
				}
				bool full = variables.hunger >= 100;
				variables.StartCoroutine(variables.IncreaseHungerWithFoodType(food.type));
				if (full)
					return;
				break;
		}
		SetQuantity(food.id, food.quantity - 1);
		SetFoodOnPlates();
	}

	public void SpendOneDrinkPotion() {
		SetQuantity(AllFood().Find(food => food.potion == "Energy").id, numberOfEnergyPotions);
	}

	public void OpenGrowFoodInstant() {
		OpenScreen("GrowFood", 4);
		RepositionCoinsAndExitBecauseOfGrowFood(false);
		cooldownForGrowFoodInstant = 1f;
		StartCoroutine("GrowFoodTimers");
	}

	public void OpenMakeYourOwnFoodInstant() {
		OpenScreen("MakeYourOwnFood", 3);
		transform.Find("AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>().overrideSorting = true;
		if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
			transform.Find("AnimationHolder/MakeYourOwnFood/NativeAdsHolder").GetComponent<FacebookNativeAd>().LoadAd();
	}

	void OpenScreen(string screen, int location) {
		transform.Find("AnimationHolder").gameObject.SetActive(true);
		transform.Find("AnimationHolder/AllCategories").gameObject.SetActive(false);
		transform.Find("AnimationHolder/" + screen).gameObject.SetActive(true);
		ShopLocation = location;
		SoundManager.Instance.Play_ButtonClick4();
	}

	public void CloseTutorialMakeYourOwnFood() {
		SoundManager.Instance.Play_ButtonClick4();
		transform.Find("AnimationHolder/MakeYourOwnFood/Tutorial").gameObject.SetActive(false);
	}

	// The grow-food screen opens again instantly only once its cooldown has run out.
	IEnumerator GrowFoodTimers() {
		while (cooldownForGrowFoodInstant > 0f) {
			yield return null;
			cooldownForGrowFoodInstant = Mathf.MoveTowards(cooldownForGrowFoodInstant, 0f, Time.deltaTime);
		}
	}

	public void StopGrowFoodTimers() {
		StopCoroutine("GrowFoodTimers");
	}

	// The grow-food screen has the coins and the exit button lower down than the other screens.
	public void RepositionCoinsAndExitBecauseOfGrowFood(bool normalPosition) {
		transform.Find("AnimationHolder/CoinsHolder").GetComponent<RectTransform>().anchoredPosition = normalPosition ? new Vector2(-330f, 880f) : new Vector2(-330f, 760f);
		transform.Find("AnimationHolder/ButtonExit").GetComponent<RectTransform>().anchoredPosition = normalPosition ? new Vector2(430f, 880f) : new Vector2(430f, 760f);
	}

	public void RepositionNormalWithoutNativeAds() {
		foreach (string screen in new[] { "AllCategories", "MakeYourOwnFood" }) {
			transform.Find("AnimationHolder/" + screen + "/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
			transform.Find("AnimationHolder/" + screen + "/NativeAdsHolder").gameObject.SetActive(false);
		}
	}

	// At a level-up, the first food of each category that the new level unlocks takes one of the level-up
	// popup's three item places left free by the rooms' items.
	public void CheckAndUnlockItems() {
		Transform items = VariablesManager.Instance.transform.Find("NewLevelHolder/AnimationHolder/Items");
		for (int i = 0; i < categories.Length; i++) {
			int index = categories[i].FindIndex(food => food.requiredLevel == VariablesManager.level);
			if (index < 0 || VariablesManager.unlockedItemsSoFar >= 3)
				continue;
			VariablesManager.unlockedItemsSoFar++;
			items.Find("Item" + VariablesManager.unlockedItemsSoFar + "/Icon").GetComponent<Image>().sprite = categories[i][index].image;
			items.Find("Item" + VariablesManager.unlockedItemsSoFar + "/Name").GetComponent<Text>().text = categories[i][index].name;
			if (VariablesManager.unlockedItemsSoFar == 1) {
				VariablesManager.unlockedItemID1 = index;
				VariablesManager.categoryID1 = categoryNames[i];
			}
			else if (VariablesManager.unlockedItemsSoFar == 2) {
				VariablesManager.unlockedItemID2 = index;
				VariablesManager.categoryID2 = categoryNames[i];
			}
			else {
				VariablesManager.unlockedItemID3 = index;
				VariablesManager.categoryID3 = categoryNames[i];
			}
		}
	}
}

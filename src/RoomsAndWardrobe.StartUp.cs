/*
 * The shop state the other pieces share, and the start-up: the scene's objects are found by path, the
 * item lists are taken from RoomsAndWardrobeInit's catalogue, then the saved purchases come back and
 * the chosen items are put in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {
	/// <summary>
	/// Set by Awake. If it is still null, the first Instance read fills it by searching the scene,
	/// and that search finds only an active object.
	/// </summary>
	static RoomsAndWardrobe instance;
	public static RoomsAndWardrobe Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(RoomsAndWardrobe)) as RoomsAndWardrobe;
			return instance;
		}
	}

	public int tempIndex;
	public Category shopItemCategory;
	public Transform activeRoomInterface;
	public Transform selected_LivingRoom;
	public Transform selected_Kitchen;
	public Transform selected_Fitness;
	public Transform selected_Bedroom;
	public Transform selected_Wardrobe;
	public Transform LivingRoom;
	public Transform Kitchen;
	public Transform Fitness;
	public Transform Bedroom;
	public SkinnedMeshRenderer pet;
	public Material skin;
	public Renderer eyes;
	public Transform head;
	public Transform parrotSlot;
	public Transform references;
	public Transform icon1;
	public Transform icon2;
	public Transform icon3;
	public Text name1;
	public Text name2;
	public Text name3;
	public GameObject tempHeadObject;
	public GameObject tempParrotObject;
	public GameObject tempWeightMesh;
	public bool earCovered;
	public bool buyingLockedItem;
	public bool parrotON;
	public string boughtItemForAnalytics = string.Empty;

	// Blend-shape indices of the pet's body mesh.
	public int upperShortBlendWeight = 0;
	public int upperLongBlendWeight = 1;
	public int lowerShortBlendWeight = 2;
	public int lowerLongBlendWeight = 3;
	public int shoesBlendWeight = 4;

	/// <summary>
	/// Awake runs before any Start, so the objects found here are ready when Start and other
	/// objects' Start read them. Every path is fixed: a renamed or missing object makes Find return
	/// null, and the following .transform or GetComponent then throws. GameObject.Find also misses
	/// a room object that is inactive.
	/// </summary>
	void Awake() {
		instance = this;
		selected_LivingRoom = transform.Find("LivingRoomShop/Selected");
		selected_Kitchen = transform.Find("KitchenShop/Selected");
		selected_Fitness = transform.Find("FitnessShop/Selected");
		selected_Bedroom = transform.Find("BedroomShop/Selected");
		selected_Wardrobe = transform.Find("WardrobeShop/Selected");
		LivingRoom = GameObject.Find("1_LivingRoom").transform;
		Kitchen = GameObject.Find("2_Kitchen").transform;
		Fitness = GameObject.Find("3_Fitness").transform;
		Bedroom = GameObject.Find("4_Bedroom").transform;
		Transform petObject = GameObject.FindGameObjectWithTag("Pet").transform;
		pet = petObject.Find("Body").GetComponent<SkinnedMeshRenderer>();
		// Renderer.material gives this renderer its own material instance, so changes made through
		// skin affect only the pet's body.
		skin = pet.material;
		eyes = petObject.Find("Eyes").GetComponent<Renderer>();
		head = petObject.Find("Head");
		parrotSlot = transform.Find("ParrotShop/ParrotSlot");
		references = transform.Find("NewLevelHolder/References");
		icon1 = transform.Find("NewLevelHolder/AnimationHolder/Items/Item1/Icon");
		icon2 = transform.Find("NewLevelHolder/AnimationHolder/Items/Item2/Icon");
		icon3 = transform.Find("NewLevelHolder/AnimationHolder/Items/Item3/Icon");
		name1 = transform.Find("NewLevelHolder/AnimationHolder/Items/Item1/Name").GetComponent<Text>();
		name2 = transform.Find("NewLevelHolder/AnimationHolder/Items/Item2/Name").GetComponent<Text>();
		name3 = transform.Find("NewLevelHolder/AnimationHolder/Items/Item3/Name").GetComponent<Text>();
	}

	/// <summary>
	/// For objects in the loaded scene, Start runs after every Awake, so RoomsAndWardrobeInit.Awake
	/// has already filled the catalogue. The lists are assigned, not copied, so both classes work
	/// on the same list objects.
	/// </summary>
	void Start() {
		RoomsAndWardrobeInit catalogue = RoomsAndWardrobeInit.Instance;
		livingRoomChairs = catalogue.livingRoomChairs;
		livingRoomCarpets = catalogue.livingRoomCarpets;
		livingRoomWallAccessories = catalogue.livingRoomWallAccessories;
		livingRoomTV = catalogue.livingRoomTV;
		livingRoomWallPatterns = catalogue.livingRoomWallPatterns;
		kitchenFoodTrays = catalogue.kitchenFoodTrays;
		kitchenFridges = catalogue.kitchenFridges;
		kitchenTableCloth = catalogue.kitchenTableCloth;
		kitchenWallPatterns = catalogue.kitchenWallPatterns;
		fitnessEquipment = catalogue.fitnessEquipment;
		fitnessWeights = catalogue.fitnessWeights;
		fitnessWallPatterns = catalogue.fitnessWallPatterns;
		bedroomLamps = catalogue.bedroomLamps;
		bedroomShelves = catalogue.bedroomShelves;
		bedroomBedSheets = catalogue.bedroomBedSheets;
		bedroomWallPatterns = catalogue.bedroomWallPatterns;
		headItems = catalogue.headItems;
		eyesItems = catalogue.eyesItems;
		skinItems = catalogue.skinItems;
		clothesItems = catalogue.clothesItems;
		parrots = catalogue.parrots;
		// The weights that the pet lifts by default are already in the scene.
		tempWeightMesh = Gestures.Instance.gymWeight.transform.Find(fitnessWeights[0].weightMesh.name).gameObject;

		// CheckForBoughtItems runs before the parrot test reads the purchased flags it restores,
		// and SetInitialItems runs last so it places items with those flags in effect.
		CheckForBoughtItems();
		VariablesManager.Instance.atLeastOneParrotBought = parrots.Exists(parrot => parrot.purchased);
		SetInitialItems();
	}
}

/*
 * Reads the item catalogue (Resources/Catalogue: one item a line, "list | field=value | ..."), fills
 * the lists of room items, wardrobe items and parrots in file order, and sets doneLoading; the food
 * shop reads its food from the same reader. Art and prefabs are named in the catalogue and loaded by
 * name. A list's order is what the saved indexes refer to, so new items go at the end.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class RoomsAndWardrobeInit : MonoBehaviour {
	static RoomsAndWardrobeInit instance;
	/// <summary>
	/// Set in Awake. Before that, Instance falls back to a scene search.
	/// </summary>
	public static RoomsAndWardrobeInit Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(RoomsAndWardrobeInit)) as RoomsAndWardrobeInit;
			return instance;
		}
	}

	/// <summary>
	/// A struct: reading an item from its list gives a copy, so a change such as purchased = true
	/// lasts only when written back with list[i] = item. Fields the catalogue does not set, such as
	/// purchased and seen, start at their default values.
	/// </summary>
	public struct RoomItem {
		public string name;
		public string category;
		public int price;
		public int requiredLevel;
		public bool purchased;
		public int seen;
		public Sprite image;
		public Texture texture;
		public float tileX;
		public float tileY;
		public Vector3 position;
		public GameObject weightMesh;
		public bool instantiated;
	}

	public struct WardrobeItem {
		public string name;
		public int price;
		public int requiredLevel;
		public bool purchased;
		public int seen;
		public Texture texture;
		public string clothesType;
		public GameObject prefabObject;
		public string file;
		public bool instantiated;
		public bool earCover;
	}

	public struct Parrot {
		public string name;
		// A number of coins, or "inapp" for the parrot sold in the store.
		public string price;
		public int requiredLevel;
		public bool purchased;
		public int seen;
		public GameObject prefabObject;
		public string file;
		public bool instantiated;
	}

	/// <summary>
	/// Set true only after every catalogue line has been read in Awake. A throw while reading
	/// leaves it false.
	/// </summary>
	public bool doneLoading;

	public List<RoomItem> livingRoomChairs = new List<RoomItem>();
	public List<RoomItem> livingRoomCarpets = new List<RoomItem>();
	public List<RoomItem> livingRoomWallAccessories = new List<RoomItem>();
	public List<RoomItem> livingRoomTV = new List<RoomItem>();
	public List<RoomItem> livingRoomWallPatterns = new List<RoomItem>();
	public List<RoomItem> kitchenFoodTrays = new List<RoomItem>();
	public List<RoomItem> kitchenFridges = new List<RoomItem>();
	public List<RoomItem> kitchenTableCloth = new List<RoomItem>();
	public List<RoomItem> kitchenWallPatterns = new List<RoomItem>();
	public List<RoomItem> fitnessEquipment = new List<RoomItem>();
	public List<RoomItem> fitnessWeights = new List<RoomItem>();
	public List<RoomItem> fitnessWallPatterns = new List<RoomItem>();
	public List<RoomItem> bedroomLamps = new List<RoomItem>();
	public List<RoomItem> bedroomShelves = new List<RoomItem>();
	public List<RoomItem> bedroomBedSheets = new List<RoomItem>();
	public List<RoomItem> bedroomWallPatterns = new List<RoomItem>();
	public List<WardrobeItem> headItems = new List<WardrobeItem>();
	public List<WardrobeItem> eyesItems = new List<WardrobeItem>();
	public List<WardrobeItem> skinItems = new List<WardrobeItem>();
	public List<WardrobeItem> clothesItems = new List<WardrobeItem>();
	public List<Parrot> parrots = new List<Parrot>();

	void Awake() {
		instance = this;
		// Catalogue list names are matched exactly, case included, against these keys and the
		// wardrobe keys. A line with any other name except parrots is skipped without error.
		Dictionary<string, List<RoomItem>> roomLists = new Dictionary<string, List<RoomItem>> {
			{ "livingRoomChairs", livingRoomChairs }, { "livingRoomCarpets", livingRoomCarpets },
			{ "livingRoomWallAccessories", livingRoomWallAccessories }, { "livingRoomTV", livingRoomTV },
			{ "livingRoomWallPatterns", livingRoomWallPatterns }, { "kitchenFoodTrays", kitchenFoodTrays },
			{ "kitchenFridges", kitchenFridges }, { "kitchenTableCloth", kitchenTableCloth },
			{ "kitchenWallPatterns", kitchenWallPatterns }, { "fitnessEquipment", fitnessEquipment },
			{ "fitnessWeights", fitnessWeights }, { "fitnessWallPatterns", fitnessWallPatterns },
			{ "bedroomLamps", bedroomLamps }, { "bedroomShelves", bedroomShelves },
			{ "bedroomBedSheets", bedroomBedSheets }, { "bedroomWallPatterns", bedroomWallPatterns }
		};
		Dictionary<string, List<WardrobeItem>> wardrobeLists = new Dictionary<string, List<WardrobeItem>> {
			{ "headItems", headItems }, { "eyesItems", eyesItems }, { "skinItems", skinItems }, { "clothesItems", clothesItems }
		};

		foreach (KeyValuePair<string, Dictionary<string, string>> entry in ReadCatalogue()) {
			string list = entry.Key;
			Dictionary<string, string> item = entry.Value;
			if (roomLists.ContainsKey(list)) {
				// name, price and level are required: a missing key throws KeyNotFoundException,
				// and a non-numeric price or level throws FormatException. The other fields are
				// optional through Field. An empty image, texture or weightMesh leaves the
				// reference null, and a named asset that Resources.Load cannot find is null as
				// well.
				roomLists[list].Add(new RoomItem {
					name = item["name"],
					category = Field(item, "category"),
					price = int.Parse(item["price"]),
					requiredLevel = int.Parse(item["level"]),
					image = Field(item, "image") == "" ? null : Resources.Load<Sprite>(item["image"]),
					texture = Field(item, "texture") == "" ? null : Resources.Load<Texture2D>(item["texture"]),
					tileX = Number(Field(item, "tileX")),
					tileY = Number(Field(item, "tileY")),
					position = Position(Field(item, "position")),
					weightMesh = Field(item, "weightMesh") == "" ? null : Resources.Load<GameObject>(item["weightMesh"]),
					instantiated = Field(item, "instantiated") == "true"
				});
			}
			else if (wardrobeLists.ContainsKey(list)) {
				// The prefab is loaded from the same file field that is also kept as text.
				// purchased, seen and instantiated are left at their defaults.
				wardrobeLists[list].Add(new WardrobeItem {
					name = item["name"],
					price = int.Parse(item["price"]),
					requiredLevel = int.Parse(item["level"]),
					texture = Field(item, "texture") == "" ? null : Resources.Load<Texture2D>(item["texture"]),
					clothesType = Field(item, "clothesType"),
					file = Field(item, "file"),
					prefabObject = Field(item, "file") == "" ? null : Resources.Load<GameObject>(item["file"]),
					earCover = Field(item, "earCover") == "true"
				});
			}
			else if (list == "parrots") {
				// For parrots, file is required as well. price stays text, so it can hold either a
				// coin count or the store marker.
				parrots.Add(new Parrot {
					name = item["name"],
					price = item["price"],
					requiredLevel = int.Parse(item["level"]),
					file = item["file"],
					prefabObject = Resources.Load<GameObject>(item["file"])
				});
			}
		}
		doneLoading = true;
	}

	// The catalogue's items in file order, each its list's name and its fields; comments are skipped.
	public static List<KeyValuePair<string, Dictionary<string, string>>> ReadCatalogue() {
		List<KeyValuePair<string, Dictionary<string, string>>> items = new List<KeyValuePair<string, Dictionary<string, string>>>();
		foreach (string line in Resources.Load<TextAsset>("Catalogue").text.Split('\n')) {
			string[] parts = line.Split('|');
			string list = parts[0].Trim();
			if (parts.Length < 2 || list.StartsWith("#"))
				continue;
			Dictionary<string, string> item = new Dictionary<string, string>();
			for (int i = 1; i < parts.Length; i++) {
				int eq = parts[i].IndexOf('=');
				item[parts[i].Substring(0, eq).Trim()] = parts[i].Substring(eq + 1).Trim();
			}
			items.Add(new KeyValuePair<string, Dictionary<string, string>>(list, item));
		}
		return items;
	}

	/// <summary>
	/// Returns an empty string for a missing key, which the loaders treat as not set.
	/// </summary>
	public static string Field(Dictionary<string, string> item, string key) {
		return item.ContainsKey(key) ? item[key] : "";
	}

	/// <summary>
	/// An empty field gives 1, so an unset tileX or tileY stays 1. InvariantCulture makes "0.5"
	/// parse the same way under every device locale.
	/// </summary>
	static float Number(string text) {
		return text == "" ? 1f : float.Parse(text, CultureInfo.InvariantCulture);
	}

	// "x;y;z", or nothing for the origin.
	static Vector3 Position(string text) {
		if (text == "")
			return Vector3.zero;
		string[] xyz = text.Split(';');
		return new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
	}
}

/*
 * The food catalogue's item type, and its reader: the "food" lines of Resources/Catalogue, one item a
 * line, "food | field=value | ...". A food's place among the food lines is its id, which the saved
 * game refers to, so new food goes at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodManagerInit {
	public struct Food {
		public int id;
		public string name;
		public string category;
		// 1-3 small, medium and big food, 4-6 the specials; 0 for a potion.
		public int type;
		// Energy, Satiety, Insomnia or Max; empty for food.
		public string potion;
		public int requiredLevel;
		public Sprite image;
		public int quantity;
	}

	public static List<Food> ReadCatalogue() {
		List<Food> foods = new List<Food>();
		foreach (string line in Resources.Load<TextAsset>("Catalogue").text.Split('\n')) {
			string[] parts = line.Split('|');
			if (parts[0].Trim() != "food")
				continue;
			Dictionary<string, string> item = new Dictionary<string, string> { { "type", "0" }, { "potion", "" } };
			for (int i = 1; i < parts.Length; i++)
				item[parts[i].Split('=')[0].Trim()] = parts[i].Split('=')[1].Trim();
			foods.Add(new Food {
				id = foods.Count,
				name = item["name"],
				category = item["category"],
				type = int.Parse(item["type"]),
				potion = item["potion"],
				requiredLevel = int.Parse(item["level"]),
				image = Resources.Load<Sprite>(item["image"])
			});
		}
		return foods;
	}
}

/*
 * The food catalogue's item type: the "food" lines of Resources/Catalogue, one item a line,
 * "food | field=value | ...". A food's place among the food lines is its id, which the saved game
 * refers to, so new food goes at the end.
 */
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
}

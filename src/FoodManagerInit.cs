/*
 * The food catalogue's item type.
 */
public class FoodManagerInit {
	public struct Food {
		public int quantity;
	}
}

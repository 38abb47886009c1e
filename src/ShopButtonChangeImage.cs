/*
 * Every 2 seconds, moves to the next sprite, plays the ShopImageScale animation and swaps the
 * sprite 0.1 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtonChangeImage : MonoBehaviour {
	public Sprite[] images;
	private Image shopImage;
	private int index = 0;

	private void Start() {
		shopImage = this.transform.Find ("ShopImage").GetComponent<Image> ();
		if (images != null && images.Length > 0) {
			shopImage.sprite = images [0];
			InvokeRepeating ("ChangeImage", 2f, 2f);
		}
	}

	private void ChangeImage() {
		index++;
		// Wraps back to the first sprite after the last.
		if (index >= images.Length)
			index = 0;

		Invoke ("SpriteSwap", 0.1f);
		shopImage.GetComponent<Animator>().Play("ShopImageScale");
	}

	private void SpriteSwap() {
		shopImage.sprite = images [index];
	}
}

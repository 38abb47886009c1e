/*
 * A mini-game's menus. disabledObjects holds the pop-ups, which start hidden: the portrait ones in the
 * first half, the landscape ones in the second, at the same places.
 */
using System.Collections;
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public GameObject[] disabledObjects;

	public void ShowPopUpMenu(GameObject menu) {
		menu.SetActive(true);
		menu.GetComponent<Animator>().Play("Open");
	}

	public void ClosePopUpMenu(GameObject menu) {
		menu.GetComponent<Animator>().Play("MainMenuClosed");
		StartCoroutine(DisablePopUpMenu(menu));
	}

	IEnumerator DisablePopUpMenu(GameObject menu) {
		yield return new WaitForSeconds(0.9f);
		menu.SetActive(false);
	}

	public void EnableDisableFpsCounting(bool enable) {
		transform.Find("FpsCounter").gameObject.SetActive(enable);
	}

	public void ChangeOrientationNowToPortrait() {
		Screen.orientation = ScreenOrientation.Portrait;
	}
}

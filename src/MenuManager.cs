/*
 * A mini-game's menus: the pop-ups and the objects disabled while one shows.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public GameObject[] disabledObjects;

	public void ShowPopUpMenu(GameObject menu) { }
	public void ClosePopUpMenu(GameObject menu) { }
	public void EnableDisableFpsCounting(bool enable) { }
}

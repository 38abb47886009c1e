/*
 * Keeps one loading overlay alive across scene loads, reached through a lazily found singleton.
 * After each scene load it moves in front of the new Canvas. When random removal is on, it waits
 * one to four real seconds, then hides its children if the first is still shown and resets the
 * time scale to 1. Hiding also re-enables the fps counter when that is toggled on, along with the
 * ad buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FakeLoading : MonoBehaviour {
	private static FakeLoading instance = null;
	
	public static FakeLoading Instance {
		get {
			if (instance == null){
				instance = FindObjectOfType(typeof(FakeLoading)) as FakeLoading;
			}
			return instance;
		}
	}

	public static bool showFakeLoading;
	public static int fakeLoadingRemovalTimer;
	
	private void OnEnable() {
		// Pairing this with the unsubscribe in OnDisable keeps a disabled or destroyed overlay
		// from reacting to later loads.
		SceneManager.sceneLoaded += OnLevelLoaded;
	}
	
	private void OnDisable() {
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}
	
	private void OnLevelLoaded(Scene scene, LoadSceneMode mode) {
		transform.position = GameObject.Find("Canvas").GetComponent<Transform>().position + new Vector3(0, 0, -0.25f);
		transform.localScale = new Vector3(1, 1, 1);

		if (GlobalVariables.fakeLoadingRemovalRandom > 0) {
			fakeLoadingRemovalTimer = Random.Range(1, 5);
			StartCoroutine(CoolDownTimer());
		}
	}
	
	private void Awake() {
		DontDestroyOnLoad(transform);
	}
	
    private IEnumerator CoolDownTimer() {
        // Real time is used so the wait still ends while Time.timeScale is 0.
        var durationFinish = Time.realtimeSinceStartup + fakeLoadingRemovalTimer;
        
		while (Time.realtimeSinceStartup < durationFinish) {
		   yield return null;
		}

		if (transform.GetChild(0).gameObject.activeSelf) {
			DisableFakeLoadingPopup();	
		}

		Time.timeScale = 1;
    }

	private void DisableFakeLoadingPopup() {
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);	
		}

		if (GlobalVariables.fpsCountingToggle == 1) {
			GameObject.Find("Canvas").GetComponent<MenuManager>().EnableDisableFpsCounting(true);
		}

		ServicesManager.Instance.EnableAdButtonObjects();
	}
	
	private void OnApplicationPause(bool status) {
		Scene scene = SceneManager.GetActiveScene();
		string sceneName = scene.name;
	}

	public void SetShowFakeLoading() {
		showFakeLoading = PlayerPrefs.GetInt("FakeLoading") == 1;
	}
}

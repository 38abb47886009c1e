/*
 * The pet's touch controls: whether gestures are on, the pet's animator, the gym (threadmill and
 * weights), the neck that follows a drag, and food being dragged to the pet. The finger finds what it
 * touches by a ray from the camera; a UI object under the finger takes the touch instead. Stroking the
 * pet, its neck and its leg need gestures on; the food, the gym, the lamp and the console are ready
 * when their colliders are on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Gestures : MonoBehaviour {
	static Gestures instance;
	public static Gestures Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(Gestures)) as Gestures;
			return instance;
		}
	}

	public Animator animator;
	public bool gesturesEnabled = true;
	public GameObject neck;
	public Vector3 tempNeckPosition;
	public float bottomNeckLimit;
	public bool initiateNeckDrag;
	public bool petFollowControls;
	public GameObject gymWeight;
	public GameObject gymWeightIcon;
	public int runOnThreadmill;
	public bool startedRunningRegular;
	public float cooldownFitness;
	Transform touched;
	Vector3 lastFingerPosition;
	bool stroking;

	void Awake() {
		instance = this;
		animator = GetComponent<Animator>();
		neck = transform.Find("Neck").gameObject;
		gymWeight = transform.Find("GymWeight").gameObject;
		gymWeightIcon = GameObject.Find("3_Fitness/WeightsHolder/Weights");
	}

	void Update() {
		if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == null)
			TouchBegan(Touched());
		else if (Input.GetMouseButton(0) && touched != null && Input.mousePosition != lastFingerPosition)
			TouchMoved();
		if (Input.GetMouseButtonUp(0) && touched != null)
			TouchEnded();
	}

	// What the finger is on, found as FruitGameScript.RaycastFunct finds it.
	Transform Touched() {
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 500f))
			return hit.transform;
		return null;
	}

	bool IsPet(Transform t) {
		return t != null && (t == transform || t.parent == transform);
	}

	void TouchBegan(Transform hit) {
		lastFingerPosition = Input.mousePosition;
		if (hit == null)
			return;
		Transform fitnessRoom = gymWeightIcon.transform.parent.parent;
		if (hit.GetComponent<FoodInstance>() != null) {
			touched = hit;
			touched.GetComponent<Collider>().enabled = false;
		}
		else if (hit.gameObject == gymWeightIcon)
			Invoke("BeginLiftingWeights", 0.5f);
		else if (hit == fitnessRoom.Find("Threadmill_back") && runOnThreadmill < 3) {
			runOnThreadmill++;
			animator.SetInteger("ThreadmillLevel", runOnThreadmill);
			CancelBeginRunOnThreadmill();
			Invoke("BeginRunOnThreadmill", 0.5f);
		}
		else if (hit == GameObject.Find("4_Bedroom/Lamp").transform)
			VariablesManager.Instance.RegulateLight();
		else if (hit == VariablesManager.Instance.livingRoom.Find("Console"))
			VariablesManager.Instance.ShowMiniGamesRoom();
		else if (IsPet(hit) && gesturesEnabled) {
			touched = hit;
			if (hit == neck.transform)
				initiateNeckDrag = true;
			else if (hit.name == "Leg")
				SoundManager.Instance.Play_LegHop();
			else
				petFollowControls = true;
		}
	}

	// The food follows the finger, the neck stretches up with it, and the first stroke of the pet fills
	// its happiness (in the tutorial's living-room step, all of it at once).
	void TouchMoved() {
		lastFingerPosition = Input.mousePosition;
		Vector3 finger = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		VariablesManager variables = VariablesManager.Instance;
		if (!IsPet(touched))
			touched.position = new Vector3(finger.x, finger.y, touched.position.z);
		else if (initiateNeckDrag)
			neck.transform.position = new Vector3(tempNeckPosition.x, Mathf.Max(finger.y, bottomNeckLimit), tempNeckPosition.z);
		else if (petFollowControls && !stroking) {
			stroking = true;
			if (variables.tutorialFinished >= 1)
				variables.FillHappiness();
			else if (variables.tutorialHandHolder.gameObject.activeSelf)
				variables.StartCoroutine(variables.IncreaseHappinessFullTutorial());
		}
	}

	// Food let go over the pet is eaten, anywhere else it goes back onto its plate; a touch of the pet
	// ends and the pet shows what it needs.
	void TouchEnded() {
		if (!IsPet(touched)) {
			bool overPet = IsPet(Touched());
			touched.GetComponent<Collider>().enabled = true;
			if (overPet)
				touched.SendMessage("ReturnFoodToOriginalPos", SendMessageOptions.DontRequireReceiver);
			else
				ReturnFoodInstant();
		}
		else {
			if (stroking && VariablesManager.Instance.stopHappinessDrop)
				VariablesManager.Instance.StopFillHappiness();
			if (initiateNeckDrag)
				neck.transform.position = tempNeckPosition;
			stroking = false;
			petFollowControls = false;
			initiateNeckDrag = false;
			VariablesManager.Instance.CheckConditions();
		}
		touched = null;
	}

	void BeginLiftingWeights() {
		if (runOnThreadmill != 0)
			DefaultGymPosition();
		gymWeightIcon.SetActive(false);
		gymWeight.SetActive(true);
		animator.Play("LiftingWeights");
		SoundManager.Instance.Play_LiftingWeights();
		BeginExercise(25);
	}

	void BeginRunOnThreadmill() {
		Transform threadmill = gymWeightIcon.transform.parent.parent.Find("Threadmill_back");
		if (gymWeight.activeSelf) {
			gymWeight.SetActive(false);
			gymWeightIcon.SetActive(true);
			animator.Play("Idle");
			SoundManager.Instance.Stop_LiftingWeights();
		}
		VariablesManager.Instance.PositionPetAndShadowOnThreadmill();
		threadmill.GetComponent<Animator>().Play("ThreadmillLevel" + runOnThreadmill);
		threadmill.Find("RunParticles").gameObject.SetActive(true);
		SoundManager.Instance.Stop_ThreadmillLevel1();
		SoundManager.Instance.Stop_ThreadmillLevel2();
		SoundManager.Instance.Stop_ThreadmillLevel3();
		if (runOnThreadmill == 1)
			SoundManager.Instance.Play_ThreadmillLevel1();
		else if (runOnThreadmill == 2)
			SoundManager.Instance.Play_ThreadmillLevel2();
		else
			SoundManager.Instance.Play_ThreadmillLevel3();
		startedRunningRegular = VariablesManager.Instance.tutorialFinished >= 1;
		BeginExercise(25 + 25 * runOnThreadmill);
	}

	// Exercise fills fitness; in the tutorial, each step fills it up to the step's amount.
	void BeginExercise(int tutorialAmount) {
		VariablesManager variables = VariablesManager.Instance;
		cooldownFitness = 1f;
		if (variables.tutorialFinished == 0)
			variables.StartCoroutine(variables.WeightsTutorial(tutorialAmount));
		else if (!variables.stopFitnessDrop)
			variables.FillFitness();
	}

	// Food dragged from a plate goes back onto it at once.
	public void ReturnFoodInstant() {
		for (int plate = 1; plate <= 5; plate++)
			VariablesManager.Instance.kitchen.Find("FoodSlot" + plate + "/Food").localPosition = new Vector3(0, 0, 1);
	}

	public void CheckAndDisableBall() {
		if (transform.Find("Ball").gameObject.activeSelf)
			transform.Find("Ball").gameObject.SetActive(false);
	}

	// A pet that needs exercise stops hopping from a tickled leg.
	public void NoTickle() {
		if (SoundManager.Instance.legHop.isPlaying)
			SoundManager.Instance.Stop_LegHop();
	}

	// Off the threadmill and the weights: the pet stands in the gym again, its fitness stops filling.
	public void DefaultGymPosition() {
		CancelBeginRunOnThreadmill();
		CancelBeginLiftingWeights();
		runOnThreadmill = 0;
		startedRunningRegular = false;
		cooldownFitness = 0f;
		animator.SetInteger("ThreadmillLevel", runOnThreadmill);
		animator.Play("Idle");
		gymWeight.SetActive(false);
		gymWeightIcon.SetActive(true);
		gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().Play("ThreadmillIdle");
		gymWeightIcon.transform.parent.parent.Find("Threadmill_back/RunParticles").gameObject.SetActive(false);
		SoundManager.Instance.Stop_ThreadmillLevel1();
		SoundManager.Instance.Stop_ThreadmillLevel2();
		SoundManager.Instance.Stop_ThreadmillLevel3();
		SoundManager.Instance.Stop_LiftingWeights();
		VariablesManager.Instance.PositionPetAndShadowOffThreadmill();
		if (VariablesManager.Instance.stopFitnessDrop)
			VariablesManager.Instance.StopFillFitness();
	}

	public void CancelBeginRunOnThreadmill() {
		CancelInvoke("BeginRunOnThreadmill");
	}

	public void CancelBeginLiftingWeights() {
		CancelInvoke("BeginLiftingWeights");
	}
}

/*
 * The pet's touch controls: whether gestures are on, the pet's animator, the gym (threadmill and
 * weights), the neck that follows a drag, and food being dragged to the pet.
 */
using UnityEngine;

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

	void Awake() {
		instance = this;
		animator = GetComponent<Animator>();
		neck = transform.Find("Neck").gameObject;
		gymWeight = transform.Find("GymWeight").gameObject;
		gymWeightIcon = GameObject.Find("3_Fitness/WeightsHolder/Weights");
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

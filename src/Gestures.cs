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

	public void ReturnFoodInstant() {
	}

	public void CheckAndDisableBall() {
	}

	public void NoTickle() {
	}

	public void DefaultGymPosition() {
	}

	public void CancelBeginRunOnThreadmill() {
	}

	public void CancelBeginLiftingWeights() {
	}
}

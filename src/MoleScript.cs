/*
 * Drives one mole hole. Each activation picks a random mole kind, swaps the child sprite and
 * replays the pop-up clip on the parent's Animator, then schedules the next activation with
 * Invoke. A tap scores or changes the round time according to the kind. Pausing freezes the
 * animator and cancels the pending activation. Unpausing re-arms it, and the first unpause also
 * starts the cycle, because the speed is still zero from Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoleScript : MonoBehaviour {

	private Animator anim;
	private float invokeTime;
	private float animationSpeed;

	
	public Sprite goodSprite, badSprite, timeSprite;
	
	public int moleType;
	private float pauseAnimationLeftTime;
	public bool moleWhacked;
	
	void Awake ()
	{
		anim = transform.parent.GetComponent<Animator>();
		animationSpeed = 0.0f;

		invokeTime = Random.Range (2.0f, 4.0f);
	}

	public void PauseMole()
	{

		
		anim.speed = 0.0f;
		CancelInvoke("ActivateMole");
	}
	
	public void UnpauseMole()
	{
		if (animationSpeed > 0.0f) {
			float time = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
			// This is the wait left in the current clip. For example, speed 0.5 and normalizedTime
			// 0.4 give (1 - 0.4) / 0.5 = 1.2 s, and the random delay is added on top.
			float leftTime = (1.0f - time)/animationSpeed;
			invokeTime = Random.Range (1.0f, 3.0f);
			anim.speed = animationSpeed;
			Invoke ("ActivateMole", leftTime + invokeTime);
		}
		else
		{
			invokeTime = Random.Range (1.0f, 3.0f);
			animationSpeed = Random.Range (0.5f, 1.0f);
			anim.speed = animationSpeed;
			Invoke ("ActivateMole", 1.0f/animationSpeed + invokeTime);
		}
	}

	public void ActivateMole()
	{

		invokeTime = Random.Range (1.0f, 3.0f);
		animationSpeed = Random.Range (0.5f, 1.0f);
		
		
		// The integer range is 0 to 39. Only 8 is the clock mole (1 in 40), the other evens are 19
		// in 40, and the odds are 20 in 40.
		moleType = Random.Range(0, 40);
		
		if(moleType == 8)
		{
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = timeSprite;
		}
		else if(moleType % 2 == 0)
		{
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = goodSprite;
		}
		else
		{
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = badSprite;
		}

		moleWhacked = false;

		anim.speed = animationSpeed;
		
		
		anim.Play("MoleActive", 0 , 0);
		
		// The next pop-up comes after the clip time plus the delay. For example, speed 0.5 and a 2
		// s delay give 4 s.
		Invoke ("ActivateMole", 1.0f/animationSpeed + invokeTime);
	}
	
	void OnMouseDown()
	{
		// Taps are ignored while either pause flag is set, after this mole was already hit, or
		// while a UI element holds selection.
		if (!WhackAMoleManager.whackAMoleManager.gamePaused && !Timer.instance.gamePaused && !moleWhacked && EventSystem.current.currentSelectedGameObject == null) {
			moleWhacked = true;
			anim.speed = 1.0f;
			if(moleType == 8)
			{
				Timer.instance.AddTime(WhackAMoleManager.whackAMoleManager.timeForClockSmashed);
                SoundManagerMiniGames.Instance.Play_TimeBonus();
				anim.Play("TimeWhacked", 0 , 0);
			}
			else if(moleType % 2 == 0)
			{
				WhackAMoleManager.points += WhackAMoleManager.whackAMoleManager.pointsForGoodMoleWhacked;
				CanvasInPenguins.Instance.SetScore(WhackAMoleManager.points);
                // Integer division runs before doubling. For example, 57 points give 5 coins, or
                // 10 with double coins.
                CanvasInPenguins.Instance.SetCoins(GlobalVariables.doubleCoinsBought ? WhackAMoleManager.points / 10 * 2 : WhackAMoleManager.points / 10);
				
				Timer.instance.AddTime(WhackAMoleManager.whackAMoleManager.moleWhackedTimeAdd);
                SoundManagerMiniGames.Instance.Play_Score();
				anim.Play("MoleWhacked", 0 , 0);
			}
			else
			{
				Timer.instance.AddTime(-WhackAMoleManager.whackAMoleManager.wrongMoleWhackedDecreaseTime);
				SoundManagerMiniGames.Instance.Play_TimePenalty();
				anim.Play("BadMoleWhacked", 0 , 0);
			}
			
		}
	}
}

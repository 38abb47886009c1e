/*
 * Plays the mini games' sound effects, using one AudioSource per effect, each assigned in the
 * Inspector. Other scripts reach the component through the Instance property, which finds it in
 * the scene the first time it is read. Every Play_ method starts its source only when that source
 * has a clip and the shared SoundManager.soundOn flag equals 1, and it reads the flag at call time
 * instead of caching it. The Stop_ methods check only the clip, so a sound that is already playing
 * can be halted even after sound is switched off. FadeOut lowers a source's volume frame by frame,
 * then stops the source and restores its volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManagerMiniGames : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Cached result of the scene search; it stays null until Instance is first read.
    /// </summary>
    static SoundManagerMiniGames instance;
    public static SoundManagerMiniGames Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so after the object
            // is destroyed the next access searches the scene again; if no SoundManagerMiniGames
            // exists, every access repeats the search and returns null.
            if(instance == null)
                instance = FindObjectOfType(typeof(SoundManagerMiniGames)) as SoundManagerMiniGames;
            return instance;
        }
    }
    #endregion
    
    /// <summary>
    /// Every source below must be assigned, because each Play_ and Stop_ method reads its clip
    /// without first checking the source itself, so an empty slot throws instead of staying silent.
    /// </summary>
    public AudioSource gameOver;
    public AudioSource collectCoin;
    public AudioSource throwBall;
    public AudioSource hitHoop;
    public AudioSource ballFallDown;
    public AudioSource score;
    public AudioSource boardHit;
    public AudioSource jumpElevator;
    public AudioSource foodCollect;
    public AudioSource storeInBasket;
    public AudioSource bombHit;
    public AudioSource collectShield;
    public AudioSource collectScoreBoost;
    public AudioSource prepareForJump;
    public AudioSource jumpOwl;
    public AudioSource spikesHit;
    public AudioSource jumpPlanet;
    public AudioSource landPlanet;
    public AudioSource starCollect;
    public AudioSource hop;
    public AudioSource bounce;
    public AudioSource explodeClimb;
    public AudioSource extendStick;
    public AudioSource nextPlatform;
    public AudioSource swapPosition;
    public AudioSource eatFood;
    public AudioSource moveAssembly;
    public AudioSource timeBonus;
    public AudioSource timePenalty;
    public AudioSource blocksHit;
    public AudioSource running;
    public AudioSource rockFallDown;
    public AudioSource blades;
    public AudioSource woodenDoorOpen;
    public AudioSource hitTreeOrBox;
    public AudioSource explodeEvade;
    public AudioSource fall;
    public AudioSource jumpJumping;
    public AudioSource waterSplash;
    public AudioSource cardClick;
    public AudioSource cardsPaired;
    public AudioSource clearBoard;
    
	/// <summary>
	/// Calling Play on a source that is already playing restarts its clip from the beginning
	/// instead of layering a second copy, so rapid repeated calls cut the earlier sound short.
	/// </summary>
	public void Play_GameOver()
	{
		// soundOn is compared with exactly 1, so any other value, not only 0, keeps the effect
		// silent.
		if(gameOver.clip != null && SoundManager.soundOn == 1)
		{																	
			gameOver.Play();
		}
	}
	
	/// <summary>
	/// This has no soundOn check, so a game-over sound that started while sound was on can still be
	/// stopped after the player mutes.
	/// </summary>
	public void Stop_GameOver()
	{
		if(gameOver.clip != null)
		{																	
			gameOver.Stop();
		}
	}
		
	public void Play_CoinCollect()
	{
		if(collectCoin.clip != null && SoundManager.soundOn == 1)
		{																	
			collectCoin.Play();
		}
	}
	
	public void Play_ThrowBall()
	{
		if(throwBall.clip != null && SoundManager.soundOn == 1)
		{																	
			throwBall.Play();
		}
	}
	
	public void Play_HitHoop()
	{
		if(hitHoop.clip != null && SoundManager.soundOn == 1)
		{																	
			hitHoop.Play();
		}
	}
	
	public void Play_BallFallDown()
	{
		if(ballFallDown.clip != null && SoundManager.soundOn == 1)
		{																	
			ballFallDown.Play();
		}
	}
	
	public void Play_Score()
	{
		if(score.clip != null && SoundManager.soundOn == 1)
		{																	
			score.Play();
		}
	}
	
	public void Play_BoardHit()
	{
		if(boardHit.clip != null && SoundManager.soundOn == 1)
		{																	
			boardHit.Play();
		}
	}
	
	public void Play_JumpElevators()
	{
		if(jumpElevator.clip != null && SoundManager.soundOn == 1)
		{																	
			jumpElevator.Play();
		}
	}
	
	public void Play_FoodCollect()
	{
		if(foodCollect.clip != null && SoundManager.soundOn == 1)
		{																	
			foodCollect.Play();
		}
	}
	
	public void Play_StoreInBasket()
	{
		if(storeInBasket.clip != null && SoundManager.soundOn == 1)
		{																	
			storeInBasket.Play();
		}
	}
	
	public void Play_BombHit()
	{
		if(bombHit.clip != null && SoundManager.soundOn == 1)
		{																	
			bombHit.Play();
		}
	}

	public void Play_CollectShield()
	{
		if(collectShield.clip != null && SoundManager.soundOn == 1)
		{																	
			collectShield.Play();
		}
	}
	
	public void Play_CollectScoreBoost()
	{
		if(collectScoreBoost.clip != null && SoundManager.soundOn == 1)
		{																	
			collectScoreBoost.Play();
		}
	}
	
	/// <summary>
	/// This is one of four effects with a matching Stop_ method, alongside game over, extend stick
	/// and running; the other effects only play, and each ends when its clip ends.
	/// </summary>
	public void Play_PrepareForJump()
	{
		if(prepareForJump.clip != null && SoundManager.soundOn == 1)
		{																	
			prepareForJump.Play();
		}
	}
	
	public void Stop_PrepareForJump()
	{
		if(prepareForJump.clip != null)
		{																	
			prepareForJump.Stop();
		}
	}
	
	public void Play_JumpOwl()
	{
		if(jumpOwl.clip != null && SoundManager.soundOn == 1)
		{																	
			jumpOwl.Play();
		}
	}
	
	public void Play_SpikesHit()
	{
		if(spikesHit.clip != null && SoundManager.soundOn == 1)
		{																	
			spikesHit.Play();
		}
	}
	
	public void Play_JumpPlanet()
	{
		if(jumpPlanet.clip != null && SoundManager.soundOn == 1)
		{																	
			jumpPlanet.Play();
		}
	}
	
	public void Play_LandPlanet()
	{
		if(landPlanet.clip != null && SoundManager.soundOn == 1)
		{																	
			landPlanet.Play();
		}
	}
	
	public void Play_StarCollect()
	{
		if(starCollect.clip != null && SoundManager.soundOn == 1)
		{																	
			starCollect.Play();
		}
	}
	
	public void Play_Hop()
	{
		if(hop.clip != null && SoundManager.soundOn == 1)
		{																	
			hop.Play();
		}
	}
	
	public void Play_Bounce()
	{
		if(bounce.clip != null && SoundManager.soundOn == 1)
		{																	
			bounce.Play();
		}
	}
	
	public void Play_ExplodeClimb()
	{
		if(explodeClimb.clip != null && SoundManager.soundOn == 1)
		{																	
			explodeClimb.Play();
		}
	}
	
	/// <summary>
	/// Stop_ExtendStick below lets the caller cut this sound off early; otherwise it plays until
	/// its clip ends.
	/// </summary>
	public void Play_ExtendStick()
	{
		if(extendStick.clip != null && SoundManager.soundOn == 1)
		{																	
			extendStick.Play();
		}
	}
	
	public void Stop_ExtendStick()
	{
		if(extendStick.clip != null)
		{																	
			extendStick.Stop();
		}
	}
	
	public void Play_NextPlatform()
	{
		if(nextPlatform.clip != null && SoundManager.soundOn == 1)
		{																	
			nextPlatform.Play();
		}
	}
	
	public void Play_SwapPosition()
	{
		if(swapPosition.clip != null && SoundManager.soundOn == 1)
		{																	
			swapPosition.Play();
		}
	}
	
	public void Play_EatFood()
	{
		if(eatFood.clip != null && SoundManager.soundOn == 1)
		{																	
			eatFood.Play();
		}
	}
	
	public void Play_MoveAssembly()
	{
		if(moveAssembly.clip != null && SoundManager.soundOn == 1)
		{																	
			moveAssembly.Play();
		}
	}
	
	public void Play_TimeBonus()
	{
		if(timeBonus.clip != null && SoundManager.soundOn == 1)
		{																	
			timeBonus.Play();
		}
	}
	
	public void Play_TimePenalty()
	{
		if(timePenalty.clip != null && SoundManager.soundOn == 1)
		{																	
			timePenalty.Play();
		}
	}
	
	public void Play_BlocksHit()
	{
		if(blocksHit.clip != null && SoundManager.soundOn == 1)
		{																	
			blocksHit.Play();
		}
	}
	
	/// <summary>
	/// Stop_Running below is the only way this class ends the sound before its clip finishes.
	/// </summary>
	public void Play_Running()
	{
		if(running.clip != null && SoundManager.soundOn == 1)
		{																	
			running.Play();
		}
	}
	
	public void Stop_Running()
	{
		if(running.clip != null)
		{																	
			running.Stop();
		}
	}
	
	public void Play_RockFallDown()
	{
		if(rockFallDown.clip != null && SoundManager.soundOn == 1)
		{																	
			rockFallDown.Play();
		}
	}
	
	public void Play_Blades()
	{
		if(blades.clip != null && SoundManager.soundOn == 1)
		{																	
			blades.Play();
		}
	}
	
	public void Play_WoodenDoorOpen()
	{
		if(woodenDoorOpen.clip != null && SoundManager.soundOn == 1)
		{																	
			woodenDoorOpen.Play();
		}
	}
	
	public void Play_HitTreeOrBox()
	{
		if(hitTreeOrBox.clip != null && SoundManager.soundOn == 1)
		{																	
			hitTreeOrBox.Play();
		}
	}
	
	public void Play_ExplodeEvade()
	{
		if(explodeEvade.clip != null && SoundManager.soundOn == 1)
		{																	
			explodeEvade.Play();
		}
	}
	
	public void Play_Fall()
	{
		if(fall.clip != null && SoundManager.soundOn == 1)
		{																	
			fall.Play();
		}
	}
	
	public void Play_JumpJumping()
	{
		if(jumpJumping.clip != null && SoundManager.soundOn == 1)
		{																	
			jumpJumping.Play();
		}
	}
	
	public void Play_WaterSplash()
	{
		if(waterSplash.clip != null && SoundManager.soundOn == 1)
		{																	
			waterSplash.Play();
		}
	}
	
	public void Play_CardClick()
	{
		if(cardClick.clip != null && SoundManager.soundOn == 1)
		{																	
			cardClick.Play();
		}
	}
	
	public void Play_CardsPaired()
	{
		if(cardsPaired.clip != null && SoundManager.soundOn == 1)
		{																	
			cardsPaired.Play();
		}
	}
	
	public void Play_ClearBoard()
	{
		if(clearBoard.clip != null && SoundManager.soundOn == 1)
		{																	
			clearBoard.Play();
		}
	}

    /// <summary>
    /// Fades a source out over several frames and must be started with StartCoroutine. The time
    /// argument is the volume removed per frame, not a duration in seconds: a source at volume 1
    /// with time 0.1 reaches 0 after about ten frames. time must be positive, because with 0 the
    /// volume never changes and the loop never ends.
    /// </summary>
    IEnumerator FadeOut(AudioSource sound, float time){
		// The volume is saved first so that the source plays at its usual level the next time it
		// is used.
		float originalVolume = sound.volume;
       // MoveTowards lands exactly on 0 once the remaining volume is within one step, so this
       // exact comparison ends for a positive step.
       while (sound.volume != 0) {
           sound.volume = Mathf.MoveTowards(sound.volume, 0, time);
          yield return null;
       }
       // The source is stopped before its volume is restored; in the reverse order, the clip would
       // briefly play at full volume again.
       sound.Stop ();
		sound.volume = originalVolume;
   }
}

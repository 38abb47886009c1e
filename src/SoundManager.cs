/*
 * Plays the main game's sounds, each through its own AudioSource. Sounds play only while soundOn is 1
 * and no full-screen ad is shown; the mini-game music also needs musicOn, and the pet's own sounds
 * (snoring, waking up, the gym) stay silent while forceTurnOff is set.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Filled on first read by a scene search; nothing in this class sets it otherwise.
    /// </summary>
    static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            if(instance == null)
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Static, so the switches keep their values across scenes. 1 means on, and any other value
    /// counts as off.
    /// </summary>
    public static int soundOn = 1;
    public static int musicOn = 1;
    /// <summary>
    /// Read only by PlayPetSound, so it mutes the pet and gym sounds but not button clicks or
    /// music.
    /// </summary>
    public static bool forceTurnOff = false;
    /// <summary>
    /// Checked by both PlaySound and PlayMusic, so it silences effects and music alike.
    /// </summary>
    public static bool disableSoundWhileAdShown = false;

    public AudioSource buttonClick4;
    public AudioSource drinkPotion;
    public AudioSource earnMoney;
    public AudioSource spendMoney;
    public AudioSource levelUp;
    public AudioSource popupOpen;
    public AudioSource switchOnOff;
    public AudioSource petSnoring;
    public AudioSource petWakingUp;
    public AudioSource legHop;
    public AudioSource liftingWeights;
    public AudioSource threadmillLevel1;
    public AudioSource threadmillLevel2;
    public AudioSource threadmillLevel3;
    public AudioSource gameplayMusicMiniGames1;
    public AudioSource gameplayMusicMiniGames2;

    /// <summary>
    /// Skips a source with no clip. AudioSource.Play restarts a source that is already playing.
    /// </summary>
    void PlaySound(AudioSource sound)
    {
        if(sound.clip != null && soundOn == 1 && !disableSoundWhileAdShown)
        {
            sound.Play();
        }
    }

    /// <summary>
    /// Adds the forceTurnOff test in front of PlaySound, so a pet sound plays only when both gates
    /// are open.
    /// </summary>
    void PlayPetSound(AudioSource sound)
    {
        if(!forceTurnOff)
        {
            PlaySound(sound);
        }
    }

    /// <summary>
    /// Music depends on musicOn alone and plays even with soundOn at 0.
    /// </summary>
    void PlayMusic(AudioSource music)
    {
        if(music.clip != null && musicOn == 1 && !disableSoundWhileAdShown)
        {
            music.Play();
        }
    }

    public void Play_ButtonClick4() { PlaySound(buttonClick4); }
    public void Play_DrinkPotion() { PlaySound(drinkPotion); }
    public void Play_EarnMoney() { PlaySound(earnMoney); }
    public void Play_SpendMoney() { PlaySound(spendMoney); }
    public void Play_LevelUp() { PlaySound(levelUp); }
    public void Play_PopupOpen() { PlaySound(popupOpen); }
    public void Play_SwitchOnOff() { PlaySound(switchOnOff); }
    public void Play_PetSnoring() { PlayPetSound(petSnoring); }
    /// <summary>
    /// The Stop calls ignore every switch, so a looping sound can always be cut off.
    /// </summary>
    public void Stop_PetSnoring() { petSnoring.Stop(); }
    public void Play_PetWakingUp() { PlayPetSound(petWakingUp); }
    public void Play_LegHop() { PlayPetSound(legHop); }
    public void Stop_LegHop() { legHop.Stop(); }
    public void Play_LiftingWeights() { PlayPetSound(liftingWeights); }
    public void Stop_LiftingWeights() { liftingWeights.Stop(); }
    public void Play_ThreadmillLevel1() { PlayPetSound(threadmillLevel1); }
    public void Stop_ThreadmillLevel1() { threadmillLevel1.Stop(); }
    public void Play_ThreadmillLevel2() { PlayPetSound(threadmillLevel2); }
    public void Stop_ThreadmillLevel2() { threadmillLevel2.Stop(); }
    public void Play_ThreadmillLevel3() { PlayPetSound(threadmillLevel3); }
    public void Stop_ThreadmillLevel3() { threadmillLevel3.Stop(); }
    public void Play_GameplayMusicMiniGames1() { PlayMusic(gameplayMusicMiniGames1); }
    public void Stop_GameplayMusicMiniGames1() { gameplayMusicMiniGames1.Stop(); }
    public void Play_GameplayMusicMiniGames2() { PlayMusic(gameplayMusicMiniGames2); }
    public void Stop_GameplayMusicMiniGames2() { gameplayMusicMiniGames2.Stop(); }
}

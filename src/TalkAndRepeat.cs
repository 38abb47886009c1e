/*
 * Connects a VoiceRepeater on the same object to the pet's talking animation, and routes the
 * object's AudioSource through mixer groups that can be selected. Awake fetches the components and
 * registers callbacks, which set the animator's Talking integer while the pet object is active.
 * Start then begins voice repetition and forces audio output to the speaker.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class TalkAndRepeat : MonoBehaviour {

    VoiceRepeater voiceRepeater;
    GameObject pet;
    Transform selected;

    public AudioMixer audioMixer;
    public AudioMixerGroup[] effects;

    // Use this for initialization
    void Start ()
    {
        audioMixer.SetFloat("VertigoParam", 0.0249f);
        Debug.Log("Poceo s mrndzanje");
        voiceRepeater.StartTalking(null, 44100);

        iPhoneSpeaker.ForceToSpeaker ();
		ZenvirixOtherMessagesBinding.sendMessage ("ForceToSpeaker");
    }

    void Awake()
    {
        pet = GameObject.FindGameObjectWithTag("Pet");
        selected = transform.Find("Selected");

        // Awake runs before Start, so voiceRepeater is ready when Start calls StartTalking; if the
        // VoiceRepeater component is missing, the registrations below throw.
        voiceRepeater = GetComponent<VoiceRepeater>();

        voiceRepeater.RegisterStartListen(StartedListening);
        // The start of listening and the start of talking share one handler, so both set the same
        // animation state.
        voiceRepeater.RegisterStartTalking(StartedListening);
        voiceRepeater.RegisterEndTalking(DoneRepeating);
        voiceRepeater.RegisterTalking(Talk);
        voiceRepeater.RegisterTalkingLevelMute(Mute);

        if (!Application.HasUserAuthorization(UserAuthorization.Microphone))
            return;
    }

    // Listening
    private void StartedListening()
    {
        if(pet.activeSelf){
            // Talking is set to 3 while the ear is covered and to 1 otherwise; DoneRepeating
            // resets it to 0 and Talk sets it to 2.
            if(RoomsAndWardrobe.Instance.earCovered) {
                Gestures.Instance.animator.SetInteger("Talking", 3);
            }
            else{
                Gestures.Instance.animator.SetInteger("Talking", 1);
            }
        }
    }

    // Repeating
    private void StartedRepeating()
    {
    }

    // Done
    private void DoneRepeating()
    {
        if(pet.activeSelf){
            Gestures.Instance.animator.SetInteger("Talking", 0);
        }
    }

    private void Talk(float sound)
    {
        if(pet.activeSelf){
            Gestures.Instance.animator.SetInteger("Talking", 2);
        }
    }

    private void Mute(float sound)
    {
    }

    public void SoundEffectGroup(AudioMixerGroup group)
    {
        GetComponent<AudioSource>().outputAudioMixerGroup = group;
    }

    public void SoundEffect(int index)
    {
        // index must lie within the effects array assigned in the Inspector, or this line throws.
        GetComponent<AudioSource>().outputAudioMixerGroup = effects[index];
        Debug.Log("Effets: " + effects[index].name + "aaaaa: " + GetComponent<AudioSource>().outputAudioMixerGroup.name);
    }

    public void SelectButton(Button btn)
    {
        // Moves the selection marker onto the pressed button and copies the label text of the
        // button's first child into the label of the marker's first child.
        selected.GetComponent<RectTransform>().anchoredPosition = btn.GetComponent<RectTransform>().anchoredPosition;
        selected.GetChild(0).GetComponent<Text>().text = btn.transform.GetChild(0).GetComponent<Text>().text;
    }
}

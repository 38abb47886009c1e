// Stand-in for the voice-repeat plugin (VoiceRepeater), which cannot be had here.
using System;
using UnityEngine;

public class VoiceRepeater : MonoBehaviour
{
	private Action startListen, startTalking, endTalking;
	private Action<float> talking, talkingLevelMute;

	public void RegisterStartListen(Action callback) { startListen = callback; }

	public void RegisterStartTalking(Action callback) { startTalking = callback; }

	public void RegisterEndTalking(Action callback) { endTalking = callback; }

	public void RegisterTalking(Action<float> callback) { talking = callback; }

	public void RegisterTalkingLevelMute(Action<float> callback) { talkingLevelMute = callback; }

	public void StartTalking(string device, int sampleRate) { }
}

// Stand-in for the voice-repeat plugin (VoiceRepeater), which cannot be had here. It listens to the
// microphone; a voice starts when the level rises to VoiceLevel and stops after QuietToStop seconds below
// it; then it plays what it heard back, raised in pitch, through the object's AudioSource, and listens again.
using System;
using System.Collections.Generic;
using UnityEngine;

public class VoiceRepeater : MonoBehaviour
{
	private const float VoiceLevel = 0.1f;
	private const float QuietToStop = 0.5f;
	private const float Pitch = 1.5f;
	private const int BufferSeconds = 10;

	private Action startListen, startTalking, endTalking;
	private Action<float> talking, talkingLevelMute;

	private string device;
	private AudioClip microphone;
	private int readPosition;
	private List<float> heard;
	private int voiceEnd, quiet;
	private float[] repeated;
	private float playPosition;

	public void RegisterStartListen(Action callback) { startListen = callback; }

	public void RegisterStartTalking(Action callback) { startTalking = callback; }

	public void RegisterEndTalking(Action callback) { endTalking = callback; }

	public void RegisterTalking(Action<float> callback) { talking = callback; }

	public void RegisterTalkingLevelMute(Action<float> callback) { talkingLevelMute = callback; }

	public void StartTalking(string device, int sampleRate)
	{
		this.device = device;
		microphone = Microphone.Start(device, true, BufferSeconds, sampleRate);
		readPosition = 0;
	}

	void Update()
	{
		if (microphone == null)
			return;
		if (repeated != null)
		{
			Repeat();
			return;
		}
		float[] chunk = Listen();
		float level = Level(chunk, 0, chunk.Length);
		if (heard == null)
		{
			if (level < VoiceLevel)
				return;
			heard = new List<float>();
			quiet = 0;
			if (startListen != null)
				startListen();
		}
		heard.AddRange(chunk);
		if (level >= VoiceLevel)
		{
			voiceEnd = heard.Count;
			quiet = 0;
		}
		else
			quiet += chunk.Length;
		if (quiet >= QuietToStop * microphone.frequency)
			StartRepeating();
	}

	// What the microphone heard since the last look.
	private float[] Listen()
	{
		int position = Microphone.GetPosition(device);
		float[] chunk = new float[(position - readPosition + microphone.samples) % microphone.samples];
		microphone.GetData(chunk, readPosition);
		readPosition = position;
		return chunk;
	}

	private void StartRepeating()
	{
		repeated = RaisePitch(heard.GetRange(0, voiceEnd).ToArray(), microphone.frequency / 25);
		heard = null;
		playPosition = 0f;
		AudioSource speaker = GetComponent<AudioSource>();
		speaker.clip = AudioClip.Create("Voice", repeated.Length, 1, microphone.frequency, false);
		speaker.clip.SetData(repeated, 0);
		speaker.Play();
		if (startTalking != null)
			startTalking();
	}

	// While the voice plays, the level of what played since the last frame; when it is done, what the
	// microphone heard meanwhile (the pet's own voice) is passed over.
	private void Repeat()
	{
		if (!GetComponent<AudioSource>().isPlaying)
		{
			repeated = null;
			Listen();
			if (endTalking != null)
				endTalking();
			return;
		}
		int from = (int)playPosition;
		playPosition = Math.Min(playPosition + Time.deltaTime * microphone.frequency, repeated.Length);
		float level = Level(repeated, from, (int)playPosition);
		Action<float> callback = level >= VoiceLevel ? talking : talkingLevelMute;
		if (callback != null)
			callback(level);
	}

	private static float Level(float[] samples, int from, int to)
	{
		float peak = 0f;
		for (int i = from; i < to; i++)
			peak = Math.Max(peak, Math.Abs(samples[i]));
		return peak;
	}

	// The voice raised in pitch, keeping its length: two read heads run through it Pitch times as fast as
	// it was heard, each jumping back a window when it gets ahead, cross-faded so that the jumps are not heard.
	private static float[] RaisePitch(float[] voice, int window)
	{
		float[] raised = new float[voice.Length];
		for (int i = 0; i < voice.Length; i++)
			for (int head = 0; head < 2; head++)
			{
				double phase = (i * (Pitch - 1.0) + head * window / 2.0) % window;
				int from = i - window + (int)phase;
				if (from >= 0)
					raised[i] += (float)(1.0 - Math.Abs(2.0 * phase / window - 1.0)) * voice[from];
			}
		return raised;
	}
}

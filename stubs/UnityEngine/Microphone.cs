// Stand-in for the Unity engine: the device's microphone, and the WAV files that stand for what it hears
// and what the speaker plays. Written for this project's host; it is not Unity's code.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// The microphone hears the WAV file that the setting PET_MIC_WAV names, from the moment it starts, then
	// silence; with no setting it hears silence. Its clock is the frames'.
	public static class Microphone
	{
		private static AudioClip clip;
		private static float[] heard;
		private static float startedAt;
		private static int written;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			heard = EngineHost.MicrophoneWav != null ? Wav.Read(EngineHost.MicrophoneWav, frequency) : new float[0];
			startedAt = Time.realtimeSinceStartup;
			written = 0;
			return clip;
		}

		// Where the microphone writes in its clip, round and round; what it heard until now is in the clip.
		public static int GetPosition(string deviceName)
		{
			int now = (int)((Time.realtimeSinceStartup - startedAt) * clip.frequency);
			for (; written < now; written++)
				clip.data[written % clip.data.Length] = written < heard.Length ? heard[written] : 0f;
			return now % clip.data.Length;
		}
	}

	// 16-bit PCM WAV files: read as the first channel at a given rate, written from a clip.
	internal static class Wav
	{
		internal static float[] Read(string path, int frequency)
		{
			byte[] bytes = File.ReadAllBytes(path);
			int channels = 1, rate = frequency;
			for (int at = 12; at + 8 <= bytes.Length; )
			{
				string id = Encoding.ASCII.GetString(bytes, at, 4);
				int size = BitConverter.ToInt32(bytes, at + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(bytes, at + 10);
					rate = BitConverter.ToInt32(bytes, at + 12);
				}
				else if (id == "data")
				{
					int frames = Math.Min(size, bytes.Length - at - 8) / 2 / channels;
					float[] samples = new float[(int)((long)frames * frequency / rate)];
					for (int i = 0; i < samples.Length; i++)
						samples[i] = BitConverter.ToInt16(bytes, at + 8 + (int)((long)i * rate / frequency) * channels * 2) / 32768f;
					return samples;
				}
				at += 8 + size + (size & 1);
			}
			return new float[0];
		}

		internal static void Write(string path, AudioClip clip)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(Encoding.ASCII.GetBytes("RIFF"));
				w.Write(36 + clip.data.Length * 2);
				w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				w.Write(16);
				w.Write((short)1);
				w.Write((short)clip.channels);
				w.Write(clip.frequency);
				w.Write(clip.frequency * clip.channels * 2);
				w.Write((short)(clip.channels * 2));
				w.Write((short)16);
				w.Write(Encoding.ASCII.GetBytes("data"));
				w.Write(clip.data.Length * 2);
				foreach (float sample in clip.data)
					w.Write((short)(Math.Max(-1f, Math.Min(1f, sample)) * 32767));
			}
		}
	}
}

// Stand-in for the Unity engine: Application, Time, Debug, PlayerPrefs, Input, Screen, Random, Mathf,
// TouchScreenKeyboard and SceneManager. Written for this project's host; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchScreenKeyboardType { Default = 0, NamePhonePad = 6 }

	public static class Application
	{
		public static int loadedLevel { get { return EngineHost.LoadedScene; } }

		public static string loadedLevelName { get { return EngineHost.SceneName(EngineHost.LoadedScene); } }

		// The load happens at the end of the frame, as in Unity.
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }

		public static AsyncOperation LoadLevelAsync(string levelName) { return new AsyncOperation(levelName); }

		public static void OpenURL(string url) { EngineHost.Print("url: " + url); }

		// The device stand-in grants the microphone.
		public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
	}

	public class AsyncOperation : YieldInstruction
	{
		private readonly string scene;
		private bool allow = true;
		private bool requested;

		internal AsyncOperation(string scene)
		{
			this.scene = scene;
			Request();
		}

		public bool allowSceneActivation { get { return allow; } set { allow = value; Request(); } }

		/// <summary>
		/// In this stub, isDone is true as soon as the load has been requested, unlike Unity, where
		/// it turns true only when the scene has finished loading.
		/// </summary>
		public bool isDone { get { return requested; } }

		private void Request()
		{
			if (allow && !requested)
			{
				requested = true;
				EngineHost.RequestLoad(scene);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public class Debug
	{
		public static void Log(object message) { EngineHost.Print("log: " + message); }

		public static void LogError(object message) { EngineHost.Print("error: " + message); }
	}

	// Kept in a file whose path the setting PET_PREFS names (default save/playerprefs.txt); Save writes it.
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;
		private static readonly string FilePath = Environment.GetEnvironmentVariable("PET_PREFS") ?? Path.Combine("save", "playerprefs.txt");

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
								continue;
							string key = Unescape(parts[1]), text = Unescape(parts[2]);
							if (parts[0] == "int")
								values[key] = int.Parse(text, CultureInfo.InvariantCulture);
							else if (parts[0] == "float")
								values[key] = float.Parse(text, CultureInfo.InvariantCulture);
							else
								values[key] = text;
						}
				}
				return values;
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		private static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
				}
				else
					b.Append(s[i]);
			}
			return b.ToString();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }

		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }

		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static void DeleteKey(string key) { Values.Remove(key); }

		// For the host's show commands: every key, and a value as text (a string in quotes).
		public static IEnumerable<string> Keys { get { return new List<string>(Values.Keys); } }

		public static string Describe(string key)
		{
			object v = Values[key];
			return v is string s ? "\"" + s + "\"" : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
		}
	}

	public static class Input
	{
		private static bool held;
		private static int downFrame = -1, upFrame = -1, keyFrame = -1;
		private static KeyCode key;
		private static readonly Queue<Action> pending = new Queue<Action>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame == EngineHost.frame; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && upFrame == EngineHost.frame; }

		public static bool GetKeyDown(KeyCode code) { return keyFrame == EngineHost.frame && key == code; }

		// The host's input: each event takes effect at the next frame.
		public static void Press(Vector3 at) { pending.Enqueue(() => { mousePosition = at; held = true; downFrame = EngineHost.frame; }); }

		public static void Drag(Vector3 at) { pending.Enqueue(() => { mousePosition = at; }); }

		public static void Release(Vector3 at) { pending.Enqueue(() => { mousePosition = at; held = false; upFrame = EngineHost.frame; }); }

		public static void PressKey(KeyCode code) { pending.Enqueue(() => { key = code; keyFrame = EngineHost.frame; }); }

		internal static void BeginFrame()
		{
			if (pending.Count > 0)
				pending.Dequeue()();
		}
	}

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

		/// <summary>
		/// The sizes are fixed: 1080 by 1920 in portrait and 1920 by 1080 in landscape, unlike
		/// Unity, which reports the device's screen.
		/// </summary>
		public static int width { get { return orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight ? 1920 : 1080; } }

		public static int height { get { return width == 1920 ? 1080 : 1920; } }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		/// <summary>
		/// NextDouble stays below 1, so this never returns the maximum, unlike Unity's float Range,
		/// which can return it.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive); }

		public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive); }
	}

	public struct Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }

		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Math.Sign(target - current) * maxDelta;
		}

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard last;

		public string text { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			EngineHost.Print("keyboard: open \"" + text + "\"");
			// Only the text is kept. The keyboard type, autocorrection, multiline, secure, alert
			// and placeholder arguments are ignored, unlike Unity's on-screen keyboard, which uses
			// them.
			return last = new TouchScreenKeyboard { text = text };
		}

		// The host's keyboard: the text typed and confirmed, or cancelled.
		public static void Type(string typed)
		{
			if (last == null)
				return;
			last.text = typed;
			last.done = true;
		}

		public static void Cancel()
		{
			if (last != null)
				last.wasCanceled = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene(Application.loadedLevelName, Application.loadedLevel); }

		internal static void RaiseSceneLoaded(Scene scene)
		{
			if (sceneLoaded != null)
				foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
					EngineHost.Guard(() => handler(scene, LoadSceneMode.Single), handler.Method.DeclaringType.Name + "." + handler.Method.Name);
		}
	}
}

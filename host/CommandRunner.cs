// The host's command language: one command a line. It advances the game, taps buttons, delivers engine
// messages and shows what the game holds; everything the engine prints goes to the same output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Each command line goes through Execute, which splits it into words. Run then checks the
	/// words against Refusal and dispatches on the first word. Commands that act like user input
	/// advance one or two frames, so the game reacts before the next line is read.
	/// </summary>
	public class CommandRunner
	{
		/// <summary>
		/// Set once in the constructor and also handed to EngineHost.Output, so command replies and
		/// engine prints share one sink.
		/// </summary>
		private readonly Action<string> output;

		/// <summary>
		/// Set only by the quit command; Program stops reading input once it is true.
		/// </summary>
		public bool Quit { get; private set; }

		public CommandRunner(Action<string> output)
		{
			// Assigned before anything else runs, so text printed during scene registration or the
			// activity's OnCreate already has somewhere to go.
			this.output = output;
			EngineHost.Output = output;
			// With PET_SEED set, Random is seeded from it so runs repeat; a value that is not an
			// integer makes int.Parse throw out of the constructor, outside Execute's catch.
			string seed = Environment.GetEnvironmentVariable("PET_SEED");
			if (seed != null)
				UnityEngine.Random.InitState(int.Parse(seed));
			Scenes.Register();
			UnityPlayerActivity activity = new UnityPlayerActivity();
			// The activity is registered under the static name before OnCreate runs, so it is
			// already reachable that way during OnCreate.
			AndroidJavaObject.RegisterStatic("com.unity3d.player.UnityPlayer", "currentActivity", activity);
			activity.OnCreate();
		}

		// Opens the game at its first scene (build index 0), or at the scene named.
		public void Start(string scene)
		{
			EngineHost.LoadScene(scene ?? Scenes.First);
			// One frame after the load, so the new scene's objects have run once before the first
			// command.
			EngineHost.Frame();
		}

		public void Execute(string line)
		{
			string[] words = Words(line);
			// Blank lines and lines whose first word starts with # are skipped without ending a
			// step.
			if (words.Length == 0 || words[0].StartsWith("#"))
				return;
			// Any exception is printed as a "? message" line instead of stopping the host. This
			// includes too few words (an index error), a bad number or a missing object.
			try
			{
				Run(words[0], words.Skip(1).ToArray());
			}
			catch (Exception e)
			{
				output("? " + e.Message);
			}
			// Reached after every command that was not skipped, whether it failed or not.
			EngineHost.EndOfStep();
		}

		private void Run(string command, string[] a)
		{
			string refusal = Refusal(command, a);
			if (refusal != null)
			{
				output("? refused: " + refusal);
				return;
			}
			switch (command)
			{
				case "frames": Frames(int.Parse(a[0])); break;
				// Seconds become a whole number of frames. With a frame time of 0.02, "wait 0.5"
				// gives 25 frames.
				case "wait": Frames((int)Math.Round(Num(a[0]) / EngineHost.FrameTime)); break;
				case "load": EngineHost.LoadScene(a[0]); break;
				// Every word after the second is joined back into one argument; with none, the
				// argument is null and Send looks for a method with no parameters.
				case "send": Send(a[0], a[1], a.Length > 2 ? string.Join(" ", a.Skip(2)) : null); break;
				case "native": EngineHost.UnitySendMessage(a[0], a[1], a.Length > 2 ? string.Join(" ", a.Skip(2)) : ""); Frames(1); break;
				case "press": Input.Press(Point(a)); Frames(1); break;
				case "drag": Input.Drag(Point(a)); Frames(1); break;
				case "release": Input.Release(Point(a)); Frames(1); break;
				// Press and release hit the same point before any frame runs, then two frames let
				// the click play out.
				case "tap": Input.Press(Point(a)); Input.Release(Point(a)); Frames(2); break;
				case "back": Input.PressKey(KeyCode.Escape); Frames(1); break;
				// "-" clears the selection; any other word is an object path.
				case "select": EventSystem.current.SetSelectedGameObject(a[0] == "-" ? null : Object(a[0])); break;
				case "collide": Contact(a[0], a[1], "OnCollisionEnter2D", true); break;
				case "trigger": Contact(a[0], a[1], "OnTriggerEnter2D", false); break;
				case "untrigger": Contact(a[0], a[1], "OnTriggerExit2D", false); break;
				case "mousedown": Message(Object(a[0]), "OnMouseDown", null, false); break;
				case "pause": EngineHost.Broadcast("OnApplicationPause", true, true); break;
				case "resume": EngineHost.Broadcast("OnApplicationPause", false, true); break;
				case "quit": EngineHost.Broadcast("OnApplicationQuit", null, false); PlayerPrefs.Save(); Quit = true; break;
				case "type": TouchScreenKeyboard.Type(string.Join(" ", a)); Frames(1); break;
				case "cancel": TouchScreenKeyboard.Cancel(); Frames(1); break;
				// Without a fourth word the object keeps its current z.
				case "move": Object(a[0]).transform.position = new Vector3(Num(a[1]), Num(a[2]), a.Length > 3 ? Num(a[3]) : Object(a[0]).transform.position.z); break;
				case "show": output(Describe(a[0], Object(a[0]))); break;
				// Depth defaults to 2: the object, its children and their children.
				case "tree": Tree(Object(a[0]).transform, a[0], a.Length > 1 ? int.Parse(a[1]) : 2); break;
				case "scene": output("scene " + Application.loadedLevel + " " + Application.loadedLevelName + " timeScale=" + Time.timeScale.ToString(CultureInfo.InvariantCulture)); break;
				case "pref": output(a[0] + " = " + Pref(a[0])); break;
				// Keys are sorted ordinally, so the listing comes out in the same order on every
				// run.
				case "prefs": foreach (string key in PlayerPrefs.Keys.OrderBy(k => k, StringComparer.Ordinal)) output(key + " = " + Pref(key)); break;
				case "setpref": SetPref(a[0], a[1], string.Join(" ", a.Skip(2))); break;
				default: output("? unknown command " + command); break;
			}
		}

		// Only the store answers a purchase, and its stand-in never reports one: the host delivers no purchase
		// result, as a native message or a tap, and sets none of the flags that a purchase saves.
		private static readonly string[] PurchaseResults = { "InAppBought", "InappParrotBought", "ActuallyBuyParrot" };
		private static readonly string[] BoughtFlags = { "RADSForever", "PARRForever", "DCForever" };

		private static string Refusal(string command, string[] a)
		{
			// For native and send, the method is the part of the second word after its last dot;
			// for every other command it stays null, which no list entry matches.
			string method = command == "native" || command == "send" ? a[1].Substring(a[1].LastIndexOf('.') + 1) : null;
			// && binds tighter than ||, so PriceForAllInApps is refused only when some word
			// contains "#true", while the three purchase results are always refused.
			if (PurchaseResults.Contains(method) || method == "PriceForAllInApps" && string.Join(" ", a).Contains("#true"))
				return method + " is a purchase result, which only the store gives";
			if (command == "setpref" && BoughtFlags.Contains(a[0]))
				return a[0] + " is a bought flag, which only a purchase sets";
			return null;
		}

		// Words split at spaces; "a name with spaces" is one word.
		private static string[] Words(string line)
		{
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			// The appended space flushes the last word. Runs of spaces add nothing because word is
			// null between words.
			foreach (char ch in line.Trim() + " ")
			{
				if (ch == '"')
				{
					quoted = !quoted;
					// A quote starts a word even if nothing follows, so "" yields an empty word.
					// Quotes inside a word join its parts: a"b c" gives one word, ab c.
					word = word ?? new StringBuilder();
				}
				else if (ch == ' ' && !quoted)
				{
					if (word != null)
						words.Add(word.ToString());
					word = null;
				}
				else
					(word = word ?? new StringBuilder()).Append(ch);
			}
			return words.ToArray();
		}

		/// <summary>
		/// Invariant culture, so "0.5" parses the same whatever the machine's locale.
		/// </summary>
		private static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// A point on the screen: X Y in pixels, or where an object is (the centre of its box, if it has one).
		private static Vector3 Point(string[] a)
		{
			// A numeric first word means pixel coordinates in two words; anything else is an
			// object path.
			if (float.TryParse(a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
				return new Vector3(x, Num(a[1]), 0);
			Transform t = Object(a[0]).transform;
			BoxCollider[] boxes = t.GetComponents<BoxCollider>();
			// The first BoxCollider's centre is added to the object's position before projecting
			// through the main camera; the depth is dropped.
			Vector3 p = Camera.main.WorldToScreenPoint(t.position + (boxes.Length > 0 ? boxes[0].center : Vector3.zero));
			return new Vector3(p.x, p.y, 0);
		}

		private static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				EngineHost.Frame();
		}

		private static GameObject Object(string path)
		{
			GameObject go = EngineHost.Find(path);
			if (go == null)
				throw new Exception("no object " + path);
			return go;
		}

		// A tap on a button: its OnClick calls a public method of a script, with an optional argument.
		private void Send(string path, string target, string arg)
		{
			GameObject go = Object(path);
			// For "A.B", only components whose short type name is A are tried, and the method is
			// B; with no dot, every component on the object is tried.
			string typeName = target.Contains(".") ? target.Substring(0, target.LastIndexOf('.')) : null;
			string methodName = target.Substring(target.LastIndexOf('.') + 1);
			foreach (Component c in go.GetComponents<Component>())
			{
				if (typeName != null && c.GetType().Name != typeName)
					continue;
				MethodInfo method = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
				if (method == null)
					continue;
				object[] args = arg == null ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
				// A coroutine that the method returns runs, as the script calling it would start it.
				EngineHost.Guard(() => { if (method.Invoke(c, args) is System.Collections.IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine); }, c.GetType().Name + "." + methodName);
				// Only the first component with a matching method is called.
				return;
			}
			throw new Exception("no public " + target + " on " + path);
		}

		private static object Convert(string arg, Type type)
		{
			// GameObject and Component parameters take an object path; enums take a member name;
			// anything else goes through ChangeType with invariant culture.
			if (type == typeof(GameObject))
				return Object(arg);
			if (typeof(Component).IsAssignableFrom(type))
				return Object(arg).GetComponent(type);
			if (type.IsEnum)
				return Enum.Parse(type, arg);
			return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}

		private static void Message(GameObject go, string message, object value, bool hasValue)
		{
			// An object inactive in the hierarchy gets nothing, and disabled behaviours are
			// skipped, with no error either way.
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				if (mb.enabled && go.activeInHierarchy)
					EngineHost.CallMethod(mb, message, value, hasValue);
		}

		// A contact between two objects, delivered to the scripts of both, as the physics engine would.
		private static void Contact(string first, string second, string message, bool collision)
		{
			GameObject a = Object(first), b = Object(second);
			// Each side receives the other: a Collision2D built from it for collisions, or its
			// Collider2D (which may be null) for triggers.
			Message(a, message, collision ? (object)new Collision2D(b) : b.GetComponent<Collider2D>(), true);
			Message(b, message, collision ? (object)new Collision2D(a) : a.GetComponent<Collider2D>(), true);
		}

		/// <summary>
		/// A key that was never set prints as "(none)".
		/// </summary>
		private static string Pref(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.Describe(key) : "(none)"; }

		private static void SetPref(string key, string type, string value)
		{
			// Any type word other than int or float stores the joined remaining words as a string.
			// Each set is saved at once.
			if (type == "int")
				PlayerPrefs.SetInt(key, int.Parse(value));
			else if (type == "float")
				PlayerPrefs.SetFloat(key, Num(value));
			else
				PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		private void Tree(Transform t, string path, int depth)
		{
			output(Describe(path, t.gameObject));
			// At depth 0 only the node itself is printed. Child paths are built from names joined
			// with "/".
			if (depth > 0)
				foreach (Transform child in t)
					Tree(child, path + "/" + child.name, depth - 1);
		}

		private static string Describe(string path, GameObject go)
		{
			// activeSelf false reads "inactive"; active but under a hidden parent reads "active
			// (parent hidden)".
			StringBuilder b = new StringBuilder(path + ": " + (!go.activeSelf ? "inactive" : go.activeInHierarchy ? "active" : "active (parent hidden)"));
			foreach (Component c in go.GetComponents<Component>())
			{
				// C# takes the first matching case, so SpriteRenderer, listed before Renderer,
				// reports its sprite and not a material. Components matching no case add nothing.
				switch (c)
				{
					case Text t: b.Append(" text=\"" + t.text + "\""); break;
					case Image i: b.Append(" image(" + (i.enabled ? "" : "disabled ") + "sprite=" + Name(i.sprite) + " fill=" + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + " color=" + i.color + ")"); break;
					case RawImage r: b.Append(" rawimage=" + Name(r.texture)); break;
					case Button btn: b.Append(" button(" + (btn.interactable ? "interactable" : "not interactable") + ")"); break;
					case Animator an: b.Append(" animator(state=" + an.state + string.Concat(an.Parameters.Select(p => " " + p.Key + "=" + p.Value)) + ")"); break;
					case SpriteRenderer sr: b.Append(" sprite=" + Name(sr.sprite) + (sr.enabled ? "" : " (disabled)")); break;
					case Renderer r: b.Append(Material(r)); break;
					case AudioSource au: b.Append(" audio(" + Name(au.clip) + (au.isPlaying ? " playing" : "") + ")"); break;
					case Rigidbody2D rb: b.Append(" velocity=" + rb.velocity); break;
					case Transform tr: b.Append(" position=" + tr.position); break;
					case MonoBehaviour mb: b.Append(" [" + mb.GetType().Name + (mb.enabled ? "" : " disabled") + "]"); break;
				}
			}
			return b.ToString();
		}

		// A mesh's material: its main and decal textures and tiling; a skinned mesh adds its blend-shape weights.
		private static string Material(Renderer r)
		{
			Material m = r.material;
			// Exactly blend-shape indices 0 to 4 are read from a skinned mesh.
			string shapes = r is SkinnedMeshRenderer skinned ? " blend=" + string.Join(",", Enumerable.Range(0, 5).Select(i => skinned.GetBlendShapeWeight(i))) : "";
			return " material(main=" + Name(m.GetTexture("_MainTex")) + " decal=" + Name(m.GetTexture("_DecalTex")) + " tiling=" + m.mainTextureScale + ")" + shapes;
		}

		/// <summary>
		/// A missing asset prints as "none".
		/// </summary>
		private static string Name(UnityEngine.Object o) { return o == null ? "none" : o.name; }
	}
}

// Stand-in for the Unity engine: the player loop, scene loading and message dispatch that Unity's native
// side does. The host drives it: it registers scenes, runs frames and delivers input and messages.
// Written for this project's host; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Every line the engine prints (logs, opened URLs, sounds, Android calls, scene loads) goes here.
		public static Action<string> Output;

		public const float FrameTime = 1f / 30f;

		// The sound devices' settings, read when the engine starts: the WAV file the microphone hears and
		// the WAV file the speaker writes what it plays to.
		internal static readonly string MicrophoneWav = Environment.GetEnvironmentVariable("PET_MIC_WAV");
		internal static readonly string SpeakerWav = Environment.GetEnvironmentVariable("PET_SPEAKER_WAV");

		internal static int frame;
		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Object> pendingDestroy = new List<Object>();
		private static readonly SortedDictionary<int, KeyValuePair<string, Action>> scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
		private static readonly Queue<Action> nativeMessages = new Queue<Action>();
		private static int loadedScene = -1;
		private static int pendingScene = -1;
		private static bool building;

		public static void Print(string line) { Output?.Invoke(line); }

		// ---- scenes ----

		// Registers a scene under its build index.
		public static void AddScene(int buildIndex, string name, Action build) { scenes[buildIndex] = new KeyValuePair<string, Action>(name, build); }

		public static int SceneIndex(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
				if (s.Value.Key == name || s.Key.ToString() == name)
					return s.Key;
			return -1;
		}

		internal static string SceneName(int index) { return scenes.TryGetValue(index, out KeyValuePair<string, Action> s) ? s.Key : ""; }

		internal static int LoadedScene { get { return loadedScene; } }

		internal static void RequestLoad(string name)
		{
			int index = SceneIndex(name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingScene = index;
		}

		// Loads a scene now: everything not kept by DontDestroyOnLoad is destroyed first.
		public static void LoadScene(string name)
		{
			int index = SceneIndex(name);
			if (index < 0)
				throw new ArgumentException("no scene " + name);
			pendingScene = -1;
			foreach (GameObject root in Roots())
				if (!root.persistent)
					DestroyNow(root);
			loadedScene = index;
			name = scenes[index].Key;
			Print("scene: " + name);
			building = true;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject root in Roots())
				Refresh(root);
			SceneManager.RaiseSceneLoaded(new Scene(name, index));
		}

		// ---- the object list ----

		internal static void AddRoot(GameObject go)
		{
			if (!roots.Contains(go))
				roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		public static List<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }

		// A scene object ("Canvas/PopUps/X", first part a root, or any object's name) without making placeholders.
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			GameObject current = roots.FirstOrDefault(r => !r.destroyed && r.name == parts[0]) ?? FindByName(parts[0], false);
			for (int i = 1; i < parts.Length && current != null; i++)
				current = current.transform.FindChild(parts[i])?.gameObject;
			return current;
		}

		internal static GameObject FindByName(string name, bool activeOnly)
		{
			if (name.Contains("/"))
			{
				GameObject byPath = Find(name);
				return byPath != null && (!activeOnly || byPath.activeInHierarchy) ? byPath : null;
			}
			foreach (GameObject root in Roots())
			{
				GameObject found = FindInTree(root.transform, name, activeOnly);
				if (found != null)
					return found;
			}
			return null;
		}

		private static GameObject FindInTree(Transform t, string name, bool activeOnly)
		{
			if (activeOnly && !t.gameObject.activeInHierarchy)
				return null;
			if (t.gameObject.name == name)
				return t.gameObject;
			foreach (Transform child in t.children.ToArray())
			{
				GameObject found = FindInTree(child, name, activeOnly);
				if (found != null)
					return found;
			}
			return null;
		}

		// A prefab or other asset object: it lives outside the scene until it is instantiated.
		public static GameObject CreatePrefab(string name) { return new GameObject(name, true); }

		public static IEnumerable<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject root in Roots())
				Collect(root.transform, all);
			return all;
		}

		private static void Collect(Transform t, List<MonoBehaviour> all)
		{
			foreach (Component c in t.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
					all.Add(mb);
			foreach (Transform child in t.children.ToArray())
				Collect(child, all);
		}

		// ---- life cycle ----

		// Brings every behaviour under go in line with its active and enabled state: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject go)
		{
			if (building || go.destroyed)
				return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(go.transform, list);
			foreach (MonoBehaviour mb in list)
			{
				if (mb.destroyed)
					continue;
				bool activeHere = mb.gameObject.activeInHierarchy;
				if (activeHere && !mb.awoken)
				{
					mb.awoken = true;
					CallMessage(mb, "Awake");
				}
				bool shouldLive = mb.gameObject.activeInHierarchy && mb.isEnabled && !mb.destroyed;
				if (shouldLive && !mb.live)
				{
					mb.live = true;
					CallMessage(mb, "OnEnable");
				}
				else if (!shouldLive && mb.live)
				{
					mb.live = false;
					CallMessage(mb, "OnDisable");
				}
				if (!mb.gameObject.activeInHierarchy)
					mb.StopAllCoroutinesInternal();
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null && !pendingDestroy.Contains(obj))
				pendingDestroy.Add(obj);
		}

		internal static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (obj.destroyed)
					continue;
				if (obj is GameObject go)
					DestroyNow(go);
				else if (obj is Component c)
					DestroyComponent(c);
				else
					obj.destroyed = true;
			}
		}

		private static void DestroyNow(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(go.transform, list);
			foreach (MonoBehaviour mb in list)
				DestroyComponent(mb);
			MarkDestroyed(go.transform);
			if (go.transform.parentTransform != null)
				go.transform.parentTransform.children.Remove(go.transform);
			roots.Remove(go);
		}

		private static void MarkDestroyed(Transform t)
		{
			foreach (Transform child in t.children.ToArray())
				MarkDestroyed(child);
			foreach (Component c in t.gameObject.components)
				c.destroyed = true;
			t.gameObject.destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && !mb.destroyed)
			{
				if (mb.live)
				{
					mb.live = false;
					CallMessage(mb, "OnDisable");
				}
				if (mb.awoken)
					CallMessage(mb, "OnDestroy");
				mb.StopAllCoroutinesInternal();
				mb.invocations.Clear();
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// ---- the frame ----

		// Runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines.
		public static void Frame()
		{
			frame++;
			// Each frame lasts exactly FrameTime here, where Unity measures the time each frame
			// takes.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			// Messages that these send in turn arrive at the next frame.
			for (int pending = nativeMessages.Count; pending > 0; pending--)
				nativeMessages.Dequeue()();
			FlushDestroys();

			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					if (CallMessage(mb, "Start") is IEnumerator routine)
						mb.StartCoroutine(routine);
				}
			// FixedUpdate runs once a frame here, where Unity runs it zero or more times a frame
			// on its fixed timestep.
			RunPhase("FixedUpdate");
			RunPhase("Update");
			foreach (MonoBehaviour mb in Behaviours())
				RunInvocations(mb);
			foreach (MonoBehaviour mb in Behaviours())
				RunCoroutines(mb, false);
			RunPhase("LateUpdate");
			RunPhase("OnGUI");
			foreach (MonoBehaviour mb in Behaviours())
				RunCoroutines(mb, true);
			EndOfStep();
		}

		// What happens after each frame and each host command: queued destroys, then a requested scene load.
		public static void EndOfStep()
		{
			FlushDestroys();
			if (pendingScene >= 0)
				LoadScene(scenes[pendingScene].Key);
		}

		private static void RunPhase(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && mb.started && !mb.destroyed)
					CallMessage(mb, message);
		}

		private static void RunInvocations(MonoBehaviour mb)
		{
			foreach (MonoBehaviour.Invocation inv in mb.invocations.ToArray())
			{
				if (mb.destroyed || Time.time < inv.at || !mb.invocations.Contains(inv))
					continue;
				if (inv.repeatRate >= 0)
					inv.at += Math.Max(inv.repeatRate, FrameTime);
				else
					mb.invocations.Remove(inv);
				CallMethod(mb, inv.methodName, null, false);
			}
		}

		private static void RunCoroutines(MonoBehaviour mb, bool endOfFrame)
		{
			foreach (Coroutine c in mb.coroutines.ToArray())
				if (!mb.destroyed && c.Ready(endOfFrame))
					c.Step();
			mb.coroutines.RemoveAll(c => c.done);
		}

		// ---- messages ----

		private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		private static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "::" + name;
			if (!methodCache.TryGetValue(key, out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methodCache[key] = found = list.ToArray();
			}
			return found;
		}

		internal static bool HasMethod(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }

		// Calls a method by name, public or not, with one argument or none, as Unity's messages and
		// SendMessage do. An exception is printed and the frame goes on, as in Unity.
		public static object CallMethod(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] candidates = Methods(mb.GetType(), name);
			MethodInfo method = null;
			if (hasValue)
				method = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			if (method == null)
				method = candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method == null && !hasValue)
				method = candidates.FirstOrDefault(m => m.GetParameters().Length == 1);
			if (method == null)
				return null;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				return method.Invoke(method.IsStatic ? null : mb, args);
			}
			catch (TargetInvocationException e)
			{
				ReportException(e.InnerException, mb, name);
				return null;
			}
		}

		internal static object CallMessage(MonoBehaviour mb, string message)
		{
			return Methods(mb.GetType(), message).Length == 0 ? null : CallMethod(mb, message, null, false);
		}

		internal static void ReportException(Exception e, MonoBehaviour mb, string where)
		{
			ReportException(e, mb.GetType().Name + "." + where);
		}

		private static void ReportException(Exception e, string where)
		{
			string at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault() ?? "";
			Print("exception: " + e.GetType().Name + ": " + e.Message + " in " + where + " " + at);
		}

		// Runs engine-called code the way Unity does: an exception is printed and the frame goes on.
		public static void Guard(Action action, string where)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				ReportException(e is TargetInvocationException t ? t.InnerException : e, where);
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && HasMethod(mb, name))
				{
					received = true;
					CallMethod(mb, name, value, hasValue);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Sends a message to every behaviour that has it (OnApplicationPause, OnApplicationQuit, ...).
		public static void Broadcast(string message, object value, bool hasValue)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && !mb.destroyed && HasMethod(mb, message))
					CallMethod(mb, message, value, hasValue);
		}

		// A message from the native (Android) side, UnitySendMessage-style: delivered at the next frame.
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			nativeMessages.Enqueue(() =>
			{
				GameObject target = FindByName(objectName, true);
				if (target == null)
					Print("native: no object " + objectName + " for " + methodName);
				else
					SendMessage(target, methodName, message, true, SendMessageOptions.DontRequireReceiver);
			});
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source.transform, null, map).gameObject;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform))
					RemapFields(c, map);
			Refresh(copy);
			return map[original];
		}

		private static Transform CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.gameObject.name, false);
			go.tag = source.gameObject.tag;
			go.active = source.gameObject.active;
			map[source.gameObject] = go;
			map[source] = go.transform;
			go.transform.localPosition = source.localPosition;
			go.transform.localRotation = source.localRotation;
			go.transform.localScale = source.localScale;
			if (parent != null)
			{
				RemoveRoot(go);
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			bool wasBuilding = building;
			building = true;
			foreach (Component c in source.gameObject.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.children)
				CloneTree(child, go.transform, map);
			building = wasBuilding;
			return go.transform;
		}

		private static void RemapFields(Component target, Dictionary<Object, Object> map)
		{
			Component source = (Component)map.First(p => p.Value == target).Key;
			for (Type t = target.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field is copied, private and unserialized ones too, and a
					// list or array is shared with the original, where Unity's Instantiate copies
					// serialized fields only and gives the copy its own lists.
					object v = f.GetValue(source);
					if (v is Object o && map.TryGetValue(o, out Object mapped))
						v = mapped;
					f.SetValue(target, v);
				}
			if (source is Behaviour b)
				((Behaviour)target).isEnabled = b.isEnabled;
		}
	}
}

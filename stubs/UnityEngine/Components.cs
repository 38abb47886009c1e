// Stand-in for the Unity engine: the engine components and assets that src/ touches. What a renderer,
// a physics engine or a sound card would do is recorded, not simulated.
// Written for this project's host; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type t) { }
	}

	// ---- assets: blank placeholders with a name ----

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class RuntimeAnimatorController : Object { }

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Vector2 mainTextureScale { get; set; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	public class ScriptableObject : Object { }

	public class TrackedReference { }

	// ---- rendering ----

	public class Renderer : Component
	{
		private Material ownMaterial;

		public bool enabled { get; set; } = true;

		// A blank sprite or mesh is one unit wide, so the bounds are the scale around the position.
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material { name = name }); }
			set { ownMaterial = value; }
		}

		/// <summary>
		/// sharedMaterial is the same object as material here, where Unity's material getter gives
		/// the renderer its own copy of the shared material.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		private readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }

		public float GetBlendShapeWeight(int index) { return weights.TryGetValue(index, out float w) ? w : 0f; }
	}

	public sealed class Camera : Behaviour
	{
		private float? fixedAspect;

		public float orthographicSize { get; set; } = 5f;

		public float aspect { get { return fixedAspect ?? (float)Screen.width / Screen.height; } set { fixedAspect = value; } }

		// The camera tagged MainCamera; a scene always has one, so a missing one is a blank placeholder.
		public static Camera main
		{
			get
			{
				// Unity's Camera.main gives null when no object is tagged MainCamera; this stub
				// makes a new object with that tag instead.
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				if (go == null)
				{
					go = new GameObject("Main Camera");
					go.tag = "MainCamera";
				}
				return go.GetComponent<Camera>();
			}
		}

		// An orthographic camera looking down z.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float x = c.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = c.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			// The given z comes back as the world z, where Unity's orthographic camera adds it to
			// its own z.
			return new Vector3(x, y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float x = ((position.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width;
			float y = ((position.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height;
			return new Vector3(x, y, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 p = ScreenToWorldPoint(pos);
			return new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
		}
	}

	public sealed class Canvas : Behaviour
	{
		public bool overrideSorting { get; set; }
	}

	public class CanvasRenderer : Component { }

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	// ---- animation ----

	public struct AnimatorStateInfo
	{
		internal string state;
		internal float elapsed;

		public bool IsName(string name) { return name == state || name == "Base Layer." + state; }

		// Each placeholder clip lasts one second.
		public float normalizedTime { get { return elapsed; } }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// Keeps the state last played, when it was entered and the parameters; a state's behaviours
	// (set by the host's scene) hear OnStateEnter and OnStateExit when it is entered and left.
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		private readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
		private float enteredAt;

		public string state { get; private set; } = "";

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

		public IEnumerable<KeyValuePair<string, object>> Parameters { get { return parameters.ToList(); } }

		public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
		{
			if (!behaviours.TryGetValue(stateName, out List<StateMachineBehaviour> list))
				behaviours[stateName] = list = new List<StateMachineBehaviour>();
			list.Add(behaviour);
		}

		public void Play(string stateName) { Play(stateName, -1, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			string shortName = stateName.StartsWith("Base Layer.") ? stateName.Substring("Base Layer.".Length) : stateName;
			string old = state;
			AnimatorStateInfo oldInfo = GetCurrentAnimatorStateInfo(0);
			// The state changes and the behaviours hear of it at once, where Unity applies Play at
			// the animator's next update.
			state = shortName;
			enteredAt = Time.time - normalizedTime;
			foreach (StateMachineBehaviour b in StateBehaviours(old))
				EngineHost.Guard(() => b.OnStateExit(this, oldInfo, 0), b.GetType().Name + ".OnStateExit");
			foreach (StateMachineBehaviour b in StateBehaviours(shortName))
				EngineHost.Guard(() => b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0), b.GetType().Name + ".OnStateEnter");
		}

		private List<StateMachineBehaviour> StateBehaviours(string stateName)
		{
			return stateName != null && behaviours.TryGetValue(stateName, out List<StateMachineBehaviour> list) ? list.ToList() : new List<StateMachineBehaviour>();
		}

		/// <summary>
		/// No blending: the transition duration is ignored and the state is played at once, unlike
		/// Unity, which fades between the two.
		/// </summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer, 0f); }

		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state, elapsed = (Time.time - enteredAt) * speed };
		}

		/// <summary>
		/// Parameters need no declaring here: a missing name reads as false or 0 and setting one
		/// adds it, where Unity warns that the parameter does not exist.
		/// </summary>
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

		public void SetBool(string name, bool value) { parameters[name] = value; }

		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }

		public void SetInteger(string name, int value) { parameters[name] = value; }

		public void SetTrigger(string name) { parameters[name] = "trigger"; }
	}

	public class AnimationState : TrackedReference
	{
		public float length { get; set; } = 1f;
	}

	public sealed class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

		public string playing { get; private set; } = "";

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public AnimationState this[string name]
		{
			get
			{
				if (!clips.TryGetValue(name, out AnimationState s))
					clips[name] = s = new AnimationState();
				return s;
			}
		}
	}

	// ---- sound: recorded and printed ----

	// A placeholder clip lasts one second; a clip that the game makes holds its samples.
	public class AudioClip : Object
	{
		internal float[] data;
		internal int channels = 1;

		public int frequency { get; private set; }

		public int samples { get { return data.Length / channels; } }

		public float length { get { return data == null ? 1f : (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, data = new float[lengthSamples * channels], channels = channels, frequency = frequency };
		}

		// Reading or writing past the end goes on from the start, as in a looping clip.
		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
				data[i] = this.data[(offsetSamples * channels + i) % this.data.Length];
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
				this.data[(offsetSamples * channels + i) % this.data.Length] = data[i];
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		private float startedAt = -1f;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

		public bool isPlaying
		{
			get { return startedAt >= 0 && (loop || clip == null || Time.time - startedAt < clip.length); }
		}

		// A clip with samples is also written to the WAV file that the setting PET_SPEAKER_WAV names.
		public void Play()
		{
			startedAt = Time.time;
			if (clip != null && clip.data != null && EngineHost.SpeakerWav != null)
				Wav.Write(EngineHost.SpeakerWav, clip);
			EngineHost.Print("sound: " + (clip != null ? clip.name : name) + (outputAudioMixerGroup != null ? " through " + outputAudioMixerGroup.name : ""));
		}

		public void Stop()
		{
			if (isPlaying)
				EngineHost.Print("sound stop: " + (clip != null ? clip.name : name));
			startedAt = -1f;
		}
	}

	// ---- physics: kept, not simulated; the host delivers contacts ----

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	// The box that the scene gives a collider: its centre from the object's position, and its size.
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
	}

	public class BoxCollider2D : Collider2D { }

	public class EdgeCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}

	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyType2D bodyType { get; set; }
		public float mass { get; set; } = 1f;
		public bool sleeping { get; private set; }

		// An impulse on a body at rest: the velocity it gives, as one physics step would.
		public void AddForce(Vector2 force) { velocity = velocity + force * (Time.fixedDeltaTime / mass); }

		public void Sleep() { sleeping = true; }

		public void WakeUp() { sleeping = false; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		// The nearest enabled box collider on an active object that the ray passes through.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = 0f;
			foreach (GameObject root in EngineHost.Roots())
				foreach (BoxCollider box in Boxes(root.transform))
				{
					float distance = Distance(ray, box);
					if (distance >= 0f && distance <= maxDistance && (hitInfo.transform == null || distance < nearest))
					{
						nearest = distance;
						// Only transform is set on the hit; Unity also fills in the point, normal,
						// distance and collider.
						hitInfo.transform = box.transform;
					}
				}
			return hitInfo.transform != null;
		}

		private static IEnumerable<BoxCollider> Boxes(Transform t)
		{
			if (!t.gameObject.activeInHierarchy)
				yield break;
			// Only BoxCollider components count here, where Unity's Raycast tests every kind of 3D
			// collider.
			foreach (Component c in t.gameObject.components)
				if (c is BoxCollider box && box.enabled && !box.destroyed)
					yield return box;
			foreach (Transform child in t.children.ToArray())
				foreach (BoxCollider box in Boxes(child))
					yield return box;
		}

		// How far along the ray it enters the box, or -1 where it misses.
		private static float Distance(Ray ray, BoxCollider box)
		{
			// The box is axis-aligned and sized by size alone, where Unity scales and turns a
			// BoxCollider with its transform.
			Vector3 centre = box.transform.position + box.center;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { centre.x - box.size.x / 2, centre.y - box.size.y / 2, centre.z - box.size.z / 2 };
			float[] max = { centre.x + box.size.x / 2, centre.y + box.size.y / 2, centre.z + box.size.z / 2 };
			// With enter starting at 0, a ray that starts inside a box hits it at distance 0,
			// where Unity ignores colliders that contain the ray's origin.
			float enter = 0f, exit = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				if (direction[axis] == 0f)
				{
					if (origin[axis] < min[axis] || origin[axis] > max[axis])
						return -1f;
					continue;
				}
				float a = (min[axis] - origin[axis]) / direction[axis], b = (max[axis] - origin[axis]) / direction[axis];
				enter = Math.Max(enter, Math.Min(a, b));
				exit = Math.Min(exit, Math.Max(a, b));
			}
			return enter <= exit ? enter : -1f;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }

	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}
}

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Assets by name: a text asset is read from the Resources folder beside the program (the game's
	// data); any other asset is a blank placeholder with that name, made once and kept.
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path;
			if (!loaded.TryGetValue(key, out Object asset))
			{
				if (typeof(T) == typeof(TextAsset))
				{
					string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
					asset = System.IO.File.Exists(file) ? new TextAsset { text = System.IO.File.ReadAllText(file) } : null;
				}
				else if (typeof(T) == typeof(GameObject))
					asset = EngineHost.CreatePrefab(path);
				else
					asset = (Object)Activator.CreateInstance(typeof(T));
				if (asset != null)
					asset.name = path;
				loaded[key] = asset;
			}
			return asset as T;
		}
	}
}

// Stand-in for the Unity engine: the object tree (Object, GameObject, Component, Transform, RectTransform).
// Written for this project's host from the way src/ calls it; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			if (other == null)
				return destroyed;
			return other is Object o && this == o;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.Root().gameObject.persistent = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject root in EngineHost.Roots())
			{
				Component found = root.transform.FindComponentInTree(type);
				if (found != null)
					return found;
			}
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineHost.Clone(original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = (T)EngineHost.Clone(original);
			Transform t = clone as Transform ?? (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;
		internal bool persistent;
		private Transform ownTransform;
		private string ownTag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			// Every object gets a RectTransform here, where Unity gives a plain Transform to a
			// newly made object.
			ownTransform = new RectTransform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			if (!asset)
				EngineHost.AddRoot(this);
		}

		public Transform transform { get { return ownTransform; } }

		/// <summary>
		/// Any tag is accepted; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get { return ownTag; } set { ownTag = value; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed)
					return false;
				Transform parent = ownTransform.parent;
				if (parent == null)
					return !asset;
				return parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			EngineHost.Refresh(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		/// <summary>
		/// Unity returns null when no such component is attached; here a missing engine component
		/// is added and returned instead.
		/// </summary>
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			// Engine components that the scene would have held are blank placeholders, made once and kept.
			if (type.Assembly == typeof(Object).Assembly && !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type))
				return AddComponent(type);
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					found.Add(t);
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			EngineHost.Refresh(this);
			return c;
		}

		/// <summary>
		/// Unity returns null when nothing matches; here the missing path is made.
		/// </summary>
		public static GameObject Find(string name)
		{
			GameObject found = EngineHost.FindByName(name, true) ?? EngineHost.FindByName(name, false);
			if (found == null)
			{
				// A root the scene would have held: a blank placeholder, kept for the next look-up.
				string[] parts = name.Split('/');
				found = new GameObject(parts[0]);
				for (int i = 1; i < parts.Length; i++)
					found = found.transform.Find(parts[i]).gameObject;
			}
			return found;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject root in EngineHost.Roots())
			{
				GameObject found = root.transform.FindTagged(tag);
				if (found != null)
					return found;
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			EngineHost.SendMessage(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			EngineHost.SendMessage(this, methodName, value, true, options);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, options);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 ownLocalPosition;
		private Quaternion ownLocalRotation = Quaternion.identity;
		private Vector3 ownLocalScale = Vector3.one;

		// Positions add up along the parents; rotation and scale are kept but not composed.
		public Vector3 localPosition { get { return ownLocalPosition; } set { ownLocalPosition = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? ownLocalPosition : parentTransform.position + ownLocalPosition; }
			set { ownLocalPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion localRotation { get { return ownLocalRotation; } set { ownLocalRotation = value; } }

		public Quaternion rotation { get { return ownLocalRotation; } set { ownLocalRotation = value; } }

		public Vector3 localScale { get { return ownLocalScale; } set { ownLocalScale = value; } }

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				EngineHost.RemoveRoot(gameObject);
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
				gameObject.asset = newParent.gameObject.asset;
			}
			else if (!gameObject.asset)
				EngineHost.AddRoot(gameObject);
			if (worldPositionStays)
				position = world;
			EngineHost.Refresh(gameObject);
		}

		/// <summary>
		/// Unity returns null for a missing child; here each missing step of the path is made under
		/// the one before.
		/// </summary>
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = current.FindChild(part);
				if (next == null)
				{
					// A child the scene would have held: a blank placeholder, kept for the next look-up.
					next = new GameObject(part, gameObject.asset).transform;
					next.SetParent(current, false);
				}
				current = next;
			}
			return current;
		}

		internal Transform FindChild(string childName)
		{
			foreach (Transform child in children)
				if (child.gameObject.name == childName && !child.destroyed)
					return child;
			return null;
		}

		/// <summary>
		/// An index past the end adds blank children until it exists, where Unity throws.
		/// </summary>
		public Transform GetChild(int index)
		{
			while (children.Count <= index)
				new GameObject("Child" + children.Count, gameObject.asset).transform.SetParent(this, false);
			return children[index];
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public void DetachChildren()
		{
			foreach (Transform child in new List<Transform>(children))
				child.SetParent(null, true);
		}

		/// <summary>
		/// Adds to the stored Euler angles, where Unity composes rotations, which in general gives
		/// a different result.
		/// </summary>
		public void Rotate(Vector3 eulers) { ownLocalRotation = Quaternion.Euler(ownLocalRotation.eulerAngles + eulers); }

		/// <summary>
		/// Moves along world axes, where Unity's default moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + translation; }

		internal Transform Root()
		{
			Transform t = this;
			while (t.parentTransform != null)
				t = t.parentTransform;
			return t;
		}

		internal Component FindComponentInTree(Type type)
		{
			if (!gameObject.activeInHierarchy)
				return null;
			foreach (Component c in gameObject.components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			foreach (Transform child in children.ToArray())
			{
				Component found = child.FindComponentInTree(type);
				if (found != null)
					return found;
			}
			return null;
		}

		internal GameObject FindTagged(string wanted)
		{
			if (!gameObject.activeInHierarchy)
				return null;
			if (gameObject.tag == wanted)
				return gameObject;
			foreach (Transform child in children.ToArray())
			{
				GameObject found = child.FindTagged(wanted);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Maps straight onto the local x and y, where Unity measures from the anchors.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get; set; }
	}
}

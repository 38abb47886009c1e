// Stand-in for the Unity engine: UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems as src/
// uses them. Nothing is drawn; each element keeps what was set on it. Written for this project's host.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		protected readonly List<UnityAction> listeners = new List<UnityAction>();

		public void RemoveAllListeners() { listeners.Clear(); }
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				EngineHost.Guard(() => call(), call.Method.DeclaringType.Name + "." + call.Method.Name);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }

		public float fillAmount { get; set; } = 1f;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Shadow : Behaviour
	{
		public Color effectColor { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		private static EventSystem currentSystem;

		// The scene's EventSystem; a scene with UI always has one, so a missing one is a blank placeholder.
		public static EventSystem current
		{
			get
			{
				if (currentSystem == null)
					currentSystem = Object.FindObjectOfType(typeof(EventSystem)) as EventSystem ?? new GameObject("EventSystem").GetComponent<EventSystem>();
				return currentSystem;
			}
			set { currentSystem = value; }
		}

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}

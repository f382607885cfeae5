// Plain stand-in for Unity's UI components (UnityEngine.UI, .Events) and the namespaces the game only imports: not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest { }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic { }

	public class Selectable : Behaviour
	{
		Image _image;
		public bool interactable = true;

		// A scene's selectables draw with the Image on their own object.
		public Image image { get => _image ??= GetComponent<Image>(); set => _image = value; }
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class InputField : Selectable
	{
		string _text = "";
		public Text textComponent;
		public int characterLimit;
		public bool shouldHideMobileInput;

		public string text
		{
			get => _text;
			// Keeps the whole value in this stub, with no cut to characterLimit as Unity makes.
			set
			{
				_text = value ?? "";
				if (textComponent != null) textComponent.text = _text;
			}
		}

		/// <summary>
		/// Does nothing in this stub; in Unity it makes the field the selected one.
		/// </summary>
		public void Select() { }
	}

	public class ScrollRect : Behaviour { }

	public class VerticalLayoutGroup : Behaviour
	{
		public TextAnchor childAlignment;
	}
}

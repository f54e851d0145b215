// Stand-in for the Unity engine: the UI controls (UnityEngine.UI) and UnityEvent.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}
}

namespace UnityEngine
{
	/// <summary>A UI element's place on the screen: position is its centre in pixels from the bottom left.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn { get; set; }
	}

	public class Slider : MonoBehaviour
	{
		public float value { get; set; }
	}

	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
	}

	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = "";
	}
}

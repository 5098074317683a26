// A stand-in for the Unity engine, not the engine: the UI components and events that src/ uses,
// with only the members that src/ calls. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
	/// <summary>
	/// Empty in this stub, unlike Unity, whose Assert class holds checks such as IsTrue and
	/// AreEqual.
	/// </summary>
	public static class Assert
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveAllListeners() => listeners.Clear();

		/// <summary>Calls the listeners registered when the call begins.</summary>
		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
				listener();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void RemoveAllListeners() => listeners.Clear();

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> listener in listeners.ToArray())
				listener(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	/// <summary>
	/// Nothing in this stub invokes onClick, unlike Unity, where a click or submit on an
	/// interactable Button does.
	/// </summary>
	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Selectable
	{
		float current;

		public float minValue = 0;
		public float maxValue = 1;
		public RectTransform fillRect;
		public RectTransform handleRect;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		/// <summary>Kept within minValue..maxValue; a change invokes onValueChanged.</summary>
		public float value
		{
			get => current;
			set
			{
				float next = Math.Clamp(value, minValue, maxValue);
				if (next == current)
					return;
				current = next;
				onValueChanged.Invoke(next);
			}
		}
	}

	public class Toggle : Selectable
	{
		bool on;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn
		{
			get => on;
			set
			{
				if (value == on)
					return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Assertions;

namespace UIAddons
{
	[RequireComponent(typeof(Toggle))]
	[AddComponentMenu("UI/UI Addons/Custom Toggle", 3)]
	[RequireComponent(typeof(RectTransform))]
	public class CustomToggle : MonoBehaviour
	{
		/// <summary>
		/// Object to active on Off state of toggle
		/// </summary>
		public GameObject offState;
		/// <summary>
		/// Object to active on On state of toggle
		/// </summary>
		public GameObject onState;

		/// <summary>
		/// Reference to the original Unity Toggle component in parent
		/// </summary>
		public Toggle parentToggle;

		private void Awake()
		{
			InitStates();
		}

		/// <summary>
		/// Method to call on value changed. Change of on and off UI elements.
		/// </summary>
		/// <param name="newValue">New value of on/off state of toggle</param>

		public void OnValueChanged(bool newValue)
		{
			if (parentToggle == null || offState == null || onState == null)
			{
				InitStates();
			}

			// Reads the toggle itself rather than newValue, so calling this by hand also syncs the
			// views.
			if (parentToggle.isOn)
			{
				offState.gameObject.SetActive(false);
				onState.gameObject.SetActive(true);
			}
			else
			{
				offState.gameObject.SetActive(true);
				onState.gameObject.SetActive(false);
			}
		}

		private void InitStates()
		{
			if (parentToggle == null)
			{
				parentToggle = GetComponent<Toggle>();
			}

			// The listener is added each time this runs, and OnValueChanged can call it again, so
			// the same handler may be registered more than once.
			parentToggle.onValueChanged.AddListener(OnValueChanged);
			if (offState == null)
			{
				//first in hierarchy
				offState = transform.GetChild(0).gameObject;
			}

			if (onState == null)
			{
				//second in hierarchy
				onState = transform.GetChild(1).gameObject;
			}
		}
	}
}

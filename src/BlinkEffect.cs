using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

namespace UIAddons
{
	/// <summary>
	/// A smooth blink effect. Use only on Text and Image UI elements
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	[AddComponentMenu("UI/UI Addons/Blink Effect", 1)]
	public class BlinkEffect : MonoBehaviour
	{
		/// <summary>
		/// Time in seconds between two switches of the UI element's visibility
		/// </summary>
		public float blinkInterval = 0.5f;

		/// <summary>
		/// When activated UI element blinks
		/// </summary>
		public bool isBlinking;
		private bool state = true;

		private float delay = 0;
		private float blinkTimer = 0f;

		private int childCount = -1;

		private Image image;
		private Text text;

		/// <summary>
		/// Initializes blinking with delay (optionaly)
		/// </summary>
		/// <param name="delay">Optional value if blinking should have a delay</param>
		
		public void StartBlinking(float delay = 0f)
		{
			this.delay = delay;
			// Children are counted once here; children added later are not toggled by the blink.
			childCount = transform.childCount;
			state = true;
			blinkTimer = 0f;
			image = GetComponent<Image>();
			text = GetComponent<Text>();
			isBlinking = true;
		}

		private void SwitchState()
		{
			state = !state;
			if (image != null)
				image.enabled = state;

			if (text != null)
				text.enabled = state;

			if (childCount > 0)
			{
				for(int i = 0;i<childCount;i++)
				{
					transform.GetChild(i).gameObject.SetActive(state);
				}
			}
		}

		private void FixedUpdate()
		{
			// When blinking is switched off while hidden, the element is shown again so it never
			// stays invisible.
			if (!isBlinking)
			{
				if (!state)
				{
					SwitchState();
					state = true;
				}
				return;
			}

			if (delay > 0)
			{
				delay -= Time.fixedDeltaTime;
				return;
			}

			// A childCount of -1 means StartBlinking was never called, so blinking set only
			// through isBlinking starts itself here.
			if(childCount == -1)
			{
				StartBlinking(0f);
			}

			blinkTimer += Time.fixedDeltaTime;
			if (blinkTimer >= blinkInterval)
			{
				blinkTimer = 0f;
				SwitchState();
			}
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Assertions;

namespace UIAddons
{
	/// <summary>
	/// A smooth fade effect of a Transparency of a Image or a Sprite. Can be applied as
	/// alpha on both fadein and fadeout paths. Can be customized to fade to a particular 
	/// alpha value via code. Use this script on UI elements with Image component only
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	[AddComponentMenu("UI/UI Addons/Fade Effect", 0)]
	public class FadeEffectScript : MonoBehaviour
	{
		private float delay = 0;
		private float fadeTimer = 0f;
		private float fadeStep;

		private bool isFadingOut = false;
		private bool isFadingIn = false;

		private float endValue = 0;

		/// <summary>
		/// Decides what will hapen after the fading end
		/// </summary>
		public EffectEndType endAction;

		private Image imageComponent;
		private Color tempColor;
		private Action callback;

		private void Awake()
		{
			imageComponent = GetComponent<Image>();
			if(imageComponent == null)
			{
				Debug.Log("imageComponent is null");
			}
		}

		/// <summary>
		/// Starts fading the image out to full transparency, after an optional delay
		/// </summary>
		/// <param name="time">The Duration of Transition in seconds</param>
		/// <param name="endEffectType">Action to do when fade ends</param>
		/// <param name="callback">If End Action is Callback start this method at the end</param>
		/// <param name="delay">Optional value if fading should have a delay</param>

		public void StartFadeOut(float time,EffectEndType endEffectType = EffectEndType.None,Action callback = null, float delay = 0f)
		{
			if (imageComponent == null)
			{
				imageComponent = GetComponent<Image>();
			}
			this.delay = delay;
			// The alpha changes by this amount every physics tick, so the fade length depends on
			// time, not on the starting alpha. Example: with a 0.02 s fixed step and time 0.5,
			// alpha drops by 0.04 per tick. A zero time gives an infinite step.
			fadeStep = -Time.fixedDeltaTime / time;
			imageComponent.enabled = true;
			// Counts down only after the delay has run out, so the total wait is delay plus time.
			fadeTimer = time;
			isFadingOut = true;
			endAction = endEffectType;
			this.callback = callback;
			endValue = 0f;
		}

		/// <summary>
		/// Starts fading the image in from full transparency, after an optional delay
		/// </summary>
		/// <param name="time">The Duration of Transition in seconds</param>
		/// <param name="endEffectType">Action to do when fade ends</param> 
		/// <param name="callback">If End Action is Callback start this method at the end</param>
		/// <param name="delay">Optional value if fading should have a delay</param>
		public void StartFadeIn(float time, EffectEndType endEffectType = EffectEndType.None, Action callback = null, float delay = 0f)
		{
			if (imageComponent == null)
			{
				imageComponent = GetComponent<Image>();
			}
			this.delay = delay;
			fadeStep = Time.fixedDeltaTime / time;
			imageComponent.enabled = true;
			fadeTimer = time;
			isFadingIn = true;
			endAction = endEffectType;
			this.callback = callback;
			// Fade in always starts from alpha 0, whatever the image showed before.
			Color temp = imageComponent.color;
			temp.a = 0;
			imageComponent.color = temp;
			endValue = 1;
		}

		/// <summary>
		/// Starts fading the image from a starting alpha to an ending alpha, after an optional delay
		/// </summary>
		/// <param name="startValue">The starting value of fade</param>
		/// <param name="endValue">The ending value of fade</param>
		/// <param name="time">The Duration of Transition in seconds</param>
		/// <param name="endEffectType">Action to do when fade ends</param> 
		/// <param name="delay">Optional value if fading should have a delay</param>
		/// <param name="callback">If End Action is Callback start this method at the end</param>
		public void StartCustomFade(float startValue,float endValue,float time,float delay = 0 ,EffectEndType endEffectType = EffectEndType.None, Action callback = null)
		{
			// The step scales with the distance to cover. Example: 0.2 to 0.8 over 1 s with a 0.02
			// s step gives 0.012 per tick.
			float distance = Mathf.Abs(startValue - endValue);
			fadeStep = (Time.fixedDeltaTime * distance) / time;
			this.delay = delay;
			this.endValue = endValue;
			// Unlike the other start methods, this one does not look the Image up again, so it
			// relies on Awake having found it.
			imageComponent.enabled = true;
			fadeTimer = time;
			endAction = endEffectType;
			this.callback = callback;
			Color temp = imageComponent.color;
			temp.a = startValue;
			imageComponent.color = temp;

			if (startValue < endValue) //fade in
			{
				isFadingIn = true;
			}
			else
			{
				fadeStep = -fadeStep; //fade out so invert step
				isFadingOut = true;
			}
		}

		private void FixedUpdate()
		{
			if (!isFadingIn && !isFadingOut || imageComponent == null)
				return;

			// While the delay runs, the alpha set by the start method stays untouched.
			if (delay > 0)
			{
				delay -= Time.fixedDeltaTime;
				return;
			}

			fadeTimer -= Time.fixedDeltaTime;

			tempColor = imageComponent.color;
			tempColor.a = tempColor.a + fadeStep;
			imageComponent.color = tempColor;

			// The final alpha is forced to endValue so that rounding in the per-tick steps never
			// leaves it short or past the target.
			if (fadeTimer <= 0f)
			{
				tempColor = imageComponent.color;
				tempColor.a = endValue;
				imageComponent.color = tempColor;
				// Both flags are cleared, so an unfinished fade in or out of either kind ends
				// here, and a fade that the callback starts runs.
				isFadingOut = isFadingIn = false;
				if(endAction == EffectEndType.Deactivate)
				{
					gameObject.SetActive(false);
				}
				else if(endAction == EffectEndType.Destroy)
				{
					Destroy(gameObject);
				}
				else if(endAction == EffectEndType.Callback)
				{
					if(callback != null)
						callback();
				}
			}
		}
	}
}

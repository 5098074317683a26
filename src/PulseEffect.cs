using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

namespace UIAddons
{
	/// <summary>
	/// A smooth pulse effect. Use only on Text and Image UI elements
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	[AddComponentMenu("UI/UI Addons/Pulse Effect", 7)]
	public class PulseEffect : MonoBehaviour
	{
		/// <summary>
		/// When activated UI element pulses
		/// </summary>
		public bool isPulsing = false;
		/// <summary>
		/// Scale multiplier
		/// </summary>
		public float scaleFactor = 1.5f;
		/// <summary>
		/// Time in seconds to change scale direction. Controls the effect speed.
		/// </summary>
		public float switchScaleDirectionTime = 1.0f;

		private Vector2 initialLocalScale;
		private Vector2 currentLocalScale;
		private float pulseStep; //distance to move
		
		private float timeCounter;

		private float delay = 0;
		private float stopDelay = 0;

		/// <summary>
		/// Initializes pulse with a delay (optionally)
		/// </summary>
		/// <param name="delay">Optional value if pulse should have a delay</param>
		
		public void StartPulseEffect(float delay = 0)
		{
			//we must bear in mind that some other components could edit our scale, so it should be
			// stored here before we edit
			initialLocalScale = transform.localScale;
			//update initial scale with scale factor
			Vector2 scaleFactorVector = initialLocalScale * scaleFactor;

			// The step is derived from the y axis but later added to both x and y. Example: scale
			// 1, factor 1.5, a 0.02 s step and 1 s switch time give 0.01 per tick.
			pulseStep = ((scaleFactorVector.y - initialLocalScale.y) * Time.fixedDeltaTime) / switchScaleDirectionTime;

			//start to count when switch direction
			timeCounter = 0;

			this.delay = delay;

			isPulsing = true;
		}

		/// <summary>
		/// Stop pulsing and return element to its initial scale
		/// </summary>
		/// <param name="delay">Optional value if pulse stop should have a delay</param>
		public void StopPulseEffect(float delay = 0)
		{
			stopDelay = delay;
			// With a delay, pulsing continues and FixedUpdate stops it once stopDelay runs out.
			if (stopDelay > 0)
				return;

			isPulsing = false;

			//clear effect values
			pulseStep = 0;
			currentLocalScale = Vector2.zero;
			timeCounter = 0;		

			//set initial scale as current, keeping z
			transform.localScale = new Vector3(initialLocalScale.x, initialLocalScale.y, transform.localScale.z);
		}

		private void FixedUpdate()
		{
			if (!isPulsing)
			{
				// Restores the original scale once when isPulsing was cleared directly, without a
				// call to StopPulseEffect.
				if (initialLocalScale != Vector2.zero && transform.localScale.x != initialLocalScale.x)
				{
					//pulsing was stopped but the initial scale is not restored yet
					StopPulseEffect(0);
				}
				return;
			}

			//if there is a stop delay count it
			if(stopDelay > 0)
			{
				stopDelay -= Time.fixedDeltaTime;
				if(stopDelay <= 0) // fire
				{
					StopPulseEffect(0);
					return;
				}
			}

			if (delay > 0)
			{
				delay -= Time.fixedDeltaTime;
				return;
			}

			// A zero step means pulsing was enabled through isPulsing alone, so the scale and step
			// are set up here.
			if (pulseStep == 0)
			{
				StartPulseEffect(0);
			}

			timeCounter += Time. fixedDeltaTime;

			//check if we should switch direction
			if (timeCounter >= switchScaleDirectionTime)
			{
				timeCounter = 0;
				//reverse elements of step
				pulseStep *= -1;
			}

			currentLocalScale = transform.localScale;
			currentLocalScale.x += pulseStep;
			currentLocalScale.y += pulseStep;

			transform.localScale = new Vector3(currentLocalScale.x, currentLocalScale.y, transform.localScale.z);			
		}
	} 
}

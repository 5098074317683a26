using UnityEngine;
using System;
using UnityEngine.Assertions;

namespace UIAddons
{
	[AddComponentMenu("UI/UI Addons/Pop Effect", 6)]
	[RequireComponent(typeof(RectTransform))]
	public class PopEffect : MonoBehaviour
	{		
		public PopEffectType effectType;
		private float effectTimeCounter;

		/// <summary>
		/// effect duration time
		/// </summary>
		public float effectTime = 1.0f;

		private Vector2 initScale;
		private float percent;
		private EffectEndType endAction;
		private Action callback;
		private float delay;

		public void StartPopEffect(PopEffectType type,float time,EffectEndType endEffect,Action callback = null,float delay = 0)
		{
			effectTimeCounter = 0;
			initScale = transform.localScale;
			effectType = type;
			this.callback = callback;
			endAction = endEffect;
			effectTime = time;
			this.delay = delay;
		}

		private void FixedUpdate()
		{
			if (effectType == PopEffectType.None)
				return;

			if (delay > 0)
			{
				delay -= Time.fixedDeltaTime;
				return;
			}

			// A zero initScale means no start call since the last run, so the effect starts itself
			// with the current scale and without a callback.
			if (initScale == Vector2.zero)
			{
				StartPopEffect(effectType,effectTime,endAction);
			}

			effectTimeCounter += Time.fixedDeltaTime;

			// Down scales from full size to 0; other types scale from 0 up to full size. Example:
			// effectTime 1 s after 0.25 s gives 0.75 for Down and 0.25 otherwise.
			percent = (effectType == PopEffectType.Down) ? 1 - effectTimeCounter / effectTime : 
				effectTimeCounter / effectTime;

			transform.localScale = new Vector3(initScale.x * percent, 
				initScale.y * percent, transform.localScale.z);			
			
			// Down ends when percent drops below 0 and hides the element at its first scale, so a
			// later effect captures that; other types end once percent reaches 1, where the scale
			// is clamped.
			if (percent >= 1 || percent < 0)
			{
				if (effectType == PopEffectType.Down)
				{
					gameObject.SetActive(false);
					transform.localScale = new Vector3(initScale.x, initScale.y, transform.localScale.z);
				}
				else
				{
					percent = 1;
					transform.localScale = new Vector3(initScale.x * percent,
						initScale.y * percent, transform.localScale.z);
				}

				effectType = PopEffectType.None;
				// Reset so that the next pop effect captures the scale again, also one that the
				// callback starts.
				initScale = Vector2.zero;

				if (endAction == EffectEndType.Deactivate)
				{
					gameObject.SetActive(false);
				}
				else if (endAction == EffectEndType.Destroy)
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

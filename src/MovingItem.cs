using UnityEngine;
using System;
using UnityEngine.Assertions;

namespace UIAddons
{
	[RequireComponent(typeof(RectTransform))]
	[AddComponentMenu("UI/UI Addons/Moving Item", 6)]
	public class MovingItem : MonoBehaviour
	{
		private Vector2 speed = Vector2.zero;
		/// <summary>
		/// Rect to move on the screen
		/// </summary>
		public RectTransform rectToMove;
		/// <summary>
		/// The rect is currently moving
		/// </summary>
		public bool isRunning;
		/// <summary>
		/// Currently used step to move content
		/// </summary>
		public float moveStep;
		/// <summary>
		/// Coordinates to move rectToMove
		/// </summary>
		public Vector2 targetCoordinates;
		/// <summary>
		/// Duration of transition in seconds
		/// </summary>
		public float time;
		/// <summary>
		/// Called at the end of transition
		/// </summary>
		public Action Callback;
		/// <summary>
		/// Set it to true if you want this component be destroyed after transfer
		/// </summary>
		public bool removeComponentOnSlideEnd;
		/// <summary>
		/// Optional delay to start transition
		/// </summary>
		public float delay;
		/// <summary>
		/// Check if you want to move with a smooth transition that has a built in acceleration used
		/// </summary>
		public bool isSmooth;

		private void Update()
		{
			if (isRunning)
			{
				if (delay > 0)
				{
					// This runs in Update, so it counts down by the frame's time.
					delay -= Time.deltaTime;
					return;
				}
				if(isSmooth)
				{
					// The smoothing time is a fraction of time, so the 2-unit snap below is
					// reached near the stated duration.
					rectToMove.anchoredPosition = Vector2.SmoothDamp(rectToMove.anchoredPosition, targetCoordinates, ref speed, time/3.2f);
				}
				else
				{
					// moveStep is applied once per frame, so the linear speed depends on frame
					// rate.
					rectToMove.anchoredPosition = Vector2.MoveTowards(rectToMove.anchoredPosition, targetCoordinates, moveStep);
				}
				// Within 2 units the rect snaps to the target, ends the move and fires the
				// callback once.
				if (Vector2.Distance(rectToMove.anchoredPosition, targetCoordinates) < 2)
				{
					isRunning = false;
					rectToMove.anchoredPosition = targetCoordinates;
					moveStep = 0f;
					if (Callback != null)
					{
						Callback();
					}

					if (removeComponentOnSlideEnd)
					{
						Destroy(this);
					}
				}
			}
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Assertions;

namespace UIAddons
{
	[RequireComponent(typeof(Slider))]
	[AddComponentMenu("UI/UI Addons/Custom Progress Bar", 2)]
	[RequireComponent(typeof(RectTransform))]
	public class CustomProgressBar : MonoBehaviour
	{
		public Color acitveColor = new Color(1,1,1,1);
		public Color inAcitveColor = new Color(73.0f/255.0f, 106.0f/255.0f, 114.0f/255.0f, 1);

		public Slider slider;
		private Image[] pieces;

		private Transform grid;
		private int allProgressPieces;

		private void Awake()
		{
			slider = GetComponent<Slider>();
			if (slider == null)
			{
				Debug.LogWarning(String.Format("UI game object {0} has no slider component attached." +
					"Custom progress bar won't work",name));
				return;
			}

			// Fill and handle are cleared so that the slider only drives the coloured pieces
			// below.
			slider.fillRect = null;
			slider.handleRect = null;
			slider.interactable = false;

			// The first child must be the container that holds the pieces, in display order.
			grid = transform.GetChild(0);
			allProgressPieces = grid.childCount;
			pieces = new Image[allProgressPieces];
			for(int i = 0;i<allProgressPieces;i++)
			{
				pieces[i] = grid.GetChild(i).GetComponent<Image>();
			}

			slider.onValueChanged.AddListener(UpdateProgress);
		}

		/// <summary>
		/// Updated the progress bar on value change (New Value)
		/// </summary>
		/// <param name="newValue">New value of the progress</param>

		public void UpdateProgress(float newValue)
		{
			// Truncates toward zero. Example: 10 pieces at value 0.55 of 0 to 1 colour 5 pieces. A
			// max equal to the min divides by zero.
			int activePieces = (int)(allProgressPieces * ((slider.value - slider.minValue) / (slider.maxValue - slider.minValue)));
			for (int i = 0; i < allProgressPieces; i++)
			{
				pieces[i].color = (i < activePieces) ? acitveColor : inAcitveColor;
			}
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Assertions;
using System.Collections.Generic;

namespace UIAddons
{
	[AddComponentMenu("UI/UI Addons/Expanding Item Parent",5)]
	[RequireComponent(typeof(RectTransform))]
	public class ExpandItemParent : MonoBehaviour
	{
		public bool isUsingSlide = true;
		public float slideItemTime = 0.15f;

		public RectTransform resizeableParent;

		private List<RectTransform> childs;

		private void Awake()
		{
			RefreshChilds();
		}

		public void RefreshChilds()
		{			
			childs = new List<RectTransform>();
			int count = transform.childCount;
			for (int i = 0; i < count; i++)
			{
				RectTransform rect = transform.GetChild(i).GetComponent<RectTransform>();
				if (rect != null)
				{
					childs.Add(rect);
				}
			}
		}
		/// <summary>
		/// Move child items under the opening UI element
		/// </summary>
		/// <param name="moveType">1 - expand, 2- fold action</param>
		/// <param name="openingRect">The object that starts the action to move childs by this script</param>
		/// <param name="increment">Length of transition</param>
		/// <param name="callbackAtEnd">Callback to call after movement</param>

		public void MoveChilds(int moveType,RectTransform openingRect,float increment,Action callbackAtEnd = null)
		{
			// Items not collected by RefreshChilds are ignored, so the list must be refreshed
			// after children change.
			if (!childs.Contains(openingRect))
				return;

			// Only the children after the opening item move.
			int index = childs.IndexOf(openingRect) + 1;
			// Expanding moves followers down (negative y); folding moves them back up.
			int direction = (moveType == 1)?-1:1;
			int count = childs.Count;
			for (int i = index; i < count; i++)
			{
				RectTransform rect = childs[i];
				if (rect == null)
					continue;

				if (isUsingSlide)
				{
					UITools.MoveUIElement(rect, new Vector2(rect.anchoredPosition.x, 
						rect.anchoredPosition.y + direction * increment), slideItemTime, callbackAtEnd);
					// The callback goes to the first moved child only, so it runs once when that
					// slide ends.
					callbackAtEnd = null;
				}
				else
				{
					rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 
						rect.anchoredPosition.y + direction * increment);
					if (callbackAtEnd != null)
					{
						callbackAtEnd();
						callbackAtEnd = null;
					}
				}	
			}			

			// Nobody below the opening item took the callback, so it runs now.
			if (callbackAtEnd != null)
				callbackAtEnd();

			if (resizeableParent != null)
				UITools.ResizeUIParentAbsolute(resizeableParent, (int)resizeableParent.rect.width,
					(int)(resizeableParent.rect.height + -direction * increment));

		}
	}
}

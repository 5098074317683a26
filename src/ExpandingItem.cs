/*
 * Animates a collapsible UI item: on button press the item's own RectTransform acts as a mask
 * whose bottom anchor moves down while its first child's bottom offset moves toward zero, and a
 * second press reverses this. InitExpandData, run from Start, computes every distance and per-step
 * increment once, and FixedUpdate applies them until the time field runs out. The button's
 * listener alternates between OnStartExpanding and OnStartFolding at the end of each phase. With
 * hasNeighbours, an ExpandItemParent on the parent shifts later siblings and receives the end
 * action.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Assertions;

namespace UIAddons
{
	[AddComponentMenu("UI/UI Addons/Expanding Item", 4)]
	[RequireComponent(typeof(RectTransform))]
	public class ExpandingItem : MonoBehaviour
	{
		public bool isUsingSlide = true;

		public Action onFoldEndAction;
		public Action onExpandEndAction;

		public Button expandButton;
		public float time;
		public bool hasNeighbours;

		public RectTransform resizeableParent;

		private RectTransform maskRect;
		private RectTransform itemRect;
		private bool isExpanding;
		private bool isFolding;
		private float foldKoef;
		private float maskStep;
		private float itemStep;
		private float maskDistance;
		private float itemDistance;
		private float relativeSizeMask;
		private float foldMaskTarget;
		private float foldItemTarget;
		private float transitionTime;
		private ExpandItemParent expandParent;
		private Vector2 maskRectAnchorMinInitial;

		private void Start()
		{
			// A container component is added and filled only when neighbours are wanted and none
			// exists; otherwise the parent's existing one is used, which may be null.
			if (hasNeighbours && transform.parent != null && transform.parent.GetComponent<ExpandItemParent>() == null)
			{
				//add parent(container) component
				expandParent = transform.parent.gameObject.AddComponent<ExpandItemParent>();
				expandParent.RefreshChilds();
			}
			else if (transform.parent != null)
			{
				expandParent = transform.parent.GetComponent<ExpandItemParent>();
			}

			if (hasNeighbours && expandParent != null && resizeableParent != null)
			{
				// With a container, resizing goes through MoveChilds and the container's own
				// resizeableParent.
				resizeableParent = null;
			}

			// Without a button nothing is wired and InitExpandData never runs.
			if (expandButton == null)
			{
				return;
			}

			expandButton.onClick.AddListener(OnStartExpanding);
			InitExpandData();
		}

		private void FixedUpdate()
		{
			if (isExpanding)
			{
				// The public time field counts down to end the phase; the End methods then snap
				// exact values and restore it from transitionTime.
				maskRect.anchorMin = maskRect.anchorMin - new Vector2(0, maskStep);
				itemRect.offsetMin = itemRect.offsetMin + new Vector2(0, itemStep);
				time -= Time.fixedDeltaTime;
				if (time <= 0)
				{
					EndOfExpanding();
				}
			}
			if (isFolding)
			{
				maskRect.anchorMin = maskRect.anchorMin + new Vector2(0, maskStep);
				itemRect.offsetMin = itemRect.offsetMin + new Vector2(0, -itemStep);
				time -= Time.fixedDeltaTime;
				if (time <= 0)
				{
					EndOfFolding();
				}
			}
		}

		private void OnStartExpanding()
		{			
			if (expandParent != null)
			{
				// The container's isUsingSlide overrides this item's own setting.
				isUsingSlide = expandParent.isUsingSlide;
			}

			if (isUsingSlide)
			{
				isExpanding = true;
				expandButton.interactable = false;
			}
			else
			{
				// Without sliding, the end state applies at once, before neighbours move.
				EndOfExpanding();
			}

			if (hasNeighbours && expandParent != null)
			{
				// Neighbours slide for the same duration; moveType 1 shifts later siblings down by
				// itemDistance and grows the container.
				expandParent.slideItemTime = transitionTime;
				expandParent.MoveChilds(1,maskRect,itemDistance,onExpandEndAction);
			}
		}

		/// <summary>
		/// Computes the distances and per-step increments used to expand and fold the item
		/// </summary>
		public void InitExpandData()
		{
			maskRect = GetComponent<RectTransform>();
			// With sizeDelta zero the mask's size follows its anchors alone.
			maskRect.sizeDelta = Vector2.zero;
			maskRectAnchorMinInitial = maskRect.anchorMin;

			if (itemRect == null)
			{
				itemRect = transform.GetChild(0).GetComponent<RectTransform>();
			}

			// Example: mask 50 high, child 200, anchor span 0.1 gives foldKoef 4 and maskDistance
			// 0.3, so the bottom anchor drops 0.3 to make the mask four times taller; with
			// fixedDeltaTime 0.02 and time 0.5 that is 25 steps of 0.012.
			foldKoef = itemRect.rect.height / maskRect.rect.height;
			relativeSizeMask = (maskRect.anchorMax - maskRect.anchorMin).y;
			maskDistance = relativeSizeMask * foldKoef - relativeSizeMask;
			maskStep = Time.fixedDeltaTime * maskDistance / time;

			itemDistance = Mathf.Abs(itemRect.offsetMin.y);
			itemStep = Time.fixedDeltaTime * itemDistance / time;
			// The folded state at init time is what EndOfFolding restores exactly.
			foldMaskTarget = maskRect.anchorMin.y;
			foldItemTarget = itemRect.offsetMin.y;

			transitionTime = time;
		}

		private void OnStartFolding()
		{			
			if (expandParent != null)
			{
				isUsingSlide = expandParent.isUsingSlide;
			}

			if (isUsingSlide)
			{
				isFolding = true;
				expandButton.interactable = false;
			}
			else
			{
				EndOfFolding();
			}

			if (hasNeighbours && expandParent != null)
			{
				expandParent.slideItemTime = transitionTime;
				expandParent.MoveChilds(2,maskRect,itemDistance,onFoldEndAction);
			}
		}

		private void EndOfExpanding()
		{
			itemRect.offsetMin = new Vector2(itemRect.offsetMin.x, 0);
			maskRect.anchorMin = maskRectAnchorMinInitial - new Vector2(0, maskDistance);
			isExpanding = false;
			expandButton.interactable = true;
			// Every runtime listener is cleared, so only OnStartFolding answers the next press.
			expandButton.onClick.RemoveAllListeners();
			expandButton.onClick.AddListener(OnStartFolding);
			time = transitionTime;

			//If it doesn't have neighbours its innecessary to wait for them to finish
			//we can call actions and resize parent containers right away			
			if (!hasNeighbours)
			{
				if (onExpandEndAction != null)
				{					
					onExpandEndAction();
				}

				if (resizeableParent != null)
					UITools.ResizeUIParentAbsolute(resizeableParent, (int)resizeableParent.rect.width, 
						(int)(resizeableParent.rect.height + itemDistance));
			}
		}

		private void EndOfFolding()
		{
			// Targets are absolute, so any drift from the stepped motion is removed.
			maskRect.anchorMin = new Vector2(maskRect.anchorMin.x, foldMaskTarget);
			itemRect.offsetMin = new Vector2(itemRect.offsetMin.x, foldItemTarget);
			isFolding = false;
			expandButton.interactable = true;
			expandButton.onClick.RemoveAllListeners();
			expandButton.onClick.AddListener(OnStartExpanding);
			time = transitionTime;

			//If it doesn't have neighbours its innecessary to wait for them to finish
			//we can call actions and resize parent containers right away			
			if (!hasNeighbours)
			{
				if (onFoldEndAction != null)
				{					
					onFoldEndAction();
				}

				if (resizeableParent != null)
					UITools.ResizeUIParentAbsolute(resizeableParent, (int)resizeableParent.rect.width,
						(int)(resizeableParent.rect.height - itemDistance));
			}
		}
	}
}

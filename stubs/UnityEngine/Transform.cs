// A stand-in for the Unity engine, not the engine: the hierarchy and the RectTransform layout,
// with rotation and scale left out of positions.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Transform parent { get; internal set; }
		public int childCount => children.Count;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public virtual Vector3 localPosition { get; set; }

		/// <summary>
		/// Read-only in this stub, unlike Unity, where position can also be assigned to place the
		/// object in world space.
		/// </summary>
		public Vector3 position
		{
			get
			{
				Vector3 local = localPosition;
				if (parent == null)
					return local;
				Vector3 origin = parent.position;
				return new Vector3(origin.x + local.x, origin.y + local.y, origin.z + local.z);
			}
		}

		public Transform GetChild(int index) => children[index];

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 origin = this.position;
			return new Vector3(position.x - origin.x, position.y - origin.y, position.z - origin.z);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			Engine.Siblings(parent).Remove(this);
			parent = newParent;
			Engine.Siblings(parent).Add(this);
			if (worldPositionStays)
			{
				Vector3 origin = parent == null ? new Vector3(0, 0, 0) : parent.position;
				localPosition = new Vector3(world.x - origin.x, world.y - origin.y, world.z - origin.z);
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
		private float z;

		internal RectTransform()
		{
		}

		private Rect parentRect => parent is RectTransform rectParent ? rectParent.rect : new Rect();

		public Rect rect
		{
			get
			{
				Rect size = parentRect;
				float width = size.width * (anchorMax.x - anchorMin.x) + sizeDelta.x;
				float height = size.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
				return new Rect { x = -pivot.x * width, y = -pivot.y * height, width = width, height = height };
			}
		}

		/// <summary>Setting one offset moves only that edge: the other offset stays.</summary>
		public Vector2 offsetMin
		{
			get => new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y);
			set
			{
				Vector2 change = value - offsetMin;
				sizeDelta = sizeDelta - change;
				anchoredPosition = anchoredPosition + new Vector2(change.x * (1 - pivot.x), change.y * (1 - pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get => new Vector2(anchoredPosition.x + sizeDelta.x * (1 - pivot.x), anchoredPosition.y + sizeDelta.y * (1 - pivot.y));
			set
			{
				Vector2 change = value - offsetMax;
				sizeDelta = sizeDelta + change;
				anchoredPosition = anchoredPosition + new Vector2(change.x * pivot.x, change.y * pivot.y);
			}
		}

		/// <summary>Where anchoredPosition is measured from, in the parent's local space.</summary>
		private Vector2 anchorReference
		{
			get
			{
				Rect size = parentRect;
				return new Vector2(size.x + size.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
					size.y + size.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
			}
		}

		public override Vector3 localPosition
		{
			get
			{
				Vector2 local = anchorReference + anchoredPosition;
				return new Vector3(local.x, local.y, z);
			}
			set
			{
				anchoredPosition = (Vector2)value - anchorReference;
				z = value.z;
			}
		}

		/// <summary>Fills bottom-left, top-left, top-right, bottom-right.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			// The array is written to without a check here, so a null or short array throws; Unity
			// instead logs an error and returns when given an array that is null or has fewer than
			// four elements.
			Vector3 origin = position;
			Rect size = rect;
			float left = origin.x + size.x, bottom = origin.y + size.y;
			fourCornersArray[0] = new Vector3(left, bottom, origin.z);
			fourCornersArray[1] = new Vector3(left, bottom + size.height, origin.z);
			fourCornersArray[2] = new Vector3(left + size.width, bottom + size.height, origin.z);
			fourCornersArray[3] = new Vector3(left + size.width, bottom, origin.z);
		}
	}
}

/*
 * Checks anchor setting and resizing against the RectTransform layout. SetElementAnchor must move
 * the anchors without moving any world corner. The resize helpers must reach the asked size, at
 * once or over a duration, while the element's localPosition, or each child's size and place,
 * stays put. The relative resizes take fractions of the canvas: 0.5 by 0.25 of 800 by 600 is 400
 * by 150.
 */
using UnityEngine;
using Xunit;

namespace UIAddons.Tests
{
	public class LayoutTests : Scene
	{
		static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.001);

		static Vector3[] Corners(RectTransform rect)
		{
			Vector3[] corners = new Vector3[4];
			rect.GetWorldCorners(corners);
			return corners;
		}

		static void AssertPlaced(RectTransform rect, float width, float height, Vector3 localPosition)
		{
			Near(width, rect.rect.width);
			Near(height, rect.rect.height);
			Near(localPosition.x, rect.localPosition.x);
			Near(localPosition.y, rect.localPosition.y);
		}

		[Fact]
		public void SetElementAnchorKeepsTheCornersWithTheAnchorsWhereTheValueNamesThem()
		{
			// The element spans (150,330) to (350,430) on the 800x600 canvas.
			float left = 150 / 800f, right = 350 / 800f, bottom = 330 / 600f, top = 430 / 600f;
			// Each anchor choice must leave the anchors on these fractions of the parent: a point
			// at the top-left, a span along the top edge, or the element's whole span.
			var cases = new (LocalAnchor anchor, Vector2 min, Vector2 max)[]
			{
				(LocalAnchor.TopLeft, new Vector2(left, top), new Vector2(left, top)),
				(LocalAnchor.TopStrech, new Vector2(left, top), new Vector2(right, top)),
				(LocalAnchor.FullStrech, new Vector2(left, bottom), new Vector2(right, top)),
			};
			// The same spans in a panel over the canvas that is pivoted at its bottom-left corner.
			RectTransform panel = Element(canvas, 800, 600, -400, -300);
			// With the pivot at zero, the panel's rect starts at (0, 0), not at (-400, -300), so
			// the same fractions must come out when the parent's rect origin is its corner.
			panel.pivot = Vector2.zero;
			foreach (RectTransform parent in new[] { canvas, panel })
			foreach (var (anchor, min, max) in cases)
			{
				RectTransform rect = Element(parent, 200, 100, -150, 80);
				Vector3[] before = Corners(rect);
				UITools.SetElementAnchor(anchor, rect.gameObject);
				Vector3[] after = Corners(rect);
				// Each of the four world corners must stay within 0.001 of where it was.
				for (int i = 0; i < 4; i++)
				{
					Near(before[i].x, after[i].x);
					Near(before[i].y, after[i].y);
				}
				Near(min.x, rect.anchorMin.x);
				Near(min.y, rect.anchorMin.y);
				Near(max.x, rect.anchorMax.x);
				Near(max.y, rect.anchorMax.y);
			}
		}

		[Fact]
		public void ResizeUIElementEndsAtTheNewSizeAtOnceAndOverTime()
		{
			RectTransform rect = Element(canvas, 200, 100, -150, 80);
			Vector3 place = rect.localPosition;
			UITools.ResizeUIElementAbsolute(rect, 300, 150);
			// Without a duration the new size is immediate, and localPosition must not move.
			AssertPlaced(rect, 300, 150, place);

			// 0.08 s is four frames to the end exactly, where the end action must still run.
			int calls = 0;
			UITools.ResizeUIElementAbsolute(rect, 400, 200, 0.08f, EffectEndType.Callback, () => calls++);
			Frames(2);
			// Two frames are 0.04 s of 0.08 s: the width must be partway from 300 to 400.
			Assert.InRange(rect.rect.width, 320, 380);
			Frames(5);
			AssertPlaced(rect, 400, 200, place);
			Assert.Equal(1, calls);

			UITools.ResizeUIElementRelative(rect, 0.5f, 0.25f);
			// 0.5 × 800 = 400 and 0.25 × 600 = 150.
			AssertPlaced(rect, 400, 150, place);

			UITools.ResizeUIElementRelative(rect, 0.25f, 0.5f, 0.3f);
			// Over 0.3 s the target is 0.25 × 800 = 200 by 0.5 × 600 = 300; eight frames (0.16 s)
			// must find the width between 400 and 200, and 23 frames pass the end.
			Frames(8);
			Assert.InRange(rect.rect.width, 220, 380);
			Frames(15);
			AssertPlaced(rect, 200, 300, place);
		}

		[Fact]
		public void ResizeUIParentKeepsEachChildsSizeAndPlace()
		{
			RectTransform parent = Element(canvas, 300, 200, 50, -20);
			RectTransform first = Element(parent, 100, 50, -60, 40);
			RectTransform second = Element(parent, 80, 30, 70, -50);
			Vector3 firstPlace = first.localPosition, secondPlace = second.localPosition;

			// Each resize must leave the children at 100 by 50 and 80 by 30, on their first
			// localPosition; 0.5 by 0.75 of the canvas is 400 by 450.
			UITools.ResizeUIParentAbsolute(parent, 500, 400);
			AssertParentResized(parent, 500, 400, first, firstPlace, second, secondPlace);
			UITools.ResizeUIParentRelative(parent, 0.5f, 0.75f);
			AssertParentResized(parent, 400, 450, first, firstPlace, second, secondPlace);

			// Given a delay, the parent resizes over that time and the children end where they were.
			UITools.ResizeUIParentAbsolute(parent, 600, 300, 0.2f);
			// Five frames are 0.1 s of 0.2 s: the width must be partway from 400 to 600.
			Frames(5);
			Assert.InRange(parent.rect.width, 420, 580);
			Frames(15);
			AssertParentResized(parent, 600, 300, first, firstPlace, second, secondPlace);
		}

		static void AssertParentResized(RectTransform parent, float width, float height,
			RectTransform first, Vector3 firstPlace, RectTransform second, Vector3 secondPlace)
		{
			Near(width, parent.rect.width);
			Near(height, parent.rect.height);
			// The children's sizes are fixed values, whatever size the parent has reached.
			AssertPlaced(first, 100, 50, firstPlace);
			AssertPlaced(second, 80, 30, secondPlace);
		}
	}
}

/*
 * Checks three controls on hand-built element trees. CustomProgressBar must colour its grid pieces
 * by the Slider value, and CustomToggle must show one of two child views by the Toggle state.
 * ExpandingItem must grow its mask over its content on a button click, then move the items below
 * it or resize an outer panel. The expanding tests build items with the Item helper and run frames
 * for the sliding case; without sliding they expect the change at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIAddons.Tests
{
	public class ControlTests : Scene
	{
		[Fact]
		public void ProgressBarColoursTheSliderValuesShareOfThePieces()
		{
			RectTransform bar = Element(canvas, 300, 30);
			RectTransform grid = Element(bar, 300, 30);
			Image[] pieces = new Image[10];
			for (int i = 0; i < pieces.Length; i++)
				pieces[i] = Add<Image>(Element(grid, 30, 30));
			// The test reads a Slider from bar after adding only CustomProgressBar, so the bar is
			// expected to come with one.
			CustomProgressBar progress = Add<CustomProgressBar>(bar);

			// 0.55 of ten pieces must give five active pieces, not six; 0.2 gives two.
			foreach ((float value, int active) in new[] { (0.55f, 5), (0.2f, 2) })
			{
				bar.GetComponent<Slider>().value = value;
				for (int i = 0; i < pieces.Length; i++)
					Assert.Equal(i < active ? progress.acitveColor : progress.inAcitveColor, pieces[i].color);
			}
		}

		[Fact]
		public void ToggleShowsTheViewOfItsState()
		{
			RectTransform toggle = Element(canvas, 50, 50);
			GameObject off = Element(toggle, 50, 50).gameObject;
			// off is created before on, so it is the toggle's first child.
			GameObject on = Element(toggle, 50, 50).gameObject;
			Add<CustomToggle>(toggle);

			foreach (bool isOn in new[] { true, false })
			{
				// Setting isOn must switch the views at once, with no frame run.
				toggle.GetComponent<Toggle>().isOn = isOn;
				Assert.Equal(isOn, on.activeSelf);
				Assert.Equal(!isOn, off.activeSelf);
			}
		}

		/// <summary>In a 600 high list, a 60 high mask whose content is 180 high, 120 of it hidden below.</summary>
		static ExpandingItem Item(RectTransform list, float bottom, bool hasNeighbours)
		{
			// A zero sizeDelta lets the anchors alone set the size: anchors 0.8 to 0.9 of the
			// 600-high list give 0.1 × 600 = 60.
			RectTransform item = Element(list, 0, 0);
			item.anchorMin = new Vector2(0, bottom);
			item.anchorMax = new Vector2(1, bottom + 0.1f);
			RectTransform content = Element(item, 0, 0);
			content.anchorMin = Vector2.zero;
			content.anchorMax = new Vector2(1, 1);
			// Moving only the bottom edge down 120 gives sizeDelta.y 120 and anchoredPosition.y
			// -60, so the content is 60 + 120 = 180 high with its top still at the item's top.
			content.offsetMin = new Vector2(0, -120);
			ExpandingItem expanding = Add<ExpandingItem>(item);
			expanding.expandButton = Add<Button>(content);
			expanding.time = 0.2f;
			expanding.hasNeighbours = hasNeighbours;
			return expanding;
		}

		static void AssertOpen(ExpandingItem item, bool open)
		{
			RectTransform mask = item.GetComponent<RectTransform>();
			Assert.Equal(open ? 180 : 60, mask.rect.height, 0.01);
			// Child 0 is the content; a bottom offset of 0 when open means the mask has grown down
			// to reach it.
			Assert.Equal(open ? 0 : -120, ((RectTransform)mask.GetChild(0)).offsetMin.y, 0.01);
		}

		[Fact]
		public void ExpandingItemOpensOverTheTimeAndMovesTheItemsBelow()
		{
			foreach (bool slide in new[] { true, false })
			{
				RectTransform list = Element(canvas, 400, 600);
				ExpandingItem first = Item(list, 0.8f, true);
				RectTransform second = Item(list, 0.6f, true).GetComponent<RectTransform>();
				RectTransform third = Item(list, 0.4f, true).GetComponent<RectTransform>();
				Add<ExpandItemParent>(list).isUsingSlide = slide;
				int ended = 0;
				first.onExpandEndAction = () => ended++;
				// One frame first, so the new components have run Start before the click.
				Frames(1);

				first.expandButton.onClick.Invoke();
				if (slide)
				{
					// Five frames are 0.1 s of the 0.2 s time: the height must be partway from 60
					// to 180, and the second item partway down; the ten frames after bring the
					// total to 0.3 s.
					Frames(5);
					Assert.InRange(first.GetComponent<RectTransform>().rect.height, 90, 150);
					Assert.InRange(second.anchoredPosition.y, -90, -30);
					Frames(10);
				}
				AssertOpen(first, true);
				// Both items below move down by the 120 the first item grew.
				Assert.Equal(-120, second.anchoredPosition.y, 0.01);
				Assert.Equal(-120, third.anchoredPosition.y, 0.01);
				Assert.Equal(1, ended);

				first.expandButton.onClick.Invoke();
				// Without sliding no frame runs, so closing must also take effect within the
				// click.
				Frames(slide ? 15 : 0);
				AssertOpen(first, false);
				Assert.Equal(0, second.anchoredPosition.y, 0.01);
				Assert.Equal(0, third.anchoredPosition.y, 0.01);

				// The last item moves nobody, and its end action still runs.
				ExpandingItem last = third.GetComponent<ExpandingItem>();
				last.onExpandEndAction = () => ended++;
				last.expandButton.onClick.Invoke();
				Frames(slide ? 15 : 0);
				AssertOpen(last, true);
				// ended is 2 only if the first item's close added nothing: one run for its open
				// and one for the last item's open.
				Assert.Equal(2, ended);
			}
		}

		[Fact]
		public void ExpandingItemWithoutNeighboursResizesThePanelHoldingItsParent()
		{
			RectTransform panel = Element(canvas, 400, 700);
			RectTransform list = Element(panel, 400, 600);
			ExpandingItem item = Item(list, 0.5f, false);
			// The panel two levels up is given, not the list that directly holds the item.
			item.resizeableParent = panel;
			Frames(1);

			item.expandButton.onClick.Invoke();
			Frames(15);
			AssertOpen(item, true);
			// The panel grows by the item's 120, 700 + 120 = 820, while the list between them
			// stays 600.
			Assert.Equal(820, panel.rect.height, 0.01);
			Assert.Equal(600, list.rect.height, 0.01);

			item.expandButton.onClick.Invoke();
			Frames(15);
			AssertOpen(item, false);
			Assert.Equal(700, panel.rect.height, 0.01);
		}
	}
}

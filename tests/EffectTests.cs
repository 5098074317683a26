/*
 * Checks the UITools effect starters end to end. Each test adds an element under the canvas,
 * starts an effect and runs frames. It asserts the state partway through and after the end. Fades
 * are read from the Image alpha, pops and pulses from localScale, moves from anchoredPosition and
 * text appear from the Text string. End actions and null input have their own tests. Some cases
 * start a second effect from the first one's end callback to check that chaining works.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIAddons.Tests
{
	public class EffectTests : Scene
	{
		[Fact]
		public void FadeInAndOutRunOverTheTimeAfterTheDelay()
		{
			Image image = Add<Image>(Element(canvas, 100, 100));
			UITools.StartFadeEffect(image.GetComponent<RectTransform>(), FadingType.FadeIn, 0.5f, delay: 0.2f);
			Frames(10);
			// Ten frames are the whole 0.2 s delay, and a fade in must hold alpha at 0 through it.
			Assert.Equal(0, image.color.a);
			// 23 frames are 0.46 s, 0.26 s into the 0.5 s fade, about halfway up.
			Frames(13);
			Assert.InRange(image.color.a, 0.3f, 0.7f);
			Frames(15);
			Assert.Equal(1, image.color.a);

			UITools.StartFadeEffect(image.GetComponent<RectTransform>(), FadingType.FadeOut, 0.5f);
			// Twelve frames are 0.24 s of 0.5 s, about halfway down.
			Frames(12);
			Assert.InRange(image.color.a, 0.3f, 0.7f);
			Frames(15);
			Assert.Equal(0, image.color.a);

			// A fade out started from the fade in's end callback runs.
			RectTransform rect = image.GetComponent<RectTransform>();
			// 0.1 s in, then 0.1 s out started from the callback; 20 frames (0.4 s) cover both, so
			// the alpha must end at 0.
			UITools.StartFadeEffect(rect, FadingType.FadeIn, 0.1f, EffectEndType.Callback,
				() => UITools.StartFadeEffect(rect, FadingType.FadeOut, 0.1f));
			Frames(20);
			Assert.Equal(0, image.color.a);
		}

		[Fact]
		public void CustomFadeGoesFromItsStartValueToItsEndValue()
		{
			Image image = Add<Image>(Element(canvas, 100, 100));
			UITools.StartCustomFadeEffect(image.GetComponent<RectTransform>(), 0.8f, 0.2f, 0.5f);
			// The start value must be applied within the call, before any frame.
			Assert.Equal(0.8f, image.color.a);
			Frames(12);
			// Twelve frames are 0.24 s of 0.5 s: 0.8 − 0.6 × 0.48 = 0.512.
			Assert.InRange(image.color.a, 0.45f, 0.55f);
			Frames(15);
			Assert.Equal(0.2f, image.color.a);
		}

		[Fact]
		public void ScreenFadeCoversTheGivenOrTheScenesCanvasAndFades()
		{
			FadeEffectScript given = UITools.StartScreenFadeEffect(0.5f, FadingType.FadeIn, new Color(0, 0, 0, 1), canvas.GetComponent<Canvas>());
			FadeEffectScript found = UITools.StartScreenFadeEffect(0.5f, FadingType.FadeOut, new Color(0, 0, 0, 1));
			// Only the first call names the canvas; the second must find it in the scene, so both
			// covers land under it.
			Assert.Equal(2, canvas.childCount);
			foreach (FadeEffectScript fade in new[] { given, found })
			{
				Assert.Equal("FadeUIElement", fade.name);
				Assert.Same(canvas, fade.transform.parent);
				Rect rect = fade.GetComponent<RectTransform>().rect;
				// Each cover must take the canvas's full 800 by 600.
				Assert.Equal((800f, 600f), (rect.width, rect.height));
			}
			// Thirty frames are 0.6 s, past both 0.5 s fades.
			Frames(30);
			Assert.Equal(1, given.GetComponent<Image>().color.a);
			Assert.Equal(0, found.GetComponent<Image>().color.a);
		}

		[Fact]
		public void MoveUIElementReachesTheTargetStraightAndSmooth()
		{
			foreach (bool smooth in new[] { false, true })
			{
				RectTransform rect = Element(canvas, 10, 10);
				int calls = 0;
				// Run once straight and once smooth; after ten frames (0.2 s of 0.5 s) the x must
				// be under way, and after 70 frames in all it must sit exactly on the target.
				UITools.MoveUIElement(rect, new Vector2(300, -100), 0.5f, () => calls++, !smooth, isSmooth: smooth);
				Frames(10);
				Assert.InRange(rect.anchoredPosition.x, 10, 290);
				Frames(60);
				Assert.Equal(new Vector2(300, -100), rect.anchoredPosition);
				Assert.Equal(1, calls);
				// Only the smooth run is expected to leave a MovingItem component on the element.
				Assert.Equal(smooth, rect.GetComponent<MovingItem>() != null);
			}
		}

		[Fact]
		public void PopUpGrowsFromNothingAndPopDownShrinksAndDeactivates()
		{
			RectTransform rect = Element(canvas, 100, 100);
			UITools.StartPopEffect(rect, 0.5f, PopEffectType.Up, EffectEndType.None);
			Frames(1);
			// One frame of a 0.5 s pop must leave the scale small but not zero; a linear grow
			// would give 0.02 / 0.5 = 0.04.
			Assert.InRange(rect.localScale.x, 0.01f, 0.1f);
			Frames(40);
			Assert.Equal((1f, 1f), (rect.localScale.x, rect.localScale.y));

			UITools.StartPopEffect(rect, 0.5f, PopEffectType.Down, EffectEndType.None);
			Frames(12);
			Assert.InRange(rect.localScale.x, 0.4f, 0.6f);
			Assert.True(rect.gameObject.activeSelf);
			Frames(20);
			// The element must be deactivated though the end type is None, so the pop down hides
			// it by itself.
			Assert.False(rect.gameObject.activeSelf);

			// Shown again, a pop up grows back to the first size, and a pop down started from its
			// end callback runs.
			rect.gameObject.SetActive(true);
			float grown = 0;
			UITools.StartPopEffect(rect, 0.1f, PopEffectType.Up, EffectEndType.Callback, () =>
			{
				// Recorded when the pop up ends: it must be exactly 1, the first size, though the
				// pop down before it left the scale shrunk.
				grown = rect.localScale.x;
				UITools.StartPopEffect(rect, 0.1f, PopEffectType.Down, EffectEndType.None);
			});
			Frames(20);
			Assert.Equal(1f, grown);
			Assert.False(rect.gameObject.activeSelf);
		}

		[Fact]
		public void PulseGrowsTowardTheFactorAndTurnsBackAtTheSwitchTime()
		{
			RectTransform rect = Element(canvas, 100, 100);
			UITools.StartPulseEffect(rect, 1.5f, 0.5f);
			Frames(24);
			// 24 frames are 0.48 s of the 0.5 s switch time, so the scale is close to the 1.5
			// factor.
			Assert.InRange(rect.localScale.x, 1.45f, 1.5f);
			Assert.Equal(rect.localScale.x, rect.localScale.y);
			// Only x and y pulse; z stays at 1.
			Assert.Equal(1, rect.localScale.z);
			Frames(10);
			// 34 frames are 0.18 s past the turn; at a linear rate of 1 per second that gives 1.5
			// − 0.18 = 1.32.
			Assert.InRange(rect.localScale.x, 1.25f, 1.35f);
		}

		[Fact]
		public void StopPulseEffectGivesBackTheFirstScaleAtOnceOrAfterTheDelay()
		{
			RectTransform rect = Element(canvas, 100, 100);
			UITools.StartPulseEffect(rect, 1.5f, 0.5f);
			Frames(10);
			UITools.StopPulseEffect(rect);
			// With no delay, the first scale must be back within the call.
			Assert.Equal(new Vector3(1, 1, 1), rect.localScale);

			UITools.StartPulseEffect(rect, 1.5f, 0.5f);
			Frames(10);
			UITools.StopPulseEffect(rect, 0.04f);
			Frames(1);
			// With a 0.04 s delay, one frame later the scale is still raised.
			Assert.True(rect.localScale.x > 1.2f);
			Frames(5);
			Assert.Equal((1f, 1f), (rect.localScale.x, rect.localScale.y));
			// Five more frames check that the pulse does not come back after it stopped.
			Frames(5);
			Assert.Equal((1f, 1f), (rect.localScale.x, rect.localScale.y));
		}

		[Fact]
		public void TextAppearTypesTheTextInOneOrSeveralCharactersAStep()
		{
			foreach ((string line, float time) in new[] { ("Hello there", 1f), (new string('x', 100), 0.5f) })
			{
				RectTransform rect = Element(canvas, 100, 100);
				Text text = Add<Text>(rect);
				StringWriter log = new StringWriter();
				// Console output is captured so that the start call can be shown to log nothing.
				Console.SetOut(log);
				UITools.StartTextAppearEffect(rect, line, time);
				Assert.Empty(log.ToString());
				Frames(1);
				int first = text.text.Length;
				// 100 characters in 0.5 s is 4 per 0.02 s frame, hence up to 4; 11 characters in 1
				// s is less than one a frame.
				Assert.InRange(first, 0, 4);
				Frames(10);
				Assert.InRange(text.text.Length, first + 1, line.Length - 1);
				// xUnit's StartsWith takes the expected prefix first, so this checks that the
				// shown text is a prefix of line.
				Assert.StartsWith(text.text, line);
				// time × 50 frames is the whole duration at 0.02 s a frame, 50 for 1 s and 25 for
				// 0.5 s, on top of the 11 already run.
				Frames((int)(time * 50));
				Assert.Equal(line, text.text);
			}

			// An empty text ends at once.
			int ended = 0;
			UITools.StartTextAppearEffect(Add<Text>(Element(canvas, 100, 100)).GetComponent<RectTransform>(), "", 1,
				endEffectType: EffectEndType.Callback, callback: () => ended++);
			// Two frames are given, and the callback must have run once.
			Frames(2);
			Assert.Equal(1, ended);
		}

		[Fact]
		public void EachEndActionDoesWhatItsCommentSaysOnce()
		{
			foreach (EffectEndType end in new[] { EffectEndType.Deactivate, EffectEndType.Destroy, EffectEndType.Callback })
			{
				RectTransform rect = Element(canvas, 100, 100);
				Add<Image>(rect);
				int calls = 0;
				UITools.StartFadeEffect(rect, FadingType.FadeOut, 0.1f, end, () => calls++);
				Frames(20);
				Assert.Equal(end == EffectEndType.Callback ? 1 : 0, calls);
				// Only Deactivate may leave the element inactive, and only Destroy may take it off
				// the canvas; only Callback runs the callback.
				Assert.Equal(end != EffectEndType.Deactivate, rect.gameObject.activeSelf);
				Assert.Equal(end != EffectEndType.Destroy, canvas.children.Contains(rect));
			}
		}

		[Fact]
		public void StartCallsReturnNullWhenThereIsNothingToWorkOn()
		{
			Assert.Null(UITools.StartBlinking(null));
			Assert.Null(UITools.StartFadeEffect(null, FadingType.FadeIn, 1));
			Assert.Null(UITools.StartCustomFadeEffect(null, 0, 1, 1));
			Assert.Null(UITools.StartPopEffect(null, 1, PopEffectType.Up, EffectEndType.None));
			Assert.Null(UITools.StartPulseEffect(null));
			Assert.Null(UITools.StopPulseEffect(null));
			Assert.Null(UITools.StartTextRollingEffect(null, "A", 1));
			Assert.Null(UITools.StartTextRollingEffect(null, 1f, 1));
			Assert.Null(UITools.StartTextAppearEffect(null, "A", 1));
			// A live element with no pulse running must also give null.
			Assert.Null(UITools.StopPulseEffect(Element(canvas, 10, 10)));

			Engine.ClearScene();
			// With the scene emptied there is no Canvas left for the screen fade, and it must
			// return null.
			Assert.Null(UITools.StartScreenFadeEffect(1, FadingType.FadeIn, new Color(0, 0, 0, 1)));
		}
	}
}

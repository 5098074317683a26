/*
 * Checks blinking and text rolling by running frames and sampling the element after each one.
 * Blinking must switch an Image's enabled flag and its child's active state together, at the set
 * delay and interval, and stopping it must leave both shown. Rolling must keep changing the Text
 * and raise the scale while it runs. It must wait out its delay whatever the frame time. It must
 * lock characters in from the left, then settle on the target at scale 1 and run its callback
 * once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIAddons.Tests
{
	public class BlinkAndRollingTests : Scene
	{
		[Fact]
		public void StartBlinkingSwitchesTheElementAtTheIntervalAfterTheDelay()
		{
			RectTransform rect = Element(canvas, 100, 100);
			Image image = Add<Image>(rect);
			RectTransform child = Element(rect, 10, 10);

			BlinkEffect blink = UITools.StartBlinking(rect, 0.1f, 0.1f);
			List<int> switches = new List<int>();
			for (int frame = 1; frame <= 40; frame++)
			{
				// Sampled before the frame, so a switch is recorded against the frame in which it
				// happened.
				bool shown = image.enabled;
				Frames(1);
				if (image.enabled != shown)
					switches.Add(frame);
				// The child's active state must follow the image on every frame, not only at the
				// switches.
				Assert.Equal(image.enabled, child.gameObject.activeSelf);
			}
			// 0.1 s of delay, then 0.1 s to each switch, at 0.02 s a frame.
			Assert.InRange(switches[0], 10, 12);
			// A spacing of 5 or 6 frames leaves one frame of slack, since 0.1 s summed from 0.02 s
			// float steps may land just under or over the interval.
			for (int i = 1; i < switches.Count; i++)
				Assert.InRange(switches[i] - switches[i - 1], 5, 6);

			// Runs until a hidden phase, so stopping is checked from the state where both the
			// image and the child are off.
			while (image.enabled)
				Frames(1);
			blink.isBlinking = false;
			Frames(1);
			Assert.True(image.enabled);
			Assert.True(child.gameObject.activeSelf);
		}

		[Fact]
		public void StartTextRollingEffectRollsANumberOnAFreshElement()
		{
			RectTransform rect = Element(canvas, 100, 100);
			Add<Text>(rect).text = "0";
			int calls = 0;

			// calls counts the callback's runs; AssertRolls expects exactly one after the roll
			// ends.
			UITools.StartTextRollingEffect(rect, 1234f, 1f, endEffect: EffectEndType.Callback, callback: () => calls++);
			AssertRolls(rect, "1234", ref calls);
		}

		[Fact]
		public void StartTextRollingEffectRollsAStringOnAFreshElement()
		{
			RectTransform rect = Element(canvas, 100, 100);
			Add<Text>(rect).text = "0";
			int calls = 0;

			UITools.StartTextRollingEffect(rect, "HELLO", 1f, endEffect: EffectEndType.Callback, callback: () => calls++);
			AssertRolls(rect, "HELLO", ref calls);
		}

		[Fact]
		public void RollingWaitsItsDelayAndGrowsByTheFactorAtAnyFrameRate()
		{
			RectTransform rect = Element(canvas, 100, 100);
			Text text = Add<Text>(rect);
			text.text = "0";
			UITools.StartTextRollingEffect(rect, "HELLO", 1f, delay: 0.2f);

			// At 25 frames a second, a delay of 0.2 s is five frames.
			Frames(4, 0.04f);
			Assert.Equal("0", text.text);
			// Six frames are 0.24 s, past the 0.2 s delay, so the text must have rolled by now.
			Frames(2, 0.04f);
			Assert.NotEqual("0", text.text);
			// The peak over the next second must land near 1.2 (1.17 to 1.23) with 0.04 s frames,
			// so the growth has to follow elapsed time, not the frame count.
			float largest = 1;
			for (int frame = 0; frame < 25; frame++)
			{
				Frames(1, 0.04f);
				largest = System.Math.Max(largest, rect.localScale.x);
			}
			Assert.InRange(largest, 1.17f, 1.23f);
		}

		[Fact]
		public void EachRevealedCharacterStaysOnItsTarget()
		{
			RectTransform rect = Element(canvas, 100, 100);
			Text text = Add<Text>(rect);
			// 350 characters: the 35-character block ten times.
			string target = string.Concat(Enumerable.Repeat("0123456789ABCDEFGHIJKLMNOPQRSTUVWXY", 10));
			UITools.StartTextRollingEffect(rect, target, 3f, false);

			// After two seconds of rolling, the characters lock in from the left, the first when
			// one second is left and the others each 1 / length seconds later.
			for (int frame = 1; frame < 150; frame++)
			{
				Frames(1);
				float left = 3 - frame * 0.02f;
				// revealed counts the positions i with i / 350 at least the time left; at frame
				// 105, 0.9 s is left, so i runs from 316 to 350 and 35 leading characters must
				// match.
				int revealed = Enumerable.Range(1, target.Length).Count(i => i / (float)target.Length >= left + 0.001f);
				if (frame >= 105)
					Assert.Equal(target.Substring(0, revealed), text.text.Substring(0, revealed));
			}
		}

		/// <summary>The text changes while the second runs, then ends on the target at the first scale.</summary>
		static void AssertRolls(RectTransform rect, string target, ref int calls)
		{
			Text text = rect.GetComponent<Text>();
			HashSet<string> shown = new HashSet<string>();
			float largest = 1;
			// 45 frames are 0.9 s of the one-second roll, so the end is still ahead; the ten
			// frames below carry it to 1.1 s.
			for (int frame = 0; frame < 45; frame++)
			{
				Frames(1);
				shown.Add(text.text);
				largest = System.Math.Max(largest, rect.localScale.x);
			}
			// More than ten distinct strings shows the text kept changing rather than jumping to
			// the target.
			Assert.True(shown.Count > 10);
			Assert.True(largest > 1.1f);
			Frames(10);
			Assert.Equal(target, text.text);
			Assert.Equal(new Vector3(1, 1, 1), rect.localScale);
			// calls comes by ref, so this reads the caller's counter as the callback left it after
			// the frames, not a copy made before them.
			Assert.Equal(1, calls);
		}
	}
}

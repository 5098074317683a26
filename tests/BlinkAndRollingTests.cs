using System.Collections.Generic;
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
				bool shown = image.enabled;
				Frames(1);
				if (image.enabled != shown)
					switches.Add(frame);
				Assert.Equal(image.enabled, child.gameObject.activeSelf);
			}
			// 0.1 s of delay, then 0.1 s to each switch, at 0.02 s a frame.
			Assert.InRange(switches[0], 10, 12);
			for (int i = 1; i < switches.Count; i++)
				Assert.InRange(switches[i] - switches[i - 1], 5, 6);

			while (image.enabled)
				Frames(1);
			blink.isBlinking = false;
			Frames(1);
			Assert.True(image.enabled);
			Assert.True(child.gameObject.activeSelf);
		}
	}
}

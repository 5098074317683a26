using System;
using UIAddons;
using UnityEngine;
using UnityEngine.UI;

// The game's part: a screen-space canvas with a text and an image, a text appear effect on the
// first and a fade out on the second, and frames run by the engine stand-in until both end.
class Program
{
	static RectTransform AddElement(Transform canvas, string name)
	{
		GameObject element = new GameObject(name);
		RectTransform rect = element.AddComponent<RectTransform>();
		element.transform.SetParent(canvas, false);
		rect.sizeDelta = new Vector2(400, 100);
		return rect;
	}

	static void Main()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		RectTransform screen = canvas.AddComponent<RectTransform>();
		screen.sizeDelta = new Vector2(Screen.width, Screen.height);
		screen.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		RectTransform title = AddElement(canvas.transform, "Title");
		Text text = title.gameObject.AddComponent<Text>();
		RectTransform panel = AddElement(canvas.transform, "Panel");
		Image image = panel.gameObject.AddComponent<Image>();

		const string sentence = "Welcome back, commander.";
		UITools.StartTextAppearEffect(title, sentence, 1f);
		UITools.StartFadeEffect(panel, FadingType.FadeOut, 0.5f);

		string shownText = null;
		float shownAlpha = -1;
		for (int frame = 1; text.text != sentence || image.color.a != 0; frame++)
		{
			Engine.RunFrames(1);
			if (text.text != shownText || image.color.a != shownAlpha)
			{
				shownText = text.text;
				shownAlpha = image.color.a;
				Console.WriteLine($"frame {frame,3}: text \"{shownText}\", alpha {shownAlpha:0.00}");
			}
		}
		Console.WriteLine($"end: text \"{text.text}\", alpha {image.color.a:0.00}");
	}
}

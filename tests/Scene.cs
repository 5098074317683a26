using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UIAddons.Tests
{
	/// <summary>Empties the scene and builds an 800x600 screen-space canvas, as a game would.</summary>
	public abstract class Scene
	{
		protected readonly RectTransform canvas;

		protected Scene()
		{
			Engine.ClearScene();
			Screen.width = 800;
			Screen.height = 600;
			GameObject root = new GameObject("Canvas");
			root.AddComponent<Canvas>();
			canvas = root.AddComponent<RectTransform>();
			canvas.sizeDelta = new Vector2(800, 600);
			canvas.localPosition = new Vector3(400, 300, 0);
		}

		/// <summary>A child of parent, of the given size, placed at anchoredPosition.</summary>
		protected static RectTransform Element(Transform parent, float width, float height, float x = 0, float y = 0)
		{
			GameObject element = new GameObject("Element");
			RectTransform rect = element.AddComponent<RectTransform>();
			element.transform.SetParent(parent, false);
			rect.sizeDelta = new Vector2(width, height);
			rect.anchoredPosition = new Vector2(x, y);
			return rect;
		}

		protected static T Add<T>(RectTransform rect) where T : Component => rect.gameObject.AddComponent<T>();

		protected static void Frames(int count, float frameTime = 0.02f) => Engine.RunFrames(count, frameTime);
	}
}

/*
 * Enumerations shared by the UI effect components; EffectEndType chooses what a finished effect
 * does: nothing, deactivate its object, destroy it, or invoke the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIAddons
{
	#region Public Enums
	public enum PopEffectType
	{
		None,
		Up,
		Down
	}
	public enum LocalAnchor
	{
		FullStrech,
		TopStrech,
		MiddleStrech,
		BottomStrech,
		LeftStrech,
		CenterStrech,
		RightStrech,
		
		TopLeft,
		TopCenter,
		TopRight,
		
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		
		BottomLeft,
		BottomCenter,
		BottomRight
	}
	public enum FadingType
	{
		FadeIn,
		FadeOut
	}
	public enum EffectEndType
	{
		None,
		Deactivate,
		Destroy,
		Callback
    }
    #endregion
}

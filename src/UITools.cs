/*
 * Rewrites a UI element's anchors and drives effects on UI elements through components attached to
 * the element's GameObject. SetElementAnchor measures the element against its parent and turns
 * that into normalized anchors plus offsets, so the element is pinned to a chosen edge, line or
 * point of the parent. Most effect helpers return null for a null element, reuse the component
 * already on the object or add one, pass the arguments to its start method, and return it so the
 * caller keeps a handle. Immediate resizes pin the element with the BottomLeft anchor and write
 * offsetMax, while timed resizes hand a size difference to DynamicResize. The parent resizes
 * record each child's size and position, resize the parent, then put each child back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace UIAddons
{
    /// <summary>
    /// Holds only static members and no fields, so every call works from the element passed in and
    /// the components already on it.
    /// </summary>
    public class UITools
    {

        /// <summary>
        /// Computes new anchors and offsets for uiElement from its current bottom-left corner and
        /// rect size. localAnchorType chooses one of three layouts: the anchors span the element's
        /// whole rectangle, form a line along one edge or through its middle, or collapse to one
        /// point at a corner, an edge middle or the centre. The offsets then rebuild the element's
        /// size around those anchors. Anchors are fractions of the parent's rect, so a stretched
        /// side follows the parent when the parent is resized, while a point anchor keeps the size
        /// fixed. A parent of zero width or height makes the divisions give non-finite anchors.
        /// </summary>
        public static void SetElementAnchor(LocalAnchor localAnchorType, GameObject uiElement){
            RectTransform rectTransform = uiElement.GetComponent<RectTransform>();

            // Without a RectTransform or a parent there is nothing to measure against, so the
            // element is left untouched. The same holds below for a parent that has no
            // RectTransform.
            if (rectTransform == null || rectTransform.parent == null)
                return;

            RectTransform parentRectTransform = rectTransform.parent.GetComponent<RectTransform>();
            if (parentRectTransform == null)
                return;

            // GetWorldCorners fills all four entries clockwise, starting at the bottom-left
            // corner.
            Vector3[] corners = new Vector3[4];
         
            // This is the parent's bottom-left corner in its own space, whatever its pivot.
            // Example: an 800x600 parent with a centred pivot gives (-400,-300).
            Vector2 gapSize = new Vector2(parentRectTransform.rect.x, parentRectTransform.rect.y);

            rectTransform.GetWorldCorners(corners);
            // corners[0] is the bottom-left corner and corners[3] is the bottom-right corner, so
            // both coordinates come from the bottom edge. Taken into the parent's space, so its
            // scale drops out, the result is the element's bottom-left corner measured from the
            // parent's corner. Example: a corner at (-300,-250) with a gap of (-400,-300) gives
            // (100,50).
            Vector2 minBottomLeft = new Vector2(parentRectTransform.InverseTransformPoint(corners[0]).x - gapSize.x,
                parentRectTransform.InverseTransformPoint(corners[3]).y - gapSize.y);
            // maxTopRight, the offsets and anchorsMiddle start at zero, and each case fills only
            // the ones it uses, so any value a case leaves alone is written as zero. FullStrech,
            // for instance, sets both offsets to zero so the rect matches its anchors exactly.
            Vector2 maxTopRight = Vector2.zero;

            Vector2 offsetMax = Vector2.zero;
            Vector2 offsetMin = Vector2.zero;
            Vector2 anchorsMiddle = Vector2.zero; 
        
            // Every case follows the same steps. It moves minBottomLeft from the bottom-left
            // corner to the case's reference point, builds the second anchor in parent units,
            // divides both by the parent's width and height, then writes anchorMin, anchorMax,
            // offsetMax and offsetMin. Offsets are measured from the anchors, so writing them last
            // fixes the final rectangle. Any value not listed falls to default and nothing
            // changes.
            switch (localAnchorType)
            {
                case LocalAnchor.FullStrech:
                    // The anchors cover the element's whole rectangle. Example: a 200x100 element
                    // at (100,50) in an 800x600 parent gives anchorMin (0.125, 0.083) and
                    // anchorMax (0.375, 0.25), with zero offsets.
                    maxTopRight.x = minBottomLeft.x + rectTransform.rect.width;
                    maxTopRight.y = minBottomLeft.y + rectTransform.rect.height;

                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    maxTopRight.x = maxTopRight.x / parentRectTransform.rect.width;
                    maxTopRight.y = maxTopRight.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = maxTopRight;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;

                // The anchors become a horizontal line along the element's top edge, as wide as
                // the element, and offsetMin reaches one height down from it. With the example
                // above, the line runs from (0.125, 0.25) to (0.375, 0.25) and offsetMin is
                // (0,-100), so the width follows the parent while the height stays fixed.
                case LocalAnchor.TopStrech:
                    offsetMax = Vector2.zero;
                    offsetMin = new Vector2(0, -rectTransform.rect.height);
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height;
                    maxTopRight.x = minBottomLeft.x + rectTransform.rect.width;
                    maxTopRight.y = minBottomLeft.y;
                
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    maxTopRight.x = maxTopRight.x / parentRectTransform.rect.width;
                    maxTopRight.y = maxTopRight.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = maxTopRight;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // Same as TopStrech, but the line runs through the element's vertical middle, so
                // the offsets reach half the height above and below it. With the example, the line
                // sits at y = 100/600 ≈ 0.167 and the offsets are ±50.
                case LocalAnchor.MiddleStrech:
                    offsetMax = new Vector2(0, rectTransform.rect.height / 2);
                    offsetMin = new Vector2(0, -rectTransform.rect.height / 2);
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height / 2;
                    maxTopRight.x = minBottomLeft.x + rectTransform.rect.width;
                    maxTopRight.y = minBottomLeft.y;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    maxTopRight.x = maxTopRight.x / parentRectTransform.rect.width;
                    maxTopRight.y = maxTopRight.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = maxTopRight;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // Here the line lies along the bottom edge, so minBottomLeft needs no shift and
                // offsetMax reaches one height up from the line.
                case LocalAnchor.BottomStrech:
                    offsetMax = new Vector2(0, rectTransform.rect.height);
                    offsetMin = Vector2.zero;
                    maxTopRight.x = minBottomLeft.x + rectTransform.rect.width;
                    maxTopRight.y = minBottomLeft.y;
                
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    maxTopRight.x = maxTopRight.x / parentRectTransform.rect.width;
                    maxTopRight.y = maxTopRight.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = maxTopRight;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // The vertical cases mirror the horizontal ones: the anchors become a vertical
                // line as tall as the element, here along its left edge. offsetMax reaches one
                // width to the right, so the height follows the parent while the width stays
                // fixed.
                case LocalAnchor.LeftStrech:
                    offsetMax = new Vector2(rectTransform.rect.width, 0);
                    offsetMin = Vector2.zero;
                    maxTopRight.x = minBottomLeft.x;
                    maxTopRight.y = minBottomLeft.y + rectTransform.rect.height;
                
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    maxTopRight.x = maxTopRight.x / parentRectTransform.rect.width;
                    maxTopRight.y = maxTopRight.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = maxTopRight;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // The vertical line runs through the element's horizontal middle, and the offsets
                // reach half the width to each side. With the example, the line sits at x =
                // 200/800 = 0.25 and the offsets are ±100.
                case LocalAnchor.CenterStrech:
                    offsetMax = new Vector2(rectTransform.rect.width / 2, 0);
                    offsetMin = new Vector2(-rectTransform.rect.width / 2, 0);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width / 2;
                    maxTopRight.x = minBottomLeft.x;
                    maxTopRight.y = minBottomLeft.y + rectTransform.rect.height;
                
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    maxTopRight.x = maxTopRight.x / parentRectTransform.rect.width;
                    maxTopRight.y = maxTopRight.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = maxTopRight;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break; 
                
                // The vertical line lies along the right edge, and offsetMin reaches one width
                // back to the left.
                case LocalAnchor.RightStrech:
                    offsetMax = Vector2.zero;
                    offsetMin = new Vector2(-rectTransform.rect.width, 0);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width;
                    maxTopRight.x = minBottomLeft.x;
                    maxTopRight.y = minBottomLeft.y + rectTransform.rect.height;
                
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    maxTopRight.x = maxTopRight.x / parentRectTransform.rect.width;
                    maxTopRight.y = maxTopRight.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = maxTopRight;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // From here on anchorsMiddle is a copy of the shifted minBottomLeft, so anchorMin
                // and anchorMax are the same point and the element keeps its size when the parent
                // changes. For TopLeft the point is the top-left corner. With the example this
                // gives anchors (0.125, 0.25), offsetMin (0,-100) and offsetMax (200,0).
                case LocalAnchor.TopLeft:
                    offsetMax = new Vector2(rectTransform.rect.width, 0);
                    offsetMin = new Vector2(0, -rectTransform.rect.height);
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // The point is the middle of the top edge, so the offsets reach half the width to
                // each side and one height down.
                case LocalAnchor.TopCenter:
                    offsetMax = new Vector2(rectTransform.rect.width / 2, 0);
                    offsetMin = new Vector2(-rectTransform.rect.width / 2, -rectTransform.rect.height);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width / 2;
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;

                // The point is the top-right corner, and the whole rect lies below and to the left
                // of it.
                case LocalAnchor.TopRight:
                    offsetMax = Vector2.zero;
                    offsetMin = new Vector2(-rectTransform.rect.width, -rectTransform.rect.height);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
           
                // The point is the middle of the left edge; the rect reaches one width to the
                // right and half the height up and down.
                case LocalAnchor.MiddleLeft:
                    offsetMax = new Vector2(rectTransform.rect.width, rectTransform.rect.height / 2);
                    offsetMin = new Vector2(0, -rectTransform.rect.height / 2);
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height / 2;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // The point is the element's centre. With the example it is (200,100) in parent
                // units, which gives anchors (0.25, 0.167) and offsets of ±(100,50).
                case LocalAnchor.MiddleCenter:
                    offsetMax = new Vector2(rectTransform.rect.width / 2, rectTransform.rect.height / 2);
                    offsetMin = new Vector2(-rectTransform.rect.width / 2, -rectTransform.rect.height / 2);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width / 2;
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height / 2;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;

                // The point is the middle of the right edge; the rect reaches one width to the
                // left and half the height up and down.
                case LocalAnchor.MiddleRight:
                    offsetMax = new Vector2(0 , rectTransform.rect.height / 2);
                    offsetMin = new Vector2(-rectTransform.rect.width, -rectTransform.rect.height / 2);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y + rectTransform.rect.height / 2;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;

                // The point is the bottom-left corner itself, so no shift is needed: offsetMin is
                // zero and offsetMax equals the element's size. The resize helpers below rely on
                // this, since after this anchor, writing offsetMax sets width and height directly.
                case LocalAnchor.BottomLeft:
                    offsetMax = new Vector2(rectTransform.rect.width, rectTransform.rect.height);
                    offsetMin = Vector2.zero;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // The point is the middle of the bottom edge; the rect reaches half the width to
                // each side and one height up.
                case LocalAnchor.BottomCenter:
                    offsetMax = new Vector2(rectTransform.rect.width / 2, rectTransform.rect.height);
                    offsetMin = new Vector2(-rectTransform.rect.width / 2, 0);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width / 2;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
                
                // The point is the bottom-right corner; the rect reaches one width to the left and
                // one height up.
                case LocalAnchor.BottomRight:
                    offsetMax = new Vector2(0, rectTransform.rect.height);
                    offsetMin = new Vector2(-rectTransform.rect.width, 0);
                    minBottomLeft.x = minBottomLeft.x + rectTransform.rect.width;
                    anchorsMiddle = minBottomLeft;
				
                    minBottomLeft.x = minBottomLeft.x / parentRectTransform.rect.width;
                    minBottomLeft.y = minBottomLeft.y / parentRectTransform.rect.height;
                    anchorsMiddle.x = anchorsMiddle.x / parentRectTransform.rect.width;
                    anchorsMiddle.y = anchorsMiddle.y / parentRectTransform.rect.height;

                    rectTransform.anchorMin = minBottomLeft;
                    rectTransform.anchorMax = anchorsMiddle;
                    rectTransform.offsetMax = offsetMax;
                    rectTransform.offsetMin = offsetMin;
                    break;
        
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Reuses a BlinkEffect already on the element or adds one, writes blinkInterval, then
        /// calls StartBlinking with the delay and returns the component. A null element gives null
        /// and adds nothing.
        /// </summary>
        public static BlinkEffect StartBlinking(RectTransform uiElement, float blinkInterval = 0.5f, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            BlinkEffect blink = null;

            if (uiElement.gameObject.GetComponent<BlinkEffect>() == null)
            {
                blink = uiElement.gameObject.AddComponent<BlinkEffect>();
            }
            else
            {
                blink = uiElement.gameObject.GetComponent<BlinkEffect>();
            }

            blink.blinkInterval = blinkInterval;
            blink.StartBlinking(delay);
            return blink;
        }

        /// <summary>
        /// Reuses or adds a FadeEffectScript and starts a fade in for FadingType.FadeIn; any other
        /// value starts a fade out. The end type, callback and delay pass through unchanged.
        /// </summary>
        public static FadeEffectScript StartFadeEffect(RectTransform uiElement, FadingType type, float time,
            EffectEndType endEffectType = EffectEndType.None, Action callback = null, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            FadeEffectScript fadeEffect = null;

            if (uiElement.gameObject.GetComponent<FadeEffectScript>() == null)
            {
                fadeEffect = uiElement.gameObject.AddComponent<FadeEffectScript>();
            }
            else
            {
                fadeEffect = uiElement.gameObject.GetComponent<FadeEffectScript>();
            }

            if (type == FadingType.FadeIn)
            {
                fadeEffect.StartFadeIn(time, endEffectType, callback, delay);
            }
            else
            {
                fadeEffect.StartFadeOut(time, endEffectType, callback, delay);
            }

            return fadeEffect;
        }

        /// <summary>
        /// Like StartFadeEffect, but with explicit start and end values. StartCustomFade takes
        /// delay before the end type and callback, unlike the order of this method's parameters.
        /// </summary>
        public static FadeEffectScript StartCustomFadeEffect(RectTransform uiElement, float startValue, float endValue,
            float time, EffectEndType endEffectType = EffectEndType.None, Action callback = null, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            FadeEffectScript fadeEffect = null;

            if (uiElement.gameObject.GetComponent<FadeEffectScript>() == null)
            {
                fadeEffect = uiElement.gameObject.AddComponent<FadeEffectScript>();
            }
            else
            {
                fadeEffect = uiElement.gameObject.GetComponent<FadeEffectScript>();
            }
            
            fadeEffect.StartCustomFade(startValue,endValue,time,delay,endEffectType,callback);
            return fadeEffect;
        }

        /// <summary>
        /// Configures a MovingItem, reused or newly added, to move the element's anchoredPosition
        /// toward targetCoordinates and returns it. The callback, the removal flag and the
        /// smoothing flag are stored on the component as given.
        /// </summary>
        public static MovingItem MoveUIElement(RectTransform uiElement, Vector2 targetCoordinates, float time,
            Action Callback, bool removeComponentOnSlideEnd = false, float delay = 0, bool isSmooth = false)
        {
            MovingItem componentSlide = null;

            if (uiElement.GetComponent<MovingItem>() != null)
            {
                componentSlide = uiElement.GetComponent<MovingItem>();
            }
            else
            {
                componentSlide = uiElement.gameObject.AddComponent<MovingItem>();
            }

            componentSlide.delay = delay;
            componentSlide.rectToMove = uiElement;
            // isRunning is cleared before the fields are rewritten and is set again only once all
            // of them hold the new values.
            componentSlide.isRunning = false;
            // The distance is split over the number of frames the move takes at the frame time of
            // this call. Example: a 300-unit move over 1.5 s at deltaTime 0.02 gives 75 frames and
            // a step of 4. A time of zero with a nonzero distance makes the step infinite.
            componentSlide.moveStep = Vector2.Distance(uiElement.anchoredPosition, targetCoordinates) / (time / Time.deltaTime);
            componentSlide.targetCoordinates = targetCoordinates;
            componentSlide.time = time;
            componentSlide.Callback = Callback;
            componentSlide.removeComponentOnSlideEnd = removeComponentOnSlideEnd;
            componentSlide.isSmooth = isSmooth;
            componentSlide.isRunning = true;
            return componentSlide;
        }

        /// <summary>
        /// Reuses or adds a PopEffect and starts it; the component takes the pop type before the
        /// time, the reverse of this method's order.
        /// </summary>
        public static PopEffect StartPopEffect(RectTransform uiElement, float time, PopEffectType type, EffectEndType endEffect,
            Action callback = null, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            PopEffect popEffect = null;

            if (uiElement.gameObject.GetComponent<PopEffect>() == null)
            {
                popEffect = uiElement.gameObject.AddComponent<PopEffect>();
            }
            else
            {
                popEffect = uiElement.gameObject.GetComponent<PopEffect>();
            }
            
            popEffect.StartPopEffect(type,time,endEffect,callback,delay);
            return popEffect;
        }

        /// <summary>
        /// Writes maxScaleFactor into scaleFactor and switchScalingDirectionTime into
        /// switchScaleDirectionTime on a PulseEffect, reused or added, and only then starts it with
        /// the delay. The defaults are 1.5 and 1.
        /// </summary>
        public static PulseEffect StartPulseEffect(RectTransform uiElement, float maxScaleFactor = 1.5f,
            float switchScalingDirectionTime = 1.0f, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            PulseEffect pulseEffect = null;

            if (uiElement.gameObject.GetComponent<PulseEffect>() == null)
            {
                pulseEffect = uiElement.gameObject.AddComponent<PulseEffect>();
            }
            else
            {
                pulseEffect = uiElement.gameObject.GetComponent<PulseEffect>();
            }
            
            pulseEffect.scaleFactor = maxScaleFactor;
            pulseEffect.switchScaleDirectionTime = switchScalingDirectionTime;
            pulseEffect.StartPulseEffect(delay);
            return pulseEffect;
        }

        /// <summary>
        /// Only stops an existing PulseEffect. It never adds one, and when none is found it logs a
        /// warning and returns null.
        /// </summary>
        public static PulseEffect StopPulseEffect(RectTransform uiElement, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            PulseEffect pulseEffect = uiElement.gameObject.GetComponent<PulseEffect>();

            if (pulseEffect == null)
            {
                Debug.LogWarning("Unable to stop pulse effect." + "No Pulse Effect component found");
                return null;
            }
          
           pulseEffect.StopPulseEffect(delay);
           return pulseEffect;
        }

        /// <summary>
        /// Runs a RollingTextEffect, reused or added, toward a text value; the overload below takes
        /// a number instead. Both pass their arguments to StartCounting in the same order.
        /// </summary>
        public static RollingTextEffect StartTextRollingEffect(RectTransform uiElement, string text, float time,
            bool scaleEffect = true, bool isUsingSpecialEffect = true, EffectEndType endEffect = EffectEndType.None, 
            Action callback = null, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            RollingTextEffect rollingEffect = null;

            if (uiElement.gameObject.GetComponent<RollingTextEffect>() == null)
            {
                rollingEffect = uiElement.gameObject.AddComponent<RollingTextEffect>();
            }
            else
            {
                rollingEffect = uiElement.gameObject.GetComponent<RollingTextEffect>();
            }
            
            rollingEffect.StartCounting(text,time,scaleEffect,isUsingSpecialEffect,endEffect,callback,delay);
            return rollingEffect;
	    }

        /// <summary>
        /// The numeric overload: finalNumber goes to the StartCounting overload that takes a float.
        /// </summary>
        public static RollingTextEffect StartTextRollingEffect(RectTransform uiElement, float finalNumber, float time,
            bool scaleEffect = true, bool isUsingSpecialEffect = true, 
            EffectEndType endEffect = EffectEndType.None, Action callback = null, float delay = 0)
        {
            if (uiElement == null)
            {
                return null;
            }

            RollingTextEffect rollingEffect = null;

            if (uiElement.gameObject.GetComponent<RollingTextEffect>() == null)
            {
                rollingEffect = uiElement.gameObject.AddComponent<RollingTextEffect>();
            }
            else
            {
                rollingEffect = uiElement.gameObject.GetComponent<RollingTextEffect>();
            }
            
            rollingEffect.StartCounting(finalNumber,time,scaleEffect,isUsingSpecialEffect,endEffect,callback,delay);
            return rollingEffect;
        }

        
        /// <summary>
        /// Creates an UI element in the current scene to handle the screen fading effect.
        /// </summary>
        /// <param name="time">The duration of the fading effect</param>
        /// <param name="type">The fading effect type, either fade in or fade out</param>
        /// <param name="fadeColor">The color used while the fading is effect. If the image is transparent, use big alpha value</param>
        /// <param name="delay">Time between the effect is added to the element and when it actually starts</param>
        /// <param name="mainCanvas">If fill effect wants to be create to a specific canvas, provide the reference. Otherwise the first one canvas from the scene will be taken </param>
        /// <param name="callback">A method which is called when the fading effect is finished</param>
        /// <param name="endEffectType">The type of EffectEndType enumerator, to specify what will happen after the effect has ended</param>
        public static FadeEffectScript StartScreenFadeEffect(float time, FadingType type, Color fadeColor,
            Canvas mainCanvas = null, EffectEndType endEffectType = EffectEndType.None, Action callback = null,
            float delay = 0)
        {
            // Unity's search finds only active objects. If the scene has no active canvas either,
            // a warning is logged and no object is made.
            if (mainCanvas == null)
            {
                mainCanvas = UnityEngine.Object.FindObjectOfType<Canvas>();
            }

            if (mainCanvas == null)
            {
                Debug.LogWarning("Fade effect is unable to start." + "No suitable canvas is found");
                return null;
            }

            // A new object is created on every call, so two screen fades add two overlays. What
            // happens to the object afterwards is left to the fade component and endEffectType.
            GameObject fadeElement = new GameObject("FadeUIElement");
            RectTransform rect = fadeElement.AddComponent<RectTransform>();
            // SetParent with false keeps the local values rather than the world position. The
            // object also becomes the canvas's last child, so it draws over the canvas's earlier
            // children.
            fadeElement.transform.SetParent(mainCanvas.transform, false);
            Image image = fadeElement.AddComponent<Image>();

            //Set  fullScreen rect transform
            rect.anchorMin = Vector2.zero;
            // Anchors at the canvas's corners plus zero offsets make the image cover the whole
            // canvas, and zero sizeDelta and anchoredPosition keep it that way.
            rect.anchorMax = new Vector2(1, 1);
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
            rect.sizeDelta = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;
            image.color = fadeColor;

            // The FadeEffectScript is always fresh because the object was just made. FadeIn starts
            // a fade in, and any other type starts a fade out.
            FadeEffectScript fadeEffect = fadeElement.AddComponent<FadeEffectScript>();

            if (type == FadingType.FadeIn)
            {
                fadeEffect.StartFadeIn(time, endEffectType, callback, delay);
            }
            else
            {
                fadeEffect.StartFadeOut(time, endEffectType, callback, delay);
            }
            
            return fadeEffect;
        }

        /// <summary>
        /// Sets the element's width and height to newWidth and newHeight. This happens at once when
        /// time is zero or less, otherwise over time through DynamicResize.
        /// </summary>
        public static void ResizeUIElementAbsolute(RectTransform uiElement, int newWidth, int newHeight, float time = 0,
            EffectEndType endEffect = EffectEndType.None, Action callback = null, float delay = 0)
        {
            if (uiElement == null)
            {
                return;
            }

            if (time <= 0)
            {
                // The BottomLeft anchor turns the element's size into offsetMax, so writing
                // offsetMax below sets the size directly. It also leaves the element anchored to a
                // single point, so later parent resizes no longer stretch it.
                SetElementAnchor(LocalAnchor.BottomLeft,uiElement.gameObject);
                // The pivot position is stored after re-anchoring and restored after resizing, so
                // the element grows around its pivot. Example: a 200x100 element with a centred
                // pivot resized to 300x100 first grows 100 to the right, then moves back 50,
                // ending 50 wider on each side.
                Vector2 storePosition = uiElement.localPosition;
            
                uiElement.offsetMax = new Vector2(newWidth, newHeight);
                uiElement.localPosition = storePosition;
            }
            else
            {
                DynamicResize resize = uiElement.GetComponent<DynamicResize>();

                if (resize == null)
                {
                    resize = uiElement.gameObject.AddComponent<DynamicResize>();
                }
            
                // DynamicResize gets the change in size, not the target. Resizing a 200-wide
                // element to 350 passes +150, so the result depends on the width at the time of
                // this call.
                resize.StartResize(time,newWidth - uiElement.rect.width, newHeight - uiElement.rect.height, endEffect, callback, delay);
            }
           
        }

        /// <summary>
        /// Same as the absolute resize, except that newWidth and newHeight are fractions multiplied
        /// by Screen.width and Screen.height. For example, 0.5 on a 1920-pixel-wide screen becomes
        /// 960.
        /// </summary>
        public static void ResizeUIElementRelative(RectTransform uiElement, float newWidth, float newHeight,
            float time = 0, EffectEndType endEffect = EffectEndType.None,
            Action callback = null, float delay = 0)
        {
            if (uiElement == null)
            {
                return;
            }

            if (time <= 0)
            {
                // Here the position is stored before re-anchoring; restoring it after the resize
                // again keeps the pivot in place.
                Vector2 storePosition = uiElement.localPosition;
                
                SetElementAnchor(LocalAnchor.BottomLeft,uiElement.gameObject);
                newWidth = Screen.width * newWidth;
                newHeight = Screen.height * newHeight;
                
                uiElement.offsetMax = new Vector2(newWidth,newHeight);
              
                uiElement.localPosition = storePosition;
            }
            else
            {
                DynamicResize resize = uiElement.GetComponent<DynamicResize>();

                if (resize == null)
                {
                    resize = uiElement.gameObject.AddComponent<DynamicResize>();
                }
                // The fractions become screen pixels before the difference from the current size
                // is taken, so DynamicResize receives a change such as 960 - 400 = 560.
                newWidth = Screen.width * newWidth;
                newHeight = Screen.height * newHeight;
                resize.StartResize(time,newWidth - uiElement.rect.width, newHeight - uiElement.rect.height, endEffect, callback, delay);

            }
        }

        /// <summary>
        /// Resizes a container while its direct children keep their sizes and positions. Each
        /// child's width, height and local position are recorded first, because resizing the parent
        /// can move or stretch children through their anchors. After the parent resize, every child
        /// is resized back to its recorded size and returned to its recorded position.
        /// </summary>
        public static void ResizeUIParentAbsolute(RectTransform uiParent, int newWidth, int newHeight, float delay = 0)
        {
            if (uiParent == null)
            {
                Debug.LogWarning("UI parent is null");
                return;
            }

            int childrenCount = uiParent.transform.childCount;
            // One Vector4 per child: x and y hold the local position, z the height and w the
            // width. The sizes are truncated to whole numbers, so 150.7 becomes 150. Children
            // without a RectTransform keep a default entry and are skipped in both loops.
            Vector4[] initUIData = new Vector4[childrenCount];

            for (int i = 0; i < childrenCount; i++)
            {
                RectTransform uiChild = uiParent.transform.GetChild(i).GetComponent<RectTransform>();
                if (uiChild == null)
                {
                    continue;
                }

                initUIData[i].w = (int) uiChild.rect.width;
                initUIData[i].z = (int) uiChild.rect.height;
                initUIData[i].x = uiChild.localPosition.x;
                initUIData[i].y = uiChild.localPosition.y;
            }

            // delay lands in the time parameter of ResizeUIElementAbsolute. A positive value makes
            // the parent resize over that many seconds through DynamicResize, and zero or less
            // resizes it at once.
            ResizeUIElementAbsolute(uiParent, newWidth, newHeight, delay);

            for (int i = 0; i < childrenCount; i++)
            {
                Action uiCallback = null;
                RectTransform uiChild = uiParent.transform.GetChild(i).GetComponent<RectTransform>();
                if (uiChild == null)
                {
                    continue;
                }

                // With a positive value the children also resize over that time, and their
                // positions are restored by the callback passed with EffectEndType.Callback.
                // Otherwise each child is resized and moved back at once, which also re-anchors it
                // to its bottom-left point.
                if (delay > 0)
                {
                    // childData is a copy taken in this iteration and uiChild is declared inside
                    // the loop, so each callback restores its own child rather than the last one.
                    // The z value is read when the callback runs.
                    Vector4 childData = initUIData[i];
                    uiCallback = () => { uiChild.localPosition = new Vector3(childData.x, childData.y, uiChild.localPosition.z); };
                    ResizeUIElementAbsolute(uiChild, (int)initUIData[i].w, (int)initUIData[i].z, delay, 
                        EffectEndType.Callback, uiCallback);
                }
                else
                {
                    ResizeUIElementAbsolute(uiChild, (int) initUIData[i].w, (int) initUIData[i].z);
                    // The recorded x and y are written back while the child's current z is kept.
                    uiChild.localPosition = new Vector3(initUIData[i].x, initUIData[i].y, uiChild.localPosition.z);
                }
                
            }
        }

        /// <summary>
        /// The width and height go into the relative resize, so they are fractions of the screen
        /// size.
        /// </summary>
        public static void ResizeUIParentRelative(RectTransform uiParent, float newWidth, float newHeight, float delay = 0)
        {
            if (uiParent == null)
            {
                Debug.LogWarning("UI parent is null");
                return;
            }

            // Works like the absolute parent resize, except that the parent's new size is a screen
            // fraction; children still return to their recorded sizes in absolute units.
            int childrenCount = uiParent.transform.childCount;
            Vector4[] initUIData = new Vector4[childrenCount];

            for (int i = 0; i < childrenCount; i++)
            {
                RectTransform uiChild = uiParent.transform.GetChild(i).GetComponent<RectTransform>();
                if (uiChild == null)
                {
                    continue;
                }

                initUIData[i].w = (int) uiChild.rect.width;
                initUIData[i].z = (int) uiChild.rect.height;
                initUIData[i].x = uiChild.localPosition.x;
                initUIData[i].y = uiChild.localPosition.y;
            }

            // As in the absolute version, delay is passed where the time belongs, so it becomes
            // the resize duration for the parent and for every child.
            ResizeUIElementRelative(uiParent, newWidth, newHeight, delay);

            for (int i = 0; i < childrenCount; i++)
            {
                Action uiCallback = null;
                RectTransform uiChild = uiParent.transform.GetChild(i).GetComponent<RectTransform>();
                if (uiChild == null)
                {
                    continue;
                }

                if (delay > 0)
                {
                    Vector4 childData = initUIData[i];
                    // Same per-iteration capture as in the absolute version, so each callback
                    // moves back only its own child.
                    uiCallback = () => { uiChild.localPosition = new Vector3(childData.x, childData.y, uiChild.localPosition.z); };
                    ResizeUIElementAbsolute(uiChild, (int)initUIData[i].w, (int)initUIData[i].z, delay, 
                        EffectEndType.Callback, uiCallback);
                }
                else
                {
                    ResizeUIElementAbsolute(uiChild, (int) initUIData[i].w, (int) initUIData[i].z);
                    uiChild.localPosition = new Vector3(initUIData[i].x, initUIData[i].y, uiChild.localPosition.z);
                }
                
            }
        }

        /// <summary>
        /// Reuses or adds a TextAppearEffect and starts it with the text, duration and delay,
        /// followed by the end type and callback. Here delay comes before endEffectType in both the
        /// parameters and the call.
        /// </summary>
        public static TextAppearEffect StartTextAppearEffect(RectTransform uiElement,string text, float time, 
            float delay = 0, EffectEndType endEffectType = EffectEndType.None, Action callback = null)
        {
            if (uiElement == null)
            {
                return null;
            }

            TextAppearEffect appearEffect = null;
            if (uiElement.gameObject.GetComponent<TextAppearEffect>() == null)
            {
                appearEffect = uiElement.gameObject.AddComponent<TextAppearEffect>();
            }
            else
            {
                appearEffect = uiElement.gameObject.GetComponent<TextAppearEffect>();
            }
            
            appearEffect.StartTextAppear(text,time,delay,endEffectType,callback);
            return appearEffect;
        }
    }
}

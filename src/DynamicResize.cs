using UnityEngine;

namespace UIAddons
{
    [RequireComponent(typeof(RectTransform))]
    [AddComponentMenu("UI/UI Addons/Dynamic Resize Effect", 9)]
    public class DynamicResize : MonoBehaviour
    {
        #region Private Variables
        
        private float timer;
        private float currentTime;

        private float widthDifference;
        private float heightDifference;

        private float originalWidth;
        private float originalHeight;

        private float targetWidth;
        private float targetHeight;

        RectTransform rectTransform;

        System.Action callback;
        EffectEndType endAction;

        private float delay;
        #endregion


        #region Setup

        /// <summary>
        /// Initialize the component and reference the RectTransform component.
        /// </summary>
        void Start()
        {
            if (rectTransform == null)
                rectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Resize with a huge fat content(?) holder.
        /// </summary>
        /// <param name="time">Total time to change!</param>
        /// <param name="widthIncrement">How much you gotta increment on Width?</param>
        /// <param name="heightIncrement">How much you gotta increment on Height?</param>
        /// <param name="endEffectType">What gonna do at the end, Deactivate , Destroy, if Destroy is marked, you need to add the callback function too</param>
        /// <param name="callback">Callback to call at the end of the effect</param>
        public void StartResize(float time , float widthIncrement , float heightIncrement , EffectEndType endEffectType = EffectEndType.None, System.Action callback = null,float delay = 0f)
        {
            if (rectTransform == null)
                rectTransform = GetComponent<RectTransform>();


            this.delay = delay;
            this.timer = time;
            this.currentTime = 0f;

            this.originalWidth = rectTransform.rect.width;
            this.originalHeight = rectTransform.rect.height;

            this.widthDifference = widthIncrement;
            this.heightDifference = heightIncrement;

            // Target is captured from the size at call time, so a second call adds to whatever
            // size the rect has then.
            this.targetWidth = rectTransform.rect.width + widthDifference;
            this.targetHeight = rectTransform.rect.height + heightDifference;

            this.endAction = endEffectType;
            this.callback = callback;
        }

        #endregion
        #region Update

        void Update()
        {
            if (rectTransform == null)
	            return;

            if (delay > 0)
            {
                // Counts down by the frame's time, as in RollingTextEffect.
                delay -= Time.deltaTime;
                return;
            }
            
            if (timer == 0 || currentTime >= timer)
            {
                // A zero timer means no resize is running, so an idle component does nothing.
                if (timer > 0)
                {
                    timer = 0f;
                    currentTime = 0f;
                    // Sizes are cast to int, dropping fractions, so the final size is the
                    // whole-number part of the target.
                    UITools.ResizeUIElementAbsolute(rectTransform, (int)targetWidth, (int)targetHeight);

                    if (endAction == EffectEndType.Deactivate)
                    {
                        gameObject.SetActive(false);
                    }
                    else if (endAction == EffectEndType.Destroy)
                    {
                        Destroy(gameObject);
                    }
                    else if (endAction == EffectEndType.Callback)
                    {
                        if (callback != null)
                            callback();
                    }
                }

                return;
            }

            currentTime += Time.deltaTime;
            
            // Linear fraction of the change. Example: time 2, 1 second in, width increment 100
            // gives +50. The last frame can overshoot before the snap above.
            float widthIncrement = (currentTime / timer) * widthDifference;
            float heightIncrement = (currentTime / timer) * heightDifference;

           

            UITools.ResizeUIElementAbsolute(rectTransform, (int)(originalWidth + widthIncrement), (int)(originalHeight + heightIncrement));
        }
        #endregion
    }
}

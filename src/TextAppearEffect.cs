/*
 * Types a string into a UI Text one character at a time over a given duration, stepping in
 * FixedUpdate. StartTextAppear stores the string, delay, end action and callback, resets the
 * builder and index, and picks one of two modes from the interval per character. In the per-step
 * mode each fixed step appends a set number of characters, while in the interval mode a timer adds
 * one character each time it reaches the interval. Both modes wait out the delay first, then clear
 * their flag and run the end action once after the last character.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

namespace UIAddons
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Text))]
    [AddComponentMenu("UI/UI Addons/Text Appear Animation", 10)]
    public class TextAppearEffect : MonoBehaviour
    {
        #region Variables

        Text textComponent;

        string text;

        StringBuilder sb;

        bool isRunningOnUpdate;
        bool isRunningOnIncrement;
        int charIndex;
        int charsOnUpdate;

        float delay;
        float incrementTimer;
        float timer;

        Action callback;
        EffectEndType endAction;

        #endregion

        #region Setup
        // Use this for initialization
        void Awake()
        {

            if (textComponent == null)
            {
                textComponent = GetComponent<Text>();
            }

            if (textComponent == null)
            {
                Debug.Log("No text component is attached.");
            }
        }

        public void StartTextAppear(string text, float time, float delay = 0f, EffectEndType endEffectType = EffectEndType.None, Action callback = null)
        {
            if (textComponent == null)
            {
                Debug.Log("No text component is attached.");
            }

            this.delay = delay;

            this.text = text;
            
            // The 1.2 factor leaves slack, so typing ends before the given time. An empty string
            // gets no wait and takes the interval path, which finishes on the first tick.
            incrementTimer = text.Length > 0 ? time / (text.Length*1.2f) : 0f;

            // Uses the per-step mode when one character per fixed step would be too slow. Example:
            // 100 characters in 1 second with a 0.02 step gives an interval of 1/120, so 50 steps
            // of 2 characters each.
            if (incrementTimer <= Time.fixedDeltaTime && text.Length > 0)
            {
                float stepCount = time / Time.fixedDeltaTime;

                // Rounding up keeps at least one character per step, so every character is added
                // within stepCount steps.
                charsOnUpdate = (int)Math.Ceiling(text.Length / stepCount);

                isRunningOnUpdate = true;
                isRunningOnIncrement = false;
            }
            else
            {
                timer = 0f;

                isRunningOnIncrement = true;
                isRunningOnUpdate = false;
            }

            this.endAction = endEffectType;
            this.callback = callback;

            charIndex = 0;
            // A new builder on each call makes a restart type from empty text instead of appending
            // to the previous string.
            sb = new StringBuilder();
        }
        #endregion
        #region Update

        void FixedUpdate()
        {
            if(delay>0f)
            {
                // Inside FixedUpdate Time.deltaTime reads as the fixed step, so the delay lasts
                // its seconds.
                delay -=Time.deltaTime;
                return;
            }

            if (isRunningOnUpdate)
            {
               
                for (int i = 0; i < charsOnUpdate; i++)
                {
                    // The end is found only when the loop reaches past the last character, which
                    // may be on the step after the one that appended it.
                    if (charIndex > text.Length - 1)
                    {
                        isRunningOnUpdate = false;
                        charsOnUpdate = 0;
                        charIndex = 0;

                        incrementTimer = 0f;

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

                        return;
                    }

                    sb.Append(text[charIndex]);
                    textComponent.text = sb.ToString();
                    charIndex++;
                }
            }
            else if(isRunningOnIncrement)
            {
                if (timer >= incrementTimer)
                {
                    if (charIndex > text.Length - 1)
                    {
                        isRunningOnIncrement = false;
                        incrementTimer = 0f;
                        timer = 0f;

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

                        return;
                    }
                    
                    // Whitespace leaves the timer at or above the interval, so the character after
                    // it is appended on the next step without waiting.
                    if (!Char.IsWhiteSpace(text[charIndex]))
                    {
                        timer = 0f;
                    }

                    sb.Append(text[charIndex]);
                    textComponent.text = sb.ToString();
                    charIndex++;

                    return;
                }

                // The timer grows only on steps that append nothing. With a 0.05 interval and a
                // 0.02 step, a character comes every fourth step.
                timer += Time.fixedDeltaTime;
            }


        }
        #endregion

    }
}

using UnityEngine;
using UnityEngine.UI;

namespace UIAddons
{
    [RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(Text))]
    [AddComponentMenu("UI/UI Addons/Rolling Text Effect", 8)]
    public class RollingTextEffect : MonoBehaviour
    {
        #region Private Variables

        private Text uiText;

        private string initialText;
        private string targetText;
        private float rollingTime;
        private float specialRollingTime;
        private float halfTime;
        private bool isRollingNumber;

        private char[] charMap;
        private int[] positions;

        private char[] currentString;

        private int stringLenght;

        private bool hasScaleEffect;
        private float scaleStep;
        private Vector3 initScale;

        private bool hasSpecialEffect;
        private float specialStep;

        private int startChar;

        private int currentArrayPosition;

        private EffectEndType endAction;
        private System.Action callback;

        private bool isRolling;

        private float delay;

        #endregion

        #region Public Variables

        /// <summary>
        /// Scale fator that will be used in the animation.
        /// </summary>
        float scaleFactor = 1.2f;

        /// <summary>
        /// The time will be divided by the maximum time will divided by this number. For short text, use bigger number.
        /// Ex: For text that has 3 characters, if that effect time has 3 seconds effect will run for 3 / 3 (time / specialEffecttime) = 1 second with no effect and then 2 seconds for character by character animation.
        /// </summary>
        public int specialEffectTimePiece = 3;

        #endregion

        #region Unity Methods
        /// <summary>
        /// Initialize the component and reference the UI text component.
        /// </summary>
        void Awake()
        {
            uiText = GetComponent<Text>();

            if (uiText == null)
                Debug.Log("No UI text component is available!");

            // Slots 0-9 hold the digits '0'-'9' and slots 10-35 hold 'A'-'Z', so number rolls
            // index 0-9 and text rolls index into the whole map.
            charMap = new char[36];

            //Creates a map of numbers and letters to generate random ones.
            for (int i = 48; i < 58; i++)
            {
                charMap[i - 48] = (char)i;
            }

            for (int i = 65; i < 91; i++)
            {
                charMap[i - 55] = (char)i;
            }

            // This runs when the component is added, so StartCounting finds uiText on its first
            // call and sets the target after this line.
            targetText = uiText.text;
        }

        #endregion

        #region Public Rolling Methods
        /// <summary>
        /// Starts the counting with a string!
        /// Like: See how your string becames the final text!
        /// </summary>
        /// <param name="text">Desired text</param>
        /// <param name="time">Total time</param>
        /// <param name="scaleEffect">Add a nice effect to the UI text?</param>
        /// <param name="isUsingSpecialEffect">IS using special effect?
        /// If checked, the roll will have a specific time of roll only time and the rest will be character by character change!
        /// </param>
        /// <param name="endEffect">What gonna do at the end, Deactivate , Destroy, if Destroy is marked, you need to add the callback function too</param>
        /// <param name="callback">Callback to call at the end of the effect</param>
        public void StartCounting(string text, float time, bool scaleEffect = true, bool isUsingSpecialEffect = true, EffectEndType endEffect = EffectEndType.None, System.Action callback = null,float delay = 0f)
        {
            if (uiText == null)
            {
                Debug.Log("No UI text component is available!");
                return;
            }

            initialText = uiText.text;
            targetText = text;

            this.rollingTime = time;

            isRollingNumber = false;

            // One random map index per target character; the rolling string always has the
            // target's length, whatever the old text was.
            positions = new int[targetText.Length];

            this.startChar = 0;

            if (isUsingSpecialEffect)
            {
                // Example: time 3, piece 3, 3 characters gives 1/3 second per character reveal and
                // 2 seconds of pure rolling first. An empty text divides by zero here.
                this.specialStep = time / specialEffectTimePiece / targetText.Length;

                this.specialRollingTime = time - (time / specialEffectTimePiece);
            }
            
            for (int i = 0, a = positions.Length; i < a; i++)
            {
                //Generates a random character!
                positions[i] = UnityEngine.Random.Range(0, 35);
            }

            stringLenght = positions.Length;

            // The placeholder only fixes the length; Update overwrites every slot before the text
            // is shown again.
            uiText.text = new string('a', stringLenght);

            currentString = uiText.text.ToCharArray();

            hasScaleEffect = scaleEffect;
            initScale = transform.localScale;

            this.endAction = endEffect;
            this.callback = callback;

            if (hasScaleEffect)
            {
                halfTime = time / 2f;
                // The step is per second and applied by the frame's time, so half the time grows
                // the scale by scaleFactor. Example: scale 1, factor 1.2, time 2 gives 0.2 / 1 =
                // 0.2 per second.
                scaleStep = (transform.localScale.x * scaleFactor - transform.localScale.x) / halfTime;
            }

            if (delay > 0f)
            {
                // While waiting, the old text stays visible instead of the placeholder.
                uiText.text = initialText;
            }

            this.delay = delay;
            
            this.isRolling = true;
        }

        /// <summary>
        /// Starts the counting with a number!
        /// Like: See how your initial number increment to the final number!
        /// </summary>
        /// <param name="text">Desired number</param>
        /// <param name="time">Total time</param>
        /// <param name="scaleEffect">Add a nice effect to the UI text?</param>
        /// <param name="isUsingSpecialEffect">IS using special effect?
        /// If checked, the roll will have a specific time of roll only time and the rest will be character by character change!
        /// </param>
        /// <param name="endEffect">What gonna do at the end, Deactivate , Destroy, if Destroy is marked, you need to add the callback function too</param>
        /// <param name="callback">Callback to call at the end of the effect</param>
        public void StartCounting(float finalNumber, float time, bool scaleEffect = true, bool isUsingSpecialEffect = true, EffectEndType endEffect = EffectEndType.None, System.Action callback = null,float delay = 0f)
        {
            if (uiText == null)
            {
                Debug.Log("No UI text component is available!");
                return;
            }

            initialText = uiText.text;
            // Uses the current culture's float formatting, so the target may hold a separator or
            // exponent that the digit roll never shows until it settles.
            targetText = finalNumber.ToString();

            rollingTime = time;

            isRollingNumber = true;

            positions = new int[targetText.Length];

            this.startChar = 0;

            if (isUsingSpecialEffect)
            {
                this.specialStep = time / specialEffectTimePiece / targetText.Length;

                this.specialRollingTime = time - (time / specialEffectTimePiece);
            }

            for (int i = 0, a = positions.Length; i < a; i++)
            {
                //Tenta evitar um caracter igual ao outro do lado, para a roleta ficar bem mais natural!
                int value = UnityEngine.Random.Range(0, 10);
                // Only one retry, so equal neighbours are less likely but still possible.
                if (i > 0 && positions[i - 1] == value)
                    value = UnityEngine.Random.Range(0, 10);

                positions[i] = value;
            }

            stringLenght = positions.Length;

            uiText.text = new string('a', stringLenght);

            currentString = uiText.text.ToCharArray();

            hasScaleEffect = scaleEffect;
            initScale = transform.localScale;

            this.endAction = endEffect;
            this.callback = callback;

            if (hasScaleEffect)
            {
                halfTime = time / 2f;
                scaleStep = (transform.localScale.x * scaleFactor - transform.localScale.x) / halfTime;
            }

            this.delay = delay;

            isRolling = true;
        }
        #endregion
        #region Update

        void Update()
        {
            if (isRolling == false)
                return;

            if (delay > 0f)
            {
                // The delay counts down by the frame's time, so it lasts its seconds at any frame
                // rate.
                delay -= Time.deltaTime;

                if (uiText.text != initialText)
                    uiText.text = initialText;

                return;
            }

            // Finishing snaps to the exact target and the original scale, so rounding in the pulse
            // or missed reveals never show in the final state.
            if (rollingTime < 0)
            {
                if (uiText.text != targetText)
                    uiText.text = targetText;

                if (hasScaleEffect && transform.localScale != initScale)
                {
                    transform.localScale = initScale;
                    hasScaleEffect = false;
                }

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

				// Cleared after a Destroy as well; Unity removes the object at the end of the
				// frame, so this still runs.
				isRolling = false;

                return;
            }

            rollingTime -= Time.deltaTime;

            // specialRollingTime is only set when the special effect is requested; otherwise it
            // keeps its last value, zero on a fresh component, so reveals begin at once.
            if (specialRollingTime < 0f)
            {
                for (int i = 1; i <= stringLenght; i++)
                {
                    // Walks from the last character back; the first character has the most steps,
                    // so characters lock in from left to right as rollingTime drops below i steps.
                    currentArrayPosition = stringLenght - i;

                    if (rollingTime - this.specialStep * i <= 0)
                    {
                        currentString[currentArrayPosition] = targetText[currentArrayPosition];
                        // The locked characters start the string, so the first index still
                        // rolling is one past the last of them.
                        startChar = Mathf.Max(startChar, currentArrayPosition + 1);
                    }
                }
            }
            else
            {
                specialRollingTime -= Time.deltaTime;
            }

            if (hasScaleEffect)
            {
                // The sign flips once, at half time, turning the growth into a shrink of the same
                // size.
                if(rollingTime < halfTime && scaleStep >0) { scaleStep = -scaleStep; }

                transform.localScale = new Vector3(transform.localScale.x + scaleStep * Time.deltaTime, transform.localScale.y + scaleStep * Time.deltaTime, transform.localScale.z);
            }
            //Muda a posição dos caracteres fantasma
            for (int i = startChar; i < stringLenght ; i++)
            {
                currentString[i] = charMap[positions[i]];

                positions[i]++;

                // Text rolls wrap at 35, matching the starting range, so 'Z' never appears while
                // rolling.
                if (positions[i] >= (isRollingNumber ? 10 : 35))
                    positions[i] = 0;
            }

            uiText.text = new string(currentString);
        }

        #endregion
    }
}

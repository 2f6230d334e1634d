/*
 * Colours the Text on the same object with enabledColor or disabledColor according to the swapper
 * state; Awake must find that Text before any swap.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace IxroMex.UI
{
    public class TextColorSwapper : StateSwapper
    {
        public Color enabledColor;
        public Color disabledColor;

        private Text m_text;

        public void Awake ()
        {
            m_text = GetComponent<Text>();
        }

        override protected void Swap ()
        {
            m_text.color = swapped ? disabledColor : enabledColor;
        }
    }
}

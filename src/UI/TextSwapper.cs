/*
 * Sets the Text on the same object to enabledText or disabledText according to the swapper state;
 * Awake must find that Text before any swap.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace IxroMex.UI
{
    public class TextSwapper : StateSwapper
    {
        public string enabledText;
        public string disabledText;

        private Text m_text;

        public void Awake ()
        {
            m_text = GetComponent<Text>();
        }

        override protected void Swap ()
        {
            m_text.text = swapped ? disabledText : enabledText;
        }
    }
}

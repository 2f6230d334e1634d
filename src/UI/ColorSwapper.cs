/*
 * Shows the swapper's state as the colour of the Image on the same object: disabledColor when
 * swapped, enabledColor otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class ColorSwapper : StateSwapper
    {
        public Color enabledColor;
        public Color disabledColor;
        Image m_image;

        public void Awake()
        {
            // Cached once here and read on every state change.
            m_image = GetComponent<Image>();
        }

        protected override void Swap()
        {
            m_image.color = swapped ? disabledColor : enabledColor;
        }
    }
}

/*
 * Shows enabledSprite or disabledSprite on the Image of the same object, according to the swapper
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace IxroMex.UI
{
    public class SpriteSwapper : StateSwapper
    {
        public Sprite enabledSprite;
        public Sprite disabledSprite;

        private Image m_image;

        public void Awake ()
        {
            m_image = GetComponent<Image>();
        }

        override protected void Swap ()
        {
            // Without an Image on the object, the swap does nothing.
            if (m_image)
            {
                m_image.sprite = swapped ? disabledSprite : enabledSprite;
            }
        }
    }
}

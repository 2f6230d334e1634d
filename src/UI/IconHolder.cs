/*
 * Puts one sprite on any assigned icon Image and SpriteRenderer, and a shadow sprite on any
 * assigned shadow targets.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class IconHolder : MonoBehaviour
    {
        public Image iconImage;
        public SpriteRenderer iconRenderer;
        public Image shadowImage;
        public SpriteRenderer shadowRenderer;

        public void SetIcon(Sprite icon, Sprite iconShadow=null)
        {
            if(iconImage)
                iconImage.sprite = icon;
            if (iconRenderer)
                iconRenderer.sprite = icon;

            if (shadowImage != null || shadowRenderer != null)
            {
                if(shadowImage)
                    shadowImage.sprite = iconShadow!=null ? iconShadow : icon;
                if (shadowRenderer)
                    shadowRenderer.sprite = iconShadow != null ? iconShadow : icon;
            }
            
        }
    }
}

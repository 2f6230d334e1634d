/*
 * Shows the sprite picked by index on an assigned Image and/or SpriteRenderer, or defaultValue
 * when the index is out of range.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class IndexImageHolder : IndexBaseHolder<Sprite>
    {
        public Image image;
        public SpriteRenderer spriteRenderer;

        protected override void ShowValue (Sprite value)
        {
            if (image)
                image.sprite = value;
            if (spriteRenderer)
                spriteRenderer.sprite = value;
        }
    }
}

/*
 * Wraps an Image so a Texture2D can be shown on it, and keeps a default sprite to return to.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class TextureHolder : MonoBehaviour
    {
        public Image image;
        public Sprite defaultImage;

        public Texture2D texture
        {
            get
            {
                return image.sprite.texture;
            }

            set
            {
                // Each set builds a new sprite over the whole texture, with its pivot at the
                // bottom-left corner.
                image.sprite = Sprite.Create(value, new Rect(0, 0, value.width, value.height), Vector2.zero);
            }
        }

        void Awake ()
        {
            // With no default assigned, the sprite the Image had at Awake becomes the default.
            if (defaultImage == null)
            {
                defaultImage = image.sprite;
            }
        }

        public void ShowDefaultImage ()
        {
            image.sprite = defaultImage;
        }
    }
}

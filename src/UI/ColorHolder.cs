/*
 * Tints an Image and/or SpriteRenderer with a colour looked up by name in a colour palette
 * setting, applying colorName once at Start when it is non-empty.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class ColorHolder : MonoBehaviour
    {
        public UnityEngine.UI.Image image;
        public SpriteRenderer spriteRenderer;
        public Config.ColorsSetting colorPallete;
        public string colorName;
        
        [ExecuteInEditMode]
        void Start () {
            if(colorName!=null && colorName.Length>0)
                SetColor (colorName);
        }

        public void SetColor(string name)
        {
            // The palette is queried before either target is checked, so the lookup runs even when
            // neither target is assigned.
            var color = colorPallete [name];
            if(image!=null)
                image.color = color;
            if(spriteRenderer!=null)
                spriteRenderer.color = color;
        }
    }
}

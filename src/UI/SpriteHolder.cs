/*
 * Sets one sprite, chosen by set name and index from a SpritesSetting, on an optional Image and an
 * optional SpriteRenderer. Start applies the configured name and index when a name is set.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.Config;

namespace IxroMex.UI
{
    public class SpriteHolder : MonoBehaviour
    {
        public Image image;
        public SpriteRenderer spriteRenderer;
        public SpritesSetting spriteSetting;
        public string spriteName;
        public int spriteIndex;

        [ExecuteInEditMode]
        void Start ()
        {
            if (spriteName != null && spriteName.Length > 0)
            {
                SetSprites(spriteName, spriteIndex);
            }
        }

        public void SetSprites (string name, int index)
        {
            Sprite[] sprites = spriteSetting.GetSprites(name);
            // A name the setting does not know logs a warning and changes nothing.
            if (sprites == null)
            {
                Debug.LogWarning("Mission sprite for " + name + " in " + spriteSetting.name);
                return ;
            }

            // An index outside the set is ignored without a warning.
            if (index >= 0 && index < sprites.Length)
            {
                if (image != null)
                {
                    image.sprite = sprites[index];
                }

                if (spriteRenderer != null)
                {
                    spriteRenderer.sprite = sprites[index];
                }
            }
        }
    }
}

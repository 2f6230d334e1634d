/*
 * Applies a whole sprite set from a SpritesSetting by position, giving sprite i to images[i] and
 * spriteRenderers[i]. Start applies spriteName when it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.Config;
using Gamelogic;
using Gamelogic.Extensions;

namespace IxroMex.UI
{
    public class SpritesHolder : MonoBehaviour
    {
        public Image[] images;
        public SpriteRenderer[] spriteRenderers;
        public SpritesSetting spriteSetting;
        public string spriteName;

        [ExecuteInEditMode]
        void Start ()
        {
            if (spriteName != null && spriteName.Length > 0)
            {
                SetSprites(spriteName);
            }
        }

        public void SetSprites (string name)
        {
            Sprite[] sprites = spriteSetting.GetSprites(name);
            if (sprites == null)
            {
                Debug.LogWarning("Mission sprite for " + name + " in " + spriteSetting.name);
                return ;
            }

            // Extra sprites, extra slots and null slots are skipped. For example, 3 sprites and 2
            // images set images 0 and 1 and leave sprite 2 unused.
            for (int i=0; i<sprites.Length; i++)
            {
                if (i < images.Length && images[i] != null)
                {
                    images[i].sprite = sprites[i];
                }

                if (i < spriteRenderers.Length && spriteRenderers[i] != null)
                {
                    spriteRenderers[i].sprite = sprites[i];
                }
            }
        }
    }
}

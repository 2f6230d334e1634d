/*
 * Builds a row of decoration buttons, one per ItemSetting, and each click spawns a sprite item of
 * that setting into the item holder. ClearAllItems removes every spawned item.
 */
namespace IxroMex.UI
{
    using UnityEngine;
    using Gamelogic.Extensions;

    public class PhotoDecorItems : MonoBehaviour
    {
        public ItemSetting[] itemSettings;
        public GameObject itemPrefab;
        public Transform itemHolder;

        public GameObject buttonPrefab;
        public Transform buttonHolder;
        public float buttonWidth = 120f;

        void Start()
        {
            foreach (ItemSetting setting in itemSettings)
            {
                CreateButton(setting);
            }

            RectTransform buttonHolderRT = (RectTransform)this.buttonHolder;
            // The holder is sized to fit every button side by side: five settings at 120 give a
            // width of 600, with the height unchanged.
            buttonHolderRT.sizeDelta = new Vector2(
                                        this.itemSettings.Length * this.buttonWidth, buttonHolderRT.sizeDelta.y);
        }

        private void CreateButton(ItemSetting setting)
        {
            GameObject buttonObj = Instantiate(this.buttonPrefab);
            buttonObj.transform.SetParent(this.buttonHolder, false);

            var iconHolder = buttonObj.GetComponentInChildren<IconHolder>();
            iconHolder.SetIcon(setting.sprite, null);

            var button = buttonObj.GetComponentInChildren<AnimatedButton>();
            // The closure captures this button's setting, so each button spawns its own sprite.
            button.onClick.AddListener(() =>
            {
                CreateItem(setting);
            });
        }

        private void CreateItem(ItemSetting setting)
        {
            // x and y come from GLRandom.Range(-1, 1), and z follows the holder so spawned items
            // share its depth. Instantiate with a parent treats pos as a world position.
            Vector3 pos = new Vector3(GLRandom.Range(-1, 1),
                                        GLRandom.Range(-1, 1),
                                        this.itemHolder.transform.position.z);
            GameObject itemObj = Instantiate(this.itemPrefab, pos, Quaternion.identity, this.itemHolder);
            SpriteRenderer itemRenderer = itemObj.GetComponentInChildren<SpriteRenderer>();
            itemRenderer.sprite = setting.sprite;
            // Scale is applied to the renderer's transform, which leaves the spawned root
            // unscaled.
            itemRenderer.transform.localScale = setting.scale;
        }

        public void ClearAllItems()
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay fixed while the loop runs and every child is visited.
            for (int i = 0; i < this.itemHolder.childCount; i++)
            {
                Destroy(this.itemHolder.GetChild(i).gameObject);
            }
        }

        [System.Serializable]
        public sealed class ItemSetting
        {
            public Sprite sprite;
            public Vector2 scale = Vector2.one;
        }
    }
}

/*
 * Builds a dog shop split into category pages. Start creates one card for each configured dog with
 * a positive price, available dogs first, and keeps cards and settings in parallel lists.
 * UpdateItemList shows only the cards whose category matches the current page and resizes the
 * scroll content. NextCategory and PrevCategory move the page index within the category array and
 * keep the arrow buttons in step.
 */
using System.Collections.Generic;
using IxroMex.Config;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    /// <summary>
    /// Content holder contains items for dog shopping list, paged category
    /// </summary>
    public class DogShoppingUI : MonoBehaviour
    {
        public DogShoppingConfig dogShoppingConfig;

        public GameObject itemPrefab;
        public GameObject lockedItemPrefab;
        public Transform contentHolder;
        public float itemHeight;

        public Text categoryTitleText;
        public AnimatedButton nextCategoryButton;
        public AnimatedButton prevCategoryButton;

        /// <summary>
        /// Index into dogShoppingConfig.categories. It starts at 0, which is why Start disables the
        /// previous button.
        /// </summary>
        private int currentCategoryIndex;

        private List<DogShoppingItem> items;
        private List<DogShoppingConfig.DogSetting> itemSettings;

        void Start()
        {
            prevCategoryButton.SetInteractable(false);
            nextCategoryButton.SetInteractable(true);

            int level = GameManager.instance.playerManager.playerData.ExpLevel;
            items = new List<DogShoppingItem>();
            itemSettings = new List<DogShoppingConfig.DogSetting>();
            // Two passes over the same settings put available dogs before unavailable ones while
            // keeping config order within each group. Dogs priced at 0 or less are never listed.
            foreach (DogShoppingConfig.DogSetting item in dogShoppingConfig.dogSettings)
            {
                if (item.available && item.price > 0)
                    AddItem(item, level);
            }
            foreach (DogShoppingConfig.DogSetting item in dogShoppingConfig.dogSettings)
            {
                if (!item.available && item.price > 0)
                    AddItem(item, level);
            }
            UpdateItemList();
        }

        void AddItem(DogShoppingConfig.DogSetting item, int playerLevel)
        {
            // A dog is unlocked only when it is available and the player's experience level has
            // reached its unlock level. Locked dogs use the locked prefab, and their buy button is
            // disabled.
            bool unlocked = (playerLevel >= item.unlockLevel
                && item.available);

            var go = unlocked ? Instantiate(itemPrefab) : Instantiate(lockedItemPrefab);
            go.transform.SetParent(contentHolder, false);

            var dogItem = go.GetComponent<DogShoppingItem>();
            dogItem.ShowItem(item, unlocked);

            // Both lists are appended together, so index i in items always matches index i in
            // itemSettings; UpdateItemList relies on this.
            items.Add(dogItem);
            itemSettings.Add(item);
        }

        private void SetCurrentCategory()
        {
            categoryTitleText.text = dogShoppingConfig.categories[currentCategoryIndex].title;
        }

        private void UpdateItemList()
        {
            SetCurrentCategory();

            int validItems = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (itemSettings[i].category == dogShoppingConfig.categories[currentCategoryIndex].category)
                {
                    items[i].gameObject.SetActive(true);
                    validItems++;
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }

            // adjust content holder
            RectTransform contentTrans = (RectTransform)contentHolder;
            // The height is the number of visible cards plus two extra rows, so 4 matching dogs
            // with itemHeight 200 give 1200.
            contentTrans.sizeDelta = new Vector2(contentTrans.sizeDelta.x, (validItems + 2) * itemHeight);
        }

        public bool HasNextCategory
        {
            // True while the index is before the last category. With a single category, both
            // HasNextCategory and HasPrevCategory are false.
            get { return currentCategoryIndex < dogShoppingConfig.categories.Length - 1; }
        }

        public bool HasPrevCategory
        {
            get { return currentCategoryIndex > 0; }
        }

        /// <summary>
        /// Moves forward one page if possible. The previous button is always enabled afterwards,
        /// and the next button is disabled once the last page is reached.
        /// </summary>
        public void NextCategory()
        {
            if (HasNextCategory)
            {
                currentCategoryIndex++;
                UpdateItemList();
            }
            prevCategoryButton.SetInteractable(true);

            if (!HasNextCategory)
            {
                nextCategoryButton.SetInteractable(false);
            }
        }

        /// <summary>
        /// Mirror of NextCategory: the next button is always enabled, and the previous button is
        /// disabled on the first page.
        /// </summary>
        public void PrevCategory()
        {
            if (HasPrevCategory)
            {
                currentCategoryIndex--;
                UpdateItemList();
            }
            nextCategoryButton.SetInteractable(true);

            if (!HasPrevCategory)
            {
                prevCategoryButton.SetInteractable(false);
            }
        }
    }
}

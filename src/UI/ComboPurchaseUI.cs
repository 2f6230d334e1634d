/*
 * Builds the combo list. Each product's list prefab is instantiated under the content holder,
 * given the consume callback and shown. The content height is then set to product count times
 * itemHeight so the scroll view covers every row; for example, 3 products with itemHeight 250 give
 * 750.
 */
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.UI
{
    public class ComboPurchaseUI : MonoBehaviour
    {
        public Transform contentHolder;
        public float itemHeight;

        public void ShowItems(UnityAction<string> consumeCallback)
        {
            Debug.Log("ComboPurchaseUI - Show Items");
            var iapManager = GameManager.instance.iapManager;

            foreach (var product in iapManager.comboSetting.products)
            {
                var item = Instantiate(product.listItemPrefab);
                // Passing false keeps the prefab's local layout instead of preserving its world
                // position.
                item.transform.SetParent(contentHolder, false);

                var comboItem = item.GetComponent<ComboItem>();
                comboItem.onConsumeProduct = consumeCallback;
                comboItem.ShowItem(product);
            }

            // adjust content holder for scrolling
            RectTransform contentTrans = (RectTransform)contentHolder;
            contentTrans.sizeDelta = new Vector2(contentTrans.sizeDelta.x, iapManager.comboSetting.products.Length * itemHeight);
        }
    }
}

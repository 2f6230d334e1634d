/*
 * Shows one purchasable bundle. ShowItem fills amount counters for matching item types and a price
 * label, and switches the card to its purchased look when the player already owns the product.
 * Purchase disables the buy button, subscribes to the IAP manager's shared completion event and
 * starts the purchase. OnPurchaseComplete ignores results for other products, then unsubscribes
 * and either shows the purchased state or re-enables buying. ConsumePurchase passes the product id
 * to the callback that the owning list assigned.
 */
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class ComboItem : MonoBehaviour
    {
        /// <summary>
        /// Pairs an item type with the counter that displays that type's amount on this card.
        /// </summary>
        [System.Serializable]
        public sealed class ItemSetting
        {
            public ItemType itemType;
            public CounterHolder amountHolder;
        }

        public ItemSetting[] itemSettings;
        public Text priceText;

        public AnimatedButton buyButton;
        public AnimatedButton consumeButton;
        public StateSwapper[] purchasedSwapper;

        public UnityAction<string> onConsumeProduct;

        protected ProductComboSetting.ProductSetting product;

        public virtual void ShowItem(ProductComboSetting.ProductSetting product)
        {
            this.product = product;

            // Each product item sets only the first setting with the same type. Product items with
            // no matching setting are not shown, and settings with no matching item keep their
            // previous value.
            foreach (ProductComboSetting.ItemSetting itemSetting in product.items)
            {
                foreach (ItemSetting setting in itemSettings)
                {
                    if (setting.itemType == itemSetting.itemType)
                    {
                        setting.amountHolder.Value = itemSetting.amount;
                        break;
                    }
                }
            }

            // A zero or negative default price leaves the price text untouched. Otherwise the
            // store's localized string is used when present, and without it the price is shown
            // with two decimals, so 1.5 becomes "$1.50".
            if (product.defaultPrice > 0)
            {
                priceText.text = product.localizedPriceString != null
                    ? product.localizedPriceString
                    : string.Format("${0:F2}", product.defaultPrice);
            }

            if (GameManager.instance.iapManager.playerPurchase.HasPurchase(product.productId))
            {
                SetAsPurchased();
            }
        }

        /// <summary>
        /// SwapToggle flips each swapper, so calling this twice on the same card would flip them
        /// back.
        /// </summary>
        private void SetAsPurchased()
        {
            buyButton.gameObject.SetActive(false);
            consumeButton.gameObject.SetActive(true);

            foreach (StateSwapper swapper in purchasedSwapper)
            {
                swapper.SwapToggle();
            }
        }

        public virtual void Purchase()
        {
            buyButton.SetInteractable(false);

            var iapManager = GameManager.instance.iapManager;
            // The listener stays attached until a result for this product arrives, so several
            // cards can wait on the same event at once.
            iapManager.onPurchaseComplete.AddListener(OnPurchaseComplete);
            iapManager.BuyProductID(product.productId);
        }

        public virtual void ConsumePurchase()
        {
            onConsumeProduct(product.productId);
        }

        protected virtual void OnPurchaseComplete(bool success, string productId)
        {
            // Every waiting card receives every result, so results for other products are skipped
            // without unsubscribing.
            if (productId != product.productId)
            {
                return;
            }

            var iapManager = GameManager.instance.iapManager;
            iapManager.onPurchaseComplete.RemoveListener(OnPurchaseComplete);

            if (success)
            {
                Debug.Log("ComboItem Purchase success " + product.productId);
                SetAsPurchased();
                PopupManager.MessagePoup("Purchase Success", "Thanks for your purchase. Please tap <b>Receive</b> button to claim your items.", "Dismiss", null);
            }
            else
            {
                Debug.Log("ComboItem Purchase failure " + product.productId);
                buyButton.SetInteractable(true);
            }
        }
    }
}

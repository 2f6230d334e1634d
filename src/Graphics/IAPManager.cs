using System;
using IxroMex.BackEnd;
using IxroMex.Config;
using Store;
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Buys the combo products from the store. A paid product is kept in playerPurchase; its items
    /// are granted only when the player receives it (CoinsPurchasePopup).
    /// </summary>
    public class IAPManager : MonoBehaviour
    {
        /// <summary>
        /// Carries whether the purchase was paid, and the product id.
        /// </summary>
        [Serializable]
        public class PurchaseEvent : UnityEvent<bool, string> { }

        public ProductComboSetting comboSetting;
        public PlayerPurchase playerPurchase;
        public PurchaseEvent onPurchaseComplete = new PurchaseEvent();

        public void Load()
        {
            playerPurchase = new PlayerPurchase();
            playerPurchase.Load();
        }

        /// <summary>
        /// The product must be in comboSetting. It is stored before the listeners are told, so they see
        /// it as purchased.
        /// </summary>
        public void BuyProductID(string productId)
        {
            AppStore.Purchase(productId, paid =>
            {
                if (paid)
                {
                    playerPurchase.AddPurchase(comboSetting[productId].Value);
                }
                else
                {
                    PopupManager.ErrorPoup("Purchase", "The purchase did not go through.");
                }
                onPurchaseComplete.Invoke(paid, productId);
            });
        }
    }
}

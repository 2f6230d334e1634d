/*
 * Lists purchasable products and, when one is bought, credits its item bundle to the player.
 */
namespace IxroMex.UI
{
    using IxroMex.BackEnd;
    using IxroMex.Core;
    using IxroMex.Graphics;
    using UnityEngine;

    public class CoinsPurchasePopup : Popup
    {
        public ComboPurchaseUI purchaseUI;

        protected override void InitPopup()
        {
            this.purchaseUI.ShowItems(this.OnConsumePurchase);
        }

        public void OnConsumePurchase(string productId)
        {
            this.Close();

            Debug.Log("CoinsPurchasePopup - Consume purchase product");
            PlayerPurchase iapManager = GameManager.instance.iapManager.playerPurchase;
            IapProduct.ItemSetting[] itemSettings = iapManager.GetPurchase(productId);
            // A null bundle means there is nothing to deliver, so nothing is credited or consumed.
            // Items are credited and saved before ConsumePurchase, so the purchase is consumed
            // only after the inventory is stored.
            if (itemSettings != null)
            {
                PlayerManager playerManager = GameManager.instance.playerManager;
                foreach (IapProduct.ItemSetting itemSetting in itemSettings)
                {
                    playerManager.UpdateInventory(itemSetting.itemType, itemSetting.amount);
                }
                playerManager.playerData.Save();

                iapManager.ConsumePurchase(productId);
            }
        }
    }
}

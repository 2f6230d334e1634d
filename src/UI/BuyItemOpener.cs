/*
 * Opens the single-item buy popup and gives it a callback. The callback charges unitPrice times
 * the chosen amount in coins, credits that many of itemType, and saves.
 */
namespace IxroMex.UI
{
    using IxroMex.Core;
    using IxroMex.Graphics;
    using UnityEngine;
    using UnityEngine.UI;

    public class BuyItemOpener : PopupOpener
    {
        public ItemType itemType;
        public int unitPrice;

        protected override void InitPopup(GameObject popup)
        {
            var playerManager = GameManager.instance.playerManager;
            int currentBalance = playerManager.playerData.GetInventory(ItemType.Coin).balance;
            var buyItemPopup = popup.GetComponent<BuyItemPopup>();
            buyItemPopup.Init(this.itemType, this.unitPrice, currentBalance, (amount) =>
             {
                 int targetCoins = this.unitPrice * amount;
                 // Compared with the balance read when the popup was set up, not read again. If
                 // the cost exceeds it, nothing changes; for example, price 30 and amount 4 cost
                 // 120.
                 if (targetCoins <= currentBalance)
                 {
                     playerManager.UpdateInventory(ItemType.Coin, -targetCoins);
                     playerManager.UpdateInventory(this.itemType, amount);
                     playerManager.playerData.Save();
                 }
             });
        }
    }
}

/*
 * Buys several item types at once with coins. Each ItemHolder pairs a slider quantity with a unit
 * price. UpdateStock refreshes the preview counter and the confirm button, and ConfirmBuy charges
 * the summed cost and credits each item.
 */
namespace IxroMex.UI
{
    using IxroMex.Core;
    using IxroMex.Graphics;
    using UnityEngine;
    using UnityEngine.UI;

    public class BuyItemAllPopup : Popup
    {
        public ItemHolder[] itemHolders;
        public CounterHolder totalCounter;
        public AnimatedButton confirmButton;

        protected override void InitPopup()
        {
            this.UpdateStock();
        }

        public void UpdateStock()
        {
            int availablePoints = GameManager.instance.playerManager.playerData.GetInventory(ItemType.Coin).balance;

            int total = this.CalcTotal();
            // The counter shows the coins left after the purchase and goes negative when
            // overspending: 100 coins with 3 items at 10 and 2 at 25 gives a total of 80 and shows
            // 20.
            this.totalCounter.Value = availablePoints - total;

            // Enabled only for a nonzero total that the balance covers.
            this.confirmButton.SetInteractable(total > 0 && total <= availablePoints);
        }

        public void ConfirmBuy()
        {
            var playerManager = GameManager.instance.playerManager;
            int availablePoints = playerManager.playerData.GetInventory(ItemType.Coin).balance;

            int total = this.CalcTotal();
            // Rechecked against the current balance, since the balance may have changed after the
            // last UpdateStock.
            if (total <= availablePoints)
            {
                // Balance enough, deduce total
                playerManager.UpdateInventory(ItemType.Coin, -total);

                // Add items
                foreach (var itemHolder in this.itemHolders)
                {
                    // Slider values are floored, as in CalcTotal, so a slider at 2.7 credits 2
                    // items.
                    playerManager.UpdateInventory(itemHolder.itemType, Mathf.FloorToInt(itemHolder.quantitySlider.value));
                }
                // Saved once, after all inventory changes are applied.
                playerManager.playerData.Save();
                this.Close();
            }
            else
            {
                Debug.LogWarning("BuyItem Balance Insufficient");
            }
        }

        private int CalcTotal()
        {
            int sum = 0;
            foreach (var itemHolder in this.itemHolders)
            {
                sum += itemHolder.unitPrice * Mathf.FloorToInt(itemHolder.quantitySlider.value);
            }
            return sum;
        }

        [System.Serializable]
        public sealed class ItemHolder
        {
            public ItemType itemType;
            public Slider quantitySlider;
            public int unitPrice;
        }
    }
}

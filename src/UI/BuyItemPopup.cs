/*
 * Lets the player pick how many of one item to buy with a slider. Init sets the slider bounds from
 * the balance, UpdateAmount shows the total price, and ConfirmBuy passes the quantity to the
 * callback and closes.
 */
namespace IxroMex.UI
{
    using IxroMex.Core;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;

    public class BuyItemPopup : Popup
    {
        public SpritesHolder itemIconsHolder;

        public CounterHolder totalPriceHolder;
        public Slider quantitySlider;
        public AnimatedButton confirmButton;

        private UnityAction<int> onItemsBought;

        private int unitPrice;
        private int currentBalance;

        public void Init(ItemType itemType, int unitPrice, int currentBalance, UnityAction<int> onItemsBought)
        {
            this.itemIconsHolder.spriteName = itemType.ToString();

            // When not even one unit is affordable, the slider and button are disabled and no
            // callback is stored, so ConfirmBuy only closes the popup.
            if (currentBalance < unitPrice)
            {
                this.quantitySlider.enabled = false;
                this.confirmButton.SetInteractable(false);

                return;
            }

            this.unitPrice = unitPrice;
            this.onItemsBought = onItemsBought;

            // The quantity is capped at 99: 250 coins at 100 each allows 2, and 50000 at 10 allows
            // 99. The default of 2 drops to 1 when only one unit is affordable.
            int maxQuantity = Mathf.Min(99, currentBalance / unitPrice);

            this.quantitySlider.minValue = 1;
            this.quantitySlider.maxValue = maxQuantity;
            this.quantitySlider.value = Mathf.Min(2, maxQuantity);
        }

        public void UpdateAmount(float value)
        {
            this.totalPriceHolder.Value = (int)value * this.unitPrice;
        }

        public void ConfirmBuy()
        {
            if (this.onItemsBought != null)
            {
                this.onItemsBought((int)this.quantitySlider.value);
            }

            this.Close();
        }

    }
}

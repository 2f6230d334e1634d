/*
 * Buys one dog with coins or diamonds. SetDogInfo shows a dog setting and gives the DogData its
 * breed, while the gender property and the name field fill in the rest. Each buy method rechecks
 * the balance, validates the name, and hands the DogData and price to the companions manager
 * before closing. A single DogData instance lives for the whole popup, so a gender set earlier
 * carries into the purchase.
 */
namespace IxroMex.UI
{
    using IxroMex.BackEnd;
    using IxroMex.Config;
    using IxroMex.Core;
    using IxroMex.Graphics;
    using UnityEngine;
    using UnityEngine.UI;

    public class DogBuyPopup : Popup
    {
        public Text breedText;
        public Image dogImage;
        public CounterHolder priceHolder;
        public CounterHolder priceByDiamondHolder;
        public InputField dogNameField;
        public AnimatedButton buyButton;
        public AnimatedButton buyByDiamondsButton;

        /// <summary>
        /// Set by SetDogInfo. The buy methods read its prices, so they expect SetDogInfo to have
        /// run first.
        /// </summary>
        private DogShoppingConfig.DogSetting dogSetting;

        private DogData dogData = new DogData();

        /// <summary>
        /// Reads and writes the gender on the same DogData that is later sent to BuyDog.
        /// </summary>
        public bool maleGender
        {
            get
            {
                return this.dogData.male;
            }
            set
            {
                this.dogData.male = value;
            }
        }

        public void SetDogInfo(DogShoppingConfig.DogSetting item)
        {
            this.dogSetting = item;

            // Icon
            this.dogImage.sprite = item.sprite;

            this.breedText.text = item.breed;
            this.priceHolder.Value = item.price;
            this.priceByDiamondHolder.Value = item.priceByDiamonds;

            // Validate before checking enough balance
            PlayerState playerState = GameManager.instance.playerManager.playerData;
            // Display fields are filled before this check, so an unavailable or level-locked dog
            // still shows its info. In that case the breed is not set and the buttons keep their
            // current state.
            if (!item.available || playerState.ExpLevel < item.unlockLevel)
            {
                Debug.LogError("DogBuyPopup should not show for non-available item");
                return;
            }

            // BreedFromString throws for unknown breed text; the exception is caught and logged,
            // and setup stops before the balance checks.
            try
            {
                this.dogData.breed = DogData.BreedFromString(item.breed);
            }
            catch (System.Exception)
            {
                Debug.LogError("DogBuyPopup - Not available dog breed " + item.breed);
                return;
            }


            // Check if enough balance
            if (this.dogSetting.price > playerState.GetInventory(ItemType.Coin).balance)
            {
                // Not enough balance
                this.buyButton.SetInteractable(false);
            }

            if (this.dogSetting.priceByDiamonds > playerState.GetInventory(ItemType.Diamond).balance)
            {
                // Not enough balance
                this.buyByDiamondsButton.SetInteractable(false);
            }
        }

        private bool Validate()
        {
            // The name is trimmed, so a name made only of spaces counts as empty and shows a
            // prompt instead of buying.
            this.dogData.name = this.dogNameField.text.Trim();
            if (this.dogData.name.Length == 0)
            {
                PopupManager.MessagePoup("One more step to buy", "Please name your dog.", "Dismiss", null);
                return false;
            }

            return true;
        }

        public void BuyByCoins()
        {
            // Check balance
            PlayerState playerState = GameManager.instance.playerManager.playerData;

            // The balance is checked again at click time, because it may have changed after the
            // buttons were set up; this check comes before the name prompt.
            if (this.dogSetting.price > playerState.GetInventory(ItemType.Coin).balance)
            {
                Debug.LogError("DogBuyPopup not enough coins");
                return;
            }

            if (!this.Validate())
            {
                return;
            }

            // Currency and price come from the setting, and the popup closes only after the
            // purchase is handed off.
            GameManager.instance.companionsManager.BuyDog(this.dogData, ItemType.Coin, this.dogSetting.price);
            this.Close();
        }

        public void BuyByDiamonds()
        {
            // Check balance
            PlayerState playerState = GameManager.instance.playerManager.playerData;

            // Check if enough balance
            if (this.dogSetting.priceByDiamonds > playerState.GetInventory(ItemType.Diamond).balance)
            {
                Debug.LogError("DogBuyPopup not enough diamonds");
                return;
            }


            if (!this.Validate())
            {
                return;
            }

            GameManager.instance.companionsManager.BuyDog(this.dogData, ItemType.Diamond, this.dogSetting.priceByDiamonds);
            this.Close();
        }
    }
}

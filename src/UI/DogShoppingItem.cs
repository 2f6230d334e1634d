/*
 * Displays one dog from the shopping config: picture, breed, size ranges, both prices, and the
 * optional unlock level and coming-soon sticker. The buy button is interactable only when the
 * caller reports the dog in stock. BuyDog compares the prices with the player's coin and diamond
 * balances, then opens either the not-enough popup or the buy popup seeded with this dog's
 * setting.
 */
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class DogShoppingItem : MonoBehaviour
    {
        public Image dogImage;
        public Text breedText;
        public Text heightInfoText;
        public Text weightInfoText;
        public CounterHolder unlockLevelHolder;
        public CounterHolder priceHolder;
        public CounterHolder priceByDiamondHolder;
        public AnimatedButton buyButton;
        public GameObject comingSoonSticker;
        public PopupOpener buyDogOpener;
        public PopupOpener notEnoughCoinsOpener;

        /// <summary>
        /// Both formats take the min and max with one decimal; a height of 20 to 35.5 shows as
        /// "20.0 - 35.5 cm".
        /// </summary>
        public string heightInfoFormat = "{0:f1} - {1:f1} cm";
        public string weightInfoFormat = "{0:f1} - {1:f1} kg";

        DogShoppingConfig.DogSetting dogSetting;

        public void ShowItem(DogShoppingConfig.DogSetting item, bool inStock)
        {
            dogSetting = item;

            dogImage.sprite = item.sprite;
            breedText.text = item.breed;
            heightInfoText.text = string.Format(heightInfoFormat, item.height.min, item.height.max);
            weightInfoText.text = string.Format(weightInfoFormat, item.weight.min, item.weight.max);
            priceHolder.Value = item.price;
            priceByDiamondHolder.Value = item.priceByDiamonds;

            // The unlock level holder and the sticker may be left unassigned, and each is skipped
            // when it is null.
            if (unlockLevelHolder != null)
            {
                unlockLevelHolder.Value = item.unlockLevel;
            }

            if (comingSoonSticker != null)
            {
                comingSoonSticker.SetActive(!item.available);
            }

            if (inStock)
            {
                buyButton.SetInteractable(true);
            }
            else if (buyButton != null)
            {
                buyButton.SetInteractable(false);
            }
        }

        public void BuyDog()
        {
            var playerState = GameManager.instance.playerManager.playerData;
            // The not-enough popup opens only when both prices exceed their balances. If either
            // currency covers its price, the buy popup opens instead: price 500 with 300 coins,
            // but 5 diamonds owed with 10 held, still leads to the buy popup.
            if (dogSetting.price > playerState.GetInventory(ItemType.Coin).balance &&
                dogSetting.priceByDiamonds > playerState.GetInventory(ItemType.Diamond).balance)
            {
                notEnoughCoinsOpener.OpenPopup();
            }
            else
            {
                // The popup receives the setting stored by ShowItem, so ShowItem must run before
                // BuyDog.
                DogBuyPopup popup = buyDogOpener.OpenPopup<DogBuyPopup>();
                popup.SetDogInfo(dogSetting);
            }
        }
    }
}

/*
 * Combo card whose product is paid for by watching a rewarded video instead of a store purchase.
 * The buy button follows ad availability every frame. When the video finishes, the product is
 * recorded as purchased and the base completion handler switches the card to its purchased state.
 * When no ad is available, the failure path re-enables the button and a message is shown.
 */
using UnityEngine.Events;
using IxroMex.Config;
using IxroMex.Graphics;
using IxroMex.Core;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class FreeComboItem : ComboItem
    {
        public bool testMode;
        AdsManager adsManager;

        private void Start()
        {
            adsManager = GameManager.instance.adsManager;
            buyButton.SetInteractable(false);
        }

        private void Update()
        {
            // SetInteractable is called only when availability changes, not on every frame.
            bool videoAvailable = adsManager.RewardedVideoAvailable;
            if (videoAvailable != buyButton.interactable)
            {
                buyButton.SetInteractable(videoAvailable);
            }
        }

        public override void Purchase()
        {
            buyButton.SetInteractable(false);

            if (adsManager.RewardedVideoAvailable)
            {
                adsManager.ShowRewardedVideo(() =>
                {
                    // The purchase is recorded here because no store transaction takes place.
                    // OnPurchaseComplete then sees a matching product id and shows the purchased
                    // state.
                    GameManager.instance.iapManager.playerPurchase.AddPurchase(product);
                    OnPurchaseComplete(true, product.productId);
                });
            }
            else
            {
                // failure
                OnPurchaseComplete(false, product.productId);
                PopupManager.MessagePoup("Oops...", "Ads Service is not available at the moment. Please try again later", "Dismiss", null);
            }
        }
    }
}

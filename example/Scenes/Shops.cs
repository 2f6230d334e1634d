using IxroMex.Config;
using IxroMex.Core;
using IxroMex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The shops: power items for coins, one kind or several at once, and the combo packs of the store.</summary>
    static partial class Scenes
    {
        /// <summary>
        /// The player's items; BuyHints buys hints at 30 coins each; BuyItems buys one of each power item; Packs lists
        /// the store's combo packs.
        /// </summary>
        static void Shops(GameObject canvas, GameObject prefabs)
        {
            Inventory(canvas);
            SpritesSetting icons = GameData.Sprites();
            var hints = OpenerButton<BuyItemOpener>(canvas, "BuyHints", BuyItem(prefabs, icons));
            hints.itemType = ItemType.Hint;
            hints.unitPrice = 30;
            OpenerButton<PopupOpener>(canvas, "BuyItems", BuyItemAll(prefabs));
            OpenerButton<PopupOpener>(canvas, "Packs", CoinsPurchase(prefabs));
        }

        /// <summary>An opener with a button that opens its popup.</summary>
        static T OpenerButton<T>(GameObject parent, string name, Popup prefab) where T : PopupOpener
        {
            var opener = Build.Opener<T>(parent, name, prefab);
            opener.gameObject.AddComponent<Button>().onClick.AddListener(opener.OpenPopup);
            return opener;
        }

        /// <summary>The slider sets the quantity (it starts at 2); Pay pays for it.</summary>
        static BuyItemPopup BuyItem(GameObject prefabs, SpritesSetting icons)
        {
            var popup = Build.Popup<BuyItemPopup>(prefabs, "BuyItemPopup");
            popup.itemIconsHolder = Build.Icon(popup.gameObject, "Item", icons);
            popup.totalPriceHolder = Build.Counter(popup.gameObject, "Total", "{0} coins");
            popup.quantitySlider = Build.Add<Slider>(popup.gameObject, "Quantity");
            popup.quantitySlider.onValueChanged.AddListener(popup.UpdateAmount);
            popup.confirmButton = Build.Animated(popup.gameObject, "Pay", popup.ConfirmBuy);
            return popup;
        }

        /// <summary>A slider per power item, each set to one; BuyAll pays for them all.</summary>
        static BuyItemAllPopup BuyItemAll(GameObject prefabs)
        {
            var popup = Build.Popup<BuyItemAllPopup>(prefabs, "BuyItemAllPopup");
            popup.itemHolders = new[]
            {
                Holder(popup, ItemType.Hint, 30),
                Holder(popup, ItemType.Shuffle, 40),
                Holder(popup, ItemType.TenSeconds, 50),
            };
            popup.totalCounter = Build.Counter(popup.gameObject, "Left", "{0} coins left");
            popup.confirmButton = Build.Animated(popup.gameObject, "BuyAll", popup.ConfirmBuy);
            return popup;
        }

        static BuyItemAllPopup.ItemHolder Holder(BuyItemAllPopup popup, ItemType item, int price)
        {
            var slider = Build.Add<Slider>(popup.gameObject, item + "Quantity");
            slider.maxValue = 10;
            slider.value = 1;
            slider.onValueChanged.AddListener(popup.SliderChanged);
            return new BuyItemAllPopup.ItemHolder { itemType = item, quantitySlider = slider, unitPrice = price };
        }

        /// <summary>The inspector's call of each slider: UpdateStock.</summary>
        static void SliderChanged(this BuyItemAllPopup popup, float quantity)
        {
            popup.UpdateStock();
        }

        /// <summary>The store's packs, listed from the products' own list items.</summary>
        static CoinsPurchasePopup CoinsPurchase(GameObject prefabs)
        {
            var popup = Build.Popup<CoinsPurchasePopup>(prefabs, "CoinsPurchasePopup");
            popup.purchaseUI = Build.Add<ComboPurchaseUI>(popup.gameObject, "Products");
            popup.purchaseUI.contentHolder = Build.Add<RectTransform>(popup.purchaseUI.gameObject, "Content");
            popup.purchaseUI.itemHeight = 100;
            return popup;
        }

        /// <summary>
        /// A product's list item: its amounts and price, Buy, then Receive once bought. A product at no price is the
        /// free pack for a rewarded video. Its buttons are named after the product ("combo.starter": BuyStarter).
        /// </summary>
        static GameObject ComboItem(GameObject prefabs, ProductComboSetting.ProductSetting product)
        {
            string name = product.productId.Substring(product.productId.IndexOf('.') + 1);
            name = char.ToUpper(name[0]) + name.Substring(1);
            GameObject go = Build.Child(prefabs, name + "Pack");
            ComboItem item = product.defaultPrice > 0 ? go.AddComponent<ComboItem>() : go.AddComponent<FreeComboItem>();
            item.itemSettings = new[]
            {
                new ComboItem.ItemSetting { itemType = ItemType.Coin, amountHolder = Build.Counter(go, name + "Coins", "{0} coins") },
                new ComboItem.ItemSetting { itemType = ItemType.Hint, amountHolder = Build.Counter(go, name + "Hints", "{0} hints") },
            };
            item.priceText = Build.Label(go, name + "Price");
            item.buyButton = Build.Animated(go, "Buy" + name, item.Purchase);
            item.consumeButton = Build.Animated(go, "Receive" + name, item.ConsumePurchase);
            item.consumeButton.gameObject.SetActive(false);
            item.purchasedSwapper = new StateSwapper[0];
            return go;
        }
    }
}

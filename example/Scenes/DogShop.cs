/*
 * Adds the dog shop to a canvas the caller supplies, with its item templates and popups under the
 * caller's template holder. One DogBuyPopup and one NotEnoughCoinsPopup are built and shared by
 * both item templates, and the locked template differs from the normal one only by its
 * unlock-level counter.
 */
using IxroMex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The dog shop: the dogs of one category at a time. Buy, captioned with the breed, opens the naming popup,
        /// or the not-enough-money popup; dogs above the player's level cannot be bought yet.
        /// </summary>
        static void DogShop(GameObject canvas, GameObject prefabs)
        {
            var shop = Build.Add<DogShoppingUI>(canvas, "DogShop");
            // The same GameData.DogShop config the club's cards use.
            shop.dogShoppingConfig = GameData.DogShop();
            shop.categoryTitleText = Build.Label(shop.gameObject, "Category");
            shop.contentHolder = Build.Child(shop.gameObject, "Dogs").AddComponent<RectTransform>();
            shop.itemHeight = 300;
            // Category arrows are animated buttons that call the shop's PrevCategory and
            // NextCategory.
            shop.prevCategoryButton = Build.Animated(shop.gameObject, "PrevCategory", shop.PrevCategory);
            shop.nextCategoryButton = Build.Animated(shop.gameObject, "NextCategory", shop.NextCategory);
            // Built once; every item made from either template opens these same two popups.
            DogBuyPopup buy = DogBuy(prefabs);
            var poor = Build.Popup<NotEnoughCoinsPopup>(prefabs, "NotEnoughCoinsPopup");
            Build.Label(poor.gameObject, "Message", "Not enough coins or diamonds for this dog.");
            shop.itemPrefab = DogItem(prefabs, "DogItem", buy, poor);
            shop.lockedItemPrefab = DogItem(prefabs, "LockedDogItem", buy, poor);
            // Only the locked template gets an unlock-level counter, formatted from "from level
            // {0}".
            shop.lockedItemPrefab.GetComponent<DogShoppingItem>().unlockLevelHolder = Build.Counter(shop.lockedItemPrefab, "UnlockLevel", "from level {0}");
        }

        static GameObject DogItem(GameObject prefabs, string name, DogBuyPopup buy, NotEnoughCoinsPopup poor)
        {
            var item = Build.Add<DogShoppingItem>(prefabs, name);
            item.dogImage = Build.Add<Image>(item.gameObject, "Picture");
            item.buyButton = Build.Animated(item.gameObject, "Buy", item.BuyDog);
            // Every item's button is named Buy, and Click keeps the last exact name match, so
            // "click Buy" reaches only the last item; the breed caption is what tells items apart.
            item.breedText = Build.Label(item.buyButton.gameObject, "Breed");
            item.heightInfoText = Build.Label(item.gameObject, "Height");
            item.weightInfoText = Build.Label(item.gameObject, "Weight");
            // Two price counters: coins, and diamonds as the other way to pay.
            item.priceHolder = Build.Counter(item.gameObject, "Price", "{0} coins");
            item.priceByDiamondHolder = Build.Counter(item.gameObject, "PriceByDiamonds", "or {0} diamonds");
            item.comingSoonSticker = Build.Label(item.gameObject, "ComingSoon", "Coming soon").gameObject;
            // Each item carries one opener per popup.
            item.buyDogOpener = Build.Opener<PopupOpener>(item.gameObject, "BuyOpener", buy);
            item.notEnoughCoinsOpener = Build.Opener<PopupOpener>(item.gameObject, "NotEnoughOpener", poor);
            return item.gameObject;
        }

        /// <summary>A name comes filled in; the gender toggle and the two prices' buttons.</summary>
        static DogBuyPopup DogBuy(GameObject prefabs)
        {
            var popup = Build.Popup<DogBuyPopup>(prefabs, "DogBuyPopup");
            popup.breedText = Build.Label(popup.gameObject, "Breed");
            popup.dogImage = Build.Add<Image>(popup.gameObject, "Picture");
            popup.dogNameField = Build.Add<InputField>(popup.gameObject, "DogName");
            // Prefilled with Rex, so a purchase has a name even if nothing is typed.
            popup.dogNameField.text = "Rex";
            // The Male toggle is kept in no field; it only reports to SetMale.
            Build.Add<Toggle>(popup.gameObject, "Male").onValueChanged.AddListener(popup.SetMale);
            popup.buyButton = Build.Animated(popup.gameObject, "BuyByCoins", popup.BuyByCoins);
            // Each price counter sits under its own buy button.
            popup.priceHolder = Build.Counter(popup.buyButton.gameObject, "Price", "{0} coins");
            popup.buyByDiamondsButton = Build.Animated(popup.gameObject, "BuyByDiamonds", popup.BuyByDiamonds);
            popup.priceByDiamondHolder = Build.Counter(popup.buyByDiamondsButton.gameObject, "PriceByDiamonds", "{0} diamonds");
            return popup;
        }

        /// <summary>The inspector's call of the gender toggle: it sets maleGender.</summary>
        static void SetMale(this DogBuyPopup popup, bool male)
        {
            // An extension method, so it fits the toggle's onValueChanged as a listener taking a
            // bool.
            popup.maleGender = male;
        }
    }
}

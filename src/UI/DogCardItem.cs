/*
 * Gallery card for a dog breed. It adds breed, height and weight text, a card-stack unlock effect,
 * sharing to a chosen network, and a picture-taking hand-off. Breed measurements come from
 * dogBreedConfig, looked up by the card's breed name. The card and unlock level used by every
 * handler are those set by the last ShowItem call.
 */
using IxroMex.Config;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;


namespace IxroMex.UI {
    public class DogCardItem : GalleryCardItem {
        public Text breedText;
        public Text heightInfoText;
        public Text weightInfoText;
        public DogShoppingConfig dogBreedConfig;
        public AppCardOpener appCardOpener;
        public GameObject unlockEffectPrefab;
        /// <summary>
        /// For example, a minimum of 20.4 and a maximum of 30 give "20.4 - 30.0 cm".
        /// </summary>
        public string heightInfoFormat = "{0:f1} - {1:f1} cm";
        public string weightInfoFormat = "{0:f1} - {1:f1} kg";
        public float unlockEffectTime = 1.5f;
        public string ChoosenShareMedia { get; set; }

        public override void ShowItem(DogCardConfig.DogCard card, DogCardConfig.UnlockLevel unlockLevel) {
            // First display base information
            base.ShowItem(card, unlockLevel);
            // Looks up the breed's settings by the breed name on the card, so the card's breed
            // text must match a key in dogBreedConfig.
            DogShoppingConfig.DogSetting dogSetting = dogBreedConfig[card.breed];
            breedText.text = card.breed;
            heightInfoText.text = string.Format(heightInfoFormat, dogSetting.height.min, dogSetting.height.max);
            weightInfoText.text = string.Format(weightInfoFormat, dogSetting.weight.min, dogSetting.weight.max);
        }

        public override void Hightlight() {
            base.Hightlight();

            // Show fancy unlock effect, which is stack of cards, one chasing another
            GameObject screenCanvas = GameObject.FindGameObjectWithTag("ScreenCanvas");
            // The effect prefab carries its own DogCardItem, so the copy shows the same card and
            // unlock level and is destroyed after unlockEffectTime (1.5 s by default).
            GameObject effect = Instantiate(unlockEffectPrefab);
            effect.transform.SetParent(screenCanvas.transform, false);
            DogCardItem effectItem = effect.GetComponent<DogCardItem>();
            effectItem.ShowItem(card, unlockLevel);
            Destroy(effect, unlockEffectTime);
        }

        public void OnShowAppCard() {
            UnlockedDogAppCard appCard = appCardOpener.GetInstance<UnlockedDogAppCard>();
            appCard.ShowItem(card, dogBreedConfig[card.breed]);
        }

        public void OnShare() {
            string shareText = SocialManager.ReplaceShareText(
                string.Format("Unlocked Dog Card: {0}\nAPP_NAME\nHASH_TAGS", card.breed));
            Texture2D imageTexture = appCardOpener.GetTexture();
            // Only the exact strings "Facebook" and "Twitter" pick a specific network; any other
            // value, including null, falls back to the generic social share.
            switch (ChoosenShareMedia) {
                case "Facebook":
                    GameManager.instance.socialManager.FacebookShare(shareText, imageTexture);
                    break;
                case "Twitter":
                    GameManager.instance.socialManager.TwitterShare(shareText, imageTexture);
                    break;
                default:
                    GameManager.instance.socialManager.SocialShare(shareText, imageTexture);
                    break;
            }
        }

        public void OnTakingPicture() {
            // GalleryUI.Start reads this key through GetStringAndRemove and acts on the value only
            // when it starts with "PlayingCard|".
            PlayerPrefs.SetString(".Scene.InitAction", card.id);
        }
    }
}

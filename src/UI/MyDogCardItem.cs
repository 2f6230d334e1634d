/*
 * Gallery card for one of the player's own dogs. It shows the dog's breed, name, sex indicator and
 * a UI model of the breed, and handles sharing and picture taking for it. ShowItem stores the dog
 * data that the other handlers read, so it must run before them.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;


namespace IxroMex.UI {
    public class MyDogCardItem : MonoBehaviour {
        public DogBreedSetting dogBreedSetting;
        public Transform dogHolder;
        public Text breedText;
        public Text nameText;
        public StateSwapper maleIndicator;
        public AppCardOpener appCardOpener;
        private DogData dogData;
        public string ChoosenShareMedia { get; set; }

        public void ShowItem(DogData dogData) {
            this.dogData = dogData;
            breedText.text = dogData.breed.ToString();
            nameText.text = dogData.name;
            // The indicator is swapped by the dog's male flag.
            maleIndicator.Swap(dogData.male);
            dogBreedSetting.CreateDogUI(dogData.breed, dogHolder);
        }

        public void OnShare() {
            string shareText = SocialManager.ReplaceShareText(
                string.Format("My Dog {0}\nAPP_NAME\nHASH_TAGS", dogData.name));
            Texture2D imageTexture = appCardOpener.GetTexture();
            // Only "Facebook" and "Twitter" select a specific network; any other value, including
            // null, uses the generic share.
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
            // The stored value is "MyDog|" followed by the breed; GalleryUI.Start acts only on
            // values starting with "PlayingCard|".
            PlayerPrefs.SetString(".Scene.InitAction", "MyDog|" + dogData.breed.ToString());
        }
    }
}
